using System;
using System.Collections.Generic;
using System.Linq;
using GenericApp;
using GenericApp.Timing;
using GenericApp.ViewModel;
using SurveyEngine;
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
        /// Persuade: the status from the screening and treatment dates and the researcher's inclusion
        /// decision, its text, and one notification at 22:00 for each day of the period still to come
        /// (screening days are notifications 1-14, treatment days 15-70).
        /// </summary>
        [Theory]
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
    }
}
