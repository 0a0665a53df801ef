namespace SurveyEngine.Models.Questions
{
    //Choosing to work with enum versus enum class as we don't want to walk away from switch statements
    public enum DisplayType
    {
        ButtonsAtEndOfPage = 0,
        None = 1
    }
}
