/*
 * Creates the survey package events for the screening and treatment periods and marks them
 * completed or deactivated from the LDOT registry. RetrieveSurveyPackageEventsFromDatabase looks
 * up each period's start date independently. For each date found, it calls
 * CreateSurveyPackageEvents with period code 3 or 6 from GetSurveyId, then syncs completion state
 * against the registered event action ids. Each period gets two events spanning the whole period
 * plus one event per day, drawn from the period's id table (screening or treatment).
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
    public class SynchroniseSurveyPackageEventsPersuade : SynchroniseSurveyPackageEvents
    {
        private static SynchroniseSurveyPackageEventsPersuade _instance;

        private SynchroniseSurveyPackageEventsPersuade()
        { }

        public static SynchroniseSurveyPackageEventsPersuade GetInstance()
        {
            return _instance
                ?? (_instance = new SynchroniseSurveyPackageEventsPersuade());
        }

        /// <summary>
        /// A currentPeriod of 3 selects the screening values and any other value selects the
        /// treatment values. Screening spanning events use packages 1 and 2 with ids 1 and 2 over
        /// 14 days. Treatment uses packages 4 and 5 with ids 17 and 18 over 56 days. No LDOT ids
        /// are set on these two.
        /// </summary>
        public override void CreateSurveyPackageEvents(
            List<DateTime> startDates, int currentPeriod)
        {
            var screeningDate = startDates[0];
            var surveyPackageEvent = new SURVEY_PACKAGE_EVENT
            {
                SURVEY_PACKAGE_ID = currentPeriod == 3 ? 1 : 4,
                SURVEY_PACKAGE_EVENT_ID = currentPeriod == 3 ? 1 : 17,
                STARTDATE = screeningDate.Date,
                ENDDATE = screeningDate.Date.AddDays(currentPeriod == 3 ? 14 : 56)
            };

            SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent);

            var surveyPackageEvent2 = new SURVEY_PACKAGE_EVENT
            {
                SURVEY_PACKAGE_ID = currentPeriod == 3 ? 2 : 5,
                SURVEY_PACKAGE_EVENT_ID = currentPeriod == 3 ? 2 : 18,
                STARTDATE = screeningDate.Date,
                ENDDATE = screeningDate.Date.AddDays(
                    currentPeriod == 3
                    ? 14 : 56)
            };

            SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent2);

            var periodEventActionIds = currentPeriod == 3 ? EventActionsPersuade.ScreeningEventActionIds : EventActionsPersuade.TreatmentEventActionIds;
            var index = 0;

            // Adds one event per entry of the period's table under package currentPeriod, each covering
            // one calendar day from midnight to midnight. Ids run from 3 upward for screening and
            // from 19 upward for treatment, so treatment day 0 is event 19, spanning the treatment
            // date to the next day.
            foreach (var eventActionId in periodEventActionIds)
            {
                var surveyPackageEvent3 = new SURVEY_PACKAGE_EVENT
                {
                    LDOT_SETFINISHED_EAID = eventActionId.Key,
                    LDOT_DEACTIVATE_EAID = eventActionId.Value,
                    SURVEY_PACKAGE_ID = currentPeriod
                };

                surveyPackageEvent3.SURVEY_PACKAGE_EVENT_ID =
                    currentPeriod == 3
                    ? 3 + index
                    : 19 + index;

                surveyPackageEvent3.STARTDATE = screeningDate.Date.AddDays(index);
                surveyPackageEvent3.ENDDATE = screeningDate.Date.AddDays(1 + index);
                SURVEY_PACKAGE_EVENT.InsertItem(surveyPackageEvent3);
                index++;
            }
        }

        public override void RetrieveSurveyPackageEventsFromDatabase(int subjectId)
        {
            var database = new ZalletroDatabase();
            DateTime screeningDate;
            database.RetrieveStartDate(subjectId,
                EventActionsPersuade.StartDateEventActionIdScreening, out screeningDate);

            // DateTime.MinValue means the subject has no screening date; the treatment block below
            // runs either way.
            if (screeningDate != DateTime.MinValue)
            {
                var currentStudyPeriod = GetSurveyId(1);

                CreateSurveyPackageEvents(new List<DateTime> { screeningDate }, 
                    currentStudyPeriod);

                // The screening query covers all of the timeline's event action ids, read here
                // without making the timeline, whose constructor sets the period before this
                // synchronisation is done.
                var studyEventActionIds = EventActionsPersuade.ScreeningEventActionIds;
                var statement = String.Format(
                    "select STUDY_EVENT_ACTION_ID from " + 
                    "SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = {0} " +
                    "AND STUDY_EVENT_ACTION_ID IN ({1}", subjectId, 
                    CreateInStatement(studyEventActionIds));

                List<string> registeredEventActionIds;
                if (database.RetrieveKeys(statement, 
                    Constants.ConnectionNameLdot, out registeredEventActionIds))
                {
                    // Every stored event is walked, not only the screening ones. A registered
                    // deactivate id sets -1 and takes precedence over a registered finished id,
                    // which sets 1; other events are left unchanged.
                    _surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();
                    using (var enumerator = _surveyPackageEvents.GetEnumerator())
                        while (enumerator.MoveNext())
                        {
                            var surveyPackageEvent = enumerator.Current;

                            if (registeredEventActionIds.Any(id => id == surveyPackageEvent
                                .LDOT_DEACTIVATE_EAID.ToString()))
                            {
                                surveyPackageEvent.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
                                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);
                            }
                            else if (registeredEventActionIds.Any(id => id == surveyPackageEvent
                                .LDOT_SETFINISHED_EAID.ToString()))
                            {
                                surveyPackageEvent.COMPLETED_SURVEYEVENT = 1;
                                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);
                            }
                        }
                }
            }

             // The same database object is reused for the treatment lookup.
             DateTime treatmentDate;
            database.RetrieveStartDate(subjectId,
                EventActionsPersuade.StartDateEventActionIdTreatment, out treatmentDate);

            if (treatmentDate != DateTime.MinValue)
            {
                var currentStudyPeriod = GetSurveyId(2);
                CreateSurveyPackageEvents(new List<DateTime> { treatmentDate }, 
                    currentStudyPeriod);

                // This query is limited to the treatment event action ids. The pass below walks
                // all stored events but can only mark those whose ids are among the returned keys.
                var statement = String.Format(
                    "select STUDY_EVENT_ACTION_ID from " +
                    "SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = {0} " +
                    "AND STUDY_EVENT_ACTION_ID IN ({1}", subjectId, 
                    CreateInStatement(EventActionsPersuade.TreatmentEventActionIds));
                List<string> registeredEventActionIds;
                if (database.RetrieveKeys(statement, Constants.ConnectionNameLdot, 
                    out registeredEventActionIds))
                {
                    _surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();
                    using (var enumerator = _surveyPackageEvents.GetEnumerator())
                        while (enumerator.MoveNext())
                        {
                            var surveyPackageEvent = enumerator.Current;

                            if (registeredEventActionIds.Any(id => id == surveyPackageEvent
                                .LDOT_DEACTIVATE_EAID.ToString()))
                            {
                                surveyPackageEvent.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
                                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);
                            }
                            else if (registeredEventActionIds.Any(id => id == surveyPackageEvent
                                .LDOT_SETFINISHED_EAID.ToString()))
                            {
                                surveyPackageEvent.COMPLETED_SURVEYEVENT = 1;
                                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Maps 1 to the screening code 3 and every other value to the treatment code 6, which
        /// CreateSurveyPackageEvents compares against 3.
        /// </summary>
        private int GetSurveyId(int index)
        {
            return index == 1 ? 3 : 6;
        }
    }
}
