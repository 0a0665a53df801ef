/*
 * Stand-in for Android.OS: Bundle, Build.VERSION.SdkInt, and the main thread's Looper and Handler.
 * The Looper is the main thread's message queue, run by the device program (stubs/Device) as
 * Android's ActivityThread runs it; Handler.Post/PostDelayed queue work on it. As in Xamarin.Android,
 * the main thread's SynchronizationContext posts to it, so that an await on the main thread goes on
 * there.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public class Bundle
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    }

    public enum BuildVersionCodes
    {
        O = 26,
        P = 28,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public sealed class Looper
    {
        readonly List<(DateTime Due, Action Action)> _messages = new List<(DateTime, Action)>();

        Looper(Thread thread)
        {
            Thread = thread;
        }

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        public static void PrepareMainLooper()
        {
            MainLooper = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new MainSynchronizationContext());
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (_messages)
            {
                var due = DateTime.UtcNow.AddMilliseconds(delayMillis);
                var index = _messages.FindIndex(m => m.Due > due);
                _messages.Insert(index < 0 ? _messages.Count : index, (due, action));
                Monitor.PulseAll(_messages);
            }
        }

        // Not Android API, for the device program: the time until the next queued message, if any.
        public TimeSpan? NextDue
        {
            get
            {
                lock (_messages)
                    return _messages.Count == 0 ? (TimeSpan?)null : _messages[0].Due - DateTime.UtcNow;
            }
        }

        // Not Android API, for the device program: runs the next message that falls due within the
        // timeout (on the calling thread, the main thread); false when none did.
        public bool RunNext(int timeoutMillis)
        {
            Action action;
            lock (_messages)
            {
                var end = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
                while (true)
                {
                    var now = DateTime.UtcNow;
                    if (_messages.Count > 0 && _messages[0].Due <= now)
                        break;
                    var wakeUp = _messages.Count > 0 && _messages[0].Due < end ? _messages[0].Due : end;
                    if (now >= end)
                        return false;
                    Monitor.Wait(_messages, wakeUp - now);
                }
                action = _messages[0].Action;
                _messages.RemoveAt(0);
            }
            action();
            return true;
        }
    }

    // Posts to the main looper, except a WCF client's completion (ClientBase's
    // InvokeAsyncCompletedEventArgs), which runs at once on the thread that completed the call: the
    // app waits for its service calls on the main thread (ZalletroDatabase), which works on Android
    // only because their completion does not need the main thread.
    sealed class MainSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            if (state?.GetType().Namespace == "System.ServiceModel" && state.GetType().Name == "InvokeAsyncCompletedEventArgs")
                d(state);
            else
                Looper.MainLooper.Enqueue(() => d(state), 0);
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    public class Handler
    {
        public Handler(Looper looper)
        {
            Looper = looper;
        }

        public Looper Looper { get; }

        public bool Post(Action action)
        {
            Looper.Enqueue(action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.Enqueue(action, delayMillis);
            return true;
        }
    }
}
