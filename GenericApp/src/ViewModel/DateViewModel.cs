/*
 * Backs a date question. Assigning Question copies its text and shows a tooltip icon only for the
 * "Tooltip" comment type. Every Date change writes a Dutch-culture string into Question.Answer, so
 * Question must be set before Date. The picker is bounded from 1 January 1900 to the moment of
 * construction, and the tooltip command sends the question's Comment through MessagingCenter.
 */
using System;
using GalaSoft.MvvmLight;
using SurveyEngine;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Command;
using SurveyEngine.Database.Model;

namespace GenericApp.ViewModel
{
    public class DateViewModel : ViewModelBase
    {
        #region Properties

        public Style LabelStyle { get { return Factory.UiSettings.LabelStyleNormal; } }

        public Style DatePickerStyle { get { return Factory.UiSettings.DatePickerStyleNormal; } }

        public Color BackgroundColor { get { return Factory.UiSettings.EnabledTextBackgroundColor; } }

        private DateTime _date;
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                // Any change, including one made by the binding, overwrites the stored answer. If
                // Question is null, the next line throws NullReferenceException.
                _date = value;
                // save the answer!
                Question.Answer = value.ToString(new System.Globalization.CultureInfo("nl"));
                RaisePropertyChanged(() => Date);
            }
        }

        private DateTime _maximumDate;
        public DateTime MaximumDate
        {
            get { return _maximumDate; }
            set { _maximumDate = value; RaisePropertyChanged(() => MaximumDate); }
        }

        private DateTime _minimumDate;
        public DateTime MinimumDate
        {
            get { return _minimumDate; }
            set { _minimumDate = value; RaisePropertyChanged(() => MinimumDate); }
        }


        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; RaisePropertyChanged(() => Text); }
        }

        private Question _question;
        public Question Question
        {
            get { return _question; }
            set
            {
                _question = value;
                // The icon is hidden first so that a question without a tooltip hides an icon left
                // by the previous one. ToolTipSource keeps its old image.
                ImageVisible = false;
                Text = Question.Text;
                // The comparison is exact and case-sensitive; any other value, including null,
                // leaves the icon hidden.
                if (value.CommentType == "Tooltip")
                {
                    ToolTipSource = ImageSource.FromFile("Tooltip.png");
                    ImageVisible = true;
                }
            }
        }

        private ImageSource _toolTipSource;
        public ImageSource ToolTipSource
        {
            get { return _toolTipSource; }
            set { _toolTipSource = value; RaisePropertyChanged(() => ToolTipSource); }
        }

        private bool _imageVisible;
        public bool ImageVisible
        {
            get { return _imageVisible; }
            set { _imageVisible = value; RaisePropertyChanged(() => ImageVisible); }
        }

        private RelayCommand _showPopUpCommand;
        public RelayCommand ShowPopupCommand
        {
            get
            {
                return _showPopUpCommand ?? (_showPopUpCommand = new RelayCommand(ShowToolTip));
            }
        }

        private void ShowToolTip()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowToolTip called in DateViewModel.");
            // The comment text travels as the message argument, with DateViewModel as the sender
            // type.
            MessagingCenter.Send(this, "ShowToolTip", Question.Comment);
        }

        #endregion

        public DateViewModel()
        {
            // MaximumDate is fixed at construction and includes the time of day; it does not
            // advance while the view stays open.
            MinimumDate = new DateTime(1900, 1, 1);
            MaximumDate = DateTime.Now;
        }
    }
}
