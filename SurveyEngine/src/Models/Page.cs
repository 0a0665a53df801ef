/*
 * A page pairs its numeric PageId with the list of questions it holds.
 */
using SurveyEngine.Models.Questions;
using System.Collections.Generic;

namespace SurveyEngine.Models
{
    public class Page
    {
        public List<Question> Questions { get; set; }
        public int PageId { get; set; }
    }

}
