// A stand-in for the phone's Xamarin.Forms platform: the services Xamarin.Forms' core asks of
// a platform, with no device and no renderer behind them.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    /// <summary>
    /// The phone's main thread: one thread that runs the posted work in order, so the pages'
    /// awaits come back to it as they do on a phone.
    /// </summary>
    public sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;

        public MainThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in work.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // On a phone the app would stop here; the stand-in tells it and goes on.
                    Phone.Failed(e);
                }
            }
        }

        public override void Post(SendOrPostCallback d, object state) => work.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Run(() => { d(state); return 0; });

        /// <summary>
        /// Runs f on the main thread and gives back its result.
        /// </summary>
        public T Run<T>(Func<T> f)
        {
            if (IsCurrent)
                return f();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            work.Add(() =>
            {
                try { done.SetResult(f()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// What Xamarin.Forms' core asks of the platform: the main thread, timers, the app's
    /// assemblies, and the browser that Device.OpenUri hands an address to.
    /// </summary>
    sealed class PhonePlatform : IPlatformServices, ISystemResourcesProvider
    {
        readonly MainThread main;

        public PhonePlatform(MainThread main)
        {
            this.main = main;
        }

        public bool IsInvokeRequired => !main.IsCurrent;

        public OSAppTheme RequestedTheme => OSAppTheme.Dark;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => main.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies()
        {
            // Xamarin.Forms.Xaml is loaded first, so that DependencyService finds its resources
            // loader, which App.xaml's StyleSheet reads style.css with.
            var xaml = typeof(Xamarin.Forms.Xaml.Extensions).Assembly;
            return AppDomain.CurrentDomain.GetAssemblies().Append(xaml).Distinct().ToArray();
        }

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                default: return 16;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await new HttpClient().GetAsync(uri, cancellationToken);
            return await response.Content.ReadAsStreamAsync(cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("The phone stand-in has no storage.");

        public void OpenUriAction(Uri uri) => Phone.Opened(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => main.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Animation ticks every 16 ms on the main thread.
    /// </summary>
    sealed class PhoneTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer()
        {
            timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
