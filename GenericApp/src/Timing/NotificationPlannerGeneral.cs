/*
 * Rebuilds the notification schedule for the current subject. It clears what is planned and
 * refreshes the timeline. Then, only while the survey is ongoing or not yet started, it plans one
 * notification per uncompleted event whose NOTIFICATIONTIME lies in the future, capped at 64.
 */
using System;
using SurveyEngine.Database.Model;
using System.Linq;


namespace GenericApp.Timing
{
	public class NotificationPlannerGeneral: NotificationPlanner
	{
		public override void CreateNotifications()
		{
            NotificationPlanner.UnplanAllNotifications();
            Factory.TimeLine.Update();
            int subjectId = AppSettings.GetInstance().SubjectId;
            var surveyPackageEvents = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(subjectId).Where(sp => sp.IsNotification).ToList();
            // The clearing and the timeline update both run before this status check, so in any
            // other status the method ends having planned nothing new.
            if ((Factory.TimeLine.CurrentStatus == Status.SurveyOngoing) || (Factory.TimeLine.CurrentStatus == Status.SurveyNotStartedYet))
			{                              
                int counter = 0;
				for (int i = 0; i < surveyPackageEvents.Count; i++)
				{
                    SURVEY_PACKAGE_EVENT spe = surveyPackageEvents[i];
                    if ((spe.COMPLETED_SURVEYEVENT == 0) && (spe.IsNotification))
					{
						{
							DateTime notificationTime = spe.NOTIFICATIONTIME;
							// The time is compared with local DateTime.Now, so an event due at or
							// before the present moment is skipped.
							if (notificationTime > DateTime.Now)
							{
								// Events are taken in list order, so the first 64 eligible ones
								// are planned; later eligible events are passed over while the
								// loop keeps scanning.
								if (counter < 64)
								{
									NotificationPlanner.PlanNotification(notificationTime, 
                                        string.Format(TRANSLATION.GetText(16), spe.DayOfSurvey),
                                        string.Format(TRANSLATION.GetText(17), spe.DayOfSurvey),
                                        spe.NotificationId);
                                    counter++;
								}
							}
						}
					}
				}
			}
		}
	}
}
