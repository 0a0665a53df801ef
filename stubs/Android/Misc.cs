/*
 * Stand-in for the smaller Android namespaces that AppDroid names: Android.Media
 * (RingtoneManager), Android.Net (Uri), Java.Lang (JavaSystem), and Android.Util, Android.Views and
 * Android.Graphics, whose using lines need the namespaces to exist (one type each).
 */
using System;

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            Android.Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Notification ? "notification_sound" : type.ToString().ToLowerInvariant()));
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _text;

        Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string text) => new Uri(text);

        public override string ToString() => _text;
    }
}

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string message)
        {
            Console.Error.WriteLine(tag + ": " + message);
            return 0;
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 1024
    }
}

namespace Android.Graphics
{
    public enum Format
    {
        Unknown = 0
    }
}
