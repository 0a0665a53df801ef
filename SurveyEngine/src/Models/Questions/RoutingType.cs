namespace SurveyEngine.Models.Questions
{
    //Choosing to work with enum versus enum class as we don't want to walk away from switch statements
    public enum RoutingType
    {
        Stop = 0,
        Delete = 1,
        StopAndDelete = 2,
        NA = 3
    }
}
