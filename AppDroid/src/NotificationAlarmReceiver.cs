/*
 * Turns an alarm broadcast into a visible notification. It reads the text, title and id extras,
 * builds a notification that opens SplashScreen when tapped, and posts it under that id, so a
 * later post with the same id replaces it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using SurveyEngine;

namespace App.Droid
{
	[BroadcastReceiver]
	public class NotificationAlarmReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			var text = intent.GetStringExtra("text");
			var title = intent.GetStringExtra("title");
			// A missing id falls back to 0, so broadcasts that carry no id all share one
			// notification slot.
			var notificationId = intent.GetIntExtra("notificationId", 0);

			var notificationIntent = new Intent(context, typeof(SplashScreen));
			// Request code 0 with UpdateCurrent means every notification shares one PendingIntent
			// to the same SplashScreen intent.
			var pendingIntent = PendingIntent.GetActivity(
				context,
				0,
				notificationIntent,
				PendingIntentFlags.UpdateCurrent
			);


			var bigTextStyle = new global::Android.Support.V4.App.NotificationCompat.BigTextStyle();
			bigTextStyle.BigText(text);

			var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

			// Channels exist only from API 26. On older versions NotificationCompat ignores the
			// channel id, and the priority set below governs.
			if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
			{
				var notificationChannel = new NotificationChannel("UM_Channel", "UM_Channel", NotificationImportance.High);
				notificationChannel.Description = "UM_channel";
				notificationChannel.EnableLights(true);
				notificationChannel.SetShowBadge(true);
				notificationChannel.Importance = NotificationImportance.Max;
				notificationManager.CreateNotificationChannel(notificationChannel);
			}

			var notification = new global::Android.Support.V4.App.NotificationCompat.Builder(context, "UM_Channel")
				.SetContentIntent(pendingIntent)
				.SetSmallIcon(Resource.Drawable.measure_icon)
				.SetContentTitle(title)
				.SetContentText(text)
				.SetStyle(bigTextStyle)
				.SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
				.SetAutoCancel(true)
				.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
				.SetPriority((int)NotificationImportance.Max) //heads up
				.SetOngoing(true) //Always there
				.SetCategory("service");

			notificationManager.Notify(notificationId, notification.Build());
		}
	}
}
