/*
 * Stand-in for the Android device that runs AppDroid: it starts the app's launcher activity,
 * runs the main looper, shows the current Xamarin.Forms page as text (numbered) and takes the
 * user's input from stdin, one command a line (see Help). It answers alerts, delivers scheduled
 * alarms to their receivers, sends BOOT_COMPLETED and taps posted notifications. The screen goes to
 * stdout; log lines and progress dialogs go to stderr.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Android.App.Application;

namespace AndroidDevice
{
    public static class Program
    {
        const string Help = "commands: tap N | type N text | pick N item | date N yyyy-MM-dd | check N | ok | cancel | alarm | boot | notification | wait [seconds] | quit";

        static readonly List<AlertArguments> Alerts = new List<AlertArguments>();
        static List<Element> _items = new List<Element>();

        public static int Main()
        {
            Looper.PrepareMainLooper();
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Crash(e.ExceptionObject);
            MessagingCenter.Subscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName, (page, alert) => { lock (Alerts) Alerts.Add(alert); });

            var launcher = Assembly.Load(new AssemblyName("AppDroid")).GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher));
            Settle(0);
            Print();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.WriteLine("> " + line);
                var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words[0] == "quit") break;
                var error = Handle(words);
                if (error != null)
                {
                    Console.WriteLine(error);
                    continue;
                }
                var seconds = 0.0;
                if (words[0] == "wait" && !(words.Length > 1 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)))
                    seconds = 3;
                Settle(seconds);
                Print();
            }
            return 0;
        }

        // An exception that the app leaves unhandled stops it, as on Android.
        static void Crash(object exception)
        {
            Console.Error.WriteLine("*** the app stopped: " + exception);
            Environment.Exit(1);
        }

        // Runs the input; returns a message when it could not be carried out.
        static string Handle(string[] words)
        {
            var alarmManager = (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
            var notificationManager = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
            switch (words[0])
            {
                case "ok":
                case "cancel":
                    AlertArguments alert;
                    lock (Alerts)
                    {
                        alert = Alerts.FirstOrDefault();
                        if (alert == null) return "no alert";
                        Alerts.RemoveAt(0);
                    }
                    alert.SetResult(words[0] == "ok" && alert.Accept != null);
                    return null;
                case "alarm":
                    var alarm = alarmManager.Alarms.FirstOrDefault();
                    // The first listed alarm goes off at once, whatever its TriggerAtMillis,
                    // unlike Android, which waits until that time; with no alarm, FirstOrDefault
                    // gives a default entry whose Operation is null.
                    if (alarm.Operation == null) return "no alarm scheduled";
                    alarmManager.Cancel(alarm.Operation);
                    alarm.Operation.Send();
                    return null;
                case "boot":
                    // A reboot clears the alarms and the notifications; then the receivers hear of it.
                    foreach (var scheduled in alarmManager.Alarms)
                        alarmManager.Cancel(scheduled.Operation);
                    notificationManager.CancelAll();
                    // The process and its static state live on through this reboot, unlike a real
                    // one, which starts the app afresh before the receivers hear BOOT_COMPLETED.
                    Application.Context.SendBroadcast(new Intent(Intent.ActionBootCompleted));
                    return null;
                case "notification":
                    var posted = notificationManager.Posted.LastOrDefault();
                    if (posted.Notification == null) return "no notification";
                    if (posted.Notification.AutoCancel) notificationManager.Cancel(posted.Id);
                    posted.Notification.ContentIntent?.Send();
                    return null;
                case "wait":
                    return null;
            }

            if (words.Length < 2 || !int.TryParse(words[1], out var number) || number < 1 || number > _items.Count)
                return Help;
            var element = _items[number - 1];
            var argument = words.Length > 2 ? words[2] : "";
            if (element is VisualElement visual && !visual.IsEnabled)
                return number + " is not enabled";
            switch (words[0])
            {
                case "tap" when element is View view && Taps(view).Any():
                    foreach (var tap in Taps(view)) tap.SendTapped(view);
                    return null;
                case "tap" when element is IButtonController button:
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    return null;
                case "tap" when element is RadioButton radioButton:
                    radioButton.IsChecked = true;
                    return null;
                case "tap" when element is CheckBox:
                case "check" when element is CheckBox:
                    ((CheckBox)element).IsChecked = !((CheckBox)element).IsChecked;
                    return null;
                case "type" when element is InputView input:
                    input.Text = argument;
                    return null;
                case "pick" when element is Picker picker:
                    var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, argument, StringComparison.OrdinalIgnoreCase)));
                    if (index < 0 && (!int.TryParse(argument, out index) || index < 0 || index >= picker.Items.Count))
                        return "no item " + argument;
                    picker.SelectedIndex = index;
                    return null;
                case "date" when element is DatePicker datePicker:
                    if (!DateTime.TryParseExact(argument, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        return "date as yyyy-MM-dd";
                    datePicker.Date = date;
                    return null;
            }
            return "can't " + words[0] + " " + number;
        }

        static IEnumerable<TapGestureRecognizer> Taps(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>();

        // Runs the main looper until the app is idle: nothing queued or due within two seconds, no
        // work on the thread pool, for 300 ms on end; at least minSeconds, at most 15 s more.
        static void Settle(double minSeconds)
        {
            var elapsed = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (elapsed.Elapsed.TotalSeconds < minSeconds + 15)
            {
                if (Looper.MainLooper.RunNext(50))
                {
                    quiet.Restart();
                    continue;
                }
                ThreadPool.GetAvailableThreads(out var available, out _);
                ThreadPool.GetMaxThreads(out var max, out _);
                var next = Looper.MainLooper.NextDue;
                if (max > available || ThreadPool.PendingWorkItemCount > 0 || next < TimeSpan.FromSeconds(2))
                    quiet.Restart();
                else if (quiet.ElapsedMilliseconds >= 300 && elapsed.Elapsed.TotalSeconds >= minSeconds)
                    return;
            }
            Console.Error.WriteLine("[device] still busy after " + (int)elapsed.Elapsed.TotalSeconds + " s");
        }

        static void Print()
        {
            var page = Xamarin.Forms.Application.Current?.MainPage;
            var lines = new List<string>();
            _items = new List<Element>();
            Console.WriteLine("--- " + (page?.GetType().Name ?? "no page") + " ---");
            if (page != null) Walk(page, 0, lines);
            foreach (var line in lines) Console.WriteLine(line);
            lock (Alerts)
                foreach (var alert in Alerts.Take(1))
                    Console.WriteLine("alert: " + Quote(alert.Title) + " " + Quote(alert.Message) +
                                      (alert.Accept != null ? " [ok: " + alert.Accept + "]" : "") + " [" + (alert.Accept != null ? "cancel" : "ok") + ": " + alert.Cancel + "]");
            foreach (var posted in ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService)).Posted)
                Console.WriteLine("notification " + posted.Id + ": " + Quote(posted.Notification.Title) + " " + Quote(posted.Notification.Text));
            var alarms = ((AlarmManager)Application.Context.GetSystemService(Context.AlarmService)).Alarms;
            if (alarms.Count > 0)
                Console.WriteLine("alarms: " + alarms.Count + ", next at " + DateTimeOffset.FromUnixTimeMilliseconds(alarms[0].TriggerAtMillis).LocalDateTime.ToString("yyyy-MM-dd HH:mm"));
            Console.WriteLine("---");
        }

        static void Walk(Element element, int depth, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            var text = Describe(element);
            if (element is View view && Taps(view).Any())
                text = (text ?? view.GetType().Name) + " [tap]";
            if (text != null)
            {
                if (element is VisualElement { IsEnabled: false }) text += " (disabled)";
                _items.Add(element);
                lines.Add(_items.Count.ToString().PadLeft(3) + ". " + new string(' ', depth * 2) + text.Replace("\n", "\n" + new string(' ', depth * 2 + 5)));
                depth++;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, depth, lines);
        }

        static string Describe(Element element)
        {
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    return string.IsNullOrEmpty(text) ? null : "label " + Quote(text);
                case Button button:
                    return "button " + Quote(button.Text) + (button.ImageSource != null ? " " + Source(button.ImageSource) : "");
                case ImageButton imageButton:
                    return "image button " + Source(imageButton.Source);
                case Entry entry:
                    return "entry " + Quote(entry.Text) + (string.IsNullOrEmpty(entry.Placeholder) ? "" : " placeholder " + Quote(entry.Placeholder)) + (entry.IsPassword ? " (password)" : "");
                case Editor editor:
                    return "editor " + Quote(editor.Text);
                case Image image:
                    return "image " + Source(image.Source);
                case Picker picker:
                    return "picker " + Quote(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : picker.Title) +
                           " items: " + string.Join(", ", picker.Items.Select((item, i) => i + "=" + item));
                case DatePicker datePicker:
                    return "date " + datePicker.Date.ToString("yyyy-MM-dd");
                case CheckBox checkBox:
                    return "checkbox [" + (checkBox.IsChecked ? "x" : " ") + "]";
                case RadioButton radioButton:
                    return "radio (" + (radioButton.IsChecked ? "o" : " ") + ") " + Quote(radioButton.Content?.ToString());
                case WebView webView:
                    return "web " + ((webView.Source as UrlWebViewSource)?.Url ?? (webView.Source as HtmlWebViewSource)?.Html);
                default:
                    return null;
            }
        }

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case null: return "(none)";
                default: return "(" + source.GetType().Name + ")";
            }
        }

        static string Quote(string text) => "\"" + text + "\"";
    }
}
