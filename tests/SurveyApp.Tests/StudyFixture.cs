using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.OS;
using GenericApp;
using GenericApp.ViewModel;
using Microsoft.Data.Sqlite;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Other;
using Xamarin.Forms;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// The app in this process as another study's app head would run it: Xamarin.Forms on the Android
    /// stand-in, Constants.CurrentProject set before the classes are used, a fresh app data folder,
    /// and a participant logged in through the LoginViewModel, whose main view is then made. Dispose
    /// sets the Tender study and the test data folder back. Use it in the QuestionEngine collection
    /// (HOME and the project are process-wide).
    /// </summary>
    sealed class Study : IDisposable
    {
        private readonly SynchronizationContext _testContext = SynchronizationContext.Current;
        private readonly string _home = Path.Combine(Path.GetTempPath(), "study-tests-" + Guid.NewGuid().ToString("N"));

        static Study()
        {
            if (Looper.MainLooper == null)
            {
                // No test thread runs the main looper: the thread keeps its own context.
                var context = SynchronizationContext.Current;
                Looper.PrepareMainLooper();
                SynchronizationContext.SetSynchronizationContext(context);
            }
            // Loaded first, so that Forms.Init finds its [assembly: Dependency] registrations.
            typeof(global::App.Droid.SQLiteAndroid).Assembly.GetTypes();
            Forms.Init(Android.App.Application.Context, null);
        }

        private Study(Project project)
        {
            // The app's service calls wait for their completion, which the client posts to the
            // caller's context: on the test's (xunit) context that may wait for this very thread.
            // As on the device program's main thread, there is none.
            SynchronizationContext.SetSynchronizationContext(null);
            Environment.SetEnvironmentVariable("HOME", _home);
            Constants.CurrentProject = project;

            // What a new app process starts without: the caches of the previous study's run.
            typeof(DatabaseSync).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(EventActionsGeneral).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ((IDictionary)typeof(Factory).GetField("_timeLines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            GenericApp.Timing.NotificationPlanner.UnplanAllNotifications();
            // Nor the previous run's main view model, which would still receive its messages.
            var mainViewModel = typeof(MainViewModel).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            if (mainViewModel.GetValue(null) is MainViewModel previous)
            {
                MessagingCenter.Unsubscribe<BackgroundViewModel>(previous, "StartTestSurvey");
                MessagingCenter.Unsubscribe<LoginViewModel>(previous, "StartStartupQuestionnaire");
                mainViewModel.SetValue(null, null);
            }
        }

        /// <summary>
        /// The app of the project at its first start: the languages are synchronised (BackgroundView).
        /// </summary>
        public static Study Start(Project project)
        {
            var study = new Study(project);
            return Ready(study, () => Assert.True(Synchronization.SynchronizeLanguages(new ZalletroDatabase())));
        }

        /// <summary>
        /// Logs in as studyId.15.00000NN (subject NN) with the LoginViewModel and waits for the main view.
        /// </summary>
        public static Study LogIn(Project project, int studyId, int subjectId)
        {
            var study = Start(project);
            return Ready(study, () =>
            {
                var shown = new ManualResetEventSlim();
                var loginContext = new CatchingContext();
                MessagingCenter.Subscribe<LoginViewModel>(study, "ShowMainView", _ => shown.Set());
                try
                {
                    var login = new LoginViewModel { UserName = studyId + ".15." + subjectId.ToString("0000000"), Password = "secret" };
                    // LogIn is async void: its exceptions go to this context.
                    SynchronizationContext.SetSynchronizationContext(loginContext);
                    login.LoginCommand.Execute(null);
                    SynchronizationContext.SetSynchronizationContext(null);
                    Assert.True(shown.Wait(TimeSpan.FromSeconds(60)), "no main view: " + login.LogInError + loginContext.Error);
                    // The main view, as BackgroundView shows it then.
                    Assert.NotNull(Factory.UiSettings.MainView);
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(null);
                    MessagingCenter.Unsubscribe<LoginViewModel>(study, "ShowMainView");
                }
            });
        }

        private static Study Ready(Study study, Action prepare)
        {
            try
            {
                prepare();
                return study;
            }
            catch
            {
                study.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The alarms that the app's notifications hold in the Android stand-in: (notification id, time, title), by id.
        /// </summary>
        public static List<(int Id, DateTime Time, string Title)> Alarms()
        {
            var alarmManager = (Android.App.AlarmManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.AlarmService);
            return alarmManager.Alarms
                .Select(a => (a.Operation.Intent.GetIntExtra("notificationId", -1),
                              DateTimeOffset.FromUnixTimeMilliseconds(a.TriggerAtMillis).LocalDateTime,
                              a.Operation.Intent.GetStringExtra("title")))
                .OrderBy(a => a.Item1)
                .ToList();
        }

        /// <summary>
        /// Which of the event actions the service has registered for the subject (the study's LDOT database).
        /// </summary>
        public static List<int> Registered(QuestionEngineFixture service, int subjectId, params int[] eventActionIds)
        {
            var file = Path.Combine(service.DataFolder, Constants.ConnectionNameLdot + ".db");
            using (var connection = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                var names = eventActionIds.Select((id, i) => "$e" + i).ToList();
                command.CommandText = "SELECT DISTINCT STUDY_EVENT_ACTION_ID FROM SUBJECT_EVENT_ACTION_REGISTRY WHERE SUBJECT_ID = $subject AND STUDY_EVENT_ACTION_ID IN (" + string.Join(", ", names) + ") ORDER BY 1";
                command.Parameters.AddWithValue("$subject", subjectId);
                for (var i = 0; i < names.Count; i++)
                {
                    command.Parameters.AddWithValue(names[i], eventActionIds[i]);
                }
                var registered = new List<int>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        registered.Add(reader.GetInt32(0));
                    }
                }
                return registered;
            }
        }

        public void Dispose()
        {
            Constants.CurrentProject = Project.Tender;
            TestHome.Use();
            SynchronizationContext.SetSynchronizationContext(_testContext);
            // The app's background work (its sync after the login) may still write there for a moment.
            for (var attempt = 0; Directory.Exists(_home); attempt++)
            {
                try
                {
                    Directory.Delete(_home, true);
                }
                catch (IOException) when (attempt < 20)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Runs what is posted to it on the thread pool and keeps the first exception.
        /// </summary>
        private sealed class CatchingContext : SynchronizationContext
        {
            public Exception Error { get; private set; }

            public override void Post(SendOrPostCallback d, object state)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        Error = Error ?? e;
                    }
                });
            }
        }
    }
}
