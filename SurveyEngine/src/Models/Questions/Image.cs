/*
 * An image question whose file name is read-only and always mirrors Question.Text.
 */
namespace SurveyEngine.Models.Questions
{
    public class Image : Question
    {
        public string ImageFileName
        {
            get { return Text; }
        }
    }
}
