/*
 * Backs a text-only question. Assigning Question copies its text and shows a tooltip icon only
 * when CommentType is exactly "Tooltip". The command sends the question's Comment through
 * MessagingCenter under "ShowToolTip" with LabelViewModel as the sender type. Unlike the date
 * question, no answer is recorded.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SurveyEngine;
using SurveyEngine.Database.Model;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    public class LabelViewModel : ViewModelBase
    {
        #region Properties

        public Style LabelStyle { get { return Factory.UiSettings.LabelStyleNormal; } }

        private string _text;

        /// <summary>
        /// The <see cref="Text" /> property's name.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        private Question _question;

        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public Question Question
        {
            get
            {
                return _question;
            }
            set
            {
                _question = value;
                // Reads back through the property just assigned, so a null value throws here
                // before the visibility reset.
                Text = Question.Text;
                ImageVisible = false;
                // If the comment type differs in case or is null, the icon stays hidden, and any
                // earlier ToolTipSource is left unchanged.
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
                // Created on first access and cached.
                return _showPopUpCommand ?? (_showPopUpCommand = new RelayCommand(ShowToolTip));
            }
        }

        private void ShowToolTip()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowToolTip called in LabelViewModel.");
            // Throws if Question was never assigned, because Comment is read from it.
            MessagingCenter.Send(this, "ShowToolTip", Question.Comment);
        }

        #endregion

        /// <summary>
        /// Sets nothing, so Text, the icon and the command stay empty until Question is assigned.
        /// </summary>
        public LabelViewModel()
        {
        }
    }
}
