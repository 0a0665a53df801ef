/*
 * Maps six incoming survey ids to surveys and packages 1 through 6, always keeping the passed
 * event id; routing comes from EngineMeasure unchanged.
 */
using SurveyEngine.Database.Model;

namespace SurveyEngine.Other
{
    public class EngineMeasureLinaclotide : EngineMeasure
    {
        /// <summary>
        /// Distinct from the base class's static instance, so this type has its own singleton.
        /// </summary>
        private static EngineMeasureLinaclotide _instance;

        /// <summary>
        /// Sets the shared static subject id on every call, even when the existing instance is
        /// returned.
        /// </summary>
        public new static EngineMeasureLinaclotide GetInstance(int subjectId)
        {
            _subjectId = subjectId;
            return _instance ?? (_instance = new EngineMeasureLinaclotide());
        }

        /// <summary>
        /// GetRealSurveyId is not overridden here, so whatever the inherited version returns
        /// applies to this mapping.
        /// </summary>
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
                // Matching is exact: 2001 and 4001 are mapped, but 2000 or 4000 would fall through
                // and stay unchanged.
                case 2001:
                    questionValue.SURVEY_ID = 3;
                    questionValue.SURVEY_PACKAGE_ID = 3;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
                case 3000:
                    questionValue.SURVEY_ID = 4;
                    questionValue.SURVEY_PACKAGE_ID = 4;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
                case 4001:
                    questionValue.SURVEY_ID = 5;
                    questionValue.SURVEY_PACKAGE_ID = 5;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
                case 5000:
                    questionValue.SURVEY_ID = 6;
                    questionValue.SURVEY_PACKAGE_ID = 6;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
            }
        }
    }
}
