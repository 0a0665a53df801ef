/*
 * A drop-down question type that adds no members beyond those inherited from Question.
 */
namespace SurveyEngine.Models.Questions
{
    public class DropDownBox : Question
    {
    }
}
