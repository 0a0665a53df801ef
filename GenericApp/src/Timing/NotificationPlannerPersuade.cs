/*
 * Schedules a 22:00 reminder for each uncompleted day of one study phase, choosing treatment when
 * the subject has more than 16 survey events and screening otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SurveyEngine.Database.Model;

namespace GenericApp.Timing
{
	public class NotificationPlannerPersuade : NotificationPlanner
    {
		public override void PlanNotificationDailySeries (DateTime startDateTime, int startNotificationId, int numberOfDays, List<SURVEY_PACKAGE_EVENT> events)
		{
			startDateTime = startDateTime.Date.AddHours(22); //met 24 uur kunnen er problemen zijn zodra het 0 uur is.
			UnplanAllNotifications();
			// Day i reads events[i], so events needs at least numberOfDays entries.
			for (var i = 0; i < numberOfDays; i++) {
				var se = events[i];
				if (se.COMPLETED_SURVEYEVENT == 0) {
					var dt = startDateTime.AddDays(i);

					// Past days are skipped but still use up their id, startNotificationId + i.
					if (dt > DateTime.Now) {
						PlanNotification(dt, "Persuade Vragenlijst " + (i + 1), "Vergeet niet de vragenlijst voor dag " + (i + 1) + " in te vullen.", startNotificationId + i);
					}
				}
			}
		}
	
		public override void CreateNotifications ()
		{
			UnplanAllNotifications();
			var list = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId);
			if (!list.Any())
				return;

			if (list.Count () > 16) {
				var treatmentStartDate = list.Skip(18).First().STARTDATE.Date;
				// Treatment uses events from index 18, covers 56 days, and takes ids 15 to 70.
				PlanNotificationDailySeries(treatmentStartDate,15,7*8,list.Skip(18).ToList());
				return;
			}

			{
				var screeningStartDate = list.Skip(2).First().STARTDATE.Date;
				// Screening uses events from index 2, covers 14 days, and takes ids 1 to 14.
				PlanNotificationDailySeries(screeningStartDate,1,7*2,list.Skip(2).ToList());
			}
		}

    }
}
