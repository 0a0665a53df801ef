namespace SurveyEngine.Models.Questions
{
    //Choosing to work with enum versus enum class as we don't want to walk away from switch statements
    public enum FontSize
    {
        Small = 0,
        Medium = 1,
        Normal = 2,
        Large = 3
    }
}
