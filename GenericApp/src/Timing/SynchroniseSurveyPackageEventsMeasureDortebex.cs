/*
 * Plans a fixed measurement schedule per study period: random-time prompts plus one morning
 * questionnaire per day for seven days. RetrieveSurveyPackageEventsFromDatabase updates the
 * timeline period and passes the stored start dates to CreateSurveyPackageEvents, which plans
 * every period before the current one. Event action ids come from per-period tables in
 * EventActionsMeasureDortebex. After each planned period the ldot state is synchronised, cached
 * events are reset and notifications are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;

namespace GenericApp.Timing
{
    public class SynchroniseSurveyPackageEventsMeasureDortebex : SynchroniseSurveyPackageEventsMeasure
    {
        private static SynchroniseSurveyPackageEventsMeasureDortebex _instance;

        /// <summary>
        /// Singleton instance of this class
        /// </summary>
        private SynchroniseSurveyPackageEventsMeasureDortebex()
        {
        }

        /// <summary>
        /// Gets or sets an object that returns the singleton instance of this class.
        /// </summary>
        /// <returns>The singleton instance of this class</returns>
        public static SynchroniseSurveyPackageEventsMeasureDortebex GetInstance()
        {
            return _instance ?? (_instance = new SynchroniseSurveyPackageEventsMeasureDortebex());
        }

        public override void CreateSurveyPackageEvents(List<DateTime> startDates, int currentPeriod)
        {
            // Only periods strictly before currentPeriod are planned, and the check below uses
            // currentPeriod on every pass, so once enough rows exist the whole loop stops instead
            // of moving on.
            for (var studyPeriod = 0; studyPeriod < currentPeriod; studyPeriod++)
            {
                if (!MustCreateSurveyPackages(currentPeriod)) break;

                var firstDayOfThisSurveyPeriod = startDates[studyPeriod];
                var eventActionIdsBeep = EventActionsMeasureDortebex.EventActionIdsBeep[studyPeriod];
                var eventActionIdsMorning = EventActionsMeasureDortebex.EventActionIdsMorning[studyPeriod];
                // A period is skipped once any stored event carries one of its beep set-finished
                // ids.
                if (SURVEY_PACKAGE_EVENT.GetItems().Any(sp => eventActionIdsBeep.Keys.Contains(sp.LDOT_SETFINISHED_EAID))) continue;

                // Beep IDs restart at 1 in each period and do not depend on rows already stored.
                var lastIndex = 0;
                // Same argument order as the General variant's random call: from 07:30, 10 blocks
                // of size 90, minimum window 15, over 7 days; the beep dictionary must not have
                // more entries than times returned.
                var randomNotificationTimes = RetrieveRandomNotificationTimes(firstDayOfThisSurveyPeriod.Date.AddHours(7.5), 10, 90, 15, 7);

                foreach (var p in eventActionIdsBeep)
                {
                    var spe = new SURVEY_PACKAGE_EVENT
                    {
                        LDOT_SETFINISHED_EAID
                            = p.Key,
                        LDOT_DEACTIVATE_EAID
                            = p.Value,
                        SURVEY_PACKAGE_ID
                            = 1,
                        SURVEY_PACKAGE_EVENT_ID
                            = lastIndex + 1,
                        STARTDATE
                            = randomNotificationTimes[lastIndex],
                        ENDDATE
                            = randomNotificationTimes[lastIndex].AddMinutes(10),
                    };
                    SURVEY_PACKAGE_EVENT.InsertItem(spe);
                    lastIndex++;
                }


                // once per day at 5.00 AM for 7 days
                for (var i = 0; i < 7; i++)
                {
                    // Keys and values are taken by position from the morning dictionary, which
                    // needs at least seven entries; IDs run from 71 to 77.
                    var spe = new SURVEY_PACKAGE_EVENT
                    {
                        LDOT_SETFINISHED_EAID
                            = eventActionIdsMorning.Keys.ToList()[i],
                        LDOT_DEACTIVATE_EAID
                            = eventActionIdsMorning.Values.ToList()[i],
                        SURVEY_PACKAGE_ID
                            = 2,
                        SURVEY_PACKAGE_EVENT_ID
                            = 71 + i,
                        STARTDATE
                            = firstDayOfThisSurveyPeriod.Date.AddDays(i).AddHours(5),
                        ENDDATE
                            = firstDayOfThisSurveyPeriod.Date.AddDays(i).AddHours(12),
                    };
                    SURVEY_PACKAGE_EVENT.InsertItem(spe);
                }


                SynchronizeLdot(AppSettings.GetInstance().SubjectId);
                Factory.SynchroniseSurveyPackageEvents.ResetSurveyPackageEvents();
                Factory.NotificationPlanner.CreateNotifications();
            }
        }

        /// <summary>
        /// Totals the beep and morning id counts for periods 0 to currentStudyPeriod - 1 and
        /// compares them with all stored rows; 20 beep and 7 morning ids in period 0 with
        /// currentStudyPeriod 1 expect 27.
        /// </summary>
        private static bool MustCreateSurveyPackages(int currentStudyPeriod)
        {
            var surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();

            var totalShouldHaveEvents = 0;
            // calculate how many event actions should have executed by now
            // sum each study period so far minus current session, since we already created those previously
            for (var i = 0; i < currentStudyPeriod; i++)
            {
                var nrOfBeepSurveys = EventActionsMeasureDortebex.EventActionIdsBeep[i].Keys.Count;
                var nrOfMorningSurveys = EventActionsMeasureDortebex.EventActionIdsMorning[i].Keys.Count;

                totalShouldHaveEvents += nrOfMorningSurveys + nrOfBeepSurveys;
            }

            return totalShouldHaveEvents > surveyPackageEvents.Count();
        }

        public override void RetrieveSurveyPackageEventsFromDatabase(int subjectId)
        {
            (Factory.TimeLine as TimeLineMeasureDortebex).SetCurrentSurveyPeriodAndStatus();
            // The period is set on the timeline before CurrentStudyPeriod is read; both casts
            // yield null if Factory.TimeLine is another type.
            CreateSurveyPackageEvents(STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList(), (Factory.TimeLine as TimeLineMeasureDortebex).CurrentStudyPeriod);
        }
    }
}
