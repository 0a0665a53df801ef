/*
 * Backs a web page screen. It supplies the translated main-screen button caption and the address
 * text, and its command logs the call with the subject id and then sends "ShowMainView".
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;

namespace GenericApp.ViewModel {

    public class CustomWebViewModel : ViewModelBase {

        public Style ButtonStyle {
            get {
                return Factory.UiSettings.ButtonStyle;
            }
        }

        /// <summary>
        /// Both texts are fetched through TRANSLATION.GetText on every get, using the BUTTON
        /// translation type, and raise no change notification.
        /// </summary>
        public string MainForm {
            get {
                return SurveyEngine.Database.Model.TRANSLATION.GetText((int)SurveyEngine.Database.Model.TRANSLATION.TranslationType.MAINFORM, SurveyEngine.Database.Model.TRANSLATION.TranslationType.BUTTON);
            }
        }

        public string WebUrl {
            get {
                return SurveyEngine.Database.Model.TRANSLATION.GetText((int)SurveyEngine.Database.Model.TRANSLATION.TranslationType.WEBURL, SurveyEngine.Database.Model.TRANSLATION.TranslationType.BUTTON);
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
        /// The log entry is written before the message is sent, so it is recorded even if a
        /// subscriber throws.
        /// </summary>
        private void ShowMainScreen() {
            SurveyEngine.CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainScreen called in CustomWebViewModel");
            MessagingCenter.Send(this, "ShowMainView");
        }
    }
}
