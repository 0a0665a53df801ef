/*
 * Holds one shared timeline of a participant's study: the current status, period and survey
 * package event, plus a day-of-study count cached per calendar day. The base class returns empty
 * or neutral defaults from its virtual members and throws from SetPeriod, so a derived timeline
 * must override SetPeriod before Update or SurveyCompleted is called. SurveyCompleted recomputes
 * the period and marks the current package event finished in the local table. It then records the
 * event's finishing event action and withdraws its notification, and recomputes the period again.
 */
namespace GenericApp.Timing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Plugin.Settings;
    using Xamarin.Forms;
    using SurveyEngine;
    using SurveyEngine.Database.Model;
    using SurveyEngine.Helpers;
    using SurveyEngine.Database;
    using SurveyEngine.Other;

    public class TimeLine : SingletonBase<TimeLine>
    {
        /// <summary>
        /// Starts at MinValue so that the first read of DayOfSurvey recomputes.
        /// </summary>
        private DateTime _currentDate = DateTime.MinValue;
        public Status CurrentStatus { get; set; }
        public int CurrentSurveyPackageEventId{ get; set; }

        public virtual DateTime StartDate
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public int CurrentStudyPeriod { get; set; }

        private int _dayOfSurvey = -1;

        public bool IsMorningQuestionnaireImageEnabled { get; set; }

        public bool IsBeepQuestionnaireImageEnabled { get; set; }

        public int CurrentMorningSurveyPackageEventId { get; set; }
        public int CurrentBeepSurveyPackageEventId { get; set; }

        public virtual int DayOfSurvey
        {
            get
            {
                // Recomputes at most once per calendar day. Later reads that day return the cached
                // value, even if CurrentStatus has changed since.
                if (_currentDate.Date != DateTime.Now.Date)
                {
                    _currentDate = DateTime.Now;
                    var startDate = DateTime.MinValue;
                    // For any other status startDate stays MinValue, which gives a day count in
                    // the hundreds of thousands.
                    switch (CurrentStatus)
                    {
                        case Status.SurveyOngoing:
                        case Status.WaitingForInclusion:
                            startDate = SURVEY_PACKAGE_EVENT.GetItems().First().STARTDATE;
                            break;
                        case Status.TreatmentOnGoing:
                            // Treatment days count from the 17th package event, because Skip(16)
                            // passes the first sixteen. With fewer events, First throws.
                            startDate = SURVEY_PACKAGE_EVENT.GetItems().Skip(16).First().STARTDATE;
                            break;
                    }
                    // The start date itself is day one: if the start is two days before today,
                    // this gives 2 + 1 = 3.
                    _dayOfSurvey = (int)(DateTime.Now.Date - startDate.Date).TotalDays + 1;
                    CustomLogging.Log(AppSettings.GetInstance().SubjectId, "DayOfSurvey: " + _dayOfSurvey);
                }
                return _dayOfSurvey;
            }
        }

        public virtual string DisplayText
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual Dictionary<int, int> EventActions
        {
            get
            {
                return new Dictionary<int, int>();
            }
        }
        public void SurveyCompleted()
        {
            SetPeriod();

            // Nothing is marked if the current event id is not among the subject's synchronised
            // events.
            if (Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Any(sp => sp.SURVEY_PACKAGE_EVENT_ID == CurrentSurveyPackageEventId))
            {
                var surveyPackageEvent = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).First(sp => sp.SURVEY_PACKAGE_EVENT_ID == CurrentSurveyPackageEventId);
                surveyPackageEvent.COMPLETED_SURVEYEVENT = 1;
                SURVEY_PACKAGE_EVENT.UpdateItem(surveyPackageEvent);

                var db = new ZalletroDatabase();
                db.SetEventAction(AppSettings.GetInstance().SubjectId, surveyPackageEvent.LDOT_SETFINISHED_EAID);
                NotificationPlanner.UnplanNotification(surveyPackageEvent.NotificationId);
            }
            // This runs again so the period reflects the event just marked completed.
            SetPeriod();
        }

        public virtual bool CalculateFormula(string comment, int surveyId, List<QUESTION_VALUES> answers, bool saveToDatabase, out double score) {
            score = 0;
            return false;
        }


        public virtual void CheckFormulaAtEndOfSurvey(bool includeToday) { }

        protected virtual void CheckOldSurveyPackageEvents()
        {

        }

        public int GetCurrentSurveyIdForQuestionnaire()
        {
            // Takes the first study-info entry for the current period that has more than one
            // mapped event action. The study id defaults to 0 when none is stored, and First
            // throws if no entry matches.
            var surveyId = SurveyEngine.Other.EventActionsGeneral.GetInstance(CrossSettings.Current.GetValueOrDefault("StudyId", 0)).StudyInfoLdotToEAIDs.First(si => si.Key.PERIOD == CurrentStudyPeriod && si.Value.Count > 1).Key.SURVEY_ID;
            return surveyId;
        }

        public int CurrentSurveyId { get; set; }

        public void Update()
        {
            SetPeriod();
        }
        protected virtual void SetPeriod()
        {
            // Derived timelines must override this, because Update and SurveyCompleted both call
            // it.
            throw new Exception("Use factory");
        }

        public virtual void SetCurrentSurveyPackageEventId(int currentSurveyId)
        {

        }

        public virtual bool IsSurveyStillValid()
        {
            return true;
        }
    }
}
