/*
 * Wraps one survey Question as a selectable check-box row. Assigning Question copies its text into
 * Label, and toggling IsSelected writes the choice straight back into that question's Answer as
 * text.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using GalaSoft.MvvmLight;
using System.Runtime.CompilerServices;

namespace GenericApp.ViewModel
{
    public class CheckBoxItemViewModel : ViewModelBase
    {
        private Question _question;
        private bool _isSelected;

        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        public Question Question
        {
            set
            {
                _question = value;
                Label = value.Text;
            }
            get
            {
                return _question;
            }
        }

        public bool IsSelected
        {
            set
            {
                _isSelected = value;
                // bool.ToString gives "True" or "False", so the answer holds that text. Question
                // must be assigned before IsSelected is set, or this line throws a
                // NullReferenceException.
                Question.Answer = value.ToString();
                RaisePropertyChanged(() => IsSelected);
            }
            get { return _isSelected; }
        }

        public string Label { set; get; }

    }
}
