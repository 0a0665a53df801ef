/*
 * Stand-in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll): Forms.Init
 * and FormsApplicationActivity. Forms.Init gives Xamarin.Forms its platform services (main-thread
 * calls and timers on the main looper, named font sizes, hashes) and the system resources, so that
 * pages, bindings, MessagingCenter and timers run; no renderer draws them (the device program shows
 * the page as text).
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized) return;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            // Scans the loaded assemblies for [assembly: Dependency] (and the other export attributes).
            Registrar.RegisterAll(new Type[0]);
            IsInitialized = true;
        }
    }

    class AndroidPlatformServices : IPlatformServices
    {
        static readonly Handler MainHandler = new Handler(Looper.MainLooper);

        public bool IsInvokeRequired => Thread.CurrentThread != Looper.MainLooper.Thread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub, unlike Xamarin.Forms on Android, which follows the system's
        /// night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainHandler.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback) =>
            MainHandler.PostDelayed(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }, (long)interval.TotalMilliseconds);

        public Ticker CreateTicker() => new LooperTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            var text = new StringBuilder();
            foreach (var b in hash) text.Append(b.ToString("x2"));
            return text.ToString();
        }

        // The sizes of Android's text appearances, in scaled points.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default in this stub, whereas Xamarin.Forms on Android looks up
        /// its named platform colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken);
                return await response.Content.ReadAsStreamAsync();
            }
        }

        /// <summary>
        /// Throws in this stub, unlike Xamarin.Forms on Android, which hands out the app's isolated
        /// storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("isolated storage is not used by this app");

        /// <summary>
        /// Only writes the URI to stderr, whereas Xamarin.Forms on Android starts an activity to
        /// view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.Error.WriteLine("[open] " + uri);

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>
        /// Always a zero size here, because no renderer exists to measure the view, unlike
        /// Xamarin.Forms on Android, which asks the view's renderer.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
    }

    // Animation frames: while enabled, a signal every 16 ms on the main looper.
    class LooperTicker : Ticker
    {
        static readonly Handler MainHandler = new Handler(Looper.MainLooper);
        bool _enabled;

        protected override void EnableTimer()
        {
            _enabled = true;
            MainHandler.PostDelayed(Tick, 16);
        }

        protected override void DisableTimer() => _enabled = false;

        void Tick()
        {
            if (!_enabled) return;
            SendSignals(-1);
            MainHandler.PostDelayed(Tick, 16);
        }
    }

    // A 1280x800 landscape screen at 1.5 pixels per point.
    class AndroidDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes and scale in this stub, unlike Xamarin.Forms on Android, which reads them
        /// from the device's display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1280, 800);
        public override Size ScaledScreenSize => new Size(1280 / 1.5, 800 / 1.5);
        public override double ScalingFactor => 1.5;
    }

    // The styles that Device.Styles names, with Android's text sizes.
    class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            resources[Device.Styles.TitleStyleKey] = LabelStyle(24);
            resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
            resources[Device.Styles.BodyStyleKey] = LabelStyle(16);
            resources[Device.Styles.CaptionStyleKey] = LabelStyle(12);
            resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
            resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
            return resources;
        }

        static Style LabelStyle(double fontSize) =>
            new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        Application _application;
        bool _started;

        protected void LoadApplication(Application application)
        {
            _application = application;
            Application.SetCurrentApplication(application);
            application.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Hide(_application.MainPage);
            };
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(_application.MainPage);
            };
            Show(application.MainPage);
        }

        // What a page renderer does for the page it shows: the page is then on the platform (its
        // alerts go out) and appears.
        static void Show(Page page)
        {
            if (page == null) return;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        static void Hide(Page page)
        {
            if (page == null) return;
            page.SendDisappearing();
            page.IsPlatformEnabled = false;
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_started)
                _application?.SendResume();
            else
                _application?.SendStart();
            _started = true;
        }

        protected override void OnStop()
        {
            base.OnStop();
            _application?.SendSleep();
        }
    }
}
