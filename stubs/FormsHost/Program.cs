// Stand-in for the WPF host of part 003 (WPF windows can't run here): it does what
// PriroRel.WPF.App's start-up does, without windows — the Forms platform (Forms.Init), a Forms
// application, the command line, and the LoadingManager in the same order with a console splash.
// Then it lays the main page out at a window size, prints the registration state, the
// splash-delay decision and the main page's tree (type, text or name, visible, bounds) and exits.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using PriroRel;
using PriroRel.MainLifeCycle;
using UIC.LifeCycle;
using Xamarin.Forms;

namespace FormsHost
{
    static class Program
    {
        const double WindowWidth = 1280;
        const double WindowHeight = 720;

        /// <summary>
        /// The splash: it reports when the loading has finished.
        /// </summary>
        class ConsoleSplash : AppLoading.IOwner
        {
            public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();

            public void AppLoading_Finished()
            {
                Finished.Set();
            }
        }

        static int Main(string[] args)
        {
            FormsLoading.SetCommandLine(string.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a)));
            Forms.Init();
            var app = new Application();
            // What the main window's LoadApplication does for the page, without the window.
            Xamarin.Forms.Platform.WPF.Platform.SetApplication(app);
            // The WPF host measures text with WPF; here the platform's plain UI measures nothing.
            FtvPlatformDepended.PlatformUI = new FtvPlatformDepended.IPlatformUI();

            var loading = new LoadingManager();
            // App's start-up runs on the UI thread, which the services made there take as theirs.
            Device.InvokeOnMainThreadAsync(loading.First_PrePreInit).Wait();
            Console.WriteLine("Registration: " + loading.RegState + (loading.RegState == CPC.PlatformDepended.IAppBilling.ERegState.TrialLicense ? ", " + loading.TrialDays + " days left" : ""));
            if (!string.IsNullOrEmpty(loading.PoweredText))
                Console.WriteLine(loading.PoweredText);
            var splash = new ConsoleSplash();
            Device.InvokeOnMainThreadAsync(() =>
            {
                loading.AfterInitUI();
                loading.StartLoader(splash);
            }).Wait();
            Console.WriteLine("Splash delay: " + (loading.bNeedDelay ? "yes, " + AppLoading.SplashDelay.TotalSeconds + " s" : "no"));

            if (!splash.Finished.Wait(AppLoading.SplashDelay + TimeSpan.FromSeconds(60)))
            {
                Console.Error.WriteLine("The loading did not finish.");
                return 1;
            }
            Device.InvokeOnMainThreadAsync(() =>
            {
                Page page = app.MainPage;
                page.Layout(new Rectangle(0, 0, WindowWidth, WindowHeight));
                Console.WriteLine("Main page at " + WindowWidth + "x" + WindowHeight + ":");
                Print(page, 1);
            }).Wait();
            // The player stops before the process ends, as when the window closes: LibVLC's threads
            // would otherwise hold Mono's shutdown.
            var engine = CPC.Engines.Main.PlaybackEngine;
            if (engine != null)
                engine.GetPlayer().MPStop();
            return 0;
        }

        /// <summary>
        /// One line per element, children indented under it.
        /// </summary>
        static void Print(Element e, int depth)
        {
            string line = new string(' ', depth * 2) + e.GetType().Name;
            string text = Member(e, "Text");
            string name = Member(e, "Debug") ?? e.AutomationId ?? e.StyleId;
            if (!string.IsNullOrEmpty(text))
                line += " \"" + text.Replace("\n", "\\n") + "\"";
            else if (!string.IsNullOrEmpty(name))
                line += " [" + name + "]";
            var v = e as VisualElement;
            if (v != null)
                line += (v.IsVisible ? " visible" : " hidden") + " " + v.Bounds.X + "," + v.Bounds.Y + " " + v.Bounds.Width + "x" + v.Bounds.Height;
            Console.WriteLine(line);
            foreach (Element child in ((IElementController)e).LogicalChildren)
                Print(child, depth + 1);
        }

        /// <summary>
        /// A string field or property of the element, or null.
        /// </summary>
        static string Member(Element e, string member)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            PropertyInfo p = e.GetType().GetProperties(flags).FirstOrDefault(x => x.Name == member && x.PropertyType == typeof(string) && x.GetIndexParameters().Length == 0);
            if (p != null)
                return (string)p.GetValue(e);
            FieldInfo f = e.GetType().GetField(member, flags);
            return f != null && f.FieldType == typeof(string) ? (string)f.GetValue(e) : null;
        }
    }
}
