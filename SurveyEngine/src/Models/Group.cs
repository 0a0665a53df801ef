/*
 * Group is itself a Question holding child questions, so groups may nest.
 */
using SurveyEngine.Models.Questions;
using System.Collections.Generic;

namespace SurveyEngine.Models
{
    public class Group : Question
    {
        public List<Question> GroupQuestions { get; set; }
    }
}
