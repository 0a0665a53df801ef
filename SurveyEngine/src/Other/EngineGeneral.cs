/*
 * Singleton survey engine that shows or hides questions by routing rules read from the database.
 * FillRoutings loads every rule, then applies the current survey's rules to answers stored outside
 * any package event. RouteAfterSaveAnswer applies the rules again to each batch of saved answers.
 * Both set IsHidden on the inherited _surveyQuestions and rely on it being set.
 */
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.Database;
using SurveyEngine.Models;
using SurveyEngine.Database.Model;

namespace SurveyEngine.Other
{
    public class EngineGeneral : Engine
    {
        private static EngineGeneral _instance;

        private List<Routing> _routings;

        private EngineGeneral()
        {
        }

        /// <summary>
        /// The static _subjectId is overwritten on every call, while the instance itself is created
        /// only once.
        /// </summary>
        public static EngineGeneral GetInstance(int subjectId)
        {
            _subjectId = subjectId;
            return _instance ?? (_instance = new EngineGeneral());
        }

        #region Implemented logic for routing.

        public override void FillRoutings(int currentSurveyId)
        {
            _routings = new List<Routing>();
            foreach (var surveyQuestionRouting in DatabaseSync.GetInstance().SurveyQuestionRoutings())
            {
                // Show is true only when TURNON is exactly "1"; any other text makes the rule hide
                // its target.
                var routing = new Routing
                    {
                        QuestionId = surveyQuestionRouting.QUESTION_ID,
                        Value = surveyQuestionRouting.REQUIRED_VALUE1,
                        QuestionIdToSet = surveyQuestionRouting.QUESTION_ID1,
                        Show = surveyQuestionRouting.TURNON == "1",
                        SurveyId = System.Convert.ToInt32(surveyQuestionRouting.SURVEY_ID)
                    };
                _routings.Add(routing);
            }

            HandleOverallRouting(currentSurveyId);
        }

        protected override void RouteAfterSaveAnswer(List<QUESTION_VALUES> questions)
        {
            //loop through each one to see if routing conditions are met.
            if (_routings == null) //usually only for testing.
                return;

            foreach (QUESTION_VALUES questionValue in questions)
            {
                // A rule fires only when the saved value equals its required value. Rules are not
                // filtered by survey here, so only the presence of the target question limits
                // them.
                foreach (var currentRouting in _routings.Where(r => r.QuestionId == questionValue.QUESTION_ID && r.Value == questionValue.QUESTION_VALUE))
                {
                    //potential routing, check if question is actually on current page.
                    if (_surveyQuestions.Any(q => q.QuestionId == currentRouting.QuestionIdToSet))
                    {
                        // Only the first question with the target id is changed.
                        _surveyQuestions.First(q => q.QuestionId == currentRouting.QuestionIdToSet).IsHidden = !currentRouting.Show;
                    }
                }
            }
        }

        #endregion

        #region OverallLogic

        private void HandleOverallRouting(int currentSurveyId)
        {
            foreach (var routing in _routings.Where(r => r.SurveyId == currentSurveyId))
            {
                // Answers with SURVEY_PACKAGE_EVENT_ID 0 count as overall answers. For example, a
                // rule on question 10 with value "1", target 12 and Show false hides question 12
                // when that stored answer is "1".
                var overallAnswers = QUESTION_VALUES.GetItems().Where(q => routing.QuestionId == q.QUESTION_ID && q.SURVEY_PACKAGE_EVENT_ID == 0);
                
                if (overallAnswers.Any() && _surveyQuestions.Any(q => q.QuestionId == routing.QuestionIdToSet && overallAnswers.First(a => a.QUESTION_ID == routing.QuestionId).QUESTION_VALUE == routing.Value))
                {
                    
                    // Unlike RouteAfterSaveAnswer, this changes every question with the target id,
                    // and it compares the first stored answer.
                    foreach (var matchingQuestion in _surveyQuestions.Where(q => q.QuestionId == routing.QuestionIdToSet && overallAnswers.First(a => a.QUESTION_ID == routing.QuestionId).QUESTION_VALUE == routing.Value))
                    {
                        matchingQuestion.IsHidden = !routing.Show;
                    }
                }
            }
        }

        #endregion
    }
}
