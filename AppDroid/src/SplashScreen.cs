/*
 * Launcher activity that starts MainActivity at once and finishes itself; NoHistory keeps it off
 * the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace App.Droid
{
	[Activity(Label = "Tender", Icon = "@drawable/measure_icon", MainLauncher = true, NoHistory = true)]
	public class SplashScreen : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			StartActivity(new Intent(this, typeof(MainActivity)));
			Finish();
		}
	}
}
