/*
 * Backs the study info screen. It shows the study name, looked up by the StudyId stored in
 * settings, and contact texts from translation entries 4 to 7. The participant code is fetched on
 * a background task and then posted to the UI thread. The command sends "ShowMainView" through
 * MessagingCenter.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    public class InfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Das Befehl setzen um das Hauptfenster zu aktivieren.
        /// </summary>
        private RelayCommand _mainScreenCommand;

        public string InfoAppName { get; set; }

        public Style ButtonStyle { get { return Factory.UiSettings.ButtonStyle; } }

        public Style LabelStyle { get { return Factory.UiSettings.LabelStyleNormal; } }

        /// <summary>
        /// Looked up on every read with no change notification, so a binding takes the value
        /// current when it reads.
        /// </summary>
        public string InfoResearcher { get { return TRANSLATION.GetText(5, TRANSLATION.TranslationType.QuestionIntroduction); } }

        public string InfoTelephoneNumber { get { return TRANSLATION.GetText(6, TRANSLATION.TranslationType.QuestionIntroduction); } }

        private string _infoRegistrationId;
        public string InfoRegistrationId
        {
            get { return _infoRegistrationId; }
            set { _infoRegistrationId = value; RaisePropertyChanged(() => InfoRegistrationId); }
        }

        public string InfoEmail { get { return TRANSLATION.GetText(7, TRANSLATION.TranslationType.QuestionIntroduction); } }

        public string MainForm { get { return TRANSLATION.GetText(4, TRANSLATION.TranslationType.QuestionIntroduction); } }

        /// <summary>
        /// A phone gets 15, and every other idiom, such as a tablet, gets 25.
        /// </summary>
        public int FontSize { get { return Device.Idiom == TargetIdiom.Phone ? 15 : 25; } }

        public InfoViewModel()
        {
            // Falls back to 0 when no StudyId has ever been stored.
            int studyId = Plugin.Settings.CrossSettings.Current.GetValueOrDefault<int>("StudyId", 0);
            STUDY_INFO studyInfo = STUDY_INFO.GetItem(studyId);
            InfoAppName = studyInfo.NAME;
            // Not awaited: the constructor returns while InfoRegistrationId is still null, and an
            // exception in GetRegistrationId stays inside the unobserved task.
            Task.Run(() => GetRegistrationId());
        }

        private void GetRegistrationId()
        {
            ZalletroDatabase database = new ZalletroDatabase();
            string registrationId = database.GetRegistrationID(AppSettings.GetInstance().SubjectId);

            // The bound property is set on the main thread because RaisePropertyChanged updates
            // the UI bindings.
            Device.BeginInvokeOnMainThread(() =>
            {
                InfoRegistrationId = "Gebruikerscode: " + registrationId;
            });
        }

        public RelayCommand MainScreenCommand
        {
            get { return _mainScreenCommand ?? (_mainScreenCommand = new RelayCommand(ShowMainScreen)); }
        }

        private void ShowMainScreen()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainScreen called in InfoViewModel.");
            // Sent with InfoViewModel as the sender type and no payload, so subscribers must
            // register for that type and message name.
            MessagingCenter.Send(this, "ShowMainView");
        }
    }
}
