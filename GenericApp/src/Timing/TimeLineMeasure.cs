/*
 * Two timeline classes work out from the subject's stored survey package events which study phase
 * applies, which beep and morning questionnaires are open now, and what status text to show.
 * TimeLineMeasureLinaclotide handles several seven-day periods, each starting on a date fetched
 * from the database and stored locally. It finds a period's events by skipping the events of
 * earlier periods in the event list. TimeLineMeasure handles a single period and splits its event
 * list at a fixed count. In both, SetPeriod sets the status, marks overdue unanswered events as
 * taken too late and, only while the survey is ongoing, sets the enabled flags and current event
 * ids that SetCurrentSurveyPackageEventId and IsSurveyStillValid read later.
 */
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GenericApp.Timing
{
    /// <summary>
    /// Multi-period timeline: CurrentStudyPeriod is 1-based while a period is ongoing or upcoming
    /// and -1 after the study, and it indexes the per-period lists of
    /// EventActionsMeasureLinaclotide as CurrentStudyPeriod - 1.
    /// </summary>
    public class TimeLineMeasureLinaclotide : TimeLine
    {
        /// <summary>
        /// A period runs from its start date up to and including the same clock time seven days
        /// later. The study ends once that bound for the last start date has passed.
        /// </summary>
        private const int NrOfStudyDays = 7;

        public override Dictionary<int, int> EventActions
        {
            get
            {
                // Each Aggregate step rebuilds the map with ToDictionary, merging every period's
                // dictionaries into one. A key repeated across periods, or shared by a morning and
                // a beep dictionary, makes it throw.
                Dictionary<int, int> eventActions = new Dictionary<int, int>();

                //Add morning events
                eventActions = EventActionsMeasureLinaclotide.EventActionIdsMorning.Aggregate(eventActions, (current, actionsIds) => current.Concat(actionsIds).ToDictionary(x => x.Key, x => x.Value));

                //Add beep events
                eventActions = EventActionsMeasureLinaclotide.EventActionIdsBeep.Aggregate(eventActions, (current, actionsIds) => current.Concat(actionsIds).ToDictionary(x => x.Key, x => x.Value));

                return eventActions;
            }
        }

        public int CurrentStudyPeriod { get; set; }

        public override string DisplayText
        {
            get
            {
                switch (CurrentStatus)
                {
                    case Status.PreStudy:
                        // Between or before periods, CurrentStudyPeriod holds the last period
                        // whose start date is set, so adding 1 gives the number of the next
                        // period.
                        return string.Format(TRANSLATION.GetText(10, TRANSLATION.TranslationType.AGENDA_34_42), CurrentStudyPeriod + 1);

                    case Status.SurveyNotStartedYet:

                        // Needs CurrentStudyPeriod >= 1. The date shown is the start of the event
                        // linked to this period's first beep action, and First throws if that
                        // event does not exist yet.
                        var firstEventActionBeepId = EventActionsMeasureLinaclotide.EventActionIdsBeep[CurrentStudyPeriod - 1].First().Key;
                        var surveyPackageEvent = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).First(sp => sp.LDOT_SETFINISHED_EAID == firstEventActionBeepId);

                        var date = surveyPackageEvent.STARTDATE.Date;

                        //Ga uit van dat de nachtdossiers in hetzelfde periode dezelfde startdatum hebben.
                        return string.Format(TRANSLATION.GetText(12, TRANSLATION.TranslationType.AGENDA_34_42), CurrentStudyPeriod) + " " + date.Day + "-" + date.Month + "-" + date.Year;
                    case Status.StudyEnded:
                        return TRANSLATION.GetText(15, TRANSLATION.TranslationType.AGENDA_34_42);
                    default:
                        return string.Empty;
                }
            }
        }

        public override DateTime StartDate
        {
            get
            {
                //Status is pre-study
                if (CurrentStudyPeriod < 1)
                {
                    return DateTime.MinValue;
                }

                //Get all events of the specific study period.
                var eventsToSkip = GetTotalNrOfEventsToSkip();

                // Relies on the event list holding the periods in order, each with its beep events
                // before its morning events, so the first event after the skipped ones opens the
                // current period.
                return Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(eventsToSkip).First().STARTDATE;
            }
        }

        /// <summary>
        /// Multiplies the number of earlier periods by the current period's beep plus morning
        /// count, so every period is assumed to have the same size. For example, period 3 with 10
        /// beep and 7 morning actions skips 2 × 17 = 34. Needs CurrentStudyPeriod &gt;= 1, because
        /// index -1 throws.
        /// </summary>
        public int GetTotalNrOfEventsToSkip()
        {
            //Niet huidige studie periode meenemen in de som
            return (CurrentStudyPeriod - 1) * (EventActionsMeasureLinaclotide.EventActionIdsBeep[CurrentStudyPeriod - 1].Count + EventActionsMeasureLinaclotide.EventActionIdsMorning[CurrentStudyPeriod - 1].Count);
        }

        public override int DayOfSurvey
        {
            get
            {
                // StartDate is used only while SurveyOngoing. In any other status the count runs
                // from DateTime.MinValue and gives a very large number.
                var startDate = DateTime.MinValue;
                switch (CurrentStatus)
                {
                    case Status.SurveyOngoing:
                        startDate = StartDate;
                        break;
                }

                var today = DateTime.Now;
                today = today.Date;

                // Counts calendar days with the start day as 1. For example, a start two days ago
                // gives 2 + 1 = 3.
                return (int)today.Subtract(startDate.Date).TotalDays + 1;
            }
        }

        public override void SetCurrentSurveyPackageEventId(int currentSurveyId)
        {
            // Survey ids 1, 2001 and 4001 select the current beep event, and any other id selects
            // the current morning event. SetPeriod sets both ids and leaves 0 when nothing is
            // open.
            CurrentSurveyPackageEventId = currentSurveyId == 1 || currentSurveyId == 2001 || currentSurveyId == 4001 ? CurrentBeepSurveyPackageEventId : CurrentMorningSurveyPackageEventId;
        }


        /// <summary>
        /// Returns true while the current beep event has no stored answers or no logged time;
        /// otherwise the survey is valid until ten minutes after that time. The ids are read
        /// through Factory.TimeLine, the shared active timeline.
        /// </summary>
        public override bool IsSurveyStillValid()
        {
            if (!QUESTION_VALUES.AreItemsForSurveyPackageEventIdAvailable(AppSettings.GetInstance().SubjectId, Factory.TimeLine.CurrentBeepSurveyPackageEventId, new List<int>()))
            {
                return true;
            }

            //log time 
            var time = QUESTION_VALUES.GetItem(AppSettings.GetInstance().SubjectId + "_" + GetTimeQuestionId() + "_" + Factory.TimeLine.CurrentBeepSurveyPackageEventId + "_1");
            if (time == null)
            {
                return true;
            }

            // Parsed with the "nl" culture, so the stored text must use that format; a value that
            // does not parse throws.
            var dt = Convert.ToDateTime(time.QUESTION_VALUE, new CultureInfo("nl"));
            return DateTime.Now < dt.AddMinutes(10);
        }

        /// <summary>
        /// Maps periods 1 to 3 to the time question id of that period. Any other value, including
        /// -1 after the study, falls back to 3.
        /// </summary>
        protected virtual int GetTimeQuestionId()
        {
            switch (CurrentStudyPeriod)
            {
                case 1:
                    return 3;
                case 2:
                    return 2003;
                case 3:
                    return 4003;
                default:
                    return 3;
            }
        }

        protected override void SetPeriod()
        {
            // Must run first, because event creation and the skip counts below depend on
            // CurrentStudyPeriod.
            SetCurrentSurveyPeriodAndStatus();

            CheckToCreateNewSurveyPackageEvents();

            // Runs before the search for open events, so an uncompleted event from an earlier day
            // is marked first and is no longer found as open.
            CheckOldSurveyPackageEvents();

            // Outside an ongoing period the flags and current ids keep their previous values.
            if (CurrentStatus != Status.SurveyOngoing)
            {
                return;
            }

            var beepEventsNr = EventActionsMeasureLinaclotide.EventActionIdsBeep[CurrentStudyPeriod - 1].Count;

            var eventsNr = EventActionsMeasureLinaclotide.EventActionIdsMorning[CurrentStudyPeriod - 1].Count;
            // The current period's morning events follow its beep events. For example, in period 2
            // with 10 beep and 7 morning actions this skips 17 + 10 = 27 and then takes 7.
            var eventsToSkip = GetTotalNrOfEventsToSkip() + beepEventsNr;
            var events = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(eventsToSkip).Take(eventsNr).ToList();

            // An event is open when now lies inclusively within its STARTDATE to ENDDATE window
            // and it is not completed. The first open one in list order becomes current, otherwise
            // 0.
            IsMorningQuestionnaireImageEnabled = events.Any(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0);
            CurrentMorningSurveyPackageEventId = IsMorningQuestionnaireImageEnabled ? events.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID : 0;

            //beep
            var eventsBeep = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(GetTotalNrOfEventsToSkip()).Take(beepEventsNr).ToList();

            IsBeepQuestionnaireImageEnabled = eventsBeep.Any(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0);
            CurrentBeepSurveyPackageEventId = IsBeepQuestionnaireImageEnabled ? eventsBeep.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID : 0;

        }

        /// <remarks>
        /// All the actions must be defined here. Or otherwise the study period start dates won't be properly checked.
        /// </remarks>
        private void CheckToCreateNewSurveyPackageEvents()
        {
            // Passes every stored date, including MinValue placeholders for periods whose date is
            // still unknown.
            var startDates = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();

            Factory.SynchroniseSurveyPackageEvents.CreateSurveyPackageEvents(startDates, CurrentStudyPeriod);
        }

        /// <remarks>
        /// All the actions must be defined here. Or otherwise the period won't be properly checked.
        /// </remarks>
        public void SetCurrentSurveyPeriodAndStatus()
        {
            // Refreshes the stored dates, then tests in turn: before the first start, after the
            // last period, inside a period, before a later period, otherwise PreStudy. The first
            // match returns.
            SetStartDates();

            var startDates = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();

            #region CurrentStatus != Status.SurveyOngoing

            //Set status
            if (DateTime.Now < startDates.FirstOrDefault())
            {
                CurrentStatus = Status.SurveyNotStartedYet;
                CurrentStudyPeriod = 1;
                return;
            }

            // Skipped while the last period's date is unset, so the study cannot end before every
            // date is known.
            if (startDates.LastOrDefault() != DateTime.MinValue)
            {
                if (DateTime.Now > startDates.Last().AddDays(NrOfStudyDays))
                {
                    CurrentStatus = Status.StudyEnded;
                    CurrentStudyPeriod = -1;//after study
                    return;
                }
            }

            // Scans from the latest period backward, so when windows overlap the later period
            // wins.
            for (var i = startDates.Count - 1; i >= 0; i--)
            {
                var startDate = startDates[i];

                if (startDate != DateTime.MinValue)
                {
                    if (DateTime.Now >= startDate && DateTime.Now <= startDate.AddDays(NrOfStudyDays))
                    {
                        CurrentStatus = Status.SurveyOngoing;
                        CurrentStudyPeriod = i + 1;
                        return;
                    }
                }
            }

            // Reached between periods; the highest-numbered set start date that is still in the
            // future becomes the upcoming period.
            for (var i = startDates.Count - 1; i >= 0; i--)
            {
                var startDate = startDates[i];
                if (startDate != DateTime.MinValue && DateTime.Now < startDate)
                {
                    CurrentStatus = Status.SurveyNotStartedYet;
                    CurrentStudyPeriod = i + 1;
                    return;
                }
            }

            // The loop records the period of the last set date without returning, and the
            // assignment after the region then makes the status PreStudy with that period kept.
            // With no date set, the period keeps its old value.
            for (var i = startDates.Count - 1; i >= 0; i--)
            {
                if (startDates[i] != DateTime.MinValue)
                {
                    CurrentStatus = Status.SurveyNotStartedYet;
                    CurrentStudyPeriod = i + 1;
                    break;
                }
            }
            #endregion

            CurrentStatus = Status.PreStudy;
        }

        /// <summary>
        /// Does nothing without a connection. On first use it stores one MinValue placeholder per
        /// start-date action, then fills each still-unset slot from the database by position. Dates
        /// already set are never fetched again.
        /// </summary>
        private static void SetStartDates()
        {
            if (!Connectivity.GetInstance().ConnectionAvailable(true))
            {
                return;
            }

            var startDates = STARTDATE_ITEM.GetItems();

            //Create item to store start date inside
            if (!startDates.Any())
            {
                foreach (var i in EventActionsMeasureLinaclotide.StartDateEventActionIds)
                {
                    STARTDATE_ITEM.InsertItem(DateTime.MinValue);
                }
                startDates = STARTDATE_ITEM.GetItems();
            }

            var db = new ZalletroDatabase();

            for (var index = 0; index < EventActionsMeasureLinaclotide.StartDateEventActionIds.Count; index++)
            {
                // Needs at least as many stored items as there are start-date actions, matched by
                // index.
                if (startDates[index].TimeStamp != DateTime.MinValue)
                {
                    continue;
                }

                var eventActionId = EventActionsMeasureLinaclotide.StartDateEventActionIds[index];

                DateTime startDate;

                if (db.RetrieveStartDate(AppSettings.GetInstance().SubjectId, eventActionId, out startDate))
                {
                    // A MinValue from the database leaves the placeholder unset, so a later call
                    // tries again. The main page is reset once for each newly stored date.
                    if (startDate != DateTime.MinValue)
                    {
                        startDates[index].TimeStamp = startDate;
                        STARTDATE_ITEM.UpdateItem(startDates[index]);

                        ViewModel.MainViewModel.GetInstance().ResetPage();
                    }
                }
            }
        }

        protected override void CheckOldSurveyPackageEvents()
        {
            // Factory.TimeLine.EventActions spans the action ids of every period of the active
            // timeline.
            var oldSurveyEventActionIds = Factory.TimeLine.EventActions;
            var events = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Where(sp => oldSurveyEventActionIds.Any(o => o.Key == sp.LDOT_SETFINISHED_EAID));

            foreach (var surveyPackageEvent in events)
            {
                if (surveyPackageEvent.COMPLETED_SURVEYEVENT != 0)
                {
                    continue;
                }

                // Compares calendar dates only: an event that started yesterday at 23:00 is marked
                // at any time today, while events starting today are left alone even if their
                // window has closed.
                if (surveyPackageEvent.STARTDATE.Date >= DateTime.Now.Date)
                {
                    continue;
                }

                // Marks the event, saves it locally, then sends its deactivate action to the
                // database.
                surveyPackageEvent.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);

                new ZalletroDatabase().SetEventAction(AppSettings.GetInstance().SubjectId, surveyPackageEvent.LDOT_DEACTIVATE_EAID);
            }
        }
    }



    /// <summary>
    /// Single-period timeline: in list order, the first 70 events are beep events and the rest are
    /// morning events.
    /// </summary>
    public class TimeLineMeasure : TimeLine
    {
        public override Dictionary<int, int> EventActions
        {
            get
            {
                // A key present in both the beep and morning lists makes ToDictionary throw.
                return EventActionsMeasure.BeepEventActionIds.Concat(EventActionsMeasure.MorningEventActionIds).ToDictionary(x => x.Key, x => x.Value);
            }
        }

        public override string DisplayText
        {
            get
            {
                switch (CurrentStatus)
                {
                    case Status.SurveyNotStartedYet:

                        // First throws if no event exists for the first beep action.
                        var surveyPackageEvent = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsMeasure.BeepEventActionIds.First().Key);
                        var date = surveyPackageEvent.STARTDATE.Date;

                        return TRANSLATION.GetText(12, TRANSLATION.TranslationType.AGENDA_34_42) + " " + date.Day + "-" + date.Month + "-" + date.Year;
                    case Status.StudyEnded:
                        return TRANSLATION.GetText(15, TRANSLATION.TranslationType.AGENDA_34_42);
                    default:
                        // Covers PreStudy, SurveyOngoing and every other remaining status.
                        return TRANSLATION.GetText(10, TRANSLATION.TranslationType.AGENDA_34_42);
                }
            }
        }

        public override DateTime StartDate
        {
            get
            {
                DateTime startDate;
                // The success flag is ignored, so the result is whatever the call writes to the
                // out parameter.
                new ZalletroDatabase().RetrieveStartDate(AppSettings.GetInstance().SubjectId, EventActionsMeasure.StartDateEventActionIdScreening, out startDate);
                return startDate;
            }
        }

        public override void SetCurrentSurveyPackageEventId(int currentSurveyId)
        {
            // Only survey id 1 selects the beep event.
            CurrentSurveyPackageEventId = currentSurveyId == 1 ? CurrentBeepSurveyPackageEventId : CurrentMorningSurveyPackageEventId;
        }


        public override bool IsSurveyStillValid()
        {
            if (!QUESTION_VALUES.AreItemsForSurveyPackageEventIdAvailable(AppSettings.GetInstance().SubjectId, Factory.TimeLine.CurrentBeepSurveyPackageEventId, new List<int>()))
            {
                return true;
            }

            //log time 
            var time = QUESTION_VALUES.GetItem(AppSettings.GetInstance().SubjectId + "_" + GetTimeQuestionId() + "_" + Factory.TimeLine.CurrentBeepSurveyPackageEventId + "_1");
            if (time == null)
            {
                return true;
            }

            var dt = Convert.ToDateTime(time.QUESTION_VALUE, new CultureInfo("nl"));
            return DateTime.Now < dt.AddMinutes(10);
        }

        /// <summary>
        /// Every check uses time question 3, with the same ten-minute rule as the multi-period
        /// class.
        /// </summary>
        protected virtual int GetTimeQuestionId()
        {
            return 3;
        }

        protected override void SetPeriod()
        {
            var subjectId = AppSettings.GetInstance().SubjectId;

            var surveyPackageEvents = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(subjectId);

            // Runs before the status is set, so it acts on the status left by the previous call.
            CheckOldSurveyPackageEvents();

            if (!surveyPackageEvents.Any())
            {
                CurrentStatus = Status.PreStudy;
                return;
            }
            // Assumes the events are sorted by start date. Comparing dates only keeps the survey
            // ongoing from the first event's start day through the last event's start day.
            if (surveyPackageEvents.First().STARTDATE.Date > DateTime.Now.Date)
            {
                CurrentStatus = Status.SurveyNotStartedYet;
                return;
            }
            if (surveyPackageEvents.Last().STARTDATE.Date < DateTime.Now.Date)
            {
                CurrentStatus = Status.StudyEnded;
                return;
            }


            CurrentStatus = Status.SurveyOngoing;



            //morning notification
            var events = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(70).ToList();

            IsMorningQuestionnaireImageEnabled = events.Any(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0);
            CurrentMorningSurveyPackageEventId = IsMorningQuestionnaireImageEnabled ? events.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID : 0;



            //beep
            var eventsBeep = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Take(70).ToList();

            IsBeepQuestionnaireImageEnabled = eventsBeep.Any(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0);
            CurrentBeepSurveyPackageEventId = IsBeepQuestionnaireImageEnabled ? eventsBeep.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID : 0;

        }

        protected override void CheckOldSurveyPackageEvents()
        {
            var oldSurveyEventActionIds = new Dictionary<int, int>();
            // In any other status the dictionary stays empty, so no event matches and nothing is
            // marked.
            if (CurrentStatus == Status.SurveyOngoing || CurrentStatus == Status.WaitingForInclusion) //during screening/baseline the events for the first study have not to be checked.
            {
                oldSurveyEventActionIds = EventActionsMeasure.BeepEventActionIds.Concat(EventActionsMeasure.MorningEventActionIds).ToDictionary(x => x.Key, x => x.Value);
            }
            var events = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Where(sp => oldSurveyEventActionIds.Any(o => o.Key == sp.LDOT_SETFINISHED_EAID));

            foreach (var surveyPackageEvent in events)
            {
                if (surveyPackageEvent.COMPLETED_SURVEYEVENT != 0)
                {
                    continue;
                }

                // Compares calendar dates only, as in the multi-period class; events starting
                // today are left alone.
                if (surveyPackageEvent.STARTDATE.Date >= DateTime.Now.Date)
                {
                    continue;
                }

                surveyPackageEvent.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);

                new ZalletroDatabase().SetEventAction(AppSettings.GetInstance().SubjectId, surveyPackageEvent.LDOT_DEACTIVATE_EAID);
            }
        }
    }
}
