using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PriroRel.Platform.Tests
{
    /// <summary>
    /// Test stand-in for the Forms platform: a UI thread that runs posted actions, and the last opened URI.
    /// PriroRel.Views.Tests links this file too.
    /// </summary>
    class PlatformServicesStandIn : IPlatformServices
    {
        static PlatformServicesStandIn _Current;
        readonly BlockingCollection<Action> _Queue = new BlockingCollection<Action>();
        public readonly int UiThreadId;
        public Uri OpenedUri;

        PlatformServicesStandIn()
        {
            var t = new Thread(() => { foreach (var a in _Queue.GetConsumingEnumerable()) a(); }) { IsBackground = true };
            t.Start();
            UiThreadId = t.ManagedThreadId;
        }

        public static PlatformServicesStandIn Install()
        {
            if (_Current == null)
                _Current = new PlatformServicesStandIn();
            Device.PlatformServices = _Current;
            return _Current;
        }

        public void BeginInvokeOnMainThread(Action action) { _Queue.Add(action); }
        public void OpenUriAction(Uri uri) { OpenedUri = uri; }
        public bool IsInvokeRequired => Thread.CurrentThread.ManagedThreadId != UiThreadId;
        public string RuntimePlatform => "WPF";
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public Ticker CreateTicker() { throw new NotSupportedException(); }
        public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
        public string GetHash(string input) { throw new NotSupportedException(); }
        public string GetMD5Hash(string input) { throw new NotSupportedException(); }
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) { return 14; }
        public Color GetNamedColor(string name) { return Color.Default; }
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotSupportedException(); }
        public void StartTimer(TimeSpan interval, Func<bool> callback) { throw new NotSupportedException(); }
        public void QuitApplication() { throw new NotSupportedException(); }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) { throw new NotSupportedException(); }
    }
}
