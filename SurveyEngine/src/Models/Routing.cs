/*
 * A routing rule ties one question's answer value to another question's visibility.
 */
namespace SurveyEngine.Models
{
    public class Routing
    {
        public int QuestionId { get; set; }

        public string Value { get; set; }

        public int QuestionIdToSet { get; set; }

        public bool Show { get; set; }

        public int SurveyId { get; set; }
    }
}
