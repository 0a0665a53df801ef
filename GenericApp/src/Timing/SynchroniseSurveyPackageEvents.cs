using System;
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.Database.Model;

namespace GenericApp.Timing
{
    /// <summary>
    /// This class calculates the scheduled event times for the current package.
    /// </summary>
    public class SynchroniseSurveyPackageEvents
    {

        #region FIELDS

        protected IEnumerable<SURVEY_PACKAGE_EVENT> _surveyPackageEvents;
        #endregion

        #region Public Methods

        /// <summary>
        ///     Sets the caches to null, with the effect that the data has to be fetched again.
        /// </summary>
        public void ResetSurveyPackageEvents()
        {
            _surveyPackageEvents = null;
        }

        /// <summary>
        ///     Persist the calculated starttimes in the database for the current package.
        /// </summary>
        public virtual void CreateSurveyPackageEvents(List<DateTime> startDates, int currentPeriod)
        {
            throw new Exception("Do not use base class!");
        }

        /// <summary>
        /// Retrieves the scheduled event times for the current subject and package.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SURVEY_PACKAGE_EVENT> SurveyPackageEvents(int subjectId)
        {
            _surveyPackageEvents = SURVEY_PACKAGE_EVENT.GetItems();
            if (_surveyPackageEvents != null && _surveyPackageEvents.Any())
            {
                return _surveyPackageEvents;
            }
            RetrieveSurveyPackageEventsFromDatabase(subjectId);

            return _surveyPackageEvents;
        }

        /// <summary>
        ///     Retrieves the scheduled event times from the database.
        /// </summary>
        public virtual void RetrieveSurveyPackageEventsFromDatabase(int subjectId)
        {
            throw new Exception("Do not use base class!");
        }

        protected static string CreateInStatement(Dictionary<int, int> eventActionIds)
        {
            return eventActionIds.Aggregate(string.Empty,
                (current, eventActionId) => current + (eventActionId.Key + "," + eventActionId.Value + ",")).TrimEnd(',')
                   + ")";
        }
        #endregion
    }
}
