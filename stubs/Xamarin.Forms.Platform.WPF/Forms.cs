// Stand-in for the Xamarin.Forms.Platform.WPF package (not served here): Forms.Init() installs
// the Forms platform services without WPF — a UI thread of its own that runs posted actions,
// timers on real clocks, named font sizes, a screen size and a plain text measure so that pages
// lay out.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static PlatformServices _Services;

        /// <summary>
        /// The last URI that Device.OpenUri was given; a stand-in has no browser to open it in.
        /// </summary>
        public static Uri LastOpenedUri { get { return _Services == null ? null : _Services.OpenedUri; } }

        /// <summary>
        /// Installs the platform services once; later calls keep the same UI thread.
        /// </summary>
        public static void Init()
        {
            if (_Services == null)
            {
                _Services = new PlatformServices();
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            }
            Device.PlatformServices = _Services;
            Device.SetIdiom(TargetIdiom.Desktop);
            Device.Info = new ScreenInfo();
        }

        /// <summary>
        /// The screen, which lists size their rows against: a 1920x1080 display at 96 dpi (one
        /// pixel a unit), as no screen is had here.
        /// </summary>
        class ScreenInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1920, 1080);
            public override Size ScaledScreenSize => PixelScreenSize;
            public override double ScalingFactor => 1;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() { return new ResourceDictionary(); }
        }

        class PlatformServices : IPlatformServices
        {
            readonly BlockingCollection<Action> _Queue = new BlockingCollection<Action>();
            readonly int _UiThreadId;
            public Uri OpenedUri;

            public PlatformServices()
            {
                var t = new Thread(() => { foreach (var a in _Queue.GetConsumingEnumerable()) Run(a); }) { IsBackground = true, Name = "Forms UI" };
                t.Start();
                _UiThreadId = t.ManagedThreadId;
            }

            /// <summary>
            /// An exception in a posted action is written out; the UI thread keeps running.
            /// </summary>
            static void Run(Action a)
            {
                try { a(); }
                catch (Exception e) { Console.Error.WriteLine("UI thread: " + e); }
            }

            public void BeginInvokeOnMainThread(Action action) { _Queue.Add(action); }
            public bool IsInvokeRequired => Thread.CurrentThread.ManagedThreadId != _UiThreadId;
            public string RuntimePlatform => "WPF";
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
            public void OpenUriAction(Uri uri) { OpenedUri = uri; }
            public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }

            /// <summary>
            /// The callback runs on the UI thread after each interval while it returns true.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => BeginInvokeOnMainThread(() =>
                {
                    if (!callback())
                        timer.Dispose();
                }), null, interval, interval);
            }

            /// <summary>
            /// The WPF platform's sizes in device independent units.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 22;
                    case NamedSize.Header: return 46;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 20;
                    case NamedSize.Caption: return 12;
                    default: return 14;
                }
            }

            /// <summary>
            /// A view with a Text is as wide as its longest line (0.55 of the font size a character)
            /// and 1.3 font sizes high a line; a line wider than the width constraint wraps. Other
            /// views have no size of their own.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                string text = view.GetType().GetProperty("Text")?.GetValue(view) as string;
                if (string.IsNullOrEmpty(text))
                    return new SizeRequest(new Size(0, 0));
                object fs = view.GetType().GetProperty("FontSize")?.GetValue(view);
                double fontSize = fs is double d && d > 0 ? d : GetNamedSize(NamedSize.Default, view.GetType(), false);
                double width = 0;
                int lines = 0;
                foreach (string line in text.Split('\n'))
                {
                    double w = line.Length * fontSize * 0.55;
                    int n = 1;
                    if (!double.IsInfinity(widthConstraint) && widthConstraint > 0 && w > widthConstraint)
                    {
                        n = (int)Math.Ceiling(w / widthConstraint);
                        w = widthConstraint;
                    }
                    width = Math.Max(width, w);
                    lines += n;
                }
                return new SizeRequest(new Size(width, lines * fontSize * 1.3));
            }

            public Ticker CreateTicker() { throw new NotSupportedException(); }
            public string GetHash(string input) { throw new NotSupportedException(); }
            public string GetMD5Hash(string input) { throw new NotSupportedException(); }
            public Color GetNamedColor(string name) { return Color.Default; }
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { throw new NotSupportedException(); }
            public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotSupportedException(); }
            public void QuitApplication() { throw new NotSupportedException(); }
        }
    }
}
