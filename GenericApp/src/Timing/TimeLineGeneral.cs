/*
 * Works out where a subject stands in a multi-period study and acts on that position. Each
 * period's start date is fetched from the remote database into local STARTDATE_ITEM rows, and the
 * status and period number are derived from those rows. SetPeriod then creates survey package
 * events, expires overdue ones, and either picks the active event or runs the end-of-period
 * decision formula. The decision averages selected answers and registers a positive or negative
 * event action unless one is already registered. Period definitions come from EventActionsGeneral
 * for the "StudyId" setting, and stored start date rows are assumed to line up by index with those
 * definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SurveyEngine;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using Plugin.Settings;
using Plugin.DeviceInfo;
using Plugin.DeviceInfo.Abstractions;

namespace GenericApp.Timing
{
public class TimeLineGeneral : TimeLine
{
/// <summary>
/// The `new` modifier hides same-named constants of TimeLine, so code that reads them through the
/// base type still gets the base values.
/// </summary>
public new const string ColorYellow = "#cac91d";
public new const string ColorLightGray = "#d5d2d1";
public new const string FontFamily = "Open Sans";

public string ColorGreen { get { return "#009ba6"; } }

/// <summary>
/// Cache for EventActions, filled on the first read that finds it empty.
/// </summary>
private Dictionary<int, int> _eventActionIds = new Dictionary<int, int>(); 
public override Dictionary<int, int> EventActions
{
    get
    {
        // When the source has no pairs at all, the count stays 0 and the merge is redone on every
        // read.
        if (_eventActionIds.Count == 0)
        {
            _eventActionIds = new Dictionary<int, int>();
            foreach (var d in EventActionsGeneral.GetInstance(
                CrossSettings.Current.GetValueOrDefault("StudyId", 0)).StudyInfoLdotToEAIDs)
                {
                    // Appends each pair of every period to the running dictionary and rebuilds it
                    // with ToDictionary, so one event action id appearing in two periods makes
                    // ToDictionary throw on the duplicate key.
                    _eventActionIds = d.Value.Aggregate(_eventActionIds, (current, actionsIds) => current.Concat(new[] { actionsIds }).ToDictionary(x => x.Key, x => x.Value));
                }
        }
        return _eventActionIds;
    }
}

public override string DisplayText
{
    get
    {
        // Only these three statuses have text; SurveyOngoing, Unknown and any other status yield
        // an empty string.
        switch (CurrentStatus)
        {
            case Status.PreStudy:
                return string.Format(TRANSLATION.GetText(10, TRANSLATION.TranslationType.UI), CurrentStudyPeriod + 1);
            case Status.SurveyNotStartedYet:
                // The date is joined without zero padding, so day 5 of month 3 comes out as "5-3-"
                // followed by the year.
                return string.Format(TRANSLATION.GetText(12, TRANSLATION.TranslationType.UI), CurrentStudyPeriod) + " " + StartDate.Day + "-" + StartDate.Month + "-" + StartDate.Year;
            case Status.StudyEnded:
                return TRANSLATION.GetText(15, TRANSLATION.TranslationType.UI);
        }
        return string.Empty;
    }
}

public override DateTime StartDate
{
    get
    {
        // Distinct collapses repeated timestamps, so period N maps to the Nth distinct stored
        // date, where an unset MinValue row also counts as one entry.
        if (CurrentStudyPeriod >= 1)
            return STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).Distinct().ToList()[CurrentStudyPeriod - 1]; 
        return DateTime.MinValue;
    }
}

public override int DayOfSurvey
{
    get
    {
        var d = DateTime.MinValue;
        // Any other status keeps MinValue, which makes the result the number of days since
        // DateTime.MinValue.
        switch (CurrentStatus)
        {
            case Status.SurveyNotStartedYet:
            case Status.SurveyOngoing:
                d = StartDate;
                break;
        }
        var lNow = DateTime.Now;
        lNow = lNow.Date;
        // Counts from 1 on the start day: a start of today gives 1, and a start two days ahead
        // gives -2 + 1 = -1.
        return (int)lNow.Subtract(d.Date).TotalDays + 1;
    }
}

public override bool CalculateFormula(string formula, int surveyId, List<QUESTION_VALUES> answers, bool saveToDatabase, out double score)
{
    score = 0;

    // The formula has the form "function;questionIds;resultQuestionId" with optional extra fields;
    // fewer than three parts throws IndexOutOfRangeException, and non-numeric ids or answers throw
    // FormatException.
    var parts = formula.Split(';');
    var functionName = parts[0];
    var questionIds = parts[1].Split(',').ToList();
    var resultQId = Convert.ToInt32(parts[2]);
    var validAnswers = answers.Where(qv => questionIds.Contains(qv.QUESTION_ID.ToString()));

    switch (functionName.ToLower())
    {
        case "average":
            // calculate the average of the answers
            if(!validAnswers.Any())
            {
                // No matching answers gives score 0 and still reports success, and nothing is
                // saved.
                score = 0;
                return true;
            }
            // For "average;3,4;9" with answers 2 and 4 to questions 3 and 4, the score is 3.0.
            var average = validAnswers.Average(a => Convert.ToInt32(a.QUESTION_VALUE));
            if (saveToDatabase)
            {
                // The result is stored as an answer to the result question id, with block 0 and
                // the current survey package event.
                var qv = new QUESTION_VALUES()
                {
                    QUESTION_ID = resultQId,
                    SURVEY_ID = surveyId,
                    BLOCK_ID = 0,
                    QUESTION_VALUE = average.ToString()
                };
                Factory.Engine().SaveQuestionToDatabase(qv, answers, CurrentSurveyPackageEventId);
            }
            score = average;
            return true;
    }
    // Any function name other than "average" returns false with score 0.
    return false;
}

// calculate decision only at end of survey package AND no telephone call decision was done
public override void CheckFormulaAtEndOfSurvey(bool includeToday)
{
    // Period 0 (pre-study) and -1 (ended) skip the decision entirely.
    if (CurrentStudyPeriod <= 0) return;
    var studyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
    // First throws InvalidOperationException if no period definition matches the current period.
    var currentStudyInfoLdot = 
       EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs.First(si => si.Key.PERIOD == CurrentStudyPeriod);

    // no formula 
    if (string.IsNullOrEmpty(currentStudyInfoLdot.Key.DECISION_FORMULA)) return;
            
    // Each entry in the period's value collection counts as one day of that period.
    var nbDays = currentStudyInfoLdot.Value.Count;

    // With a 7-day period, includeToday fires on day 7 only, while the other mode fires from day 8
    // on.
    if ((includeToday && DayOfSurvey == nbDays) || (!includeToday && DayOfSurvey > nbDays))
    {
        // decision with jump the queue for telephone calls not done?
        var subjectId = AppSettings.GetInstance().SubjectId;
        // Both decision event actions go into the lookup, so a registration of either one stops a
        // second decision.
        var ids = new Dictionary<int, int>(){ {currentStudyInfoLdot.Key.POSITIVE_DECISION_EAID, currentStudyInfoLdot.Key.NEGATIVE_DECISION_EAID} };
        string statement = "select STUDY_EVENT_ACTION_ID from SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = " + subjectId +
                           " AND STUDY_EVENT_ACTION_ID IN (" + Synchronization.CreateInStatement(ids) + ")";
        List<string> retrievedEventIds;
        // A failed query ends the check without deciding anything.
        if (!new ZalletroDatabase().RetrieveKeys(statement, Constants.ConnectionNameLdot, out retrievedEventIds)) return;

        if (retrievedEventIds.Count > 0) return; // telephone call exist

        // now we're sure there is no telephone call yet
        var ques = QUESTION_VALUES.GetItems();
        // Collects this subject's answers for the period's survey package, across every question
        // id.
        var surveyLongQuestionValues = ques.Where(qv => qv.SURVEY_ID == currentStudyInfoLdot.Key.SURVEY_PACKAGE_ID && qv.SUBJECT_ID == AppSettings.GetInstance().SubjectId).ToList();

        // calculate
        double score;
        // Runs with saveToDatabase false, so the score only feeds the decision and is never
        // stored.
        var isCalculated = CalculateFormula(currentStudyInfoLdot.Key.DECISION_FORMULA, 
                                             currentStudyInfoLdot.Key.SURVEY_PACKAGE_ID, 
                                             surveyLongQuestionValues,
                                             false, out score);
        if (!isCalculated) return;

        // additional conditions
        var parts = currentStudyInfoLdot.Key.DECISION_FORMULA.Split(';');
        // Fields 4 and 5 of the formula are the minimum score and the minimum answer count, for
        // example "average;3,4;9;2.5;5".
        var conditionScore = Convert.ToDouble(parts[3]);
        var conditionNbAnswers = Convert.ToInt32(parts[4]);
        var nbAnswers = 0;
        // Takes the group with the highest question id: three answers to question 5 and two to
        // question 7 give 2.
        if (surveyLongQuestionValues.Any())
            nbAnswers =
                surveyLongQuestionValues.OrderBy(a => a.QUESTION_ID)
                                        .GroupBy(a => a.QUESTION_ID)
                                        .Last()
                                        .Count(); // only needed answers since user can hit next and answer others

        var eaId = currentStudyInfoLdot.Key.POSITIVE_DECISION_EAID;
        // Either threshold failing picks the negative action; with score 3 and 4 answers against
        // 2.5 and 5, the answer count fails.
        if (nbAnswers < conditionNbAnswers || score < conditionScore)
            eaId = currentStudyInfoLdot.Key.NEGATIVE_DECISION_EAID;

        var zalletro = new ZalletroDatabase();
        zalletro.SetEventAction(AppSettings.GetInstance().SubjectId, eaId);
    }
}

//Call after changes or initial retrieval of survey lengths
protected override void SetPeriod()
{
    Factory.Engine().ResetSurveyPackageEventId = false;

    // Status and period come first because every later step reads CurrentStatus or
    // CurrentStudyPeriod.
    SetCurrentSurveyPeriodAndStatus();
    CheckToCreateNewSurveyPackageEvents();
    CheckOldSurveyPackageEvents();

    // Outside an ongoing period, includeToday is false, so the decision runs only once the
    // period's last day is over.
    if (CurrentStatus == Status.SurveyOngoing)
        SetCurrentSurveyPackageEventId();
    else if (CurrentStatus == Status.StudyEnded || CurrentStatus == Status.SurveyNotStartedYet || CurrentStatus == Status.Unknown)
        CheckFormulaAtEndOfSurvey(false);
}

private void SetCurrentSurveyPackageEventId()
{
    var studyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
    var currentStudyInfoLdot =
        EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs.First(si => si.Key.PERIOD == CurrentStudyPeriod).Key;

    var subjectEvents = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
                               .Where(s => s.SURVEY_PACKAGE_ID == currentStudyInfoLdot.SURVEY_PACKAGE_ID).ToList();

    // Picks the first uncompleted event of the current package whose window contains now,
    // otherwise 0.
    CurrentSurveyPackageEventId = subjectEvents.Any(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0)
        ? subjectEvents.First(e => DateTime.Now >= e.STARTDATE && DateTime.Now <= e.ENDDATE && e.COMPLETED_SURVEYEVENT == 0).SURVEY_PACKAGE_EVENT_ID : 0;
}

private void CheckToCreateNewSurveyPackageEvents()
{
    var startDates = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();
    // Passes every stored row, unset MinValue placeholders and repeated dates included, together
    // with the current period.
    Factory.SynchroniseSurveyPackageEvents.CreateSurveyPackageEvents(startDates, CurrentStudyPeriod);
}

public void SetCurrentSurveyPeriodAndStatus()
{
    // Refreshes local start dates from the remote database before deriving status; offline this
    // step does nothing.
    SetStartDates();
    var startdates = STARTDATE_ITEM.GetItems().Select(s => s.TimeStamp).ToList();
    CurrentStatus = Status.Unknown;

    // All is true for an empty list as well, so having no rows at all also counts as pre-study.
    if (startdates.All(s => s == DateTime.MinValue))
    {
        CurrentStatus = Status.PreStudy;
        CurrentStudyPeriod = 0;
        return;
    }

    // An unset first row is MinValue, which never lies after now, so this case needs a real first
    // date.
    if (DateTime.Now < startdates.First())
    {
        CurrentStatus = Status.SurveyNotStartedYet;
        CurrentStudyPeriod = 1;
        return;
    }

    var studyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
    var studyLength = EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs.Last().Value.Count;

    // check if study ended
    if (startdates.Last() != DateTime.MinValue)
    {
        // With a last start on day 10 and 7 days in the last period, day 16 is still inside it and
        // day 17 is StudyEnded.
        if (DateTime.Now.Date > startdates.Last().Date.AddDays(studyLength - 1))
        {
            CurrentStatus = Status.StudyEnded;
            CurrentStudyPeriod = -1;
            return;
        }
    }

    // check if we're in between a survey...
    var addedDateTimes = new List<DateTime>();
    var nbOfPeriods = 0;
    // Walks the rows from last to first, and each row i uses period definition i, so more rows
    // than definitions makes ElementAt throw.
    for (var i = startdates.Count - 1; i >= 0; i--)
    {
        var st = startdates[i];
        var periodLength = EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs.ElementAt(i).Value.Count;
        if (st != DateTime.MinValue)
        {
            if (DateTime.Now.Date >= st.Date && DateTime.Now.Date <= st.Date.AddDays(periodLength - 1))
                CurrentStatus = Status.SurveyOngoing;
        }

        // calculate period...
        if (!(st == DateTime.MinValue) && !addedDateTimes.Contains(st.Date))
        {
            addedDateTimes.Add(st.Date);
            nbOfPeriods++;
        }
    }

    if (CurrentStatus == Status.SurveyOngoing)
    {
        CurrentStudyPeriod = nbOfPeriods;
        return;
    }

    // check if next survey needs to set to NotStartetYet
    addedDateTimes = new List<DateTime>();
    nbOfPeriods = 0;
    for (var i = startdates.Count - 1; i >= 0; i--)
    {
        var st = startdates[i];
        // Any set start still in the future moves the status to SurveyNotStartedYet.
        if (st != DateTime.MinValue && DateTime.Now < st)
        {
            CurrentStatus = Status.SurveyNotStartedYet;
        }

        // calculate period...
        if (!(st == DateTime.MinValue) && !addedDateTimes.Contains(st.Date))
        {
            addedDateTimes.Add(st.Date);
            nbOfPeriods++;
        }
    }

    if (CurrentStatus == Status.SurveyNotStartedYet)
    {
        CurrentStudyPeriod = nbOfPeriods;
        return;
    }

    addedDateTimes = new List<DateTime>();
    nbOfPeriods = 0;
    for (var i = startdates.Count - 1; i >= 0; i--)
    {
        var st = startdates[i];
        // Reaching here means at least one date is set, all past, and today is in no period, so
        // the status becomes PreStudy.
        if (st != DateTime.MinValue)
        {
            CurrentStatus = Status.PreStudy;
        }

        // calculate period...
        if (!(st == DateTime.MinValue) && !addedDateTimes.Contains(st.Date))
        {
            addedDateTimes.Add(st.Date);
            nbOfPeriods++;
        }
    }

    // The period is still the number of distinct set dates.
    CurrentStudyPeriod = nbOfPeriods;
}

private static void SetStartDates()
{
    // Offline, nothing is created or updated, and existing rows stay as they are.
    if (!Connectivity.GetInstance().ConnectionAvailable(true))
        return;
    var studyId = CrossSettings.Current.GetValueOrDefault("StudyId", 0);
    var startDates = STARTDATE_ITEM.GetItems();

    if (!startDates.Any())
    {
        // Creates one unset row per period definition so that row i pairs with definition i.
        foreach (var d in EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs)
        {
            STARTDATE_ITEM.InsertItem(DateTime.MinValue);
        }
        startDates = STARTDATE_ITEM.GetItems();
    }

    var db = new ZalletroDatabase();
    for (var i = 0; i < EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs.Count; i++)
    {
        // A date that is already set is never overwritten; only unset rows are looked up.
        if (startDates[i].TimeStamp != DateTime.MinValue) continue;
        var eaId = EventActionsGeneral.GetInstance(studyId).StudyInfoLdotToEAIDs.Keys.ToList()[i].START_DATE_EAID;
        DateTime tempDate;
        // A failed lookup, or a returned MinValue, leaves the row unset for a later attempt.
        if (!db.RetrieveStartDate(AppSettings.GetInstance().SubjectId, eaId, out tempDate)) continue;
        if (tempDate == DateTime.MinValue) continue;
        startDates[i].TimeStamp = tempDate;
        STARTDATE_ITEM.UpdateItem(startDates[i]);
    }
}

protected override void CheckOldSurveyPackageEvents()
{
    var db = new ZalletroDatabase();
    // Reads the event actions from the Factory's timeline, not from this instance's cache.
    var oldSurveyEventActionIds = Factory.TimeLine.EventActions;
            
    // check for survey packages (from old studies) that can be deactivated
    foreach (var sp in Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Where(sp => oldSurveyEventActionIds.Any(o => o.Key == sp.LDOT_SETFINISHED_EAID)))
    {
        // An uncompleted package whose end date has passed is closed locally as TakenTooLate, then
        // its deactivate event action is registered in the remote database.
        if (sp.COMPLETED_SURVEYEVENT == 0 && sp.ENDDATE < DateTime.Now)
        {
            // remove
            sp.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
            SURVEY_PACKAGE_EVENT.UpdateItem(sp);
            db.SetEventAction(AppSettings.GetInstance().SubjectId, sp.LDOT_DEACTIVATE_EAID);
        }
    }
}
}
}
