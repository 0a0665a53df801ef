/*
 * Plans reminder notifications for the Linaclotide measurement. It clears existing notifications,
 * loads the subject's survey package events and refreshes the timeline. When the survey is ongoing
 * or not yet started, it schedules one notification for each uncompleted beep event of the current
 * study period that starts after now, stopping at 64.
 */
using System.Collections.Generic;
using System.Linq;
using GenericApp.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using SurveyEngine;
using SurveyEngine.Database.Model;
using SurveyEngine.Other;
using System;

namespace GenericApp.Timing
{
    public class NotificationPlannerMeasureLinaclotide : NotificationPlanner
    {

        public override void PlanNotificationDailySeries(DateTime startDateTime, int startNotificationId,
             int numberOfDays, List<SURVEY_PACKAGE_EVENT> events)
        {
        }

        public override void CreateNotifications()
        {

            UnplanAllNotifications();

            List<SURVEY_PACKAGE_EVENT> surveyPackageEvents = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).ToList();

            // CurrentStatus and CurrentStudyPeriod are read right after this refresh, so it has to
            // come first.
            Factory.TimeLine.Update();
            // Package is ongoing or survey not started now.
            if (Factory.TimeLine.CurrentStatus == Status.SurveyOngoing || Factory.TimeLine.CurrentStatus == Status.SurveyNotStartedYet)
            {
                // Select all daily eventactions.
                var eventActionsBeep = EventActionsMeasureLinaclotide.EventActionIdsBeep[(Factory.TimeLine as TimeLineMeasureLinaclotide).CurrentStudyPeriod - 1].Select(ea => ea.Key);

                // The period is 1-based, so period 2 reads element 1 of EventActionIdsBeep; events
                // are matched on LDOT_SETFINISHED_EAID against that element's keys.
                List<SURVEY_PACKAGE_EVENT> beepSurveyPackageEvents = surveyPackageEvents.Where(spe => eventActionsBeep.Contains(spe.LDOT_SETFINISHED_EAID)).ToList();

                int index = 0;

                for (int i = 0; i < beepSurveyPackageEvents.Count; i++)
                {
                    SURVEY_PACKAGE_EVENT spe = beepSurveyPackageEvents[i];

                    if (spe.COMPLETED_SURVEYEVENT == 0)
                    {
                        var scheduledDateTime = spe.STARTDATE;

                        // Events that have already started are skipped without counting toward the
                        // cap of 64.
                        if (scheduledDateTime > DateTime.Now && index < 64)
                        {

                            // The id i + 1 comes from the event's position in the filtered list.
                            // The displayed number i % 10 + 1 repeats every ten events, so i = 9
                            // and i = 19 both show 10.
                            PlanNotification(scheduledDateTime, string.Format(TRANSLATION.GetText(16, TRANSLATION.TranslationType.SURVEY), i % 10 + 1), string.Format(TRANSLATION.GetText(17, TRANSLATION.TranslationType.SURVEY), i % 10 + 1), i + 1);
                            index++;
                        }
                    }
                }
            }
        }
    }
}
