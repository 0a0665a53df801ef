/*
 * A singleton Engine that changes how block sequence numbers are assigned for block 6 of the
 * eDiary project and maps six incoming survey ids. For block 6, a new sequence starts when the
 * saved question is one of the block's first two questions by id; otherwise the current highest
 * sequence is reused. All other projects and blocks use the base behaviour.
 */
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.Database.Model;
using SurveyEngine.Models.Questions;
using SurveyEngine.Database;
using SurveyEngine.Models;

namespace SurveyEngine.Other
{
    public class EnginePersuade : Engine
    {
        private static EnginePersuade _instance;

        /// <summary>
        /// Private, so GetInstance is the only way to create this engine.
        /// </summary>
        private EnginePersuade()
        {
        }
        public static new EnginePersuade GetInstance(int subjectId)
        {
            _subjectId = subjectId;
            return _instance ?? (_instance = new EnginePersuade());
        }

        /// <summary>
        /// Sets questionValue.BLOCK_SEQ from values that were saved earlier and returns nothing.
        /// </summary>
        protected override void SetBlockSequence(QUESTION_VALUES questionValue, IEnumerable<QUESTION_VALUES> values)
        {
            if (Constants.CurrentProject == Project.eDiary && questionValue.BLOCK_ID == 6)
            {
                // Loads the block's questions, orders them by QuestionId and checks whether this
                // question is among the first two.
                var columnShouldBeIncremented = Questions.GetQuestionsForBlock(questionValue.BLOCK_ID, DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales()).OrderBy(q => q.QuestionId).Take(2).Any(q => q.QuestionId == questionValue.QUESTION_ID);
                // Package id is compared with the question's SURVEY_ID, not its SURVEY_PACKAGE_ID,
                // so this depends on GetRealIds having made the two equal.
                var valuesForScreens = values.Where(v => v.SUBJECT_ID == _subjectId && v.SURVEY_PACKAGE_ID == questionValue.SURVEY_ID && v.SURVEY_PACKAGE_EVENT_ID == questionValue.SURVEY_PACKAGE_EVENT_ID && v.SURVEY_ID == questionValue.SURVEY_ID && v.BLOCK_ID == questionValue.BLOCK_ID);
                var maxBlockSeq = valuesForScreens.Any() ? valuesForScreens.Max(v => v.BLOCK_SEQ) : 0;
                // For example, with existing sequences 1 and 2, one of the first two questions
                // gets 3 and any later question gets 2; with no earlier values they get 1 and 0.
                questionValue.BLOCK_SEQ = columnShouldBeIncremented ? maxBlockSeq + 1 : maxBlockSeq;
            }
            else
            {
                base.SetBlockSequence(questionValue, values);
            }
        }

        /// <summary>
        /// Surveys 1, 2, 4 and 5 get fixed event ids equal to their new survey id, ignoring the
        /// parameter; 201 and 501 use the passed event id. For example, 301 becomes survey 4,
        /// package 4, event 4.
        /// </summary>
        public override void GetRealIds(QUESTION_VALUES questionValue, int surveyPackageEventId)
        {
            switch (questionValue.SURVEY_ID)
            {
                case 1:
                    questionValue.SURVEY_ID = 1;
                    questionValue.SURVEY_PACKAGE_ID = 1;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = 1;
                    break;
                case 101:
                    questionValue.SURVEY_ID = 2;
                    questionValue.SURVEY_PACKAGE_ID = 2;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = 2;
                    break;
                case 201:
                    questionValue.SURVEY_ID = 3;
                    questionValue.SURVEY_PACKAGE_ID = 3;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
                case 301:
                    questionValue.SURVEY_ID = 4;
                    questionValue.SURVEY_PACKAGE_ID = 4;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = 4;
                    break;
                case 401:
                    questionValue.SURVEY_ID = 5;
                    questionValue.SURVEY_PACKAGE_ID = 5;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = 5;
                    break;
                case 501:
                    questionValue.SURVEY_ID = 6;
                    questionValue.SURVEY_PACKAGE_ID = 6;
                    questionValue.SURVEY_PACKAGE_EVENT_ID = surveyPackageEventId;
                    break;
            }
        }
    }
}
