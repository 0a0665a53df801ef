using System;
using System.Linq;
using Android.App;
using Android.Content;
using App.Droid;
using GenericApp;
using GenericApp.Timing;
using SurveyEngine;
using SurveyEngine.Database.Model;
using Xamarin.Forms;
using Xunit;
using Application = Android.App.Application;

namespace SurveyApp.Tests
{
    /// <summary>
    /// Tender's notifications: planned per survey event through INotification (NotificationAndroid, alarms
    /// in the Android stand-in), shown when the alarm fires, withdrawn when the survey is done, planned
    /// again after boot. The daily questionnaire's notification is at 20:00 (seed TENDER_LDOT_PRO.sql).
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class NotificationTests
    {
        // Each test has a service of its own (TenderService): subject 2 starts today, 4 in three days.
        private static readonly string FirstAlarm = "alarms: 7, next at " + DateTime.Today.AddDays(3).ToString("yyyy-MM-dd") + " 20:00";

        [Fact]
        public void AfterLogInAndAfterRestartEachSurveyDayToComeHasAnAlarm()
        {
            using (var service = new TenderService())
            {
                string home;
                using (var device = service.LogIn(4))
                {
                    Assert.Contains(FirstAlarm, device.Screen);
                    home = device.Home;
                }
                using (var device = new DeviceSession(service.Address, home))
                {
                    Assert.Contains(FirstAlarm, device.Screen);
                }
            }
        }

        [Fact]
        public void TheAlarmShowsTheDaysNotificationAndTappingItOpensTheApp()
        {
            using (var service = new TenderService())
            using (var device = service.LogIn(4))
            {
                var screen = device.Send("alarm");
                Assert.Contains("notification 1: \"Tender dag 1\" \"Vul de vragenlijst van dag 1 in.\"", screen);
                Assert.Contains("alarms: 6", screen);

                screen = device.Send("notification");
                Assert.DoesNotContain("notification 1", screen);
                Assert.Contains("Welkom bij Tender!", screen);
            }
        }

        [Fact]
        public void AfterBootTheAlarmsArePlannedAgain()
        {
            using (var service = new TenderService())
            using (var device = service.LogIn(4))
            {
                device.Send("alarm");

                var screen = device.Send("boot");

                Assert.Contains(FirstAlarm, screen);
                Assert.DoesNotContain("notification 1", screen);
            }
        }

        /// <summary>
        /// Completing today's survey withdraws its notification, shown here whatever the hour: its alarm
        /// planned a minute ahead and delivered to the receiver.
        /// </summary>
        [Fact]
        public void CompletingTheSurveyWithdrawsItsNotification()
        {
            using (new TenderService())
            using (Study.LogIn(Project.Tender, 1, 2))
            {
                DependencyService.Get<INotification>().CreateNotification("Tender dag 1", "Vul de vragenlijst van dag 1 in.", DateTime.Now.AddMinutes(1), 1);
                var alarm = AlarmService().Alarms.Single(a => a.Operation.Intent.GetIntExtra("notificationId", 0) == 1);
                new NotificationAlarmReceiver().OnReceive(Application.Context, alarm.Operation.Intent);
                var shown = NotificationService().Posted.Single(p => p.Id == 1).Notification;
                Assert.Equal(("UM_Channel", typeof(SplashScreen)), (shown.ChannelId, shown.ContentIntent.Intent.Component));

                Factory.TimeLine.SurveyCompleted();

                Assert.DoesNotContain(NotificationService().Posted, p => p.Id == 1);
                Assert.Equal(Enumerable.Range(2, 6), Study.Alarms().Select(a => a.Id));
            }
        }

        /// <summary>
        /// One alarm per event that asks for a notification, under its notification id at its time, with
        /// the day's title; planning again first removes the earlier alarms, and leaves out completed
        /// events, times passed and events that ask for none; at most 64.
        /// </summary>
        [Fact]
        public void AnAlarmForEachEventToComeThatAsksForOneAtMost64()
        {
            using (new TenderService())
            using (Study.LogIn(Project.Tender, 1, 4))
            {
                var start = DateTime.Today.AddDays(3);
                Assert.Equal(Enumerable.Range(1, 7).Select(day => (day, start.AddDays(day - 1).AddHours(20), "Tender dag " + day)), Study.Alarms());

                var events = SURVEY_PACKAGE_EVENT.GetItems().ToList();
                events[0].COMPLETED_SURVEYEVENT = 1;
                events[1].NOTIFICATIONTIME = DateTime.Now.AddMinutes(-1);
                events[2].IsNotification = false;
                events.Take(3).ToList().ForEach(SURVEY_PACKAGE_EVENT.UpdateItem);
                for (var id = 8; id <= 80; id++)
                {
                    SURVEY_PACKAGE_EVENT.InsertItem(new SURVEY_PACKAGE_EVENT { SURVEY_PACKAGE_EVENT_ID = id, NotificationId = id, IsNotification = true, NOTIFICATIONTIME = start.AddDays(7 + id) });
                }

                Factory.NotificationPlanner.CreateNotifications();

                Assert.Equal(Enumerable.Range(4, 64), Study.Alarms().Select(a => a.Id));
            }
        }

        private static AlarmManager AlarmService() => (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);

        private static NotificationManager NotificationService() => (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
    }
}
