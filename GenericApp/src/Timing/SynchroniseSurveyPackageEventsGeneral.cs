/*
 * Turns each study period's stored questionnaire definitions into dated SURVEY_PACKAGE_EVENT rows
 * for the current study. RetrieveSurveyPackageEventsFromDatabase updates the timeline's current
 * period, reads the period start dates and hands them to CreateSurveyPackageEvents, which walks
 * every period up to the current one. A period is handled only while fewer events are stored than
 * its definitions call for, and a definition is skipped once any of its event actions already has
 * an event. Fixed definitions get their times from RetrieveNotificationTimes and random ones from
 * the inherited random generator. After each handled period, notifications are rebuilt, the ldot
 * state is synchronised and cached events are reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Settings;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;

namespace GenericApp.Timing
{
    public class SynchroniseSurveyPackageEventsGeneral : SynchroniseSurveyPackageEventsMeasure
    {
        /// <summary>
        /// Created on the first GetInstance call and returned on every later call; the private
        /// constructor keeps other code from making more.
        /// </summary>
        private static SynchroniseSurveyPackageEventsGeneral _instance;

        /// <summary>
        /// Singleton instance of this class
        /// </summary>
        private SynchroniseSurveyPackageEventsGeneral()
        {
        }

        /// <summary>
        /// Gets or sets an object that returns the singleton instance of this class.
        /// </summary>
        /// <returns>The singleton instance of this class</returns>
        public static SynchroniseSurveyPackageEventsGeneral GetInstance()
        {
            return _instance ?? (_instance = new SynchroniseSurveyPackageEventsGeneral());
        }

        public override void CreateSurveyPackageEvents(List<DateTime> startDates, int currentPeriod)
        {
            // The bound is inclusive, so the current period itself is planned; period p starts on
            // startDates[p - 1].
            for (var period = 0; period <= currentPeriod; period++)
            {
                // For period 0 MustCreateSurveyPackages sums no periods and gets 0, so period 0 is
                // always skipped here.
                if (!MustCreateSurveyPackages(period)) continue;

                var currentStudyDate = startDates[period - 1];

                var currentStudyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
                foreach (var studyInfoLdot in SURVEY_PACKAGE_LDOT.GetItems(currentStudyId).Where(si => si.PERIOD == period))
                {
                    // First throws if EventActionsGeneral has no entry for this definition's ID.
                    // Each key becomes a set-finished event action id and its value the matching
                    // deactivate id.
                    var eventActionIds = EventActionsGeneral.GetInstance(currentStudyId).StudyInfoLdotToEAIDs.First(si => si.Key.ID == studyInfoLdot.ID).Value; // only get the events that pertain to this study info ldot
                    // only get the event actions the subject has not yet had (or does not have at all).
                    if (SURVEY_PACKAGE_EVENT.GetItems().Any(sp => eventActionIds.Keys.Contains(sp.LDOT_SETFINISHED_EAID))) continue;

                    if (studyInfoLdot.ISRANDOM)
                        CreateRandomSurveyPackageEvents(currentStudyDate, studyInfoLdot, eventActionIds);
                    else
                    {
                        var firstBlockStart = currentStudyDate.Date.AddHours(studyInfoLdot.FIRST_BLOCK_START_TIME.Hour)
                            .AddMinutes(studyInfoLdot.FIRST_BLOCK_START_TIME.Minute);
                        // Yields BLOCK_COUNT times per day for SURVEY_DURATION_IN_DAYS days, in
                        // day order, and each event below takes the next one, so there must be at
                        // least as many times as event action ids or the indexing throws.
                        var notificationTimes = RetrieveNotificationTimes(firstBlockStart, studyInfoLdot.BLOCK_COUNT, studyInfoLdot.BLOCK_SIZE, studyInfoLdot.SURVEY_DURATION_IN_DAYS, studyInfoLdot.BLOCK_MINIMUM_WINDOW_SIZE);
                        // Both counters start at the stored row count, so lastIndex -
                        // numberOfSurveyPackageEvents walks the times from 0 while IDs continue
                        // from count + 1; with 12 stored rows the first event gets ID 13 and
                        // notificationTimes[0].
                        var numberOfSurveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems().Count();
                        var lastIndex = SURVEY_PACKAGE_EVENT.GetItems().Count();
                        var dayOfSurvey = 1;
                        foreach (var p in eventActionIds)
                        {
                            var spe = new SURVEY_PACKAGE_EVENT
                            {
                                LDOT_SETFINISHED_EAID
                                    = p.Key,
                                LDOT_DEACTIVATE_EAID
                                    = p.Value,
                                SURVEY_PACKAGE_ID
                                    = studyInfoLdot.SURVEY_PACKAGE_ID,
                                SURVEY_PACKAGE_EVENT_ID
                                    = lastIndex + 1,
                                STARTDATE
                                    = notificationTimes[lastIndex - numberOfSurveyPackageEvents],
                                NOTIFICATIONTIME
                                    = notificationTimes[lastIndex - numberOfSurveyPackageEvents].AddMinutes(studyInfoLdot.NOTIFICATION_DELAY),
                                ENDDATE
                                    = notificationTimes[lastIndex - numberOfSurveyPackageEvents].AddMinutes(studyInfoLdot.BLOCK_DURATION_AVAILABLE),
                                IsNotification = studyInfoLdot.HAS_NOTIFICATION,
                                DayOfSurvey = dayOfSurvey,
                                NotificationId = lastIndex + 1
                            };
                            SURVEY_PACKAGE_EVENT.InsertItem(spe);
                            lastIndex++;
                            dayOfSurvey++;
                        }
                    }
                }

                // These run once per handled period, after all its definitions are stored, so
                // notifications and the synchronised state include the new rows.
                Factory.NotificationPlanner.CreateNotifications();
                SynchronizeLdot(AppSettings.GetInstance().SubjectId);
                Factory.SynchroniseSurveyPackageEvents.ResetSurveyPackageEvents();
            }
        }

        /// <summary>
        /// Calls the per-day planner once per survey day with the same clock time shifted by whole
        /// days and concatenates the results.
        /// </summary>
        private List<DateTime> RetrieveNotificationTimes(DateTime blocksStartDateTime, int blockCount, int blockSize, int surveyDurationInDays, int minimalTimeDifferenceInMinutes)
        {
            var notificationTimes = new List<DateTime>();

            for (var i = 0; i < surveyDurationInDays; i++)
            {
                var dayNotificationTimes = RetrieveNotificationsPerDay(blocksStartDateTime.AddDays(i), blockCount, blockSize, minimalTimeDifferenceInMinutes);
                notificationTimes.AddRange(dayNotificationTimes);
            }

            return notificationTimes;
        }

        /// <summary>
        /// Each block after the first starts blockSize minutes after a running base that advances
        /// minimalTimeDifferenceInMinutes per block: from 09:00 with size 60, gap 120 and three
        /// blocks this gives 09:00, 12:00 and 14:00.
        /// </summary>
        private List<DateTime> RetrieveNotificationsPerDay(DateTime blocksStartDateTime, int blockCount, int blockSize, int minimalTimeDifferenceInMinutes)
        {
            var notificationTimes = new List<DateTime>();

            for (var i = 0; i < blockCount; i++)
            {
                var startBlock = blocksStartDateTime.AddMinutes(blockSize * (i > 0 ? 1 : 0));
                notificationTimes.Add(startBlock);
                blocksStartDateTime = blocksStartDateTime.AddMinutes(minimalTimeDifferenceInMinutes);
            }

            return notificationTimes;
        }

        private static void CreateRandomSurveyPackageEvents(DateTime startDate, SURVEY_PACKAGE_LDOT surveyPackageLdot, Dictionary<int, int> eventActionIds)
        {
            var firstBlockStart = startDate.Date.AddHours(surveyPackageLdot.FIRST_BLOCK_START_TIME.Hour)
                .AddMinutes(surveyPackageLdot.FIRST_BLOCK_START_TIME.Minute);
            // The inherited generator gets block count, block size, minimum window size and then
            // the number of days, an order different from RetrieveNotificationTimes.
            var randomNotificationTimes =
                RetrieveRandomNotificationTimes(firstBlockStart,
                    surveyPackageLdot.BLOCK_COUNT, surveyPackageLdot.BLOCK_SIZE, surveyPackageLdot.BLOCK_MINIMUM_WINDOW_SIZE, surveyPackageLdot.SURVEY_DURATION_IN_DAYS);

            // lastIndex starts one above the stored count and firstIndex keeps that value, so the
            // offset into the random times begins at 0 while event and notification IDs continue
            // from count + 1.
            var lastIndex = SURVEY_PACKAGE_EVENT.GetItems().Count() + 1;
            var firstIndex = lastIndex;
            var dayOfSurvey = 1;
            foreach (var p in eventActionIds)
            {
                var spe = new SURVEY_PACKAGE_EVENT
                {
                    LDOT_SETFINISHED_EAID
                        = p.Key,
                    LDOT_DEACTIVATE_EAID
                        = p.Value,
                    SURVEY_PACKAGE_ID
                        = surveyPackageLdot.SURVEY_PACKAGE_ID,
                    SURVEY_PACKAGE_EVENT_ID
                        = lastIndex,
                    STARTDATE
                        = randomNotificationTimes[lastIndex - firstIndex],
                    NOTIFICATIONTIME
                        = randomNotificationTimes[lastIndex - firstIndex].AddMinutes(surveyPackageLdot.NOTIFICATION_DELAY),
                    ENDDATE
                        = randomNotificationTimes[lastIndex - firstIndex].AddMinutes(surveyPackageLdot.BLOCK_DURATION_AVAILABLE),
                    IsNotification = surveyPackageLdot.HAS_NOTIFICATION,
                    NotificationId = lastIndex,
                    DayOfSurvey = dayOfSurvey,
                };
                SURVEY_PACKAGE_EVENT.InsertItem(spe);
                lastIndex++;
                dayOfSurvey++;
            }
        }

        /// <summary>
        /// Expects BLOCK_COUNT times SURVEY_DURATION_IN_DAYS events per definition in periods 1 to
        /// currentStudyPeriod and asks for creation only when more are expected than stored;
        /// definitions of 5×7 and 1×7 expect 42, so with 42 rows it returns false.
        /// </summary>
        private static bool MustCreateSurveyPackages(int currentStudyPeriod)
        {
            var surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();

            // calculate how many event actions should have executed by now
            var totalShouldHaveEvents = 0;
            // sum each study period so far minus current session, since we already created those previously
            var currentStudyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
            for (var i = 1; i <= currentStudyPeriod; i++)
            {
                var studyInfoLdots = SURVEY_PACKAGE_LDOT.GetItems(currentStudyId).Where(si => si.PERIOD == i);
                totalShouldHaveEvents += studyInfoLdots.Sum(studyInfoLdot => studyInfoLdot.BLOCK_COUNT * studyInfoLdot.SURVEY_DURATION_IN_DAYS);
            }

            return totalShouldHaveEvents > surveyPackageEvents.Count();
        }

        /// <summary>
        /// The timeline's period is set before CurrentStudyPeriod is read; the cast yields null,
        /// and this throws, if Factory.TimeLine is not a TimeLineGeneral.
        /// </summary>
        public override void RetrieveSurveyPackageEventsFromDatabase(int subjectId)
        {
            (Factory.TimeLine as TimeLineGeneral).SetCurrentSurveyPeriodAndStatus();

            // Start dates keep the order GetItems returns and are indexed by period number.
            var startDates = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();
            var currentPeriod = (Factory.TimeLine as TimeLineGeneral).CurrentStudyPeriod;
            CreateSurveyPackageEvents(startDates, currentPeriod);
        }
    }
}
