/*
 * Builds, once per process, a map from each survey package of a study to its event action ids,
 * pairing each completed id with the matching not-completed id.
 */
using System.Collections.Generic;
using SurveyEngine.Database.Model;

namespace SurveyEngine.Other
{
    public class EventActionsGeneral
    {
        private static EventActionsGeneral Instance;

        public Dictionary<SURVEY_PACKAGE_LDOT,Dictionary<int, int>> StudyInfoLdotToEAIDs { get; set; }

        private EventActionsGeneral(int studyId)
        {
            StudyInfoLdotToEAIDs = new Dictionary<SURVEY_PACKAGE_LDOT, Dictionary<int, int>>();
            var packages = SURVEY_PACKAGE_LDOT.GetItems(studyId); 
            foreach (var package in packages)
            {
                var eaidForPackage = LDOT_EVENT_ACTIONS.GetItems(studyId, package.SURVEY_PACKAGE_ID);
                var dic = new Dictionary<int, int>();
                foreach (var eaid in eaidForPackage)
                {
                    // A repeated completed id throws here, which aborts construction and leaves
                    // Instance unset.
                    dic.Add(eaid.COMPLETED_EAID,eaid.NOT_COMPLETED_EAID);
                }
                StudyInfoLdotToEAIDs.Add(package, dic);
            }
        }

        /// <summary>
        /// studyId matters only on the first successful call; later calls return the map built for
        /// that first study.
        /// </summary>
        public static EventActionsGeneral GetInstance(int studyId)
        {
            return Instance ?? (Instance = new EventActionsGeneral(studyId));
        }
    }
}
