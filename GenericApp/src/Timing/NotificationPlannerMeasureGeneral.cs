/*
 * Rebuilds the schedule the same way as the general planner, but times each uncompleted event at
 * its STARTDATE. Its text argument and notification id come from the event's position in the
 * filtered list rather than from the event itself.
 */
using System;
using SurveyEngine.Database.Model;
using System.Linq;

namespace GenericApp.Timing
{
    public class NotificationPlannerMeasureGeneral : NotificationPlanner
    {
        public override void CreateNotifications()
        {
            NotificationPlanner.UnplanAllNotifications();
            Factory.TimeLine.Update();
            var surveyPackageEvents = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Where(sp=>sp.IsNotification).ToList();
			if ((Factory.TimeLine.CurrentStatus == Status.SurveyOngoing) || (Factory.TimeLine.CurrentStatus == Status.SurveyNotStartedYet))
			{                
                int counterNotifications = 0;
				for (int i = 0; i < surveyPackageEvents.Count; i++)
				{
                    SURVEY_PACKAGE_EVENT spe = surveyPackageEvents[i];
					if (spe.COMPLETED_SURVEYEVENT == 0) 
					{
						DateTime notificationTime = spe.STARTDATE;
						if (notificationTime > DateTime.Now)
						{
							if (counterNotifications < 64)
							{
								// i counts every notification event in the list, completed and
								// past ones included. With i = 12, both texts receive 3 (12 % 10 +
								// 1) and the id is 13, so text numbers repeat every ten events.
								NotificationPlanner.PlanNotification(
                                    notificationTime,                                     
                                    string.Format(TRANSLATION.GetText(16), i%10+1),
                                    string.Format(TRANSLATION.GetText(17), i % 10 + 1),                                    
                                    i+1
                                    );
								counterNotifications++;
							}
						}

					}
				}
			}
		}
    }
}
