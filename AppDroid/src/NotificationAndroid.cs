/*
 * Schedules and cancels notifications through AlarmManager. CreateNotification sets an exact
 * wake-up alarm whose broadcast NotificationAlarmReceiver turns into the notification, keyed by
 * notificationId. The delete methods remove shown notifications and cancel pending alarms by
 * rebuilding a matching PendingIntent with the same receiver, action and request code. Extras take
 * no part in that match, so they are left off.
 */
using Android.Support.V4.App;
using Android.Util;
using GenericApp.Timing;
using System;
using Intent = Android.Content.Intent;

namespace App.Droid
{
	public class NotificationAndroid : INotification
	{
		public void CreateNotification(string title, string text, DateTime datetime, int notificationId)
		{
			var alarmIntent = new Intent(Xamarin.Forms.Forms.Context, typeof(NotificationAlarmReceiver));
			alarmIntent.SetAction("com.measure.droid.notification");
			alarmIntent.PutExtra("text", text);
			alarmIntent.PutExtra("title", title);
			alarmIntent.PutExtra("notificationId", notificationId);
			alarmIntent.PutExtra("millisecond", datetime.Millisecond);

			// notificationId is the request code, so each id gets its own alarm. Scheduling an id
			// again replaces its earlier alarm and extras through UpdateCurrent.
			var pendingIntent = Android.App.PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, notificationId, alarmIntent, Android.App.PendingIntentFlags.UpdateCurrent);
			var alarmManager = Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.AlarmService) as Android.App.AlarmManager;

			// Converts datetime to milliseconds since the Unix epoch in UTC; one second after the
			// epoch gives 1000. RtcWakeup wakes the device, and AllowWhileIdle lets the alarm fire
			// during Doze.
			alarmManager.SetExactAndAllowWhileIdle(Android.App.AlarmType.RtcWakeup, (long)datetime.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds, pendingIntent);
		}

		public void DeleteNotification(int notificationId)
		{
			var notificationManager = Android.App.Application.Context.GetSystemService(Android.App.Application.NotificationService) as Android.App.NotificationManager;
			// This removes the notification if it is already shown, and the alarm cancel below
			// stops it if it is still pending.
			notificationManager.Cancel(notificationId);

			var alarmIntent = new Intent(Xamarin.Forms.Forms.Context, typeof(NotificationAlarmReceiver));
			alarmIntent.SetAction("com.measure.droid.notification");
			var pendingIntent = Android.App.PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, notificationId, alarmIntent, Android.App.PendingIntentFlags.UpdateCurrent);
			var alarmManager = Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.AlarmService) as Android.App.AlarmManager;
			alarmManager.Cancel(pendingIntent);
		}

		public void DeleteAllNotifications()
		{
			var notificationManager = Android.App.Application.Context.GetSystemService(Android.App.Application.NotificationService) as Android.App.NotificationManager;
			notificationManager.CancelAll();


			// Only request codes 0 to 399 are cancelled, so an alarm scheduled under an id outside
			// that range stays set.
			for (int i = 0; i < 400; i++)
			{
				var alarmIntent = new Intent(Xamarin.Forms.Forms.Context, typeof(NotificationAlarmReceiver));
				alarmIntent.SetAction("com.measure.droid.notification");
				var pendingIntent = Android.App.PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, i, alarmIntent, Android.App.PendingIntentFlags.UpdateCurrent);
				var alarmManager = Xamarin.Forms.Forms.Context.GetSystemService(Android.Content.Context.AlarmService) as Android.App.AlarmManager;
				alarmManager.Cancel(pendingIntent);
			}
		}
	}
}
