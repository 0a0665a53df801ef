/*
 * Backs the disclaimer page with styles, a device-dependent font size and translated texts. Its
 * command logs and then sends "ShowMainView" to return to the main screen. The class does not
 * derive from ViewModelBase and raises no change notifications, so bindings get no update if these
 * values change later.
 */
namespace GenericApp.ViewModel {
    using Xamarin.Forms;
    using GalaSoft.MvvmLight.Command;

    public class DisclaimerViewModel {

        public Style ButtonStyle {
            get {
                return Factory.UiSettings.ButtonStyle;
            }
        }

        public Style LabelStyle {
            get {
                return Factory.UiSettings.LabelStyleNormal;
            }
        }

        /// <summary>
        /// Phones get 15, and every other idiom, such as a tablet or desktop, gets 25.
        /// </summary>
        public int FontSize {
            get {
                return Device.Idiom == TargetIdiom.Phone ? 15 : 25;
            }
        }

        /// <summary>
        /// Each text is looked up through TRANSLATION.GetText on every get. All of them pass the
        /// BUTTON translation type, and only the first argument varies.
        /// </summary>
        public string MainForm {
            get {
                return SurveyEngine.Database.Model.TRANSLATION.GetText((int)SurveyEngine.Database.Model.TRANSLATION.TranslationType.MAINFORM, SurveyEngine.Database.Model.TRANSLATION.TranslationType.BUTTON);
            }
        }

        public string Disclaimer {
            get {
                return SurveyEngine.Database.Model.TRANSLATION.GetText((int)SurveyEngine.Database.Model.TRANSLATION.TranslationType.DISCLAIMER, SurveyEngine.Database.Model.TRANSLATION.TranslationType.BUTTON);
            }
        }

        public string Partner1 {
            get {
                return SurveyEngine.Database.Model.TRANSLATION.GetText((int)SurveyEngine.Database.Model.TRANSLATION.TranslationType.PARTNER1, SurveyEngine.Database.Model.TRANSLATION.TranslationType.BUTTON);
            }
        }

        public string Partner2 {
            get {
                return SurveyEngine.Database.Model.TRANSLATION.GetText((int)SurveyEngine.Database.Model.TRANSLATION.TranslationType.PARTNER2, SurveyEngine.Database.Model.TRANSLATION.TranslationType.BUTTON);
            }
        }

        private RelayCommand _mainScreenCommand;

        public RelayCommand MainScreenCommand {
            get {
                return _mainScreenCommand
                    ?? (_mainScreenCommand = new RelayCommand(
                    () => {
                        ShowMainScreen();
                    }));
            }
        }

        /// <summary>
        /// Logs with the current subject id before sending, so the entry exists even if a
        /// subscriber throws.
        /// </summary>
        private void ShowMainScreen() {
            SurveyEngine.CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainScreen called in DisclaimerViewModel");
            MessagingCenter.Send(this, "ShowMainView");
        }
    }
}
