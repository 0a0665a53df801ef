/*
 * Rebuilds the scheduled notifications after a boot or app update, because AlarmManager alarms do
 * not survive a reboot.
 */
using Android.App;
using Android.Content;
using Android.OS;
using SurveyEngine;
using GenericApp.Timing;
using GenericApp;

namespace App.Droid
{
	[BroadcastReceiver(Enabled = true, Process = ":remote")]
	[IntentFilter(new[] { Intent.ActionBootCompleted, Intent.ActionMyPackageReplaced, "android.intent.action.QUICKBOOT_POWERON" })]
	public class NotificationBootReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			// The receiver runs in its own process, so Forms and the project must be set before
			// the planner runs.
			Xamarin.Forms.Forms.Init(context, intent.Extras);
			Constants.CurrentProject = SurveyEngine.Project.Tender;

			Factory.NotificationPlanner.CreateNotifications();
		}
	}
}
