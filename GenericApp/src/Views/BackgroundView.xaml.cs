/*
 * Hosts one content container and swaps which child view it shows, driven by MessagingCenter
 * messages from the various view models. The constructor picks the first screen: with no stored
 * username it shows a no-internet screen or the start screen, and otherwise it restores the stored
 * credentials, starts a background sync, plans notifications and shows the main view. Survey
 * navigation messages carry a '$'-separated string that StartNextPage parses into a survey id and
 * page number; it then asks the engine for that page and shows it in a new PageView. The shared
 * _saveQuestions flag decides whether answers and formulas are stored. SubscribeEvents is not
 * called from the constructor, so the owner must call it for any of these messages to arrive, and
 * UnSubscribeEvents to stop them.
 */
using GenericApp.ViewModel;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using SurveyEngine.Models.Questions;
using SurveyEngine.Other;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Xamarin.Forms;

namespace GenericApp.Views
{
    /// <summary>
    /// Deze pagina (en pagina viewmodel) wordt als eerste getoond wanneer de app wordt gestart. De eerste keer dat de
    /// app wordt gestart is het noodzakelijk dat de app een internetverbinding heeft.
    /// Deze pagina bepaalt welke view in het scherm wordt getoond: het startscherm, het hoofdscherm, de pagina's van
    /// een vragenlijst, het infoscherm of het contactscherm.
    /// </summary>
    public partial class BackgroundView : ContentPage
    {
        /// <summary>
        /// View model of the survey page currently on screen, kept so the next StartNextPage call
        /// can dispose it before building its replacement.
        /// </summary>
        PageViewModel _oldPageViewModel;

        /// <summary>
        /// Subscribe to all Central Messages that this page will receive
        /// </summary>
        public void SubscribeEvents()
        {
            // Test survey entry: clears _saveQuestions so pages answered from here on are not
            // stored until the flag is set true again, by an end-of-survey label or by
            // ShowMainView.
            MessagingCenter.Subscribe<MainViewModel, String>(this, "PageToViewWithoutSaving", (p, e) =>
            {
                // DisplayAlert is not awaited, so the page switch below runs while the warning is
                // still open.
                DisplayAlert("Testvragenlijst", "Pas op, u start nu de testvragenlijst!", "OK");
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter PageToView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<MainViewModel, string>(this, PageToView)");
                this._saveQuestions = false;
                this.StartNextPage(e, true);
            });

            // isNextPage is false here, so the page number in the message is shown as is, and the
            // current page's answers are not saved.
            MessagingCenter.Subscribe<TableViewModel, String>(this, "PageToView", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter PageToView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<MainViewModel, string>(this, PageToView)");
                this.StartNextPage(e, false);
            });

            // Keeps the current save setting and passes isNextPage true, so the page number in the
            // message is raised by one before the page is fetched.
            MessagingCenter.Subscribe<MainViewModel, String>(this, "PageToView", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter PageToView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<MainViewModel, string>(this, PageToView)");
                this.StartNextPage(e, true);
            });

