/*
 * Reuses EngineMeasure's routing and adds a third survey mapping, with its own singleton and a
 * GetRealSurveyId that sends anything other than 1 or 1000 to survey 3.
 */
using SurveyEngine.Database.Model;

namespace SurveyEngine.Other
{
    public class EngineMeasureDortebex : EngineMeasure
    {
        /// <summary>
        /// Separate from EngineMeasure._instance, so both types can exist at once.
        /// </summary>
        private static EngineMeasureDortebex _instance;

        public new static EngineMeasureDortebex GetInstance(int subjectId)
        {
            _subjectId = subjectId;
            return _instance ?? (_instance = new EngineMeasureDortebex());
        }

        public override void GetRealIds(QUESTION_VALUES questionValue, int surveyPackageEventId)
        {
            switch (questionValue.SURVEY_ID)
            {
                case 1:
                    questionValue.SURVEY_ID = 1;
                    questionValue.SURVEY_PACKAGE_ID = 1;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
                case 1000:
                    questionValue.SURVEY_ID = 2;
                    questionValue.SURVEY_PACKAGE_ID = 2;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
                // Survey 3 is stored with event id 0 rather than the passed one. These are the
                // answers HandleOverallRouting reads.
                case 2000:
                    questionValue.SURVEY_ID = 3;
                    questionValue.SURVEY_PACKAGE_ID = 3;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = 0;
                    break;
            }
        }

        /// <summary>
        /// Unlike GetRealIds, which leaves unlisted ids unchanged, any id other than 1 or 1000
        /// returns 3; for example 2000 gives 3, and so does 5.
        /// </summary>
        public override int GetRealSurveyId(int surveyId)
        {
            switch (surveyId)
            {
                case 1:
                    return 1;
                case 1000:
                    return 2;
                default:
                    return 3;
            }
        }
    }
}
