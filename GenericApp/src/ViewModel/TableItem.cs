/*
 * Plain data holder grouping a survey block's identifiers and name with its heading question and
 * the questions it contains.
 */
using System.Collections.Generic;
using SurveyEngine.Models.Questions;

namespace GenericApp.ViewModel
{
    public class TableItem
    {
        public int BlockId { get; set; }
        public int BlockSeq { get; set; }

        public string Name { get; set; }
        public int surveyId { get; set; }
        public Question BlockQuestion { get; set; }

        public List<Question> Questions { get; set; }
    }
}
