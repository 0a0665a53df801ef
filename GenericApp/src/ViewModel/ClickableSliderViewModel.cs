/*
 * Holds one rating-scale question and its clickable points, keeps at most one point outlined and
 * writes the chosen point's value into the question's answer. When tapped, an item calls
 * ResetOutlineColorAndShadows and then sets SelectedClickableSliderItem.
 */
namespace GenericApp.ViewModel {
    using GalaSoft.MvvmLight;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using SurveyEngine.Models.Questions;

    public class ClickableSliderViewModel : ViewModelBase {

        private readonly Color initialColor = Color.White;

        public Style SliderLabelStyle {
            get {
                return Factory.UiSettings.SliderLabelStyle;
            }
        }

        private List<ClickableSliderItemViewModel> _clickableSliderItemViewModels;

        /// <summary>
        /// Assigning a list resets every outline to white but raises no change notification. A null
        /// list makes the reset throw a NullReferenceException.
        /// </summary>
        public List<ClickableSliderItemViewModel> ClickableSliderItemViewModels {
            get {
                return _clickableSliderItemViewModels;
            }
            set {
                _clickableSliderItemViewModels = value;
                ResetOutlineColorAndShadows();
            }
        }

        private string _questionText;

        public string QuestionText {
            get {
                return _questionText;
            }
            set {
                _questionText = value;
                RaisePropertyChanged(() => QuestionText);
            }
        }

        public Grid LabelsGrid { get; set; }

        public Grid ScalesStackGrid { get; set; }

        private ClickableSliderItemViewModel _selectedClickableSliderItem;

        public ClickableSliderItemViewModel SelectedClickableSliderItem {
            get {
                return _selectedClickableSliderItem;
            }
            // Question must be set and value must be non-null before this runs, or it throws.
            // Selecting the item with ScaleIndex 3 stores the answer "3".
            set {
                _selectedClickableSliderItem = value;
                Question.Answer = value.ScaleIndex.ToString();
            }
        }

        private SurveyEngine.Models.Questions.Question _question;

        public SurveyEngine.Models.Questions.Question Question {
            get {
                return _question;
            }
            set {
                _question = value;
            }
        }

        /// <summary>
        /// Only colours change here. The previous selection stays in SelectedClickableSliderItem
        /// until another item is set.
        /// </summary>
        public void ResetOutlineColorAndShadows() {
            foreach (var itemViewModel in ClickableSliderItemViewModels) {
                itemViewModel.OutlineColor = initialColor;
            }
        }
    }
}
