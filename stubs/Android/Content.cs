/*
 * Stand-in for Android.Content (Context, Intent, BroadcastReceiver) and Android.Content.PM (the
 * activity attribute enums). A Context hands out the process's system services, starts activities
 * (on the main looper, as Android does) and sends broadcasts to the app's receivers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public abstract class Context
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";

        static readonly AlarmManager Alarms = new AlarmManager();
        static readonly NotificationManager Notifications = new NotificationManager();

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case AlarmService: return Alarms;
                case NotificationService: return Notifications;
                default: return null;
            }
        }

        public void StartActivity(Intent intent)
        {
            new Handler(Looper.MainLooper).Post(() => Activity.Launch(intent));
        }

        // An intent with a component goes to that receiver; one without goes to every receiver of
        // the app whose IntentFilter names its action (as the manifest registers them). A receiver
        // that names a process of its own runs there on Android, so an exception it leaves
        // unhandled ends that process only, not the app.
        public void SendBroadcast(Intent intent)
        {
            var receivers = intent.Component != null
                ? new[] { intent.Component }
                : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract)
                    .Where(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                    .ToArray();
            foreach (var type in receivers)
            {
                var process = type.GetCustomAttribute<BroadcastReceiverAttribute>()?.Process;
                new Handler(Looper.MainLooper).Post(() =>
                {
                    try
                    {
                        ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Android.App.Application.Context, intent);
                    }
                    catch (Exception e) when (process != null)
                    {
                        Console.Error.WriteLine("*** process " + process + " stopped: " + e);
                    }
                });
            }
        }
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class Intent
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";

        readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; private set; }

        // Android names the target by a ComponentName; here it is the class itself.
        public Type Component { get; }

        public Bundle Extras
        {
            get
            {
                if (_extras.Count == 0) return null;
                var bundle = new Bundle();
                foreach (var extra in _extras) bundle.Values.Add(extra.Key, extra.Value);
                return bundle;
            }
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value as string : null;

        public int GetIntExtra(string name, int defaultValue) => _extras.TryGetValue(name, out var value) && value is int i ? i : defaultValue;

        // Equal for intent resolution: same action and same target; extras do not count.
        public bool FilterEquals(Intent other) => other != null && Action == other.Action && Component == other.Component;

        internal void ReplaceExtras(Intent other)
        {
            _extras.Clear();
            foreach (var extra in other._extras) _extras.Add(extra.Key, extra.Value);
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorLandscape = 6
    }
}
