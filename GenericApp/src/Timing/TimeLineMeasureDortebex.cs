/*
 * Tracks where a participant stands in a study split into periods of NrOfStudyDays days. Each
 * period is located in the subject's survey package event list as a block of beep events followed
 * by a block of morning events. SetPeriod drives the refresh: SetCurrentSurveyPeriodAndStatus
 * first copies start dates from the database into local STARTDATE_ITEM rows and picks
 * CurrentStatus and CurrentStudyPeriod. Events are then created for that period, overdue
 * unfinished ones are closed, and the open beep and morning events are chosen. StartDate,
 * DayOfSurvey, DisplayText and IsSurveyStillValid read CurrentStudyPeriod, so they reflect the
 * last SetPeriod call.
 */
using GenericApp.ViewModel;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GenericApp.Timing
{
    public class TimeLineMeasureDortebex : TimeLine
    {
        /// <summary>
        /// Length of each study period in days, counted from that period's start date. It is used
        /// both to detect the current period and to decide that the study has ended.
        /// </summary>
        private const int NrOfStudyDays = 7;

        public override Dictionary<int, int> EventActions
        {
            get
            {
                var eventActions = new Dictionary<int, int>();
                // Folds every per-period morning dictionary, then every beep dictionary, into one
                // map keyed by event action id. ToDictionary throws if the same key appears in two
                // periods or in both kinds.
                eventActions = EventActionsMeasureDortebex.EventActionIdsMorning.Aggregate(eventActions,
                    (current, actionsIds) => current.Concat(actionsIds).ToDictionary(x => x.Key, x => x.Value));
                eventActions = EventActionsMeasureDortebex.EventActionIdsBeep.Aggregate(eventActions,
                    (current, actionsIds) => current.Concat(actionsIds).ToDictionary(x => x.Key, x => x.Value));
                return eventActions;
            }
        }

        /// <summary>
        /// One-based period index set by SetCurrentSurveyPeriodAndStatus. It is -1 once the study
        /// has ended, and methods that subtract 1 to index the per-period lists need it to be at
        /// least 1.
        /// </summary>
        public int CurrentStudyPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <value>
        /// The display text.
        /// </value>
        public override string DisplayText
        {
            get
            {
                switch (CurrentStatus)
                {
                    case Status.PreStudy:
                        return TRANSLATION.GetText(10, TRANSLATION.TranslationType.NonQuestionnaireItems);
                    case Status.SurveyNotStartedYet:
                        // The first beep event action of the current period identifies the package
                        // event whose start date is shown. First throws if no event carries that
                        // finish action id.
                        var firstEventActionBeepId = EventActionsMeasureDortebex.EventActionIdsBeep[CurrentStudyPeriod - 1].First().Key;
                        var startDate =
                            Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
                                .First(sp => sp.LDOT_SETFINISHED_EAID == firstEventActionBeepId).STARTDATE.Date;
                        // Day and month are not zero-padded, so day 5 of month 3 appears as 5-3
                        // followed by the year.
                        return TRANSLATION.GetText(12, TRANSLATION.TranslationType.NonQuestionnaireItems) + " "
                               + startDate.Day + "-" + startDate.Month + "-" + startDate.Year;
                    case Status.StudyEnded:
                        return TRANSLATION.GetText(15, TRANSLATION.TranslationType.NonQuestionnaireItems);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the start date for the current TimeLine
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public override DateTime StartDate
        {
            get
            {
                
                // Before any period is known, or after the study ends (-1), no event can be
                // indexed, so MinValue is returned.
                if (CurrentStudyPeriod < 1)
                {
                    return DateTime.MinValue;
                }
                var totalNrOfEventsToSkip = GetTotalNrOfEventsToSkip();
                // Skips the blocks of all earlier periods, so the first remaining event is the
                // first beep event of the current period.
                return Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
                    .Skip(totalNrOfEventsToSkip)
                    .First()
                    .STARTDATE;
            }
        }

        /// <summary>
        /// Offset of the current period's first event in the subject's event list. Each earlier
        /// period is counted with the current period's beep and morning counts. For example, period
        /// 3 with 10 beep and 7 morning events skips 2 * 17 = 34 events, which matches the list
        /// only when earlier periods have the same sizes.
        /// </summary>
        public int GetTotalNrOfEventsToSkip()
        {
            var nrOfBeepSurveyEventsInFullTimeLine = EventActionsMeasureDortebex.EventActionIdsBeep[CurrentStudyPeriod - 1].Count;
            var nrOfMorningSurveyEventsInFullTimeLine = EventActionsMeasureDortebex.EventActionIdsMorning[CurrentStudyPeriod - 1].Count;
            var totalNrOfEventsToSkip = (CurrentStudyPeriod - 1) * (nrOfBeepSurveyEventsInFullTimeLine + nrOfMorningSurveyEventsInFullTimeLine);
            return totalNrOfEventsToSkip;
        }

        /// <summary>
        /// Gets the day of survey.
        /// </summary>
        /// <value>
        /// The day of survey.
        /// </value>
        public override int DayOfSurvey
        {
            get
            {
                var surveyStart = DateTime.MinValue;
                // Outside an ongoing period the start stays at MinValue, so the result is the day
                // count since that date rather than a study day.
                if (CurrentStatus == Status.SurveyOngoing)
                {
                    surveyStart = StartDate;
                }

                var dayNow = DateTime.Now;
                dayNow = dayNow.Date;

                // Both sides are whole dates, so a period that started two calendar days ago gives
                // 2 + 1 = 3, and the start day itself gives 1.
                return ((int)dayNow.Subtract(surveyStart.Date).TotalDays) + 1;
            }
        }

        /// <summary>
        /// Sets the current survey package event identifier.
        /// </summary>
        /// <param name="currentSurveyId">The current survey identifier.</param>
        public override void SetCurrentSurveyPackageEventId(int currentSurveyId)
        {
            // Page ids not listed here leave CurrentSurveyPackageEventId unchanged.
            switch (currentSurveyId)
            {
                case (int)MainViewModel.SurveyPages.Beepsurvey:
                    CurrentSurveyPackageEventId = CurrentBeepSurveyPackageEventId;
                    break;
                case (int)MainViewModel.SurveyPages.MorningSurvey:
                    CurrentSurveyPackageEventId = CurrentMorningSurveyPackageEventId;
                    break;
                case (int)MainViewModel.SurveyPages.MeasureDortebexCounter:
                    // The counter page always uses package event id 3, whatever the period.
                    CurrentSurveyPackageEventId = 3;
                    break;
            }
        }

        /// <summary>
        /// Determines whether this instance is survey still valid  (the question Beep_start for BEEP questionnaire 1 has not been answered or is answered less than 10 minutes ago.
        /// </summary>
        /// <returns></returns>
        public override bool IsSurveyStillValid()
        {
            //als Question_Values leeg is dan is het nog maar net begonnen dus dan is de vraag nog geldig.
            if (!QUESTION_VALUES.AreItemsForSurveyPackageEventIdAvailable(AppSettings.GetInstance().SubjectId, Factory.TimeLine.CurrentBeepSurveyPackageEventId, new List<int>()))
            {
                return true;
            }

            // The stored answer key joins subject id, the period's time question id, the current
            // beep package event id and 1 with underscores. It reads through Factory.TimeLine, not
            // necessarily this instance.
            var qBeepStart = QUESTION_VALUES.GetItem(AppSettings.GetInstance().SubjectId + "_" + GetTimeQuestionId() + "_" + Factory.TimeLine.CurrentBeepSurveyPackageEventId + "_" + 1);

            if (qBeepStart == null)
            {
                return true;
            }

            // The answer text is parsed with Dutch culture rules. The survey remains valid for
            // exactly 10 minutes after that time.
            var beepStartTime = System.Convert.ToDateTime(qBeepStart.QUESTION_VALUE, new System.Globalization.CultureInfo("nl"));
            return DateTime.Now < beepStartTime.AddMinutes(10);
        }

        /// <summary>
        /// Chooses the time question id for the current period. Any period other than 2 or 3,
        /// including -1, falls back to the first period's id.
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

        /// <summary>
        /// Sets the period.
        /// </summary>
        protected override void SetPeriod()
        {
            // Order matters here: status and period must be current before events are created for
            // that period and before overdue events are marked.
            SetCurrentSurveyPeriodAndStatus();
            CheckToCreateNewSurveyPackageEvents();
            CheckOldSurveyPackageEvents();
            if (CurrentStatus != Status.SurveyOngoing)
            {
                return;
            }
            var nrOfBeepSurveyEventsInCurrentPeriod = EventActionsMeasureDortebex.EventActionIdsBeep[CurrentStudyPeriod - 1].Count;
            var nrOfMorningSurveyEventsInCurrentPeriod = EventActionsMeasureDortebex.EventActionIdsMorning[CurrentStudyPeriod - 1].Count;
            var totalNrOfEventsToSkip = this.GetTotalNrOfEventsToSkip();

            // Within the current period the morning block follows the beep block, so it starts
            // beepCount events past the period offset.
            var surveyPackageEventsOfCurrentPeriod =
                Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(totalNrOfEventsToSkip + nrOfBeepSurveyEventsInCurrentPeriod).Take(nrOfMorningSurveyEventsInCurrentPeriod).ToList();
            // A morning event is open when now lies inside its start-to-end window and it is not
            // completed. The first such event becomes current, and 0 means none is open.
            IsMorningQuestionnaireImageEnabled = surveyPackageEventsOfCurrentPeriod.Any(e => DateTime.Now >= e.STARTDATE
                                                                                         && DateTime.Now <= e.ENDDATE &&
                                                                                         e.COMPLETED_SURVEYEVENT == 0);
            CurrentMorningSurveyPackageEventId = IsMorningQuestionnaireImageEnabled ? surveyPackageEventsOfCurrentPeriod.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID : 0;

            // The beep block starts right at the period offset.
            var surveyPackageEventsOfCurrentPeriodBeep =
                Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(totalNrOfEventsToSkip).Take(nrOfBeepSurveyEventsInCurrentPeriod).ToList();
            IsBeepQuestionnaireImageEnabled = surveyPackageEventsOfCurrentPeriodBeep.Any(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0);
            CurrentBeepSurveyPackageEventId = IsBeepQuestionnaireImageEnabled
                ? surveyPackageEventsOfCurrentPeriodBeep.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID
                : 0;
        }

        /// <summary>
        /// Checks to create new survey package events.
        /// </summary>
        private void CheckToCreateNewSurveyPackageEvents()
        {
            // Passes every stored start timestamp, including MinValue placeholders, together with
            // the freshly computed period.
            var startDateItems = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();
            Factory.SynchroniseSurveyPackageEvents.CreateSurveyPackageEvents(startDateItems, CurrentStudyPeriod);
        }

        /// <summary>
        /// Calculates the current survey period for the survey
        /// </summary>
        public void SetCurrentSurveyPeriodAndStatus()
        {
            // Refreshes local start dates from the database before they are read below.
            SetStartDates();
            var startDateItems = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();

            // With an empty list or an unset first entry FirstOrDefault is MinValue, so this test
            // fails and the later checks decide.
            if (DateTime.Now < startDateItems.FirstOrDefault()) //nog helemaal niks ingevuld:
            {
                CurrentStatus = Status.SurveyNotStartedYet;
                CurrentStudyPeriod = 1;
                return;
            }

            if (startDateItems.LastOrDefault() != DateTime.MinValue)
            {
                // The study ends only when the last period has a start date and now is more than
                // NrOfStudyDays after it.
                if (DateTime.Now > startDateItems.Last().AddDays(NrOfStudyDays))
                {
                    CurrentStatus = Status.StudyEnded;
                    CurrentStudyPeriod = -1;
                    return;
                }
            }

            //we lopen de lijst met startdata af van achter naar voren en kijken wanneer er EEN is die in het h# nu valt, dan is dat de huidige datum
            for (var i = startDateItems.Count - 1; i >= 0; i--)
            {
                var startDate = startDateItems[i];
                if (startDate != DateTime.MinValue && DateTime.Now >= startDate && DateTime.Now <= startDate.AddDays(NrOfStudyDays))
                {
                    CurrentStatus = Status.SurveyOngoing;
                    CurrentStudyPeriod = i + 1;
                    return;
                }
            }

            //iets in de laatste periode die nog gestart moet worden
            for (var i = startDateItems.Count - 1; i >= 0; i--)
            {
                var startDate = startDateItems[i];
                if (startDate != DateTime.MinValue && DateTime.Now < startDate)
                {
                    CurrentStatus = Status.SurveyNotStartedYet;
                    CurrentStudyPeriod = i + 1;
                    return;
                }
            }

            //dit gebeurd enkel als er iets in de eerste periode is die nog gestart moet worden
            for (var i = startDateItems.Count - 1; i >= 0; i--)
            {
                if (startDateItems[i] != DateTime.MinValue)
                {
                    CurrentStatus = Status.SurveyNotStartedYet;
                    CurrentStudyPeriod = i + 1;
                    break;
                }
            }
            CurrentStatus = Status.PreStudy;
        }

        /// <summary>
        /// Sets the start dates.
        /// </summary>
        private static void SetStartDates()
        {
            // Without a connection the local rows are left as they are, including any MinValue
            // placeholders.
            if (!Connectivity.GetInstance().ConnectionAvailable(true))
            {
                return;
            }

            var startdateItems = STARTDATE_ITEM.GetItems();

            // One MinValue placeholder is created per start date event action, so row i lines up
            // with StartDateEventActionIds[i]. The loop below relies on at least that many rows.
            if (!startdateItems.Any())
            {
                foreach (var tmp in EventActionsMeasureDortebex.StartDateEventActionIds)
                {
                    STARTDATE_ITEM.InsertItem(DateTime.MinValue);
                }
                startdateItems = STARTDATE_ITEM.GetItems();
            }

            var db = new ZalletroDatabase();

            for (var i = 0; i < EventActionsMeasureDortebex.StartDateEventActionIds.Count; i++)
            {
                // Only unset rows are queried, so a date once stored is never refreshed from the
                // database.
                if (startdateItems[i].TimeStamp == DateTime.MinValue)
                {
                    var eventActionId = EventActionsMeasureDortebex.StartDateEventActionIds[i];

                    DateTime value;
                    // A failed lookup or a MinValue result leaves the placeholder in place for the
                    // next call.
                    if (!db.RetrieveStartDate(AppSettings.GetInstance().SubjectId, eventActionId, out value) || value == DateTime.MinValue)
                    {
                        continue;
                    }
                    startdateItems[i].TimeStamp = value;
                    STARTDATE_ITEM.UpdateItem(startdateItems[i]);
                    // The page is reset after each newly stored date so the view picks up the
                    // change.
                    MainViewModel.GetInstance().ResetPage();
                }
            }
        }

        /// <summary>
        /// Checks the old survey package events.
        /// </summary>
        protected override void CheckOldSurveyPackageEvents()
        {
            // The event action ids come from the active Factory.TimeLine, and only events whose
            // finish action is among them are checked.
            var oldSurveyEventActionIds = Factory.TimeLine.EventActions;

            foreach (var item in Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Where(sp => oldSurveyEventActionIds.Any(o => o.Key == sp.LDOT_SETFINISHED_EAID)))
            {
                if (item.COMPLETED_SURVEYEVENT != 0)
                {
                    continue;
                }
                // Events starting today or later are still takeable. Only uncompleted events from
                // earlier days are closed.
                if (item.STARTDATE.Date >= DateTime.Now.Date)
                {
                    continue;
                }

                // The event is marked as taken too late and saved locally. Its deactivate event
                // action is then sent to the database with a new database object for each item.
                item.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
                SURVEY_PACKAGE_EVENT.UpdateItem(item);
                var db = new ZalletroDatabase();
                db.SetEventAction(AppSettings.GetInstance().SubjectId, item.LDOT_DEACTIVATE_EAID);
            }
        }
    }
}
