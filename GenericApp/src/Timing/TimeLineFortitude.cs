/*
 * Builds the status text shown for each study phase from numbered translation texts and the
 * current period. Everything else, including how the period is set, comes from TimeLineGeneral.
 */
namespace GenericApp.Timing
{
    using System;


    using SurveyEngine.Database.Model;
    using static SurveyEngine.Database.Model.TRANSLATION;

    public class TimeLineFortitude : TimeLineGeneral
    {

        public override string DisplayText
        {
            get
            {
                switch (CurrentStatus)
                {
                    case Status.PreStudy:
                        if (CurrentStudyPeriod==0)
                        {
                            // The period is shown plus one here, so period 0 reads as 1.
                            return string.Format(GetText(22),CurrentStudyPeriod+1);
                        }
                        else
                        {
                            return string.Format(GetText(10), CurrentStudyPeriod + 1);
                        }
                    case Status.SurveyNotStartedYet:
                        if (CurrentStudyPeriod==1)
                        {
                            // The period is used as is here. The start date is appended as
                            // day-month-year with no zero padding, for example day 5 of month 3
                            // gives 5-3-year.
                            return String.Format(GetText(23), CurrentStudyPeriod) + " " + StartDate.Day + "-" + StartDate.Month + "-" + StartDate.Year;
                        }
                        else
                        {
                            return String.Format(GetText(12), CurrentStudyPeriod) + " " + StartDate.Day + "-" + StartDate.Month + "-" + StartDate.Year;
                        }
                    case Status.StudyEnded:
                        return GetText(15);
                    // Any other status shows no text.
                    default:
                        return string.Empty;
                }
            }
        }

    }


}
