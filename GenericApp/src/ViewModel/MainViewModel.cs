/*
 * Drives the home screen as one shared view model: every call to GetInstance refreshes the
 * timeline and works out which of three layouts is shown (image buttons, text with a button, or
 * text only). It also decides which questionnaire images are enabled or greyed out, and whether
 * the survey commands can run. The start commands and the MessagingCenter messages from other view
 * models for the test and startup questionnaires all end in StartSurvey. StartSurvey builds a
 * '$'-separated page key and sends it as a navigation message. Each status update also starts a
 * 500 ms timer that retries background synchronisation of answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;

using Plugin.Settings;

using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    /// <summary>
    /// Only GetInstance can create it, because the constructor is private, so the MessagingCenter
    /// subscriptions made in the constructor exist once.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Survey ids of the questionnaires on the main view, as the engines map them.
        /// </summary>
        public enum SurveyPages
        {
            Beepsurvey = 1,
            MorningSurvey = 1000,
            MeasureDortebexCounter = 2000
        }

        #region Backing Variables

        /// <summary>
        /// Main page from the survey engine; its PageId is the page number put into the navigation
        /// key when survey 1 or 2 is started, so it must be current before those commands run.
        /// </summary>
        private SurveyEngine.Models.Page _page;

        private bool _isStartTestQuestionnaireVisible;
        private bool _isNormalViewVisible;
        private bool _isTextOnlyVisible;
        private bool _isTextWithButtonVisible;
        
        private string _buttonText;
        private string _displayText;
        
        private string _vragenLijstSourceImage;
        private string _ontlastingSourceImage;
        private string _medicineListSourceImage;
        
        private ImageSource _morningQuestionnaire;
        private ImageSource _beepQuestionnaire;
        private ImageSource _testQuestionnaire;

        #endregion

        #region Singleton
        
        private static MainViewModel Instance { get; set; }

        /// <summary>
        /// Creates the instance lazily and refreshes its status on every call, so callers always
        /// get current flags; on the first call the constructor has already run UpdateStatus, so
        /// the status is computed twice.
        /// </summary>
        public static MainViewModel GetInstance()
        {
            if (Instance == null)
            {
                Instance = new MainViewModel();
            }
            
            Instance.UpdateStatus();
            
            return Instance;
        }

        #endregion
        
        #region Constructor

        /// <summary>
        /// Backing flags for the CanExecute checks of the two start commands; they start true and
        /// are reset to true whenever the image-button view is shown, before the project rules
        /// narrow them.
        /// </summary>
        private bool _canStartSurvey1 = true;
        private bool _canStartSurvey2 = true;

        private MainViewModel()
        {
            Factory.TimeLine.Update();

            ResetPage();
            // Both questionnaire images start in their disabled variant; the returned language
            // code is reused for the test image, e.g. code 'en' gives 'vragen_test_en.png'.
            var language = SetQuestionnaireImages(false, false);

            TestQuestionnaire = "vragen_test_" + language + ".png";

            // Device.OnPlatform runs the first action on iOS and the second on Android: iOS always
            // uses the normal image, Android picks the '_large' variant for any idiom other than
            // phone, and on other platforms neither runs and the property stays null.
            Device.OnPlatform(() => OntlastingSourceImage = "Ontlasting_avond.png",
                              () => OntlastingSourceImage = Device.Idiom == TargetIdiom.Phone ? "Ontlasting_avond.png" : "Ontlasting_avond_large.png");

            Device.OnPlatform(() => MedicineListSourceImage = "MedicineList_avond.png",
                              () => MedicineListSourceImage = Device.Idiom == TargetIdiom.Phone ? "MedicineList_avond.png" : "MedicineList_avond_large.png");
            
            // The singleton stays subscribed for the app's lifetime, so the background and login
            // view models can start the test and startup questionnaires by message without holding
            // a reference to this class.
            MessagingCenter.Subscribe<BackgroundViewModel>(this, "StartTestSurvey", (p) => { StartTestQuestionnaire(); });
            MessagingCenter.Subscribe<LoginViewModel>(this, "StartStartupQuestionnaire", (p) => { StartStartupQuestionnaire(); });

            UpdateStatus();
        }

        public void ResetPage()
        {
            //Resetting the page is important because the page is read by the questions buttons
            _page = Factory.Engine().GetMainPage();
        }

        #endregion

        #region Properties

        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        public Style ButtonStyle
        {
            get { return Factory.UiSettings.ButtonStyle; }
        }

        public bool IsStartTestQuestionnaireVisible
        {
            get { return _isStartTestQuestionnaireVisible; }
            set { Set(() => IsStartTestQuestionnaireVisible, ref _isStartTestQuestionnaireVisible, value); }
        }

        /// <summary>
        /// After UpdateStatus exactly one of these three visibility flags is true, and the view
        /// shows the matching layout.
        /// </summary>
        public bool IsNormalViewVisible
        {
            get { return _isNormalViewVisible; }
            set { Set(() => IsNormalViewVisible, ref _isNormalViewVisible, value); }
        }

        public bool IsTextOnlyVisible
        {
            get { return _isTextOnlyVisible; }
            set { Set(() => IsTextOnlyVisible, ref _isTextOnlyVisible, value); }
        }

        public bool IsTextWithButtonVisible
        {
            get { return _isTextWithButtonVisible; }
            set { Set(() => IsTextWithButtonVisible, ref _isTextWithButtonVisible, value); }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set { Set(() => ButtonText, ref _buttonText, value); }
        }

        public string DisplayText
        {
            get { return _displayText; }
            set { Set(() => DisplayText, ref _displayText, value); }
        }

        public string VragenLijstSourceImage
        {
            get { return _vragenLijstSourceImage; }
            set { Set(() => VragenLijstSourceImage, ref _vragenLijstSourceImage, value); }
        }
        
        public string OntlastingSourceImage
        {
            get { return _ontlastingSourceImage; }
            set { Set(() => OntlastingSourceImage, ref _ontlastingSourceImage, value); }
        }
        
        public string MedicineListSourceImage
        {
            get { return _medicineListSourceImage; }
            set { Set(() => MedicineListSourceImage, ref _medicineListSourceImage, value); }
        }
        
        public ImageSource MorningQuestionnaire
        {
            get { return _morningQuestionnaire; }
            set { Set(() => MorningQuestionnaire, ref _morningQuestionnaire, value); }
        }

        public ImageSource BeepQuestionnaire
        {
            get { return _beepQuestionnaire; }
            set { Set(() => BeepQuestionnaire, ref _beepQuestionnaire, value); }
        }
        
        public ImageSource TestQuestionnaire
        {
            get { return _testQuestionnaire; }
            set { Set(() => TestQuestionnaire, ref _testQuestionnaire, value); }
        }

        #endregion  
        
        #region StartSurvey1Command
        
        private RelayCommand _startSurvey1Command;
        public RelayCommand StartSurvey1Command
        {
            get
            {
                // Created on first access and cached; bound controls query CanStartSurvey1, and
                // UpdateStatus calls RaiseCanExecuteChanged to make them check it again.
                return _startSurvey1Command ?? (_startSurvey1Command = new RelayCommand(StartSurvey1, CanStartSurvey1));
            }
        }

        private void StartSurvey1()
        {
            var currentPageId = _page.PageId;
            
            // Survey 1 always uses survey id 1, unlike StartSurvey2, which asks the timeline; the
            // id is stored on the timeline before navigation.
            Factory.TimeLine.CurrentSurveyId = 1;
            StartSurvey(currentPageId, 1, true);
        }
        
        #endregion

        #region StartSurvey2Command
        
        private RelayCommand _startSurvey2Command;
        public RelayCommand StartSurvey2Command
        {
            get
            {
                return _startSurvey2Command ?? (_startSurvey2Command = new RelayCommand(StartSurvey2, CanStartSurvey2));
            }
        }

        private void StartSurvey2()
        {
            var currentPageId = _page.PageId;
                        
            // The timeline chooses which survey is due now; storing it in CurrentSurveyId first
            // keeps the timeline and the navigation key on the same survey.
            Factory.TimeLine.CurrentSurveyId = Factory.TimeLine.GetCurrentSurveyIdForQuestionnaire();
            StartSurvey(currentPageId, Factory.TimeLine.CurrentSurveyId, true);
        }

        #endregion

        #region StartTestQuestionnaireCommand and StartStartupQuestionnaire

        private RelayCommand _startTestQuestionnaireCommand;
        public RelayCommand StartTestQuestionnaireCommand
        {
            get
            {
                return _startTestQuestionnaireCommand ?? (_startTestQuestionnaireCommand = new RelayCommand(StartTestQuestionnaire));
            }
        }
        
        private void StartTestQuestionnaire()
        {
            // Reads the test survey id of the study stored under the StudyId setting (0 when
            // unset) and opens it at page 0 with saving off, so a test run sends
            // 'PageToViewWithoutSaving'.
            var testSurveyId = STUDY_INFO.GetItem(CrossSettings.Current.GetValueOrDefault("StudyId", 0)).TEST_SURVEY_ID;
            
            StartSurvey(0, testSurveyId, false);
        }

        private void StartStartupQuestionnaire()
        {
            var studyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
            var startSurveyId = STUDY_INFO.GetItem(studyId).START_SURVEY_ID;

            // Opens the startup questionnaire only when the study defines one (id above 0) and no
            // stored answer belongs to its real survey id, so it is offered until answered; e.g.
            // if answers exist for the real id of survey 5, nothing happens.
            if (QUESTION_VALUES.GetItems().Where(q => q.SURVEY_ID == Factory.Engine().GetRealSurveyId(startSurveyId)).Any() == false && startSurveyId > 0)
            {
                StartSurvey(0, startSurveyId, true);
            }
        }

        #endregion

        #region GetStatusCommand

        /// <summary>
        /// Set only in UpdateStatus when the text-with-button layout is shown; running it repeats
        /// UpdateStatus so the participant can check the status again.
        /// </summary>
        public RelayCommand GetStatusCommand { get; private set; }

        private void GetStatus()
        {
            UpdateStatus();
        }

        #endregion
        
        #region CanExecute

        private bool CanStartSurvey1()
        {
            return _canStartSurvey1;
        }

        private bool CanStartSurvey2()
        {
            return _canStartSurvey2;
        }

        #endregion

        #region Questionnaires

        /// <summary>
        /// Looks up the language code for the LanguageId setting (0 when unset) and builds both
        /// questionnaire image names from it; First throws InvalidOperationException when no
        /// LANGUAGE row has that id.
        /// </summary>
        private string SetQuestionnaireImages(bool morningImageEnabled, bool beepImageEnabled)
        {
            var languageId = CrossSettings.Current.GetValueOrDefault("LanguageId", 0);
            var language = LANGUAGE.GetItems().First(l => l.ID == languageId).CODE;

            // Disabled images get a '_disabled' suffix, e.g. code 'en' with the morning image
            // disabled gives 'vragen_ochtend_en_disabled.png'; the string converts implicitly to a
            // file ImageSource.
            MorningQuestionnaire = "vragen_ochtend_" + language + (morningImageEnabled ? "" : "_disabled") + ".png";
            BeepQuestionnaire = "vragen_beep_" + language + (beepImageEnabled ? "" : "_disabled") + ".png";

            return language;
        }

        #endregion
        #region Update Status

        /// <summary>
        /// Recomputes everything the home screen shows from the timeline status: first the layout,
        /// then either which questionnaires the current project enables (image-button layout) or
        /// the timeline's text (other layouts).
        /// </summary>
        public void UpdateStatus()
        {
            var timeLine = Factory.TimeLine;
            
            timeLine.Update();
             
            // All three layouts are hidden first so that only the one chosen by the switch ends up
            // visible.
            IsNormalViewVisible = false;
            IsTextWithButtonVisible = false;
            IsTextOnlyVisible = false;
            
            switch (timeLine.CurrentStatus)
            {
                //Status with ImageButtons and which are giving notifications
                case Timing.Status.SurveyOngoing:
                case Timing.Status.TreatmentOnGoing:
                {
                    IsNormalViewVisible = true;
                } break;
                //Status which are only displaying text with one button
                case Timing.Status.WaitingForInclusion:
                {
                    IsTextWithButtonVisible = true;
                    ButtonText = "Controleer Datum";
                } break;

                case Timing.Status.TreatmentNotStartedYet:
                {
                    IsTextWithButtonVisible = true;
                    ButtonText = "Controleer Datum";
                } break;

                // Any other status shows only the timeline's text, with no button.
                default:
                    IsTextOnlyVisible = true;
                    break;
            }

            //If Status has buttons and can notify, this part will determine if the questionnaires can be started
            if (IsNormalViewVisible)
            {
                // Both commands start enabled; the project cases below narrow them, and projects
                // without a case keep both enabled.
                _canStartSurvey1 = true;
                _canStartSurvey2 = true;

                switch (Constants.CurrentProject)
                {
                    //Questionnaires should be enabled at the right moment and thus based on the timeline
                    case Project.Welrivex:
                    case Project.MELVENEX:
                    case Project.JALDELIN:
                    {
                        // The test questionnaire button is shown only when the stored setting says
                        // so; it is false when the setting is absent.
                        IsStartTestQuestionnaireVisible = CrossSettings.Current.GetValueOrDefault("IsStartTestQuestionnaireVisible", false);

                        var isMorningQuestionnaireImageEnabled = Factory.TimeLine.IsMorningQuestionnaireImageEnabled;

                        // Even when the timeline allows the morning questionnaire, its image is
                        // greyed out when the answer store reports items for the current morning
                        // package event, meaning it was already answered.
                        if (isMorningQuestionnaireImageEnabled && QUESTION_VALUES.AreItemsForSurveyPackageEventIdAvailable(AppSettings.GetInstance().SubjectId, Factory.TimeLine.CurrentMorningSurveyPackageEventId, new List<int>()) == true)
                        {
                            isMorningQuestionnaireImageEnabled = false;
                        }

                        var isBeepQuestionnaireImageEnabled = Factory.TimeLine.IsBeepQuestionnaireImageEnabled;

                        if (isBeepQuestionnaireImageEnabled && QUESTION_VALUES.AreItemsForSurveyPackageEventIdAvailable(AppSettings.GetInstance().SubjectId, Factory.TimeLine.CurrentBeepSurveyPackageEventId, new List<int>()) == true)
                        {
                            isBeepQuestionnaireImageEnabled = false;
                        }

                        // The survey 1 flag takes the beep result and the survey 2 flag the morning
                        // result; raising CanExecuteChanged on both makes bound buttons read them again.
                        _canStartSurvey1 = isBeepQuestionnaireImageEnabled;
                        _canStartSurvey2 = isMorningQuestionnaireImageEnabled;
                        StartSurvey1Command.RaiseCanExecuteChanged();
                        StartSurvey2Command.RaiseCanExecuteChanged();
                        
                        SetQuestionnaireImages(isMorningQuestionnaireImageEnabled, isBeepQuestionnaireImageEnabled);
                    } break;

                    case Project.CFS:
                    case Project.Zaltezo:
                    case Project.Zambia:
                    {
                        // These projects use a single evening questionnaire image; iOS always gets
                        // the phone-size normal or disabled image, and Android devices that are
                        // not phones get the '_large' variant.
                        var normalImage = String.Empty;
                        Device.OnPlatform(() => normalImage = "vragenlijst_avond.png", () => normalImage = Device.Idiom == TargetIdiom.Phone ? "vragenlijst_avond.png" : "vragenlijst_avond_large.png");
                        var disableImage = String.Empty;
                        Device.OnPlatform(() => disableImage = "vragenlijst_avond_disabled.png", () => disableImage = Device.Idiom == TargetIdiom.Phone ? "vragenlijst_avond_disabled.png" : "vragenlijst_avond_disabled_large.png");
                    
                        // The questionnaire is enabled only when the subject's synchronised
                        // package events contain the timeline's current package event id; no match
                        // shows the disabled image and blocks survey 2.
                        var enabled = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).FirstOrDefault(sp => sp.SURVEY_PACKAGE_EVENT_ID == timeLine.CurrentSurveyPackageEventId) != null;

                        VragenLijstSourceImage = enabled ? normalImage : disableImage;
                        _canStartSurvey2 = enabled;
                        StartSurvey2Command.RaiseCanExecuteChanged();
                    } break;
                }
            }
            //Else if updated, determine which text to display
            else
            {
                // Text layouts show the timeline's text, while the image-button layout leaves
                // DisplayText as it was.
                DisplayText = timeLine.DisplayText;
            }

            if (IsTextWithButtonVisible) 
            {
                GetStatusCommand = new RelayCommand(GetStatus);
            }
            
            try
            {
                // Device.StartTimer calls the callback every 500 ms for as long as it returns
                // true, so synchronisation keeps retrying until it returns false; a failure while
                // scheduling is logged with the subject id and not rethrown.
                Device.StartTimer(TimeSpan.FromMilliseconds(500), SynchronizeItemsInBackground);
            }
            catch (Exception e)
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "Exception in SynchronizeQuestionValues: " + e);
            }
        }

        //Synchronise in background as soon as the internet connection is reachable again
        private bool SynchronizeItemsInBackground()
        {
            // Passes the subject id, security key and the timeline's event actions; the returned
            // flag decides whether the timer fires again.
            return Synchronization.SynchronizationInstance.SynchronizeItemsInBackground(AppSettings.GetInstance().SubjectId, 
                                                                                        AppSettings.GetInstance().SecurityKey,
                                                                                        Factory.TimeLine.EventActions);
        }

        #endregion

        #region Start Survey

        /// <summary>
        /// Shared end point of every start path: it marks the survey's package event on the
        /// timeline, builds the navigation key, logs it and sends it; saveAnswers chooses between
        /// 'PageToView' and 'PageToViewWithoutSaving'.
        /// </summary>
        private void StartSurvey(int currentPageId, int currentSurveyId, bool saveAnswers)
        {
            Factory.TimeLine.SetCurrentSurveyPackageEventId(currentSurveyId);

            // Key format is subject$survey$survey$page$survey, e.g. subject 12 starting survey 3
            // on page 7 gives '12$3$3$7$3'.
            var pageToView = AppSettings.GetInstance().SubjectId + "$" + currentSurveyId + "$" + currentSurveyId + "$" + currentPageId + "$" + currentSurveyId;

            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter PageToView called in MainViewModel, pageToView: " + pageToView);
            MessagingCenter.Send(this, saveAnswers ? "PageToView" : "PageToViewWithoutSaving", pageToView);
        }

        #endregion
    }
}
