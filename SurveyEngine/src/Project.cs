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
        Fortitude,
        eDiary,
        Project_CSP_Generic,
        RCC_ESM_NL,
        RCC_RONDOM_ADULT_NL,
        RCC_RONDOM_CHILD_NL,
        RCC_RONDOM_INTERVENTION_NL,
        RCC_RONDOM_PARENT_NL,
        Welrivex,
        MELVENEX,
        JALDELIN,
        CFS,
        Zaltezo,
        Zambia
    }
}
