// Stands in for the Xamarin.Forms Android platform (what Forms.Init does on a phone): the platform
// services (RuntimePlatform "Android", the main thread's message queue, timers, opening addresses,
// named font sizes), the system styles, the screen's size, and a watch on the HTTP requests in
// flight so the screen knows when the app has gone quiet.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    // The main (UI) thread's message queue; also the SynchronizationContext the app's awaits return to.
    sealed class MainQueue : SynchronizationContext
    {
        public static readonly MainQueue Context = new MainQueue();
        public static Thread Thread;
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static readonly AutoResetEvent signal = new AutoResetEvent(false);

        public static void Run(Action action) { queue.Enqueue(action); signal.Set(); }
        public static void Wake() => signal.Set();
        public static bool RunOne()
        {
            if (!queue.TryDequeue(out var action)) return false;
            try { action(); } catch (Exception e) { Screen.Report(e); }
            return true;
        }
        public static void Wait(TimeSpan time) => signal.WaitOne(time < TimeSpan.Zero ? TimeSpan.Zero : time);

        public override void Post(SendOrPostCallback d, object state) => Run(() => d(state));
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Run(() => { try { d(state); } finally { done.Set(); } });
            done.Wait();
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    sealed class AndroidPlatform : IPlatformServices
    {
        static readonly HashSet<Timer> timers = new HashSet<Timer>();
        static HttpWatch watch;

        public static void Init()
        {
            Device.PlatformServices = new AndroidPlatform();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            watch = new HttpWatch();
        }

        public bool IsInvokeRequired => Thread.CurrentThread != MainQueue.Thread;
        /// <summary>
        /// Always Light in this stub, whatever the system theme, while Xamarin.Forms on Android
        /// reads the theme from the device's configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => MainQueue.Run(action);
        public Ticker CreateTicker() => new NoAnimations();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public string GetMD5Hash(string input) => GetHash(input);
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        /// <summary>
        /// Every call throws in this stub, unlike Xamarin.Forms on Android, which gives the app its
        /// isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on this phone");
        /// <summary>
        /// No activity is started: the address is only recorded in Screen.Opened and printed,
        /// whereas Android hands it to another app to open.
        /// </summary>
        public void OpenUriAction(Uri uri) { Screen.Opened.Add(uri.OriginalString); Console.WriteLine("[phone] opens " + uri.OriginalString); }
        public void QuitApplication() => Console.WriteLine("[phone] the app quits");
        /// <summary>
        /// Every native view measures 40 by 20 here, whatever the constraints, while Android
        /// measures the real native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(40, 20));

        // Android's text sizes in dp.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            bool small = typeof(Button).IsAssignableFrom(targetElementType) || typeof(Label).IsAssignableFrom(targetElementType);
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return useOldSizes ? 12 : 14;
                case NamedSize.Medium: return useOldSizes ? 14 : 18;
                case NamedSize.Large: return useOldSizes ? 18 : 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return small ? 14 : 18;
            }
        }

        // The callback runs on the main thread; returning true repeats it.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainQueue.Run(() =>
            {
                bool again = false;
                try { again = callback(); }
                finally { lock (timers) if (again) timer.Change(interval, Timeout.InfiniteTimeSpan); else { timers.Remove(timer); timer.Dispose(); } }
            }));
            lock (timers) { timers.Add(timer); timer.Change(interval, Timeout.InfiniteTimeSpan); }
        }
    }

    // Animations off (as with the phone's animator scale at 0): they jump to their end.
    sealed class NoAnimations : Ticker
    {
        public override bool SystemEnabled => false;
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }

    sealed class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes for one screen, where the Android DeviceInfo reads them from the device's
        /// display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 2160);
        public override Size ScaledScreenSize => new Size(360, 720);
        public override double ScalingFactor => 3;
    }

    // Device.Styles as the platform provides them.
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            void Add(string key, NamedSize size) => resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) } } };
            Add(Device.Styles.TitleStyleKey, NamedSize.Title);
            Add(Device.Styles.SubtitleStyleKey, NamedSize.Subtitle);
            Add(Device.Styles.BodyStyleKey, NamedSize.Body);
            Add(Device.Styles.ListItemTextStyleKey, NamedSize.Default);
            Add(Device.Styles.ListItemDetailTextStyleKey, NamedSize.Small);
            Add(Device.Styles.CaptionStyleKey, NamedSize.Caption);
            return resources;
        }
    }

    // Counts HTTP requests in flight, from HttpClient's own events: a request starts when the app
    // calls HttpClient and stops once its reply has been read (or it failed).
    sealed class HttpWatch : EventListener
    {
        static int inFlight;
        public static int InFlight => Volatile.Read(ref inFlight);

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http") EnableEvents(source, EventLevel.Informational);
        }
        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart") Interlocked.Increment(ref inFlight);
            else if (e.EventName == "RequestStop") { Interlocked.Decrement(ref inFlight); MainQueue.Wake(); }
        }
    }
}
