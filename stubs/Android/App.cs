/*
 * Stand-in for Android.App: activities and their task (started, brought to front and finished
 * with their lifecycle calls), the application context, pending intents, the alarm manager (keeps
 * the scheduled alarms until the device program delivers them) and the notification manager (keeps
 * the posted notifications for the device program to show), and the manifest attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public string Process { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        // The task's activities, bottom first.
        static readonly List<Activity> Task = new List<Activity>();

        bool _started;

        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        /// <summary>
        /// A finishing activity gets only OnStop here, and only if it had started; Android also
        /// pauses it and runs its destroy step.
        /// </summary>
        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Task.Remove(this);
            Stop();
        }

        void Stop()
        {
            if (!_started) return;
            _started = false;
            OnStop();
        }

        // Runs on the main looper (Context.StartActivity posts it): a single-task activity that is
        // already in the task comes to the front (the ones above it finish), any other is created;
        // the activity it covers stops, and finishes when it keeps no history.
        internal static void Launch(Intent intent)
        {
            var top = Task.LastOrDefault();
            var singleTask = intent.Component.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == LaunchMode.SingleTask;
            var activity = singleTask ? Task.FirstOrDefault(a => a.GetType() == intent.Component) : null;
            // An activity brought to the front here gets no new-intent call, unlike Android, which
            // hands it the new intent.
            if (activity != null)
            {
                foreach (var above in Task.Skip(Task.IndexOf(activity) + 1).ToList())
                    above.Finish();
            }
            else
            {
                activity = (Activity)Activator.CreateInstance(intent.Component);
                Task.Add(activity);
                activity.OnCreate(null);
            }
            if (activity.IsFinishing || activity._started) return;
            activity.OnStart();
            activity._started = true;
            if (top != null && top != activity && !top.IsFinishing)
            {
                top.Stop();
                if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    top.Finish();
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728
    }

    public sealed class PendingIntent
    {
        // Android keeps one record per request code, kind and intent (by FilterEquals); asking
        // again gives the same record, with UpdateCurrent its extras replaced by the new ones.
        static readonly List<PendingIntent> Records = new List<PendingIntent>();

        readonly bool _broadcast;
        readonly int _requestCode;

        PendingIntent(bool broadcast, int requestCode, Intent intent)
        {
            _broadcast = broadcast;
            _requestCode = requestCode;
            Intent = intent;
        }

        // Not Android API (Android keeps it hidden): the intent that Send delivers.
        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(false, requestCode, intent, flags);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(true, requestCode, intent, flags);

        static PendingIntent Get(bool broadcast, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (Records)
            {
                var record = Records.FirstOrDefault(r => r._broadcast == broadcast && r._requestCode == requestCode && r.Intent.FilterEquals(intent));
                if (record == null)
                    Records.Add(record = new PendingIntent(broadcast, requestCode, intent));
                else if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
                    record.Intent.ReplaceExtras(intent);
                return record;
            }
        }

        public void Send()
        {
            if (_broadcast)
                Application.Context.SendBroadcast(Intent);
            else
                Application.Context.StartActivity(Intent);
        }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1
    }

    public class AlarmManager
    {
        readonly List<(long TriggerAtMillis, PendingIntent Operation)> _alarms = new List<(long, PendingIntent)>();

        // Not Android API, for the device program: the scheduled alarms, the earliest first.
        public IList<(long TriggerAtMillis, PendingIntent Operation)> Alarms
        {
            get
            {
                lock (_alarms)
                    return _alarms.OrderBy(a => a.TriggerAtMillis).ToList();
            }
        }

        /// <summary>
        /// The alarm type is ignored here, so Rtc and RtcWakeup alarms are kept alike; Android
        /// wakes the device only for RtcWakeup.
        /// </summary>
        public void SetExactAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            lock (_alarms)
            {
                _alarms.RemoveAll(a => a.Operation == operation);
                _alarms.Add((triggerAtMillis, operation));
            }
        }

        public void Cancel(PendingIntent operation)
        {
            lock (_alarms)
                _alarms.RemoveAll(a => a.Operation == operation);
        }
    }

    public enum NotificationImportance
    {
        Unspecified = -1000,
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
        public NotificationImportance Importance { get; set; }
        public bool Lights { get; private set; }
        /// <summary>
        /// Starts false in this stub; Android channels show badges unless SetShowBadge(false) is
        /// called.
        /// </summary>
        public bool ShowBadge { get; private set; }

        public void EnableLights(bool lights) => Lights = lights;

        public void SetShowBadge(bool showBadge) => ShowBadge = showBadge;
    }

    public class Notification
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public long When { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
    }

    public class NotificationManager
    {
        readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        readonly List<(int Id, Notification Notification)> _posted = new List<(int, Notification)>();

        // Not Android API, for the device program: the posted notifications, the newest last.
        public IList<(int Id, Notification Notification)> Posted
        {
            get
            {
                lock (_posted)
                    return _posted.ToList();
            }
        }

        /// <summary>
        /// A second channel with the same id replaces the first outright here; Android keeps the
        /// existing channel and updates only some settings, such as its name and description.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
                _channels[channel.Id] = channel;
        }

        /// <summary>
        /// The channel id is not checked here; Android does not show a notification whose channel
        /// was never created.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (_posted)
            {
                _posted.RemoveAll(p => p.Id == id);
                _posted.Add((id, notification));
            }
        }

        public void Cancel(int id)
        {
            lock (_posted)
                _posted.RemoveAll(p => p.Id == id);
        }

        public void CancelAll()
        {
            lock (_posted)
                _posted.Clear();
        }
    }
}
