/*
 * Walks a survey page by page, building each Page from the DatabaseSync item tables, and stores
 * answers as QUESTION_VALUES records. StartSurvey or SetBlockQuestionsForTable load the
 * survey-wide question list and then call FillRoutings. GetNextPage serves questions from a
 * pending block list first and otherwise from the page's item links, then copies IsHidden flags
 * from the survey list. SaveQuestions turns each control's answer into a stored string, expanding
 * groups and checkbox lists recursively. SaveQuestionToDatabase stamps subject, event, block
 * sequence and key before inserting, and the empty virtual hooks are left for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using SurveyEngine.Models;
using SurveyEngine.Models.Questions;
using SurveyEngine.QuestionEngineServiceReference;

namespace SurveyEngine.Other
{
    public class Engine
    {
        /// <summary>
        /// Assigned by the caller; SetBlockSequence uses it as BLOCK_SEQ for answers to questions
        /// flagged as delete or stop questions in the original block list.
        /// </summary>
        public int BlockSequence { get; set; }
        /// <summary>
        /// When true, answers are saved with SURVEY_PACKAGE_EVENT_ID 0 instead of the event id
        /// passed in.
        /// </summary>
        public bool ResetSurveyPackageEventId { get; set; }

        /// <summary>
        /// Static, so one subject id is shared by every Engine instance; it is read here but not
        /// assigned in this class.
        /// </summary>
        protected static int _subjectId;

        /// <summary>
        /// Block questions still waiting to be served. While it is non-empty, GetNextPage takes
        /// questions from it, and served questions are removed.
        /// </summary>
        private List<Question> _questionsInBlock = new List<Question>();
        /// <summary>
        /// Unshrunk copy of the block, kept so SetBlockSequence can still find a question's delete
        /// and stop flags after it has been served.
        /// </summary>
        private List<Question> _originalQuestionsInBlock = new List<Question>();
        /// <summary>
        /// Source of the IsHidden flags that GetNextPage copies onto freshly built questions.
        /// </summary>
        protected List<Question> _surveyQuestions = new List<Question>();

        protected Engine()
        {
        }

        public virtual int GetRealSurveyId(int surveyId)
        {
            return -1;
        }

        /// <summary>
        /// Assigns new lists rather than clearing the old ones, so a list handed in earlier through
        /// SetBlockQuestionsForTable is not emptied.
        /// </summary>
        public void Reset()
        {
            _originalQuestionsInBlock = new List<Question>();
            _questionsInBlock = new List<Question>();
            _surveyQuestions = new List<Question>();
        }

        public void SetBlockQuestionsForTable(List<Question> blockQuestions, int currentSurveyId)
        {
            Reset();
            // The caller's own list becomes the pending list, so HandleCurrentBlock's removals
            // shrink it. The other two lists only receive copies of its references.
            _questionsInBlock = blockQuestions;
            foreach (var blockQuestion in blockQuestions)
            {
                _originalQuestionsInBlock.Add(blockQuestion);
                _surveyQuestions.Add(blockQuestion);
            }

            FillRoutings(currentSurveyId);
        }

        public Page GetMainPage()
        {
            int mainPageId;
            // GetCurrentSurveys returns the questions and passes the main page id back through the
            // out parameter.
            var questions = Survey.GetCurrentSurveys(DatabaseSync.GetInstance().ItemItems(), out mainPageId);
            return new Page { PageId = mainPageId, Questions = questions };
        }

        public static string GetStringValue(object value)
        {
            return value != null ? value.ToString() : string.Empty;
        }

        public static bool GetBoolValue(object value)
        {
            // Null yields false; any other value goes through Convert.ToBoolean, which throws if
            // it cannot be converted.
            return value != null && Convert.ToBoolean(value);
        }

        public static int GetIntValue(object value)
        {
            return value != null ? Convert.ToInt32(value) : 0;
        }

        public static object GetValue(ImportDataRowModel dataRow, string columnName)
        {
            // Column names are matched case-insensitively; First throws when no column matches.
            return dataRow.ImportDataItemModels.First(m => m.ColumnName.ToLower() == columnName.ToLower()).Value;
        }

        public void SaveQuestions(List<Question> questions, int currentSurveyPackageEventId, string passWord)
        {
            foreach (var question in questions)
            {
                // The stored values are fetched again for each top-level question and passed down
                // for block-sequence calculation.
                var values = QUESTION_VALUES.GetItems();
                var questionValue = question.GetQuestionValue;
                // A group is not stored itself; each member question is saved with its own value.
                if (question.ControlType == ControlType.Group)
                {
                    foreach (var q in ((Group)question).GroupQuestions)
                    {
                        SaveQuestion(q, q.GetQuestionValue, values, currentSurveyPackageEventId, passWord);
                    }
                    continue;
                }
                SaveQuestion(question, questionValue, values, currentSurveyPackageEventId, passWord);
            }
        }

        public Page GetNextPage(int currentPageId, int surveyId, int nextPageId)
        {
            var questions = new List<Question>();
            // A block still in progress takes priority over the page's item links.
            if (_questionsInBlock.Any())
            {
                HandleCurrentBlock(surveyId, nextPageId, questions);
            }
            else
            {
                HandleCurrentPage(surveyId, nextPageId, questions);
            }

            foreach (var question in questions)
            {
                // Questions missing from the survey list keep their own IsHidden flag.
                if (_surveyQuestions.Any(q => q.QuestionId == question.QuestionId))
                    question.IsHidden = _surveyQuestions.First(q => q.QuestionId == question.QuestionId).IsHidden;
            }
            var page = new Page
            {
                PageId = nextPageId,
                Questions = questions
            };

            // Starts true only for a non-empty page, and only non-group ButtonsAtEndOfPage
            // questions can clear it. An empty page is therefore returned, while a non-empty page
            // with no such visible question is skipped.
            var hideAll = questions.Any();
            foreach (var question in questions)
            {
                if (question.ControlType != ControlType.Group && question.DisplayType == DisplayType.ButtonsAtEndOfPage)
                {
                    hideAll &= question.IsHidden;
                }
            }
            if (!hideAll)
            {
                return page;
            }
            // Post-increment: with nextPageId 5 the call becomes GetNextPage(5, surveyId, 6), so
            // the following page is tried recursively.
            return GetNextPage(nextPageId++, surveyId, nextPageId++);
        }

        public void StartSurvey(int surveyId)
        {
            var childIds = DatabaseSync.GetInstance().ItemItems().Where(mi => mi.PARENTITEM_ID == surveyId).Select(i => i.CHILDITEM_ID);

            // Loads every direct child item of the survey item as a question.
            _surveyQuestions = Questions.GetQuestions(DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales(), childIds.ToList());

            // Routings are filled for the mapped survey id, which is -1 unless a subclass
            // overrides GetRealSurveyId.
            FillRoutings(GetRealSurveyId(surveyId));
        }

        private void HandleCurrentPage(int surveyId, int nextPageId, List<Question> questions)
        {
            // The surveyId is matched against SURVEY_PACKAGE_ID to find the package's root item;
            // First throws if there is no such package.
            var itemId =
                DatabaseSync.GetInstance()
                    .SurveyPackageItems()
                    .First(s => s.SURVEY_PACKAGE_ID == surveyId)
                    .ITEM_ID;

            foreach (var itemItem in DatabaseSync.GetInstance().ItemItems().Where(mi => mi.PAGE == nextPageId && mi.PARENTITEM_ID == itemId))
            {
                var meta = DatabaseSync.GetInstance().MetaItems().First(mi => mi.ITEM_ID == itemItem.CHILDITEM_ID);
                // Item types other than these three add nothing to the page.
                switch (meta.ITEMTYPE)
                {
                    case "Group":
                        questions.Add(Questions.GetGroupQuestion(DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales(), meta, 0));
                        break;
                    case "Question":
                        questions.AddRange(Questions.GetQuestions(DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales(), new List<int> { meta.ITEM_ID }));
                        break;
                    case "Block":
                        // The whole block is loaded as pending, but only its questions for this
                        // page are served now. The rest are served on later GetNextPage calls.
                        _questionsInBlock = Questions.GetQuestionsForBlock(meta.ITEM_ID, DatabaseSync.GetInstance().ItemItems(), DatabaseSync.GetInstance().MetaItems(), DatabaseSync.GetInstance().Scales());
                        HandleCurrentBlock(surveyId, nextPageId, questions);
                        break;
                }
            }
        }

        private void HandleCurrentBlock(int surveyId, int nextPageId, List<Question> questions)
        {
            var questionsForBlock = _questionsInBlock.Where(q => q.PageId == nextPageId).ToList();
            // Nothing left in the block for this page means the block is over, so the pending list
            // is dropped and the page's own items are used instead.
            if (questionsForBlock.Count == 0)
            {
                _questionsInBlock.Clear();
                HandleCurrentPage(surveyId, nextPageId, questions);
                return;
            }

            questions.AddRange(questionsForBlock);

            foreach (var question in questionsForBlock)
            {
                _questionsInBlock.Remove(question);
            }
        }

        private void SaveQuestion(Question question, QUESTION_VALUES questionValue, IEnumerable<QUESTION_VALUES> questionValues, int currentSurveyPackageEventId, string passWord)
        {
            // Questions without a name are never stored.
            if (string.IsNullOrEmpty(question.Name))
            {
                return;
            }
            switch (question.ControlType)
            {
                case ControlType.StomachAche:
                    // The checkbox items are saved recursively as separate questions, which
                    // fetches the stored values again.
                    SaveQuestions(((Stomache)question).CheckBoxItems, currentSurveyPackageEventId, passWord);
                    break;
                case ControlType.VPSS:
                    // The answer is an index into the inner radio list, and the option's value is
                    // stored instead. For example, Answer "2" stores PossibleAnswers[2].value.
                    var index = Convert.ToInt32(((VPSS)question).Question.Answer);
                    questionValue.QUESTION_VALUE = ((RadioButtonList)((VPSS)question).Question).PossibleAnswers[index].value.ToString();
                    SaveQuestionToDatabase(questionValue, questionValues, currentSurveyPackageEventId);
                    break;
                case ControlType.CheckBoxList:
                    SaveQuestions(((CheckBoxList)question).CheckBoxItems, currentSurveyPackageEventId, passWord);
                    break;
                case ControlType.CheckBox:
                    // Only True, False and null are normalised to "1" or "0"; any other string is
                    // stored unchanged.
                    switch (questionValue.QUESTION_VALUE)
                    {
                        case "True":
                            questionValue.QUESTION_VALUE = "1";
                            break;
                        case "False":
                            questionValue.QUESTION_VALUE = "0";
                            break;
                        case null:
                            questionValue.QUESTION_VALUE = "0";
                            break;
                    }
                    SaveQuestionToDatabase(questionValue, questionValues, currentSurveyPackageEventId);
                    break;
                case ControlType.RadioButtonListVertical:
                    // The stored value is an option index, and Convert.ToInt32 turns a null string
                    // into 0, so PossibleAnswers[0] is used then.
                    int intValue = Convert.ToInt32(questionValue.QUESTION_VALUE);
                    questionValue.QUESTION_VALUE = ((RadioButtonList)question).PossibleAnswers[intValue].value.ToString();
                    SaveQuestionToDatabase(questionValue, questionValues, currentSurveyPackageEventId);

                    break;
                case ControlType.TextBox:
                case ControlType.RadioButtonList:
                case ControlType.LinkButtonCheckBox:
                case ControlType.ClickableSlider:
                case ControlType.BristolChart:
                case ControlType.DropDownBox:
                    SaveQuestionToDatabase(questionValue, questionValues, currentSurveyPackageEventId);
                    break;
                case ControlType.TimeStamp:
                    // Stores the current local time, formatted with the Dutch ("nl") culture.
                    questionValue.QUESTION_VALUE = DateTime.Now.ToString(new CultureInfo("nl"));
                    SaveQuestionToDatabase(questionValue, questionValues, currentSurveyPackageEventId);
                    break;
            }
        }

        public virtual void SaveQuestionToDatabase(QUESTION_VALUES questionValue, IEnumerable<QUESTION_VALUES> values, int currentSurveyPackageEventId)
        {
            // Fields are set in order: the event id must be set before GetRealIds receives it and
            // before SetBlockSequence filters on it, and BLOCK_SEQ must be set before it is built
            // into KEY.
            questionValue.SUBJECT_ID = _subjectId;
            questionValue.SURVEY_PACKAGE_ID = questionValue.SURVEY_ID;
            questionValue.SURVEY_PACKAGE_EVENT_ID = ResetSurveyPackageEventId ? 0 : currentSurveyPackageEventId;
            GetRealIds(questionValue, questionValue.SURVEY_PACKAGE_EVENT_ID);

            SetBlockSequence(questionValue, values);
            // For subject 7, question 12, event 3 and sequence 1, the key is "7_12_3_1".
            questionValue.KEY = _subjectId + "_" + questionValue.QUESTION_ID + "_" +
                                questionValue.SURVEY_PACKAGE_EVENT_ID + "_" + questionValue.BLOCK_SEQ;

            questionValue.INSERT_DATETIME = DateTime.Now;
            // An answer whose key already exists is not inserted again, but the routing hook runs
            // in both cases.
            if (QUESTION_VALUES.GetItem(questionValue.KEY) == null)
            {
                QUESTION_VALUES.Insert(questionValue);
            }
            RouteAfterSaveAnswer(new List<QUESTION_VALUES> { questionValue });
        }

        protected virtual void RouteAfterSaveAnswer(List<QUESTION_VALUES> questions)
        {
        }

        protected virtual void SetBlockSequence(QUESTION_VALUES questionValue, IEnumerable<QUESTION_VALUES> values)
        {
            // Selects earlier answers of this subject to the same block, survey and event; the
            // package id equals SURVEY_ID because of the earlier assignment.
            var previousQuestions = values.Where(v => v.SUBJECT_ID == _subjectId && v.SURVEY_PACKAGE_ID == questionValue.SURVEY_ID && v.SURVEY_PACKAGE_EVENT_ID == questionValue.SURVEY_PACKAGE_EVENT_ID && v.SURVEY_ID == questionValue.SURVEY_ID && v.BLOCK_ID == questionValue.BLOCK_ID);
            var maxFilledInBlockSequence = previousQuestions.Any() ? previousQuestions.Max(v => v.BLOCK_SEQ) : 1;
            // The lowest question id among earlier answers marks the start of a new repetition.
            // For example, with Q10 and Q11 stored at sequence 1, saving Q10 gives 2, and a later
            // Q11 then takes the current maximum, 2. With no earlier answers the sequence is 1.
            if (!previousQuestions.Any() || previousQuestions.Min(v => v.QUESTION_ID) == questionValue.QUESTION_ID)
            {
                var newSequence = previousQuestions.Any()
                    ? previousQuestions.Where(v => v.QUESTION_ID == questionValue.QUESTION_ID).Max(v => v.BLOCK_SEQ) + 1
                    : 1;
                questionValue.BLOCK_SEQ = newSequence;
            }
            else
            {
                questionValue.BLOCK_SEQ = maxFilledInBlockSequence;
            }

            var question = _originalQuestionsInBlock.FirstOrDefault(s => s.QuestionId == questionValue.QUESTION_ID);
            if (question != null)
            {
                // Delete and stop questions ignore the computed sequence and take the caller-set
                // BlockSequence.
                if (question.IsDeleteQuestion || question.IsStopQuestion)
                {
                    questionValue.BLOCK_SEQ = BlockSequence;
                }
            }

        }

        public virtual void GetRealIds(QUESTION_VALUES questionValue, int surveyPackageEventId)
        {
        }

        public virtual void FillRoutings(int currentSurveyId)
        {
        }
    }
}
