using System;
using System.Collections.Generic;
using System.Linq;
using GenericApp;
using GenericApp.Timing;
using GenericApp.ViewModel;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// The studies other than Tender, each run as its own app head would run it: Constants.CurrentProject
    /// set first, then Factory picks the study's timeline, event synchronisation, notification planner
    /// and engine. Dates in the seed are relative to today, so these tests read the real clock.
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class StudyTimelineTests
    {
        private readonly QuestionEngineFixture _service;

        public StudyTimelineTests(QuestionEngineFixture service)
        {
            _service = service;
        }

        /// <summary>
        /// Fortitude: the General timeline's periods from the start dates, each period's questionnaires
        /// made once (one a day for 7 days, notified at 19:00), Fortitude's texts, a notification
        /// for each questionnaire to come while a period runs or is about to start, and no decision
        /// of period 1's formula before its last day.
        /// </summary>
        [Theory]
        [InlineData(70, Status.PreStudy, 0, "Fortitude begint binnenkort met periode 1.", 0, 0, 0)]
        [InlineData(71, Status.SurveyNotStartedYet, 1, "De eerste periode (1) begint op {0}", 2, 7, 1)]
        [InlineData(72, Status.SurveyOngoing, 1, "", -2, 7, 1)]
        [InlineData(73, Status.PreStudy, 1, "Periode 2 is nog niet gepland.", 0, 7, 0)]
        [InlineData(74, Status.SurveyNotStartedYet, 2, "Periode 2 begint op {0}", 3, 14, 8)]
        [InlineData(75, Status.StudyEnded, -1, "Fortitude is afgelopen.", 0, 0, 0)]
        public void FortitudeFollowsTheGeneralPeriodsWithItsOwnTexts(int subjectId, Status status, int period, string text, int startDays, int eventCount, int firstNotifiedEventId)
        {
            using (Study.LogIn(Project.Fortitude, 4, subjectId))
            {
                Factory.TimeLine.Update();
                var start = DateTime.Today.AddDays(startDays);

                Assert.IsType<TimeLineFortitude>(Factory.TimeLine);
                Assert.Equal(status, Factory.TimeLine.CurrentStatus);
                Assert.Equal(period, Factory.TimeLine.CurrentStudyPeriod);
                Assert.Equal(string.Format(text, start.Day + "-" + start.Month + "-" + start.Year), Factory.TimeLine.DisplayText);
                Assert.Equal(eventCount, SURVEY_PACKAGE_EVENT.GetItems().Count());

                var notified = Enumerable.Range(0, firstNotifiedEventId == 0 ? 0 : 7)
                    .Select(d => (Id: firstNotifiedEventId + d, Time: start.AddDays(d).AddHours(19), Title: "Dag " + (d + 1)))
                    .Where(n => n.Time > DateTime.Now);
                Assert.Equal(notified, Study.Alarms());
                Assert.Empty(Study.Registered(_service, subjectId, 4003, 4004));
            }
        }

        /// <summary>
        /// Persuade: the status from the screening and treatment dates and the researcher's inclusion
        /// decision, its text, and one notification at 22:00 for each day of the period still to come
        /// (screening days are notifications 1-14, treatment days 15-70).
        /// </summary>
        [Theory]
        [InlineData(28, Status.PreStudy, "Het onderzoek is nog niet begonnen.", 1, 0, 0)]
        [InlineData(21, Status.SurveyNotStartedYet, "De pre-onderzoeksperiode begint op {0}", 1, 14, 3)]
        [InlineData(22, Status.SurveyOngoing, "", 1, 14, -2)]
        [InlineData(23, Status.WaitingForInclusion, "De onderzoeker neemt contact met u op. Door op de onderstaande knop te klikken kunt u kijken of er al een startdatum voor de onderzoeksperiode bekend is.", 1, 14, -20)]
        [InlineData(24, Status.InclusionRejected, "Helaas komt u niet in aanmerking voor deelname aan het onderzoek.", 1, 14, -20)]
        [InlineData(25, Status.TreatmentOnGoing, "", 15, 70, -10)]
        [InlineData(26, Status.StudyEnded, "De onderzoeksperiode is afgelopen.", 15, 70, -70)]
        public void PersuadeStatusTextAndDailyNotificationsFollowTheDatesAndTheInclusionDecision(int subjectId, Status status, string text, int firstNotificationId, int lastNotificationId, int periodStartDays)
        {
            using (Study.LogIn(Project.Persuade, 2, subjectId))
            {
                var periodStart = DateTime.Today.AddDays(periodStartDays);

                Assert.IsType<TimeLinePersuade>(Factory.TimeLine);
                Assert.Equal(status, Factory.TimeLine.CurrentStatus);
                Assert.Equal(string.Format(text, periodStart.Day + "-" + periodStart.Month + "-" + periodStart.Year), Factory.TimeLine.DisplayText);

                var expected = Enumerable.Range(firstNotificationId, lastNotificationId - firstNotificationId + 1)
                    .Select(id => (Id: id, Time: periodStart.AddDays(id - firstNotificationId).AddHours(22)))
                    .Where(n => n.Time > DateTime.Now).ToList();
                Assert.Equal(expected, Study.Alarms().Select(a => (a.Id, a.Time)).ToList());
            }
        }

        /// <summary>
        /// Persuade: after screening the participant waits for the researcher; once inclusion and a
        /// treatment start date are registered, "Controleer Datum" on the main view starts the
        /// treatment, with its 56 days and a notification at 22:00 for each day to come.
        /// </summary>
        [Fact]
        public void PersuadeAfterScreeningWaitsForInclusionAndControleerDatumStartsTheTreatment()
        {
            using (Study.LogIn(Project.Persuade, 2, 20))
            {
                var main = MainViewModel.GetInstance();
                Assert.Equal(Status.WaitingForInclusion, Factory.TimeLine.CurrentStatus);
                Assert.True(main.IsTextWithButtonVisible);
                Assert.Equal("Controleer Datum", main.ButtonText);
                Assert.StartsWith("De onderzoeker neemt contact met u op.", main.DisplayText);
                Assert.Empty(Study.Alarms());

                new SurveyEngine.Database.ZalletroDatabase().SetEventAction(20, EventActionsPersuade.InclusionConfirmedEventActionId);
                new SurveyEngine.Database.ZalletroDatabase().SetEventAction(20, EventActionsPersuade.StartDateEventActionIdTreatment);
                main.GetStatusCommand.Execute(null);

                Assert.Equal(Status.TreatmentOnGoing, Factory.TimeLine.CurrentStatus);
                Assert.True(main.IsNormalViewVisible);
                var treatmentDays = SURVEY_PACKAGE_EVENT.GetItems().Skip(18).ToList();
                Assert.Equal(EventActionsPersuade.TreatmentEventActionIds.Keys, treatmentDays.Select(e => e.LDOT_SETFINISHED_EAID));
                Assert.Equal(Enumerable.Range(0, 56).Select(d => (6, DateTime.Today.AddDays(d))), treatmentDays.Select(e => (e.SURVEY_PACKAGE_ID, e.STARTDATE)));
                var expected = Enumerable.Range(0, 56).Select(d => (Id: 15 + d, Time: DateTime.Today.AddDays(d).AddHours(22))).Where(n => n.Time > DateTime.Now);
                Assert.Equal(expected, Study.Alarms().Select(a => (a.Id, a.Time)));
            }
        }

        /// <summary>
        /// Persuade's inclusion formula, once screening is over: more than 6 days not completed, or an
        /// average daily score (question 204) of 3 or less, registers "possible inclusion rejected";
        /// otherwise "possible inclusion".
        /// </summary>
        [Theory]
        [InlineData(30, 572)]
        [InlineData(31, 573)]
        [InlineData(32, 573)]
        public void PersuadeInclusionFormulaRegistersItsDecision(int subjectId, int decision)
        {
            using (Study.LogIn(Project.Persuade, 2, subjectId))
            {
                Factory.TimeLine.Update();

                Assert.Equal(Status.WaitingForInclusion, Factory.TimeLine.CurrentStatus);
                Assert.Equal(new[] { decision }, Study.Registered(_service, subjectId, 572, 573));
            }
        }

        /// <summary>
        /// Measure: from the screening date one week of 70 beeps (10 a day at random times, open 10
        /// minutes) and 7 morning questionnaires (05:00-12:00); a notification for each of the first
        /// 64 beeps still to come that are not finished.
        /// </summary>
        [Fact]
        public void MeasureMakesAWeekOfBeepsAndMorningQuestionnairesAndNotifiesTheBeeps()
        {
            using (Study.LogIn(Project.Measure, 3, 40))
            {
                var start = DateTime.Today.AddDays(1);
                var events = SURVEY_PACKAGE_EVENT.GetItems().ToList();
                var beeps = events.Take(70).ToList();
                var mornings = events.Skip(70).ToList();

                Assert.Equal(Enumerable.Range(1, 77), events.Select(e => e.SURVEY_PACKAGE_EVENT_ID));
                Assert.Equal(EventActionsMeasure.BeepEventActionIds.Keys.Concat(EventActionsMeasure.MorningEventActionIds.Keys), events.Select(e => e.LDOT_SETFINISHED_EAID));
                Assert.Equal(Enumerable.Range(0, 70).Select(i => (1, start.AddDays(i / 10), TimeSpan.FromMinutes(10))), beeps.Select(e => (e.SURVEY_PACKAGE_ID, e.STARTDATE.Date, e.ENDDATE - e.STARTDATE)));
                Assert.Equal(Enumerable.Range(0, 7).Select(d => (2, start.AddDays(d).AddHours(5), start.AddDays(d).AddHours(12))), mornings.Select(e => (e.SURVEY_PACKAGE_ID, e.STARTDATE, e.ENDDATE)));
                Assert.Equal(new[] { 2 }, events.Where(e => e.COMPLETED_SURVEYEVENT != 0).Select(e => e.SURVEY_PACKAGE_EVENT_ID));

                Assert.IsType<TimeLineMeasure>(Factory.TimeLine);
                Assert.Equal(Status.SurveyNotStartedYet, Factory.TimeLine.CurrentStatus);
                Assert.Equal("De meetweek begint op " + start.Day + "-" + start.Month + "-" + start.Year, Factory.TimeLine.DisplayText);

                var notified = beeps.Where(e => e.COMPLETED_SURVEYEVENT == 0).Take(64);
                Assert.Equal(notified.Select(e => (e.SURVEY_PACKAGE_EVENT_ID, e.STARTDATE, "Beep " + ((e.SURVEY_PACKAGE_EVENT_ID - 1) % 10 + 1))), Study.Alarms());
            }
        }

        /// <summary>
        /// Measure: the status from the week's events, and a questionnaire open on the main view only
        /// while one of its events is open and not finished (the morning one from 05:00 to 12:00).
        /// </summary>
        [Theory]
        [InlineData(41, Status.PreStudy, "Welkom bij Measure.", false)]
        [InlineData(42, Status.SurveyOngoing, "Welkom bij Measure.", true)]
        [InlineData(43, Status.SurveyOngoing, "Welkom bij Measure.", false)]
        [InlineData(44, Status.StudyEnded, "De meetweek is afgelopen.", false)]
        public void MeasureStatusAndTheQuestionnairesOpenWhileTheirEventIsOpenAndNotFinished(int subjectId, Status status, string text, bool todayFinished)
        {
            using (Study.LogIn(Project.Measure, 3, subjectId))
            {
                var now = DateTime.Now;
                Factory.TimeLine.Update();
                var open = SURVEY_PACKAGE_EVENT.GetItems().Where(e => e.COMPLETED_SURVEYEVENT == 0 && e.STARTDATE <= now && now <= e.ENDDATE).ToList();

                Assert.Equal(status, Factory.TimeLine.CurrentStatus);
                Assert.Equal(text, Factory.TimeLine.DisplayText);
                Assert.Equal(status == Status.SurveyOngoing && !todayFinished && now.Hour >= 5 && now.Hour < 12, Factory.TimeLine.IsMorningQuestionnaireImageEnabled);
                Assert.Equal(open.FirstOrDefault(e => e.SURVEY_PACKAGE_ID == 2)?.SURVEY_PACKAGE_EVENT_ID ?? 0, Factory.TimeLine.CurrentMorningSurveyPackageEventId);
                Assert.Equal(open.FirstOrDefault(e => e.SURVEY_PACKAGE_ID == 1)?.SURVEY_PACKAGE_EVENT_ID ?? 0, Factory.TimeLine.CurrentBeepSurveyPackageEventId);
                Assert.Equal(open.Any(e => e.SURVEY_PACKAGE_ID == 1), Factory.TimeLine.IsBeepQuestionnaireImageEnabled);
                Assert.False(todayFinished && Factory.TimeLine.IsBeepQuestionnaireImageEnabled);
            }
        }

        /// <summary>
        /// Measure Linaclotide: a week of beeps and morning questionnaires for each period up to the
        /// current one (made once), the events of the past deactivated, and notifications for the
        /// first 64 beeps of the current period, numbered by their place in it.
        /// </summary>
        [Fact]
        public void MeasureLinaclotideMakesEachPeriodsWeekDeactivatesThePastAndNotifiesTheCurrentPeriodsBeeps()
        {
            using (Study.LogIn(Project.MeasureLinaclotide, 5, 50))
            {
                Factory.TimeLine.Update();
                var timeLine = Assert.IsType<TimeLineMeasureLinaclotide>(Factory.TimeLine);
                var events = SURVEY_PACKAGE_EVENT.GetItems().ToList();
                var period1 = events.Take(77).ToList();
                var period2 = events.Skip(77).ToList();
                var start2 = DateTime.Today.AddDays(1);

                Assert.Equal(Status.SurveyNotStartedYet, timeLine.CurrentStatus);
                Assert.Equal(2, timeLine.CurrentStudyPeriod);
                Assert.Equal("Periode 2 begint op " + start2.Day + "-" + start2.Month + "-" + start2.Year, timeLine.DisplayText);

                Assert.Equal(154, events.Count);
                Assert.Equal(EventActionsMeasureLinaclotide.EventActionIdsBeep[0].Keys.Concat(EventActionsMeasureLinaclotide.EventActionIdsMorning[0].Keys), period1.Select(e => e.LDOT_SETFINISHED_EAID));
                Assert.Equal(EventActionsMeasureLinaclotide.EventActionIdsBeep[1].Keys.Concat(EventActionsMeasureLinaclotide.EventActionIdsMorning[1].Keys), period2.Select(e => e.LDOT_SETFINISHED_EAID));
                Assert.Equal(Enumerable.Range(0, 70).Select(i => start2.AddDays(i / 10)).Concat(Enumerable.Range(0, 7).Select(d => start2.AddDays(d).AddHours(5))), period2.Select(e => e.SURVEY_PACKAGE_ID % 2 == 1 ? e.STARTDATE.Date : e.STARTDATE));

                Assert.All(period1, e => Assert.Equal(-1, e.COMPLETED_SURVEYEVENT));
                Assert.All(period2, e => Assert.Equal(0, e.COMPLETED_SURVEYEVENT));
                var deactivated = period1.Select(e => e.LDOT_DEACTIVATE_EAID).ToArray();
                Assert.Equal(deactivated.OrderBy(id => id), Study.Registered(_service, 50, deactivated));

                Assert.Equal(period2.Take(64).Select((e, i) => (i + 1, e.STARTDATE, "Beep " + (i % 10 + 1))), Study.Alarms());
            }
        }

        /// <summary>
        /// Measure Dortebex: its one week from the start date; at each start the events of past days
        /// that were not finished are deactivated (taken too late), and the beeps still to come get
        /// a notification, numbered by their place in the week.
        /// </summary>
        [Fact]
        public void MeasureDortebexDeactivatesThePastDaysAndNotifiesTheBeepsToCome()
        {
            using (Study.LogIn(Project.MeasureDortebex, 6, 60))
            {
                var now = DateTime.Now;
                Factory.NotificationPlanner.CreateNotifications();
                var timeLine = Assert.IsType<TimeLineMeasureDortebex>(Factory.TimeLine);
                var events = SURVEY_PACKAGE_EVENT.GetItems().ToList();
                var expired = events.Where(e => e.STARTDATE.Date < DateTime.Today).ToList();

                Assert.Equal(Status.SurveyOngoing, timeLine.CurrentStatus);
                Assert.Equal(1, timeLine.CurrentStudyPeriod);
                Assert.Equal(EventActionsMeasureDortebex.EventActionIdsBeep[0].Keys.Concat(EventActionsMeasureDortebex.EventActionIdsMorning[0].Keys), events.Select(e => e.LDOT_SETFINISHED_EAID));
                Assert.Equal(22, expired.Count);
                Assert.All(expired, e => Assert.Equal((int)CompletedSurveyEventType.TakenTooLate, e.COMPLETED_SURVEYEVENT));
                Assert.All(events.Except(expired), e => Assert.Equal(0, e.COMPLETED_SURVEYEVENT));
                var deactivated = expired.Select(e => e.LDOT_DEACTIVATE_EAID).ToArray();
                Assert.Equal(deactivated.OrderBy(id => id), Study.Registered(_service, 60, deactivated));

                Assert.Equal(events.Take(70).Select((e, i) => (Id: i + 1, e.STARTDATE, Title: "Beep " + (i % 10 + 1))).Where(n => n.STARTDATE > now), Study.Alarms());
            }
        }

        /// <summary>
        /// Measure Linaclotide and Dortebex started without a connection before any start date was
        /// stored: the study has not started.
        /// </summary>
        [Theory]
        [InlineData(Project.MeasureLinaclotide, 5, 57)]
        [InlineData(Project.MeasureDortebex, 6, 65)]
        public void MeasureLinaclotideAndDortebexWithoutStartDatesOfflineAreBeforeTheStudy(Project project, int studyId, int subjectId)
        {
            using (Study.LogIn(project, studyId, subjectId))
            {
                using (var connection = Xamarin.Forms.DependencyService.Get<ISQLiteDatabase>().GetConnection())
                {
                    connection.DeleteAll<STARTDATE_ITEM>();
                }
                Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", "http://127.0.0.1:" + QuestionEngineFixture.FreePort() + "/");
                try
                {
                    Factory.TimeLine.Update();
                    Assert.Equal(Status.PreStudy, Factory.TimeLine.CurrentStatus);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("QUESTION_ENGINE_ADDRESS", _service.Address);
                    Connectivity.GetInstance().CheckConnectionAvailability();
                }
            }
        }

        /// <summary>
        /// Measure Linaclotide and Dortebex: status, period and text from the periods' start dates, the
        /// events made for the periods up to the current one, and their labels' text centred.
        /// </summary>
        [Theory]
        [InlineData(Project.MeasureLinaclotide, 5, 51, Status.SurveyNotStartedYet, 1, "Periode 1 begint op {0}", 2, 77)]
        [InlineData(Project.MeasureLinaclotide, 5, 52, Status.SurveyOngoing, 1, "", -2, 77)]
        [InlineData(Project.MeasureLinaclotide, 5, 53, Status.PreStudy, 2, "Periode 3 is nog niet gepland.", 0, 154)]
        [InlineData(Project.MeasureLinaclotide, 5, 54, Status.StudyEnded, -1, "Het onderzoek is afgelopen.", 0, 0)]
        [InlineData(Project.MeasureLinaclotide, 5, 55, Status.PreStudy, 0, "Periode 1 is nog niet gepland.", 0, 0)]
        [InlineData(Project.MeasureDortebex, 6, 61, Status.SurveyNotStartedYet, 1, "De meetweek begint op {0}", 2, 77)]
        [InlineData(Project.MeasureDortebex, 6, 62, Status.StudyEnded, -1, "De meetweek is afgelopen.", 0, 0)]
        [InlineData(Project.MeasureDortebex, 6, 63, Status.PreStudy, 0, "De meetweek is nog niet gepland.", 0, 0)]
        public void MeasureLinaclotideAndDortebexStatusPeriodAndEventsFollowThePeriodStartDates(Project project, int studyId, int subjectId, Status status, int period, string text, int startDays, int eventCount)
        {
            using (Study.LogIn(project, studyId, subjectId))
            {
                Factory.TimeLine.Update();
                var start = DateTime.Today.AddDays(startDays);

                Assert.Equal(status, Factory.TimeLine.CurrentStatus);
                Assert.Equal(period, ((dynamic)Factory.TimeLine).CurrentStudyPeriod);
                Assert.Equal(string.Format(text, start.Day + "-" + start.Month + "-" + start.Year), Factory.TimeLine.DisplayText);
                Assert.Equal(eventCount, SURVEY_PACKAGE_EVENT.GetItems().Count());
                Assert.All(new[] { Factory.UiSettings.LabelStyleNormal, Factory.UiSettings.LabelStyleMedium },
                    style => Assert.Equal(Xamarin.Forms.TextAlignment.Center, new Xamarin.Forms.Label { Style = style }.HorizontalTextAlignment));
            }
        }
    }
}
