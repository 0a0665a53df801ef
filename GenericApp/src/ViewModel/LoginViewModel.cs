/*
 * Runs the login screen. The constructor picks a language id from settings and loads the
 * translated labels. LoginCommand calls LogIn, which awaits IsLoginSuccessful and shows a
 * project-specific error when it returns false. A first login on a device turns the username into
 * a study id and subject id and stores the credentials. It then checks or registers the device in
 * SUBJECT_DEVICE, synchronizes under a progress dialog, refreshes survey events, notifications and
 * the timeline, and sends messages to open the main view. Shared state sits in CrossSettings, the
 * AppSettings singleton and the ISQLiteDatabase service.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Plugin.DeviceInfo;
using SurveyEngine;
using Acr.UserDialogs;
using SurveyEngine.Database.Model;
using SurveyEngine.Database;
using SurveyEngine.Other;

namespace GenericApp.ViewModel
{
    public class LoginViewModel : ViewModelBase
    {

        private string _userName = string.Empty;
        private string _userNameText;
        private string _passwordText;
        private string _loginText;


        private string _password;
        private bool _logInErrorVisible = false;

        private string _logInError;

        public LoginViewModel()
        {

            LogInErrorVisible = false;




            if (Constants.CurrentProject != Project.Project_CSP_Generic)
            {
                // Every project except Project_CSP_Generic has its language id overwritten with
                // the Netherlands value on each construction, so the read below returns that
                // value; the generic project keeps whatever was stored, or 0 when nothing was.
                CrossSettings.Current.AddOrUpdateValue("LanguageId", (int)TRANSLATION.Language.P_NETHERLANDS);
            }

            var languageId = CrossSettings.Current.GetValueOrDefault("LanguageId", 0);

            UserNameText = TRANSLATION.GetText((int)TRANSLATION.TranslationTexts.Username, languageId, TRANSLATION.TranslationType.Label);
            PasswordText = TRANSLATION.GetText((int)TRANSLATION.TranslationTexts.Password, languageId, TRANSLATION.TranslationType.Label);
            LoginText = TRANSLATION.GetText((int)TRANSLATION.TranslationTexts.Login, languageId, TRANSLATION.TranslationType.Label);

        }

        /// <summary>
        /// Each get reads the style from Factory.UiSettings again rather than caching it.
        /// </summary>
        public Style LabelStyle { get { return Factory.UiSettings.LabelStyleNormal; } }
        public Style EntryStyle { get { return Factory.UiSettings.EntryStyle; } }
        public Style ButtonStyle { get { return Factory.UiSettings.ButtonStyle; } }

        #region Properties

        public string UserName
        {
            get { return _userName; }

            set
            {
                _userName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string UserNameText
        {
            get { return _userNameText; }

            set
            {
                _userNameText = value;
                RaisePropertyChanged(() => UserNameText);
            }
        }

        public string PasswordText
        {
            get { return _passwordText; }

            set
            {
                _passwordText = value;
                RaisePropertyChanged(() => PasswordText);
            }
        }

        public string LoginText
        {
            get { return _loginText; }

            set
            {
                _loginText = value;
                RaisePropertyChanged(() => LoginText);
            }
        }


        public string Password
        {
            get { return _password; }

            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }


        public bool LogInErrorVisible
        {
            get { return _logInErrorVisible; }

            set
            {
                _logInErrorVisible = value;
                RaisePropertyChanged(() => LogInErrorVisible);
            }
        }

        public string LogInError
        {
            get { return _logInError; }

            set
            {
                _logInError = value;
                RaisePropertyChanged(() => LogInError);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each get builds a new RelayCommand bound to LogIn, with no can-execute check.
        /// </summary>
        public RelayCommand LoginCommand
        {
            get
            {
                return new RelayCommand(LogIn);

            }
        }

        #endregion


        #region Helper

        /// <summary>
        /// The using block disposes the indeterminate progress dialog only after the awaited sync
        /// finishes, so the dialog stays up for the whole synchronization.
        /// </summary>
        private async Task<bool> Sync(int subjectId, int studyId)
        {
            var progressConfig = new ProgressDialogConfig()
            {
                Title = "Laden van vragenlijst, even geduld a.u.b.",
                IsDeterministic = false
            };

            using (var progressDialog = UserDialogs.Instance.Progress(progressConfig))
            {
                progressDialog.Show();
                return await SyncAsync(subjectId, studyId, this.Password);
            }
        }


        /// <summary>
        /// Synchronize runs on a pool thread. The security key, subject id and study id are written
        /// to AppSettings only when it succeeds, and only then is the event and timeline refresh
        /// posted to the main thread.
        /// </summary>
        private async static Task<bool> SyncAsync(int subjectId, int studyId, string passWord)
        {
            return await Task.Run(() =>
            {
                if (Synchronization.Synchronize(subjectId, studyId, new ZalletroDatabase()))
                {
                    AppSettings.GetInstance().SecurityKey = passWord;
                    AppSettings.GetInstance().SubjectId = subjectId;
                    AppSettings.GetInstance().StudyId = studyId;

                    Device.BeginInvokeOnMainThread(SynchroniseSurveyPackageEventsOnUIThread);
                    return true;
                }
                return false;
            });

        }

        /// <summary>
        /// Reads SubjectId back from AppSettings, so it relies on SyncAsync having stored the id
        /// before posting this callback.
        /// </summary>
        private static void SynchroniseSurveyPackageEventsOnUIThread()
        {
            Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId);
            Factory.TimeLine.Update();
        }

        /// <summary>
        /// A true result covers real success and also the device-conflict and failed-sync paths,
        /// which have already set their own LogInError. Only false shows the generic message.
        /// </summary>
        async void LogIn()
        {
            var loggedIn = await IsLoginSuccessful();


            if (!loggedIn)
            {
                ShowLoginMessage();
            }

        }


        async Task<bool> IsLoginSuccessful()
        {
            // When a username is already stored on the device, the method returns false and LogIn
            // shows the login error message.
            if (string.IsNullOrEmpty(DependencyService.Get<ISQLiteDatabase>().GetUsername()))//first log in on this device
            {
                if (UserName.Split('.').Length == 3)//username consists of studyID.trialSiteNumber.subjectCode e.g. 27.15.0000002, subjectCode = 15.0000002
                {
                    var usernameSubStringIntoSubjectCode = UserName.Split('.')[1] + "." + UserName.Split('.')[2];
                    int studyId;//parse studyId to an int

                    // A first part that is not an integer, such as "x.15.0000002", fails TryParse
                    // and ends in the false return at the end of the outer block.
                    if (int.TryParse(UserName.Split('.')[0], out studyId))
                    {

                        var subjectId = new ZalletroDatabase().GetSubjectID(usernameSubStringIntoSubjectCode, studyId);

                        // All three conditions must hold; otherwise false is returned. The
                        // credentials are saved before the device check and the sync, and those
                        // paths delete them again when they reject the login.
                        if (subjectId > 0 && !string.IsNullOrEmpty(this.Password) && Connectivity.GetInstance().ConnectionAvailable(false))//new credentials, do backup
                        {
                            DependencyService.Get<ISQLiteDatabase>().SaveCredentials(subjectId.ToString(), this.Password);

                            // Resets the inclusion flag and shows the start-test questionnaire for
                            // the newly logged-in subject.
                            CrossSettings.Current.AddOrUpdateValue("IsIncluded", -1);
                            CrossSettings.Current.AddOrUpdateValue("IsStartTestQuestionnaireVisible", true);

                            // True here means the subject is bound to another device. The message
                            // is already set, so returning true skips both the sync and
                            // ShowLoginMessage.
                            if (CheckSubjectToDevice(subjectId)) //check if credentials are valid credentials for device
                                return true;


                            var didSync = await Sync(subjectId, studyId);

                            // On a failed sync, true is returned after setting the connection
                            // message so that LogIn does not replace it with the generic one.
                            if (!didSync)
                            {
                                DependencyService.Get<ISQLiteDatabase>().DeleteCredentials();
                                LogInErrorVisible = true;
                                LogInError = @"Op dit moment is er slechte verbinding. Probeer a.u.b. opnieuw.";
                                return true;
                            }

                            // Uses the password read back from the credentials store that was just
                            // saved.
                            Synchronization.SynchronizationInstance.SynchronizeQuestionValuesInBackground(subjectId, DependencyService.Get<ISQLiteDatabase>().GetPassword());

                            // When the sync succeeded, SyncAsync has also posted a UI-thread
                            // callback that runs SurveyPackageEvents and TimeLine.Update for the
                            // same subject.
                            Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(subjectId);
                            #region Custom

                            Factory.NotificationPlanner.CreateNotifications();

                            Factory.TimeLine.Update();

                            CustomLogging.Log(AppSettings.GetInstance().SubjectId,
                                "Logging succeeded, MessagingCenter showmainview called in LoginViewModel");



                            // Sent in this order: first the request for the main view, then the
                            // request to start the startup questionnaire.
                            MessagingCenter.Send(this, "ShowMainView");
                            MessagingCenter.Send(this, "StartStartupQuestionnaire");

                            #endregion
                            return true;
                        }
                        return false;
                    }

                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the subject is registered on a different device. Example: if a
        /// row exists for this device and subject, the count is 1 and false is returned with no
        /// changes. If instead exactly one row exists for the subject elsewhere, credentials are
        /// deleted and true is returned. Otherwise a new row is inserted and false is returned.
        /// </summary>
        bool CheckSubjectToDevice(int subjectId)
        {
            var deviceId = DependencyService.Get<ISQLiteDatabase>().GetDeviceId();
            // Doubling single quotes lets the device id sit inside the quoted SQL literal; a null
            // id becomes an empty string.
            var escapedDeviceId = (deviceId ?? string.Empty).Replace("'", "''");
            var query =
                "SELECT COUNT (*) FROM SUBJECT_DEVICE WHERE DEVICE_ID = '" + escapedDeviceId + "' AND SUBJECT_ID = " + subjectId;

            int count = new ZalletroDatabase().ExecuteScalarInt(query);
            if (count != 1)
            {
                query = "SELECT COUNT (*) FROM SUBJECT_DEVICE WHERE SUBJECT_ID = " + subjectId;
                count = new ZalletroDatabase().ExecuteScalarInt(query);//hetzelfde proefpersoon account op een ander device
                if (count == 1)
                {
                    DependencyService.Get<ISQLiteDatabase>().DeleteCredentials();
                    LogInErrorVisible = true;
                    LogInError = @"De gebruiker is al geregistreerd op een ander device. Probeer opnieuw a.u.b.";
                    return true;
                }
                // The new row id is the current maximum plus one, for example 7 becomes 8. When
                // the scalar query yields -1, the id starts at 1.
                query = "SELECT MAX (ID) FROM SUBJECT_DEVICE";
                var id = new ZalletroDatabase().ExecuteScalarInt(query);//nog niet geregistreerd, eerste keer
                var dictSubjectDevice = new Dictionary<string, object>
                            {
                                {"ID", (id==-1) ? 1: ++id},
                                {"DEVICE_ID", deviceId},
                                {"SUBJECT_ID", subjectId},
                                {"MODEL", CrossDeviceInfo.Current.Model}
                            };
                new ZalletroDatabase().ExecuteInsert("SUBJECT_DEVICE", dictSubjectDevice);
            }
            return false;
        }

        /// <summary>
        /// The error is made visible for every project. A project missing from the switch keeps the
        /// previous LogInError text. RCC_ESM_NL gets a fixed Dutch sentence instead of a
        /// translation lookup.
        /// </summary>
        private void ShowLoginMessage()
        {
            LogInErrorVisible = true;
            switch (Constants.CurrentProject)
            {
                case Project.Tender:
                case Project.Project_CSP_Generic:
                case Project.RCC_RONDOM_ADULT_NL:
                case Project.RCC_RONDOM_CHILD_NL:
                case Project.RCC_RONDOM_INTERVENTION_NL:
                case Project.RCC_RONDOM_PARENT_NL:
                {
                    LogInError = TRANSLATION.GetText((int)TRANSLATION.TranslationTexts.LoginMessageNoCredentialsOrWrongCredentials, TRANSLATION.TranslationType.Label);
                    break;
                }
                case Project.RCC_ESM_NL:
                {
                    LogInError = @"Het inloggen is niet gelukt. Probeer opnieuw a.u.b.";
                    break;
                }
            }
        }

        #endregion


    }
}
