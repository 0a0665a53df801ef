[assembly: Xamarin.Forms.Dependency(typeof(App.Droid.SQLiteAndroid))]
[assembly: Xamarin.Forms.Dependency(typeof(App.Droid.NotificationAndroid))]
