namespace SurveyEngine.Database.Model
{
    /// <summary>
    /// Values of SURVEY_PACKAGE_EVENT.COMPLETED_SURVEYEVENT other than open (0) and completed (1)
    /// </summary>
    public enum CompletedSurveyEventType
    {
        TakenTooLate = -1
    }
}
