/*
 * Extends Engine with question routing and a survey id mapping. FillRoutings loads every routing
 * row from DatabaseSync into _routings, then applies the current survey's rules against stored
 * answers whose event id is 0. RouteAfterSaveAnswer applies the same rules to newly saved values.
 * Both paths set IsHidden on entries of _surveyQuestions. GetRealIds rewrites a value's survey,
 * package and event ids in place. FillRoutings must run before RouteAfterSaveAnswer, because
 * _routings stays null until then.
 */
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using SurveyEngine.Models.Questions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SurveyEngine.Other
{
    public class EngineMeasure : Engine
    {
        /// <summary>
        /// Rebuilt from scratch on each FillRoutings call, so rows removed from the database do not
        /// linger.
        /// </summary>
        private List<Routing> _routings;
        private static EngineMeasure _instance;

        /// <summary>
        /// Hides Engine.GetInstance. The static subject id is overwritten on every call, even when
        /// the existing instance is returned. Subclasses keep their own _instance, so each type
        /// gets a separate singleton.
        /// </summary>
        public static new EngineMeasure GetInstance(int subjectId)
        {
            _subjectId = subjectId;
            return _instance ?? (_instance = new EngineMeasure());
        }

        public override void FillRoutings(int currentSurveyId)
        {
            _routings = new List<Routing>();

            var surveyQuestionRoutings = DatabaseSync.GetInstance().SurveyQuestionRoutings();

            foreach (var surveyQuestionRouting in surveyQuestionRoutings)
            {
                // TURNON equal to "1" makes the rule show its target; any other text, including
                // null, makes it hide it. SURVEY_ID goes through Convert.ToInt32, which throws on
                // non-numeric text.
                var routing = new Routing
                {
                    QuestionId = surveyQuestionRouting.QUESTION_ID,
                    Value = surveyQuestionRouting.REQUIRED_VALUE1,
                    QuestionIdToSet = surveyQuestionRouting.QUESTION_ID1,
                    Show = surveyQuestionRouting.TURNON == "1",
                    SurveyId = Convert.ToInt32(surveyQuestionRouting.SURVEY_ID)
                };
                _routings.Add(routing);
            }

            // Applied only to the current survey's rules here, while RouteAfterSaveAnswer does not
            // filter by survey.
            HandleOverallRouting(currentSurveyId);
        }

        protected override void RouteAfterSaveAnswer(List<QUESTION_VALUES> questions)
        {
            foreach (var questionValue in questions)
            {
                // A rule fires only when the saved value equals REQUIRED_VALUE1 exactly; every
                // matching rule runs in list order, so a later one can undo an earlier one.
                foreach (var currentRouting in _routings.Where(r => r.QuestionId == questionValue.QUESTION_ID && r.Value == questionValue.QUESTION_VALUE))
                {
                    if (_surveyQuestions.Any(q => q.QuestionId == currentRouting.QuestionIdToSet))
                    {
                        // Only the first question with the target id changes here, whereas
                        // HandleOverallRouting updates all of them.
                        var question = _surveyQuestions.First(q => q.QuestionId == currentRouting.QuestionIdToSet);
                        question.IsHidden = !currentRouting.Show;
                    }
                }
            }
        }

        private void HandleOverallRouting(int currentSurveyId)
        {
            foreach (var routing in _routings.Where(r => r.SurveyId == currentSurveyId))
            {
                // This query is lazy, so each use below re-reads QUESTION_VALUES.GetItems().
                var overallAnswers = QUESTION_VALUES.GetItems().Where(q => routing.QuestionId == q.QUESTION_ID && q.SURVEY_PACKAGE_EVENT_ID == 0);

                // Only the first stored answer for the routed question is compared with the
                // required value.
                if (overallAnswers.Any() && _surveyQuestions.Any(q => q.QuestionId == routing.QuestionIdToSet && overallAnswers.First(a => a.QUESTION_ID == routing.QuestionId).QUESTION_VALUE == routing.Value))
                {
                    foreach (var question in _surveyQuestions.Where(q => q.QuestionId == routing.QuestionIdToSet && overallAnswers.First(a => a.QUESTION_ID == routing.QuestionId).QUESTION_VALUE == routing.Value))
                    {
                        question.IsHidden = !routing.Show;
                    }
                }
            }
        }

        /// <summary>
        /// SURVEY_ID 1000 becomes survey 2 and package 2, with the passed event id; any id other
        /// than 1 or 1000 is left unchanged.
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
            }
        }
    }
}
