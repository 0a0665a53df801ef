/*
 * One clickable point on a rating scale. It shows a scale value, and when tapped it clears the
 * outline on every point of its parent ClickableSliderViewModel, makes itself the parent's
 * selection and turns its own outline green.
 */
using GalaSoft.MvvmLight;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Command;

namespace GenericApp.ViewModel {

    public class ClickableSliderItemViewModel : ViewModelBase {

        private readonly ClickableSliderViewModel _clickableSliderViewModel;

        /// <summary>
        /// ScaleIndex and Text both come from scale.value, so a scale value of 4 shows "4" and
        /// later becomes the answer "4".
        /// </summary>
        public ClickableSliderItemViewModel(ClickableSliderViewModel clickableSliderViewModel, SurveyEngine.Models.Scale scale) {
            _clickableSliderViewModel = clickableSliderViewModel;
            _outlineColor = Color.White; //initial / not clicked
            ScaleIndex = scale.value;
            Text = scale.value.ToString();
        }

        public Style LabelStyle {
            get {
                return Factory.UiSettings.LabelStyleNormal;
            }
        }

        public int ScaleIndex { get; private set; }

        public string Text { get; set; }

        private Color _outlineColor;

        public Color OutlineColor {
            get {
                return _outlineColor;
            }
            set {
                _outlineColor = value;
                RaisePropertyChanged(() => OutlineColor);
            }
        }

        private RelayCommand _itemClickCommand;

        public RelayCommand ItemClickCommand {
            get {
                return _itemClickCommand
                    ?? (_itemClickCommand = new RelayCommand(
                    () => {
                        // The reset runs first because it sets every item back to white, this one
                        // included. Running it afterwards would erase the green outline.
                        _clickableSliderViewModel.ResetOutlineColorAndShadows();

                        _clickableSliderViewModel.SelectedClickableSliderItem = this;
                        OutlineColor = Color.FromHex(Factory.UiSettings.ColorGreen);
                    }));
            }
        }
    }
}
