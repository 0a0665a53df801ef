/*
 * Adapts one survey question to a text-entry view: the Question setter copies the question's text
 * into the bound Text and decides whether a tooltip image and a placeholder are shown. The typed
 * answer is not kept here but is read from and written to the Question itself, so Question must be
 * assigned before Answer is used or IsEnabled is set to false. Styles and colours come from the
 * shared Factory.UiSettings on each read. The tooltip command logs the call and broadcasts the
 * question's comment through MessagingCenter.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SurveyEngine;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    public class TextBoxViewModel : ViewModelBase
    {
        private Keyboard _keyBoard;
        private bool _imageVisible;
        private ImageSource _toolTipSource;
        private Question _question;
        private bool _isToolTipVisible;
        private string _text;
        private string _placeHolderText;
        private bool _isEnabled;
	    private RelayCommand _showPopUpCommand;

        /// <summary>
        /// Starting enabled goes through the setter but skips the answer-clearing branch, which
        /// would otherwise reach the still-null Question.
        /// </summary>
        public TextBoxViewModel()
        {
            IsEnabled = true;
        }

        public Style EntryStyle
        {
            get { return Factory.UiSettings.EntryStyle; }
        }

        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        public Color DisabledTextBackgroundColor
        {
            get { return Factory.UiSettings.DisabledTextBackgroundColor; }
        }

        public Color EnabledTextBackgroundColor
        {
            get { return Factory.UiSettings.EnabledTextBackgroundColor; }
        }

        public Keyboard KeyBoard
        {
            get { return _keyBoard; }
            set
            {
                _keyBoard = value;
                RaisePropertyChanged(() => KeyBoard);
            }
        }

        public bool ImageVisible
        {
            get { return _imageVisible; }
            set
            {
                _imageVisible = value;
                RaisePropertyChanged(() => ImageVisible);
            }
        }

        public ImageSource ToolTipSource
        {
            get { return _toolTipSource; }
            set
            {
                _toolTipSource = value; 
                RaisePropertyChanged(() => ToolTipSource);
                // Tooltip visibility follows the source, so assigning null hides the tooltip and
                // any image hides nothing.
                IsToolTipVisible = value != null;
            }
        }
	    
        public Question Question
        {
            get { return _question; }
            set
            {
                _question = value;
                // The backing field is set first so Question here already returns the new value; a
                // null value throws at this line.
                Text = Question.Text;
                // Reset on every assignment, so a reused view model hides the image unless the new
                // question's CommentType is exactly "Tooltip".
                ImageVisible = false;
                if (value.CommentType == "Tooltip")
                {
                    ToolTipSource = ImageSource.FromFile("Tooltip.png");
                    ImageVisible = true;
                }
                // Runs after the copy above, so for a question whose text is exactly "Anders" the
                // entry starts empty and shows that text as its placeholder.
                if (value.Text == "Anders")
                {
                    PlaceHolderText = "Anders";
                    Text = string.Empty;
                }
            }
        }

        public bool IsToolTipVisible
        {
            get { return _isToolTipVisible; }
            set
            {
                _isToolTipVisible = value;
                RaisePropertyChanged(() => IsToolTipVisible);
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        public string PlaceHolderText
        {
            get { return _placeHolderText; }
            set
            {
                _placeHolderText = value;
                RaisePropertyChanged(()=> PlaceHolderText);
            }
        }
        public string Answer
        {
            get { return Question.Answer; }
            set
            {
                Question.Answer = value;
                RaisePropertyChanged(() => Answer);
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                // Disabling clears the stored answer through the Answer setter, e.g. an answer
                // "abc" becomes an empty string on the Question.
                if (!value)
                {
                    Answer = string.Empty;
                }
                RaisePropertyChanged(() => IsEnabled);
            }
        }
	    
	    public RelayCommand ShowPopupCommand
	    {
		    // Created on first read and then cached, so each binding gets the same command
		    // instance.
		    get { return _showPopUpCommand ?? (_showPopUpCommand = new RelayCommand(ShowToolTip)); }
	    }

        private void ShowToolTip()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowToolTip called in ShowToolTip, TextBoxViewModel");
            // Subscribers to "ShowToolTip" with this view model type as sender receive the
            // question's comment as the argument.
            MessagingCenter.Send(this, "ShowToolTip", Question.Comment);
        }
    }
}
