/*
 * Runs the Xamarin.Forms application in one Android activity, setting up the dialog library and
 * Forms before loading App.
 */
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using GenericApp.Timing;
using Xamarin.Forms;

namespace App.Droid
{
	/// <summary>
	/// SingleTask keeps a single instance. The activity handles orientation and screen-size changes
	/// itself, so turning the device between landscape sides does not recreate it.
	/// </summary>
	[Activity(Label = "Tender", Icon = "@drawable/measure_icon", LaunchMode = Android.Content.PM.LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.SensorLandscape)]
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			UserDialogs.Init(this);
			Forms.Init(this, bundle);
			LoadApplication(new App());
		}
	}
}
