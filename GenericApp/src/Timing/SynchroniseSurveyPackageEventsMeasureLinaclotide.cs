/*
 * Builds, for each study period up to the current one, a week of random daytime beep events and
 * seven morning events. It stores them as SURVEY_PACKAGE_EVENT rows, then syncs their completion
 * state from the LDOT registry and replans notifications. RetrieveSurveyPackageEventsFromDatabase
 * drives it: it sets the current period through the timeline, reads the stored start dates, and
 * passes both to CreateSurveyPackageEvents. Periods whose events are already stored are skipped,
 * so a repeat call only adds the missing periods.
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
    public class SynchroniseSurveyPackageEventsMeasureLinaclotide : SynchroniseSurveyPackageEventsMeasure
    {
        private static SynchroniseSurveyPackageEventsMeasureLinaclotide _instance;

        private SynchroniseSurveyPackageEventsMeasureLinaclotide()
        { }

        /// <summary>
        /// Hides the base GetInstance with new so callers get this derived type; the instance is
        /// created on the first call and reused afterwards.
        /// </summary>
        public static new SynchroniseSurveyPackageEventsMeasureLinaclotide GetInstance()
        {
            return _instance
                ?? (_instance = new SynchroniseSurveyPackageEventsMeasureLinaclotide());
        }

        public override void CreateSurveyPackageEvents(
            List<DateTime> startDates, int currentPeriod)
        {
            // startDates and both id tables are indexed by period, so each must hold at least
            // currentPeriod entries.
            for (var i = 0; i < currentPeriod; i++)
            {
                // The check compares all stored events with the total expected for every period up
                // to currentPeriod, not just period i, so once everything exists the loop stops
                // early.
                if (!MustCreateSurveyPackages(currentPeriod))
                    break;

                var studyPeriodStartDate = startDates[i];
                var beepEventActionIds = EventActionsMeasureLinaclotide
                    .EventActionIdsBeep[i];
                var morningEventActionIds = EventActionsMeasureLinaclotide
                    .EventActionIdsMorning[i];
                // A period counts as already created when any stored event carries one of its beep
                // finished ids.
                if (SURVEY_PACKAGE_EVENT.GetItems().Any(
                    sp => beepEventActionIds.Keys.Contains(sp.LDOT_SETFINISHED_EAID)))
                    continue;

                var index = 0;
                // Ten 90-minute blocks from 07:30 over seven days give 70 times, so a period's
                // beep table must have no more than 70 entries.
                var randomNotificationTimes = RetrieveRandomNotificationTimes(
                    studyPeriodStartDate.Date.AddHours(7.5), 10, 90, 15, 7);

                foreach (var beepEventActionId in beepEventActionIds)
                {
                    // Ids are offset by 77 per period, which is 70 beep slots and 7 morning slots.
                    // For i = 1, beep events get ids 78 upward under package 3, and morning events
                    // get 148 to 154 under package 4.
                    var surveyPackageEvent = new SURVEY_PACKAGE_EVENT
                    {
                        LDOT_SETFINISHED_EAID = beepEventActionId.Key,
                        LDOT_DEACTIVATE_EAID = beepEventActionId.Value,
                        SURVEY_PACKAGE_ID = 1 + 2 * i,
                        SURVEY_PACKAGE_EVENT_ID = index + 1 + 77 * i,
                        STARTDATE = randomNotificationTimes[index],
                    };
                    surveyPackageEvent.ENDDATE = 
                        randomNotificationTimes[index].AddMinutes(10);

                    SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent);
                    index++;
                }
                // Keys and Values are read at the same position j, which pairs each finished id
                // with its deactivate id as long as both list entries in the same order. Each
                // morning window runs from 05:00 to 12:00 on day j.
                for (var j = 0; j < 7; j++)
                {
                    var surveyPackageEvent = new SURVEY_PACKAGE_EVENT
                    {
                        LDOT_SETFINISHED_EAID = 
                            morningEventActionIds.Keys.ToList()[j],
                        LDOT_DEACTIVATE_EAID = 
                            morningEventActionIds.Values.ToList()[j],
                        SURVEY_PACKAGE_ID = 2 + 2 * i,
                        SURVEY_PACKAGE_EVENT_ID = 71 + j + 77 * i,
                        STARTDATE = 
                            studyPeriodStartDate.Date.AddDays(j).AddHours(5),
                        ENDDATE = 
                            studyPeriodStartDate.Date.AddDays(j).AddHours(12)
                    };

                    SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent);
                }


                SynchronizeLdot(AppSettings.GetInstance().SubjectId);
                // When the LDOT is not taken into account, a SURVEY_PACKAGE 
                // can be assigned to the current survey package (to have the 
                // correct study packages in the current study period).
                Factory.SynchroniseSurveyPackageEvents.ResetSurveyPackageEvents();
                Factory.NotificationPlanner.CreateNotifications();
            }
        }

        /// <summary>
        /// Example: two periods of 70 beeps and 7 mornings each make 154 expected events. If 154 or
        /// more are stored, this returns false.
        /// </summary>
        private static bool MustCreateSurveyPackages(int currentStudyPeriod)
        {
            var surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();
            var totalNrOfSurveyPackages = 0;

            for (var studyPeriod = 0; studyPeriod < currentStudyPeriod; studyPeriod++)
            {
                var surveyEventActionIdsBeep = EventActionsMeasureLinaclotide
                    .EventActionIdsBeep[studyPeriod];
                var surveyEventActionIdsMorning= EventActionsMeasureLinaclotide
                    .EventActionIdsMorning[studyPeriod];
                var nrOfBeepSurveys = surveyEventActionIdsBeep.Count;
                var nrOfMorningSurveys = surveyEventActionIdsMorning.Count;
                totalNrOfSurveyPackages += nrOfMorningSurveys + nrOfBeepSurveys;
            }

            return totalNrOfSurveyPackages > 
                surveyPackageEvents.Count();
        }

        public override void RetrieveSurveyPackageEventsFromDatabase(int subjectId)
        {
            (Factory.TimeLine as TimeLineMeasureLinaclotide).SetCurrentSurveyPeriodAndStatus();
            // The start dates are taken in the order the store returns them and are used as the
            // per-period start dates.
            var startDates = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();

            CreateSurveyPackageEvents(startDates, 
                (Factory.TimeLine as TimeLineMeasureLinaclotide).CurrentStudyPeriod);
        }
    }
}
