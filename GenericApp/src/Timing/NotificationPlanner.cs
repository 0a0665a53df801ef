/*
 * Base type for reminder planners. Each static helper resolves the platform INotification through
 * the Xamarin.Forms DependencyService on every call and forwards to it, while subclasses decide
 * what CreateNotifications schedules.
 */
using System;
using System.Collections.Generic;
using SurveyEngine.Database.Model;
using Xamarin.Forms;
namespace GenericApp.Timing
{
	public abstract class NotificationPlanner
	{
		public abstract void CreateNotifications ();

		/// <summary>
		/// Does nothing unless a subclass overrides it.
		/// </summary>
		public virtual void PlanNotificationDailySeries(DateTime startDateTime, int startNotificationId, int numberOfDays, List<SURVEY_PACKAGE_EVENT> events) {
		}

		public static void UnplanAllNotifications () {
			var notification = DependencyService.Get<INotification> ();
			notification.DeleteAllNotifications ();
		}

		public static void UnplanNotification(int notificationId) {
			var notification = DependencyService.Get<INotification> ();
			notification.DeleteNotification (notificationId);
		}

		/// <summary>
		/// The id is the value UnplanNotification accepts to remove this single notification.
		/// </summary>
		protected static void PlanNotification(DateTime startDateTime, string title, string text, int notificationId) {
			var notification = DependencyService.Get<INotification> ();
			notification.CreateNotification (title, text, startDateTime, notificationId);
		}

	}
}
