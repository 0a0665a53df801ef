/*
 * Clears all scheduled notifications, then plans a reminder at the start time of each uncompleted
 * future survey event for the current subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.Database.Model;

namespace GenericApp.Timing
{
	public class NotificationPlannerMeasure : NotificationPlanner
    {
		public override void PlanNotificationDailySeries(DateTime startDateTime, int startNotificationId, int numberOfDays, List<SURVEY_PACKAGE_EVENT> events)
		{
		}

		public override void CreateNotifications () {
			UnplanAllNotifications ();
			var list = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).ToList();
			var dayCnt = 0;
			// Skips the last seven events: with 20 events, i runs 0 to 12.
			for (var i = 0; i < list.Count-7; i++) {
				var se = list [i];
				if (se.COMPLETED_SURVEYEVENT == 0) {
					var dt = se.STARTDATE;
				
					// Caps planned reminders at 64.
					if (dt > DateTime.Now && dayCnt < 64) {
						// Texts are numbered (i % 10) + 1, so i = 13 shows 4.
						PlanNotification (dt, string.Format(TRANSLATION.GetText(16, TRANSLATION.TranslationType.FORM), (i % 10) + 1), string.Format(TRANSLATION.GetText(17, TRANSLATION.TranslationType.FORM), (i % 10) + 1), i+1);
						dayCnt++;
					}
				}

			}
		}
    }
}
