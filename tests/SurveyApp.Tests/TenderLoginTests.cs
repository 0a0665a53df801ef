extern alias QuestionEngineStandIn;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GenericApp;
using GenericApp.Timing;
using Microsoft.Data.Sqlite;
using QuestionEngineStandIn::QuestionEngineService;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models.Questions;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// Tender from the login on, run from the device as a new participant would (seed TENDER_*.sql:
    /// subject 2 starts today, 3 has no start date, 4 starts in three days, 5 has ended, 6 is on
    /// another device).
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class TenderLoginTests
    {
        [Fact]
        public void ANewUserIsRegisteredSynchronisedAndOfferedTheStartupQuestionnaireThenTheMainView()
        {
            using (var service = new TenderService())
            using (var device = service.LogIn(2))
            {
                Assert.Contains("Welkom bij Tender!", device.Screen);
                Assert.Single(service.Rows(Constants.ConnectionNameEnq, "SELECT DEVICE_ID FROM SUBJECT_DEVICE WHERE SUBJECT_ID = $subject", ("$subject", 2)));

                var screen = device.Tap("Naar het hoofdscherm");

                Assert.Contains("image Ontlasting_avond.png [tap]", screen);
                Assert.Contains("image MedicineList_avond.png [tap]", screen);
            }
        }

        [Fact]
        public void WrongInputAndASubjectOnAnotherDeviceKeepTheLoginViewWithTheirError()
        {
            using (var service = new TenderService())
            using (var device = new DeviceSession(service.Address))
            {
                foreach (var (userName, password) in new[] { ("1.15.0000099", "x"), ("1.15.0000002", ""), ("15.0000002", "x") })
                {
                    var screen = service.TypeAndLogIn(device, userName, password);

                    Assert.Contains("label \"Het inloggen is niet gelukt. Controleer uw gebruikersnaam en wachtwoord.\"", screen);
                    Assert.Contains("button \"Inloggen\"", screen);
                }

                Assert.Contains("De gebruiker is al geregistreerd op een ander device.", service.TypeAndLogIn(device, "1.15.0000006", "x"));
                Assert.Equal(new[] { "6" }, service.Rows(Constants.ConnectionNameEnq, "SELECT SUBJECT_ID FROM SUBJECT_DEVICE"));
            }
        }

        [Fact]
        public void ARestartWithSavedCredentialsShowsTheMainViewSendsMissingAnswersAndPlansNotifications()
        {
            using (var service = new TenderService())
            {
                // An answer given on an earlier device comes with the login, and is gone from the service later.
                service.Rows(Constants.ConnectionNameEnq, "INSERT INTO QUESTION_VALUES (KEY, SUBJECT_ID, QUESTION_ID, QUESTION_VALUE) VALUES ($key, $subject, $question, $value)",
                    ("$key", "2_102_1_1"), ("$subject", 2), ("$question", 102), ("$value", "3"));
                string home;
                using (var device = service.LogIn(2))
                {
                    home = device.Home;
                }
                service.Rows(Constants.ConnectionNameEnq, "DELETE FROM QUESTION_VALUES");

                using (var device = new DeviceSession(service.Address, home))
                {
                    Assert.Contains("image Ontlasting_avond.png [tap]", device.Screen);
                    Assert.DoesNotContain("Inloggen", device.Screen);
                    Assert.Matches(@"alarms: [67], next at \S+ 20:00", device.Screen);
                    Assert.Equal(new[] { "2_102_1_1" }, service.Rows(Constants.ConnectionNameEnq, "SELECT KEY FROM QUESTION_VALUES"));
                }
            }
        }

        [Fact]
        public void TheMainViewShowsTheTimelineTextChecksAgainOnReturnAndItsHeaderScreensLeadBack()
        {
            using (var service = new TenderService())
            using (var device = service.LogIn(3))
            {
                var screen = device.Tap("Naar het hoofdscherm");
                Assert.Contains("label \"Periode 1 van het onderzoek begint zodra de onderzoeker uw startdatum heeft vastgelegd.\"", screen);

                var start = DateTime.Today.AddDays(3);
                service.Rows(Constants.ConnectionNameLdot, "INSERT INTO SUBJECT_EVENT_ACTION_REGISTRY (SUBJECT_ID, STUDY_EVENT_ACTION_ID, REGISTRATION_DATE) VALUES ($subject, $eventAction, $date)",
                    ("$subject", 3), ("$eventAction", 1000), ("$date", start));

                screen = device.Tap("icon_contact.png");
                Assert.Contains("label \"Tender\"\n", screen);
                Assert.Contains("label \"Onderzoeker: dr. A. de Vries\"", screen);
                Assert.Contains("label \"Telefoon: 043 387 00 00\"", screen);
                Assert.Contains("label \"E-mail: tender@example.org\"", screen);
                Assert.Contains("label \"Gebruikerscode: 15.0000003\"", screen);

                screen = device.Tap("Hoofdscherm");
                Assert.Contains("label \"Periode 1 van het onderzoek begint op " + start.Day + "-" + start.Month + "-" + start.Year + "\"", screen);

                screen = device.Tap("icon_info.png");
                Assert.Contains("web https://tender.example.org/uitleg", screen);

                Assert.Contains("icon_test.png", device.Tap("Hoofdscherm"));
            }
        }

        /// <summary>
        /// The login stores the study's rows as the service has them (routing types, the main view,
        /// the study id of the survey package items); meta items that are loaded again come for the
        /// study that is logged in; and a study without survey packages has no event actions to fetch.
        /// </summary>
        [Fact]
        public void TheLoginStoresTheStudysRowsAsTheServiceHasThem()
        {
            using (var service = new TenderService())
            {
                service.Rows(Constants.ConnectionNameEnq, "UPDATE META_ITEM SET ROUTING_TYPE = CASE ITEM_ID WHEN 101 THEN 'Stop' WHEN 102 THEN 'Delete' ELSE 'StopAndDelete' END WHERE ITEM_ID IN (101, 102, 103)");
                using (Study.LogIn(Project.Tender, 1, 2))
                {
                    Assert.Equal(new[] { RoutingType.Stop, RoutingType.Delete, RoutingType.StopAndDelete },
                        META_ITEM.GetItems().Where(m => m.ITEM_ID >= 101 && m.ITEM_ID <= 103).OrderBy(m => m.ITEM_ID).Select(m => m.ROUTING_TYPE));
                    Assert.Equal("MainViewTender", STUDY_INFO.GetItem(1).MAIN_VIEW);
                    Assert.All(SURVEY_PACKAGE_ITEM.GetItems(), i => Assert.Equal(1, i.STUDY_ID));

                    using (var connection = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
                    {
                        connection.DeleteAll<META_ITEM>();
                    }
                    typeof(DatabaseSync).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                    Assert.Equal(service.Rows(Constants.ConnectionNameEnq, "SELECT ITEM_ID FROM META_ITEM WHERE STUDY_ID = 1 ORDER BY ITEM_ID"),
                        DatabaseSync.GetInstance().MetaItems().OrderBy(m => m.ITEM_ID).Select(m => m.ITEM_ID.ToString()));

                    LDOT_EVENT_ACTIONS.Synchronize(new ZalletroDatabase(), 2);
                    Assert.NotEmpty(LDOT_EVENT_ACTIONS.GetItems(1, 100));
                }
            }
        }

        /// <summary>
        /// The participant's timeline from the start date that the service has for them: the status,
        /// the period, and the day of the survey or the text that the main view shows.
        /// </summary>
        [Fact]
        public void TheStatusAndPeriodFollowTheStartDate()
        {
            var start = DateTime.Today.AddDays(3);
            var expected = new[]
            {
                (3, Status.PreStudy, 0, "Periode 1 van het onderzoek begint zodra de onderzoeker uw startdatum heeft vastgelegd."),
                (4, Status.SurveyNotStartedYet, 1, "Periode 1 van het onderzoek begint op " + start.Day + "-" + start.Month + "-" + start.Year),
                (2, Status.SurveyOngoing, 1, "dag 1"),
                (5, Status.StudyEnded, -1, "Het onderzoek is afgelopen. Hartelijk dank voor uw deelname!")
            };
            using (var service = new TenderService())
            {
                foreach (var (subjectId, status, period, text) in expected)
                {
                    using (Study.LogIn(Project.Tender, 1, subjectId))
                    {
                        var timeLine = Factory.TimeLine;
                        timeLine.Update();

                        Assert.Equal((status, period), (timeLine.CurrentStatus, timeLine.CurrentStudyPeriod));
                        Assert.Equal(text, status == Status.SurveyOngoing ? "dag " + timeLine.DayOfSurvey : timeLine.DisplayText);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A QuestionEngine stand-in of a test's own, freshly seeded, on a free port, that the app in this
    /// process uses too while it lives; so that the devices, answers and event actions that a test
    /// registers meet no other test.
    /// </summary>
    sealed class TenderService : IDisposable
    {
        private readonly IDisposable _host;
        private readonly string _previousAddress = Environment.GetEnvironmentVariable("QUESTION_ENGINE_ADDRESS");

        public TenderService()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "tender-tests-" + Guid.NewGuid().ToString("N"));
            var url = "http://127.0.0.1:" + QuestionEngineFixture.FreePort();
            _host = QuestionEngineHost.Start(url, DataFolder);
            Address = url + QuestionEngineHost.ServicePath;
            Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", Address);
            // The databases made now, so that the app's first calls (some wait 2.5 s) find them.
            new ZalletroDatabase().GetDataTable("VERSION");
            new ZalletroDatabase().GetSubjectID("-", 1);
        }

        public string Address { get; }

        public string DataFolder { get; }

        /// <summary>
        /// A new device with the login view filled in as studyId.site.subject of subject
        /// subjectId of study 1; the screen after tapping the login button.
        /// </summary>
        public DeviceSession LogIn(int subjectId)
        {
            var device = new DeviceSession(Address);
            TypeAndLogIn(device, "1.15." + subjectId.ToString("0000000"), "geheim");
            return device;
        }

        public string TypeAndLogIn(DeviceSession device, string userName, string password)
        {
            device.Send(("type " + device.Item("entry \"") + " " + userName).TrimEnd());
            device.Send(("type " + device.Item("(password)") + " " + password).TrimEnd());
            return device.Tap("button \"Inloggen\"");
        }

        /// <summary>
        /// The first column of the rows that a query or statement gives in one of the service's databases.
        /// </summary>
        public List<string> Rows(string connectionName, string query, params (string Name, object Value)[] parameters)
        {
            return Local(Path.Combine(DataFolder, connectionName + ".db"), query, parameters);
        }

        /// <summary>
        /// The first column of the rows that a query gives in an SQLite file, e.g. a device's local
        /// database (HOME/Documents/SurveyEngine.db3).
        /// </summary>
        public static List<string> Local(string file, string query, params (string Name, object Value)[] parameters)
        {
            using (var connection = new SqliteConnection("Data Source=" + file + ";Mode=ReadWrite;Pooling=False"))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = query;
                foreach (var (name, value) in parameters)
                {
                    command.Parameters.AddWithValue(name, value);
                }
                var rows = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(Convert.ToString(reader.GetValue(0)));
                    }
                }
                return rows;
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", _previousAddress);
            _host.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }
}
