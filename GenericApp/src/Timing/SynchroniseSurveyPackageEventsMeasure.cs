/*
 * Builds a single study week of survey package events from the screening start date and keeps
 * their completion state in line with the LDOT registry. RetrieveSurveyPackageEventsFromDatabase
 * reads that date, creates the random beep events and seven morning events through
 * CreateSurveyPackageEvents, then calls SynchronizeLdot to mark each stored event finished or
 * deactivated. RetrieveRandomNotificationTimes spreads prompts over fixed daily blocks with a
 * minimum gap; the derived class reuses it to build one such week per period.
 */
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GenericApp.Timing
{
    public class SynchroniseSurveyPackageEventsMeasure : SynchroniseSurveyPackageEvents
    {
        private static SynchroniseSurveyPackageEventsMeasure _instance;

        protected SynchroniseSurveyPackageEventsMeasure()
        { }

        /// <summary>
        /// Creates the instance on the first call and reuses it afterwards. The protected
        /// constructor lets derived classes keep an instance of their own.
        /// </summary>
        public static SynchroniseSurveyPackageEventsMeasure GetInstance()
        {
            return _instance ?? (_instance = new SynchroniseSurveyPackageEventsMeasure());
        }

        /// <summary>
        /// Only startDates[0] is used and currentPeriod is ignored. Beep events get package 1 with
        /// ids 1 upward; morning events get package 2 with ids 71 to 77.
        /// </summary>
        public override void CreateSurveyPackageEvents(List<DateTime> startDates, int currentPeriod)
        {
            var screeningDate = startDates[0];
            var beepEventActionIds = EventActionsMeasure.BeepEventActionIds;
            var morningEventActionIds = EventActionsMeasure.MorningEventActionIds;
            var index = 0;
            // Yields 7 × 10 = 70 times, so the beep table must have at most 70 entries or the
            // index runs past the list.
            var randomNotificationTimes = RetrieveRandomNotificationTimes(screeningDate.Date.AddHours(7.5), 10, 90, 15, 7);

            foreach (var beepEventActionId in beepEventActionIds)
            {
                var surveyPackageEvent = new SURVEY_PACKAGE_EVENT
                {
                    LDOT_SETFINISHED_EAID = beepEventActionId.Key,
                    LDOT_DEACTIVATE_EAID = beepEventActionId.Value,
                    SURVEY_PACKAGE_ID = 1,
                    SURVEY_PACKAGE_EVENT_ID = index +1,
                    STARTDATE = randomNotificationTimes[index],
                    ENDDATE = randomNotificationTimes[index].AddMinutes(10)
                };

                SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent);
                index++;
            }
            // Notifications are planned here, after the beep events are stored but before the
            // morning events are inserted.
            Factory.NotificationPlanner.CreateNotifications();

            for (var i = 0; i < 7; i++)
            {
                var surveyPackageEvent = new SURVEY_PACKAGE_EVENT
                {
                    LDOT_SETFINISHED_EAID = morningEventActionIds.Keys.ToList()[i],
                    LDOT_DEACTIVATE_EAID = morningEventActionIds.Values.ToList()[i],
                    SURVEY_PACKAGE_ID = 2,
                    SURVEY_PACKAGE_EVENT_ID = 71 + i,
                    STARTDATE = screeningDate.Date.AddDays(i).AddHours(5),
                    ENDDATE = screeningDate.Date.AddDays(i).AddHours(12)
                };

                SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent);
            }
        }

        public override void RetrieveSurveyPackageEventsFromDatabase(int subjectId)
        {
            var database = new ZalletroDatabase();

            DateTime screeningDate;
            database.RetrieveStartDate(subjectId, EventActionsMeasure.StartDateEventActionIdScreening, out screeningDate);

            // DateTime.MinValue means no screening date was found; in that case nothing is created
            // or synced.
            if (screeningDate == DateTime.MinValue)
                return;

            CreateSurveyPackageEvents(new List<DateTime> { screeningDate }, 1);
            SynchronizeLdot(subjectId);
        }

        /// <summary>
        /// Fetches which of the timeline's event action ids the subject has registered, then
        /// updates every stored event. An event gets -1 if its deactivate id is registered,
        /// otherwise 1 if its finished id is, and stays unchanged if neither is. Deactivation wins
        /// when both ids are present. Ids are compared as strings. If the query fails, no event is
        /// changed.
        /// </summary>
        protected void SynchronizeLdot(int subjectId)
        {
            var database = new ZalletroDatabase();
            var studyEventActionIds = Factory.TimeLine.EventActions;
            var statement = String.Format(
                "select STUDY_EVENT_ACTION_ID from SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = {0} AND STUDY_EVENT_ACTION_ID IN ({1}",
                       subjectId, 
                       CreateInStatement(studyEventActionIds));

            List<string> registeredEventActionIds;
            if (!database.RetrieveKeys(statement, Constants.ConnectionNameLdot, out registeredEventActionIds))
                return;
            
            // The fetched list is also kept in the inherited _surveyPackageEvents field.
            _surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();
            using (var enumerator = _surveyPackageEvents.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    var surveyPackageEvent = enumerator.Current;

                    if (registeredEventActionIds.Any(id => id == surveyPackageEvent.LDOT_DEACTIVATE_EAID.ToString()))
                    {
                        surveyPackageEvent.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
                        SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);
                    }
                    else if (registeredEventActionIds.Any(id => id == surveyPackageEvent.LDOT_SETFINISHED_EAID.ToString()))
                    {
                        surveyPackageEvent.COMPLETED_SURVEYEVENT = 1;
                        SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);
                    }
                }
        }

        /// <summary>
        /// Retrieves a list of random notification times for a specified duration.
        /// </summary>
        /// <example>
        /// To retrieve 7 days of 10 random notification times from 9.00 o' clock, with blocks of 1,5 hour.
        /// SynchroniseSurveyPackageEventsMeasure.RetrieveRandomNotificationTimes(DateTime.Now.Date.AddHours(9), 10, 90, 15, 7);
        /// </example>
        /// <param name="blocksStartDateTime">The date and time on which the blocks start.</param>
        /// <param name="numberOfBlocks">The number of blocks to use for generating notifications per day.</param>
        /// <param name="blockSizeInMinutes">The amount of minutes that the blocks last.</param>
        /// <param name="minimalTimeDifferenceInMinutes">The time in minutes that must be between two intervals.</param>
        /// <param name="surveyDurationInDays">The amount of days for which notification times are generated.</param>
        protected static List<DateTime> RetrieveRandomNotificationTimes(DateTime blocksStartDateTime, int numberOfBlocks, int blockSizeInMinutes, 
            int minimalTimeDifferenceInMinutes, int surveyDurationInDays)
        {
            var random = new Random();
            var allSurveyNotificationTimes = new List<DateTime>();

            // Each day restarts its blocks at the same clock time. With a 07:30 start and ten
            // 90-minute blocks, the last block begins at 21:00.
            for (int i = 0; i < surveyDurationInDays; i++)
            {
                var surveyNotificationTimes = RetrieveNotificationsPerDay(blocksStartDateTime.AddDays(i), numberOfBlocks, blockSizeInMinutes, minimalTimeDifferenceInMinutes, random);
                allSurveyNotificationTimes.AddRange(surveyNotificationTimes);
            }

            return allSurveyNotificationTimes;
        }

        /// <summary>
        /// Each block draws an offset of 0 to blockSize − 1 minutes, and the block start then moves
        /// on by a fixed 90 minutes. A time less than the minimum gap after the previous one is
        /// moved to exactly that gap. For example, a previous time of 08:55 and a drawn 09:05 gives
        /// 09:10. Consecutive times are therefore always at least the gap apart, and a moved time
        /// can fall outside its block.
        /// </summary>
        private static List<DateTime> RetrieveNotificationsPerDay(DateTime blocksStartDateTime, int numberOfBlocks, int blockSizeInMinutes, int minimalTimeDifferenceInMinutes, Random random)
        {
            var result = new List<DateTime>();

            for (var i = 0; i < numberOfBlocks; ++i)
            {
                var timeInMinutes = random.Next(blockSizeInMinutes);
                var surveyNotification = blocksStartDateTime.AddMinutes(timeInMinutes);

                if (result.Any())
                {
                    if (surveyNotification.Subtract(result.Last()).TotalMinutes < minimalTimeDifferenceInMinutes)
                        surveyNotification = result.Last().AddMinutes(minimalTimeDifferenceInMinutes);
                }
                result.Add(surveyNotification);

                blocksStartDateTime = blocksStartDateTime.AddMinutes(90);
            }

            return result;
        }
    }
}
