namespace SurveyEngine
{
    // Changes to this enum should be synced with actual language table
    public enum Project
    {
        Persuade,
        Measure,
        MeasureLinaclotide,
        MeasureDortebex,
        Tender,
        Fortitude
    }
}