            // Replaces whatever is shown with a freshly built LoginView once a language has been
            // chosen.
            MessagingCenter.Subscribe<ChooseLanguageViewModel>(this, "ShowLoginView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowLoginView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<ChooseLanguageViewModel>(this, ShowLoginView)");
                content.Children.Clear();
                content.Children.Add(new LoginView());
            });

            MessagingCenter.Subscribe<LoginViewModel>(this, "ShowMainView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<LoginViewModel>(this, ShowMainView)");
                this.ShowMainView();
            });

            // Tooltip texts from text box, label and date questions arrive as the message argument
            // and are shown unchanged in an alert.
            MessagingCenter.Subscribe<TextBoxViewModel, String>(this, "ShowToolTip", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowToolTip received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<TextBoxViewModel, string>(this, ShowToolTip)");
                DisplayAlert("Voorbeeld", e, "OK");
            });

            MessagingCenter.Subscribe<LabelViewModel, String>(this, "ShowToolTip", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowToolTip received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<LabelViewModel, string>(this, ShowToolTip)");
                DisplayAlert("Voorbeeld", e, "OK");
            });

            MessagingCenter.Subscribe<DateViewModel, String>(this, "ShowToolTip", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowToolTip received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<DateViewModel, string>(this, ShowToolTip)");
                DisplayAlert("Voorbeeld", e, "OK");
            });

            MessagingCenter.Subscribe<PageViewModel>(this, "ShowMainView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<PageViewModel>(this, ShowMainView)");
                this.ShowMainView();
            });

            // Jumps to the given page without saving, and leaves _saveQuestions unchanged.
            MessagingCenter.Subscribe<TableViewModel, String>(this, "StartPageWithoutSaving", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPageWithoutSaving received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<TableViewModel, string>(this, StartPageWithoutSaving)");
                this.StartNextPage(e, false);
            });

            MessagingCenter.Subscribe<PageViewModel, String>(this, "StartPageWithoutSaving", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPageWithoutSaving received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<PageViewModel, string>(this, StartPageWithoutSaving)");
                this.StartNextPage(e, false);
            });

            // Saves the sending page's questions (only while _saveQuestions is true) before
            // jumping to the exact page number in the message.
            MessagingCenter.Subscribe<PageViewModel, String>(this, "StartPage", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<PageViewModel, string>(this, StartPage)");
                this.SaveQuestions(p);
                this.StartNextPage(e, false);
            });

            // The sender is not a PageViewModel, so no answers are saved before the jump.
            MessagingCenter.Subscribe<SimpleImageViewModel, String>(this, "StartPage", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<SimpleImageViewModel, string>(this, StartPage)");
                this.StartNextPage(e, false);
            });

            // Normal forward navigation: save the sending page first, then show the page after the
            // one named in the message.
            MessagingCenter.Subscribe<PageViewModel, String>(this, "StartNextPage", (p, e) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartNextPage received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<PageViewModel, string>(this, StartNextPage)");
                this.SaveQuestions(p);
                this.StartNextPage(e, true);
            });

	        MessagingCenter.Subscribe<BristolChartViewModel>(this, "ShowMainView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<BristolChartViewModel>(this, ShowMainView)");
		        this.ShowMainView();
	        });

            // Hides the icon and shows the InfoView supplied by Factory.UiSettings in place of the
            // current content.
            MessagingCenter.Subscribe<BackgroundViewModel>(this, "ShowInfoScreen", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowInfoScreen received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<BackgroundViewModel>(this, ShowInfoScreen)");
                ((BackgroundViewModel)BindingContext).IsIconVisible = false;
                content.Children.Clear();
                content.Children.Add(Factory.UiSettings.InfoView);
            });

            // Sets IsIconVisible to true before ShowMainView, which sets it to true again.
            MessagingCenter.Subscribe<CustomWebViewModel>(this, "ShowMainView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<CustomWebViewModel>(this, ShowMainView)");
                ((BackgroundViewModel)BindingContext).IsIconVisible = true;
                this.ShowMainView();
            });

            MessagingCenter.Subscribe<DisclaimerViewModel>(this, "ShowMainView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<DisclaimerViewModel>(this, ShowMainView)");
                ((BackgroundViewModel)BindingContext).IsIconVisible = true;
                this.ShowMainView();
            });

            MessagingCenter.Subscribe<InfoViewModel>(this, "ShowMainView", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<InfoViewModel>(this, ShowMainView)");
                this.ShowMainView();
            });

            // Each request builds a new ContactView, so the contact screen never keeps state
            // between visits.
            MessagingCenter.Subscribe<BackgroundViewModel>(this, "ShowContactScreen", (p) =>
            {
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowContactScreen received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<BackgroundViewModel>(this, ShowContactScreen)");
                ((BackgroundViewModel)BindingContext).IsIconVisible = false;
                content.Children.Clear();
                content.Children.Add(new ContactView());
            });
        }

	    /// <summary>
        /// Unsubscribe to all Central Messages that this page has subscribed to
        /// </summary>
        public void UnSubscribeEvents()
        {
            // Each call must repeat the sender type, argument type and message name of its
            // Subscribe call exactly, or that subscription stays registered. The
            // NoInternetViewModel subscription made in the constructor is not part of this list.
            MessagingCenter.Unsubscribe<TableViewModel, String>(this, "PageToView");
            MessagingCenter.Unsubscribe<MainViewModel, String>(this, "PageToView");
            MessagingCenter.Unsubscribe<MainViewModel, String>(this, "PageToViewWithoutSaving");
            MessagingCenter.Unsubscribe<LoginViewModel>(this, "ShowMainView");
            MessagingCenter.Unsubscribe<ChooseLanguageViewModel>(this, "ShowLoginView");
            MessagingCenter.Unsubscribe<TextBoxViewModel, String>(this, "ShowToolTip");
            MessagingCenter.Unsubscribe<LabelViewModel, String>(this, "ShowToolTip");
            MessagingCenter.Unsubscribe<DateViewModel, String>(this, "ShowToolTip");
            MessagingCenter.Unsubscribe<PageViewModel>(this, "ShowMainView");
            MessagingCenter.Unsubscribe<TableViewModel, String>(this, "StartPageWithoutSaving");
            MessagingCenter.Unsubscribe<PageViewModel, String>(this, "StartPageWithoutSaving");
            MessagingCenter.Unsubscribe<PageViewModel, String>(this, "StartPage");
            MessagingCenter.Unsubscribe<SimpleImageViewModel, String>(this, "StartPage");
            MessagingCenter.Unsubscribe<PageViewModel, String>(this, "StartNextPage");
            MessagingCenter.Unsubscribe<BristolChartViewModel>(this, "ShowMainView");
            MessagingCenter.Unsubscribe<BackgroundViewModel>(this, "ShowInfoScreen");
            MessagingCenter.Unsubscribe<CustomWebViewModel>(this, "ShowMainView");
            MessagingCenter.Unsubscribe<DisclaimerViewModel>(this, "ShowMainView");
            MessagingCenter.Unsubscribe<InfoViewModel>(this, "ShowMainView");
            MessagingCenter.Unsubscribe<BackgroundViewModel>(this, "ShowContactScreen");
        }

        /// <summary>
        /// True while answers may be stored. Only the test-survey message sets it to false;
        /// CheckIfSurveyCompleted and ShowMainView set it back to true.
        /// </summary>
        bool _saveQuestions;

        public BackgroundView()
        {
            InitializeComponent();
            // Set before anything else because the rest of the class casts BindingContext to
            // BackgroundViewModel.
            this.BindingContext = new BackgroundViewModel();
            // perform web connectivity check and save the result
            Connectivity.GetInstance().CheckConnectionAvailability();
            this._saveQuestions = true;
            // When the SURVEY_PACKAGE_EVENT table does not exist, the stored credentials are
            // deleted before the username is read below.
            if (!SURVEY_PACKAGE_EVENT.TableExists())
            {
                DependencyService.Get<ISQLiteDatabase>().DeleteCredentials();
            }
            
            var username = DependencyService.Get<ISQLiteDatabase>().GetUsername();
            // If a username does not exist yet: show start screen
            if (string.IsNullOrEmpty(username))
            {
                // Start screen only works when there is an internet connection available
                // If not, show a very basic screen that only allows you to close the app

                var allowUserToContinue = Connectivity.GetInstance().ConnectionAvailable(true);

                // The || short-circuits, so language synchronisation is only attempted when a
                // connection is available. If either step fails, NoInternetView is shown.
                if (!allowUserToContinue || !Synchronization.SynchronizeLanguages(new ZalletroDatabase())) 
                {
                    // No internet connection or the language synchronisation failed
                    content.Children.Add(new NoInternetView());

                    // Check if user should go to explanation screen
                    MessagingCenter.Subscribe<NoInternetViewModel>(this, "ShowLogInView", (p) =>
                    {
                        // This handler is registered only on the no-connection path, so its
                        // message has an effect only after NoInternetView was shown.
                        CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowMainView received in BackgroundViewModel.xaml.cs, MessagingCenter.Subscribe<NoInternetViewModel>(this, ShowMainView)");
                        // Children are not cleared first, so StartView is added next to the
                        // NoInternetView that is already in content.
                        content.Children.Add(Factory.UiSettings.StartView);
                    });
                }
                else
                {
                    // Connection and language sync succeeded, so the start screen is shown right
                    // away.
                    content.Children.Add(Factory.UiSettings.StartView);
                }
            }
            // If username exists
            else
            {
                // Perform synchronisation in the background, but do not wait for it for the user to continue
                // Synchonisation can take some time, so we should not show this to the user
                Synchronization.SynchronizationInstance.SynchronizeQuestionValuesInBackground(Convert.ToInt32(username), DependencyService.Get<ISQLiteDatabase>().GetPassword());

                ((BackgroundViewModel)BindingContext).IsIconVisible = true;

                // The stored username is a numeric subject id. Convert.ToInt32 throws
                // FormatException on a non-numeric value, and the background sync call above does
                // the same conversion.
                AppSettings.GetInstance().SubjectId = Convert.ToInt32(DependencyService.Get<ISQLiteDatabase>().GetUsername());
                // SecurityKey set here is the key SaveQuestions later passes to the engine.
                AppSettings.GetInstance().SecurityKey = DependencyService.Get<ISQLiteDatabase>().GetPassword();

                // Logged after SubjectId is assigned, so the entry carries the real subject id.
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "Credentials known, show mainview.");

                // Plan notifications during the full profiling course
                Factory.NotificationPlanner.CreateNotifications();

                // Returning users go straight to the main view and skip the start screen.
                content.Children.Add(Factory.UiSettings.MainView);
            }
        }

        /// <summary>
        /// Ga naar de opgegeven of volgende pagina
        /// </summary>
        /// <param name="e"></param>
        private void StartNextPage(String e, bool isNextPage)
        {
            // The previous page's view model is disposed and its reference dropped before the
            // forced collections, so those collections can reclaim it.
            _oldPageViewModel?.Dispose();
            _oldPageViewModel = null;
            // Three forced full collections and a wait for pending finalizers run on the calling
            // thread before the new page is built. The UI is blocked for as long as they take.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
            ((BackgroundViewModel)BindingContext).IsIconVisible = false;

            // Expected format has at least five '$'-separated fields: index 3 is the page number
            // and index 4 the survey id. For "a$b$c$2$17", survey 17 and page 2 are used. Fewer
            // fields throw IndexOutOfRangeException, and non-numeric ones throw FormatException.
            string[] values = e.Split(new char[] { '$' });

            int currentSurveyId = Convert.ToInt32(values[4]);
            int pageNumber = Convert.ToInt32(values[3]);

            // First throws InvalidOperationException when no META_ITEM has this survey id.
            META_ITEM mi = DatabaseSync.GetInstance().MetaItems().First(x => x.ITEM_ID == currentSurveyId);

            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter HeaderImage called in StartNextPage, BackGroundViewModel.xaml.cs");
            // The survey's META_ITEM text is broadcast as the header image value for listeners of
            // "HeaderImage".
            MessagingCenter.Send(this, "HeaderImage", mi.TEXT);
            

            // With isNextPage true, the message names the page just finished. In the example
            // above, page 2 becomes page 3.
            if (isNextPage)
            {
                pageNumber++;
            }

            // Page 1 starts the survey in the engine. Page 1 is reached either by a message naming
            // page 1 with isNextPage false, or page 0 with isNextPage true.
            if (pageNumber == 1)
            {
                Factory.Engine().StartSurvey(currentSurveyId);
            }

            // Get 'next' page
            SurveyEngine.Models.Page p = Factory.Engine().GetNextPage(pageNumber, currentSurveyId, pageNumber);

            // Only the page's questions are carried over. This instance becomes _oldPageViewModel,
            // so the next navigation disposes it.
            _oldPageViewModel = new PageViewModel()
            {
                Questions = p.Questions
            };

            // The completion check runs on the new page before it is shown, so an end-of-survey
            // label triggers saving and completion as soon as that page is reached.
            this.CheckIfSurveyCompleted(_oldPageViewModel);

            PageView pageView = new PageView
            {
                BindingContext = _oldPageViewModel
            };

            // Clearing first means content never holds more than this one page view.
            content.Children.Clear();
            content.Children.Add(pageView);
        }

        /// <summary>
        /// Update de main view
        /// </summary>
        public void UpdateStatus()
        {
            // On empty content, FirstOrDefault gives null and Any is false, so control falls
            // through to the validity check.
            View firstView = content.Children.FirstOrDefault();

            if (content.Children.Any())
            {
                // When one of the three main view types is on top, only its binding is refreshed
                // to the shared MainViewModel instance and the timeline check is skipped.
                if (firstView is MainViewTender || firstView is MainViewPersuade || firstView is MainViewMeasure)
                {
                    firstView.BindingContext = MainViewModel.GetInstance();
                    return;
                }
            }
            // Check if survey on this day are over (not the survey package)
            if (Factory.TimeLine.IsSurveyStillValid() == false)
            {
                // Any other screen, including a survey page, is replaced by the main view once the
                // timeline reports that today's survey is no longer valid.
                ShowMainView();
            }
        }
        /// <summary>
        /// Save the questions (unless we are in a test survey)
        /// </summary>
        /// <param name="p"></param>
        private void SaveQuestions(PageViewModel p)
        {
            // Answers are stored under the timeline's current survey package event id and
            // encrypted with or keyed by the SecurityKey taken from AppSettings. During a test
            // survey nothing is written.
            if (this._saveQuestions)
            {
                Factory.Engine().SaveQuestions(p.Questions, Factory.TimeLine.CurrentSurveyPackageEventId, AppSettings.GetInstance().SecurityKey);
            }
        }

        /// <summary>
        /// Check if survey has been completed
        /// </summary>
        /// <param name="p"></param>
        private void CheckIfSurveyCompleted(PageViewModel p)
        {
            // A null page view model is ignored, so no formulas are evaluated and nothing is
            // saved.
            if (p == null)
            {
                return;
            }

            // Formula questions on the page are evaluated before the end-of-survey check below.
            CheckFormula(p.Questions);

            foreach (Question question in p.Questions)
            {
                // A Label question with CommentType "Ldot" marks the end of a survey. When saving
                // is on, the page is saved, end-of-survey formulas are checked including today,
                // and the survey is marked completed. Each such label on a page repeats all three
                // steps.
                if (question.ControlType == ControlType.Label && question.CommentType == "Ldot" && this._saveQuestions)
                {
                    this.SaveQuestions(p);
                    Factory.TimeLine.CheckFormulaAtEndOfSurvey(includeToday: true);
                    Factory.TimeLine.SurveyCompleted();
                }

                // Runs after the save check, so a test survey's final page is not saved, yet
                // saving is switched back on for whatever comes next.
                if (question.ControlType == ControlType.Label && question.CommentType == "Ldot")
                {
                    this._saveQuestions = true;
                }
            }
        }

        private void CheckFormula(List<SurveyEngine.Models.Questions.Question> questions)
        {
            foreach (var question in questions)
            {
                // Only questions whose CommentType is "Formula" are evaluated, and none while a
                // test survey is running.
                if (question.CommentType != "Formula") continue;
                if (!this._saveQuestions) continue;
                // Reads all stored question values and keeps those for this question's survey in
                // the current survey package event. The read is repeated for each formula
                // question.
                var questionValues = QUESTION_VALUES.GetItems().Where(qv => qv.SURVEY_ID == question.SurveyId && qv.SURVEY_PACKAGE_EVENT_ID == Factory.TimeLine.CurrentSurveyPackageEventId).ToList();
                
                // The question's Comment holds the formula text. The out result is discarded, so
                // only the side effects of CalculateFormula matter here.
                Factory.TimeLine.CalculateFormula(question.Comment, question.SurveyId, questionValues, true, out var _);
            }
        }

        /// <summary>
        /// Go to main view, after each event is completed
        /// </summary>
        private void ShowMainView()
        {
            // Returning to the main view always ends test mode, so the next survey saves its
            // answers.
            this._saveQuestions = true;

	        // Show begin of survey
            ((BackgroundViewModel)BindingContext).IsIconVisible = true;
	        // Resets the engine so the next survey starts from a clean state.
	        Factory.Engine().Reset();

	        // Set header graphic initially
	        ((BackgroundViewModel)BindingContext).HeaderImageFileName = "PERSUADE";

	        // An empty string is sent as the header image value, unlike StartNextPage, which sends
	        // the survey's META_ITEM text.
	        MessagingCenter.Send(this, "HeaderImage", string.Empty);

	        // Any survey page, info, contact or login view is removed before the main view is
	        // added.
	        content.Children.Clear();
            content.Children.Add(Factory.UiSettings.MainView);
        }
    }
}
