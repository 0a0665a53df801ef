/*
 * Study phases, numbered 0 to 8, that decide how the timeline counts days and what text it shows.
 */
namespace GenericApp.Timing
{
    public enum Status
    {
        PreStudy = 0,
        SurveyNotStartedYet = 1,
        SurveyOngoing = 2,
        WaitingForInclusion = 3,
        InclusionRejected = 4,
        TreatmentNotStartedYet = 5,
        TreatmentOnGoing = 6,
        StudyEnded = 7,
        Unknown = 8,
    }
}
