/*
 * Lets the user pick a survey language by tapping one of five flags, then stores the matching
 * language id and asks for the login screen. A flag tap runs SetLanguageCode, which records the
 * flag, turns confirming on and calls SetImages. SetImages swaps each flag to its selected or
 * plain picture and maps the flag to a language code. Confirm looks that code up in the language
 * list, saves its ID under the "LanguageId" setting and sends "ShowLoginView".
 */
namespace GenericApp.ViewModel {
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GenericApp.Views;
    using System.Linq;
    using Plugin.Settings;
    using SurveyEngine.Database.Model;
    using Xamarin.Forms;

    public class ChooseLanguageViewModel : ViewModelBase {

        /// <summary>
        /// Starts with confirming off and SelectedFlag null, so SetImages shows every flag plain
        /// and leaves SelectedLanguageCode null.
        /// </summary>
        public ChooseLanguageViewModel() {
            IsConfirmEnabled = false;
            SetImages();
        }

        /// <summary>
        /// The style properties read Factory.UiSettings on every get and raise no change
        /// notification.
        /// </summary>
        public Style LabelStyle {
            get {
                return Factory.UiSettings.LabelStyleNormal;
            }
        }

        public Style ButtonStyle {
            get {
                return Factory.UiSettings.ButtonStyle;
            }
        }

        public Style ButtonDisabledStyle {
            get {
                return Factory.UiSettings.ButtonDisabledStyle;
            }
        }

        /// <summary>
        /// SelectedFlag is the tapped flag code, and SelectedLanguageCode is the survey language
        /// derived from it, so both "nl" and "be" give "nl". Neither property raises change
        /// notification.
        /// </summary>
        public string SelectedFlag { get; set; }

        public string SelectedLanguageCode { get; set; }

        private bool _isConfirmEnabled;

        /// <summary>
        /// Only code here sets this, from false to true on the first flag tap. The confirm command
        /// itself never checks it.
        /// </summary>
        public bool IsConfirmEnabled {
            get {
                return _isConfirmEnabled;
            }
            set {
                _isConfirmEnabled = value;
                RaisePropertyChanged(() => IsConfirmEnabled);
            }
        }

        #region Images
        private ImageSource _imageSourceSe;

        public ImageSource ImageSourceSe {
            get {
                return _imageSourceSe;
            }
            set {
                _imageSourceSe = value;
                RaisePropertyChanged(() => ImageSourceSe);
            }
        }

        private ImageSource _imageSourceNl;

        public ImageSource ImageSourceNl {
            get {
                return _imageSourceNl;
            }
            set {
                _imageSourceNl = value;
                RaisePropertyChanged(() => ImageSourceNl);
            }
        }

        private ImageSource _imageSourceBe;

        public ImageSource ImageSourceBe {
            get {
                return _imageSourceBe;
            }
            set {
                _imageSourceBe = value;
                RaisePropertyChanged(() => ImageSourceBe);
            }
        }

        private ImageSource _imageSourceUk;

        public ImageSource ImageSourceUk {
            get {
                return _imageSourceUk;
            }
            set {
                _imageSourceUk = value;
                RaisePropertyChanged(() => ImageSourceUk);
            }
        }

        private ImageSource _imageSourceUs;

        public ImageSource ImageSourceUs {
            get {
                return _imageSourceUs;
            }
            set {
                _imageSourceUs = value;
                RaisePropertyChanged(() => ImageSourceUs);
            }
        }
        #endregion
        private bool _isLoading;

        public bool IsLoading {
            get {
                return _isLoading;
            }
            set {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        private RelayCommand _confirmCommand;

        public RelayCommand ConfirmCommand {
            get {
                return _confirmCommand
                    ?? (_confirmCommand = new RelayCommand(
                    () => {
                        Confirm();
                    }));
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when no language item has the code. That includes
        /// a null code if confirm runs before any flag was tapped. The setting is written before
        /// the message is sent because MessagingCenter calls subscribers during Send, so they
        /// already see the new id.
        /// </summary>
        private void Confirm() {
            CrossSettings.Current.AddOrUpdateValue("LanguageId", SurveyEngine.Database.Model.LANGUAGE.GetItems().First(l => l.CODE == SelectedLanguageCode).ID);
            MessagingCenter.Send(this, "ShowLoginView");
        }

        private RelayCommand<string> _setLanguageCodeCommand;

        public RelayCommand<string> SetLanguageCodeCommand {
            get {
                return _setLanguageCodeCommand
                       ?? (_setLanguageCodeCommand = new RelayCommand<string>(
                       languageCode => {
                           SetLanguageCode(languageCode);
                       }));
            }
        }

        /// <summary>
        /// The raw flag code is stored, not the language code. SetImages derives the language code
        /// from it, so SetImages must run after SelectedFlag is set.
        /// </summary>
        private void SetLanguageCode(string languageCode) {
            IsConfirmEnabled = true;
            SelectedFlag = languageCode;
            SetImages();
        }

        /// <summary>
        /// A flag gets its selected picture only when SelectedFlag equals its code, and a property
        /// is assigned only when the compared source differs, which limits change notifications.
        /// Example: after tapping "be", ImageSourceBe gets the selected picture, the other four get
        /// plain ones, and the switch sets SelectedLanguageCode to "nl".
        /// </summary>
        private void SetImages() {
            if (ImageSourceNl != (ImageSource)(SelectedFlag == "nl" ? "vlaggen_nl_selected.png" : "vlaggen_nl.png")) {
                ImageSourceNl = SelectedFlag == "nl" ? "vlaggen_nl_selected.png" : "vlaggen_nl.png";
            }
            if (ImageSourceBe != (ImageSource)(SelectedFlag == "be" ? "vlaggen_be_selected.png" : "vlaggen_be.png")) {
                ImageSourceBe = SelectedFlag == "be" ? "vlaggen_be_selected.png" : "vlaggen_be.png";
            }
            if (ImageSourceUs != (ImageSource)(SelectedFlag == "us" ? "vlaggen_us_selected.png" : "vlaggen_us.png")) {
                ImageSourceUs = SelectedFlag == "us" ? "vlaggen_us_selected.png" : "vlaggen_us.png";
            }
            if (ImageSourceUk != (ImageSource)(SelectedFlag == "uk" ? "vlaggen_uk_selected.png" : "vlaggen_uk.png")) {
                ImageSourceUk = SelectedFlag == "uk" ? "vlaggen_uk_selected.png" : "vlaggen_uk.png";
            }
            if (ImageSourceSe != (ImageSource)(SelectedFlag == "se" ? "vlaggen_se_selected.png" : "vlaggen_se.png")) {
                ImageSourceSe = SelectedFlag == "se" ? "vlaggen_se_selected.png" : "vlaggen_se.png";
            }
            // A flag code outside these five, or null, matches no case and leaves
            // SelectedLanguageCode as it was.
            switch (SelectedFlag) {
                case "nl":
                case "be":
                    SelectedLanguageCode = "nl";
                    break;
                case "uk":
                    SelectedLanguageCode = "uk";
                    break;
                case "us":
                    SelectedLanguageCode = "us";
                    break;
                case "se":
                    SelectedLanguageCode = "se";
                    break;
            }
        }
    }
}
