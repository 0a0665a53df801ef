/*
 * Declares an answer model with no members, so instances carry no data.
 */
namespace SurveyEngine.Models
{
    public class Answer
    {
    }
}
