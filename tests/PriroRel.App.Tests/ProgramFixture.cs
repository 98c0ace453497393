using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CPC.Engines;
using PriroRel.FtvAppWindows;
using PriroRel.MainLifeCycle;
using UIC.AppWindows;
using UIC.LifeCycle;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.App.Tests
{
    /// <summary>
    /// The program started as the stand-in host starts it: the loading chain with its registration
    /// checks (unpaid: the splash waits), on the engine's data from a file made here, with its main
    /// page laid out at 1280x720. One program for all the tests of the collection.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "PriroRel.App.Tests");
        public readonly LoadingManager Loading;
        public Application App { get; private set; }
        public AppMainWindowContentPage Page { get; private set; }
        internal AppWindowForms Window { get { return (AppWindowForms)AppWindowsManager.MainWindow; } }

        class Splash : AppLoading.IOwner
        {
            public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();
            public void AppLoading_Finished() { Finished.Set(); }
        }

        public ProgramFixture()
        {
            Directory.CreateDirectory(Folder);
            WriteData();
            FormsLoading.SetCommandLine("-datafolder=" + Path.Combine(Folder, "data"));
            Forms.Init();
            Ui(() =>
            {
                App = new Application();
                Xamarin.Forms.Platform.WPF.Platform.SetApplication(App);
            });
            FtvPlatformDepended.PlatformUI = new FtvPlatformDepended.IPlatformUI();
            Main.Load(Path.Combine(Folder, "TvEngine.xml"));
            // The start runs on the UI thread, as the host's, which the loader takes for the main thread.
            Loading = new LoadingManager();
            var splash = new Splash();
            Ui(() =>
            {
                Loading.First_PrePreInit();
                Loading.AfterInitUI();
                Loading.StartLoader(splash);
            });
            Assert.True(splash.Finished.Wait(AppLoading.SplashDelay + TimeSpan.FromSeconds(60)));
            Ui(() =>
            {
                Page = (AppMainWindowContentPage)App.MainPage;
                Page.Layout(new Rectangle(0, 0, 1280, 720));
            });
        }

        /// <summary>
        /// Channels: 1 News (a TV channel playing a short WAV file made here, with a programme now
        /// and two next), 2 Music (radio, the same file), 3 Broken (no source), 4 Jazz (radio).
        /// </summary>
        void WriteData()
        {
            WriteWav(Path.Combine(Folder, "tone.wav"), 70);
            DateTime now = DateTime.UtcNow;
            Func<int, string> at = m => now.AddMinutes(m).ToString("yyyy-MM-ddTHH:mm:ssZ");
            File.WriteAllText(Path.Combine(Folder, "TvEngine.xml"),
                "<TvEngine>" +
                "<Channel number='1' name='News' source='tone.wav' signal='80' quality='70' bitrate='4000'>" +
                $"<Event start='{at(-30)}' duration='60' name='Morning show' description='Guests talk'/>" +
                $"<Event start='{at(30)}' duration='30' name='Weather'/>" +
                $"<Event start='{at(60)}' duration='30' name='Sport'/></Channel>" +
                "<Channel number='2' name='Music' type='radio' source='tone.wav'>" +
                $"<Event start='{at(-10)}' duration='20' name='Hits'/></Channel>" +
                "<Channel number='3' name='Broken' source=''/>" +
                "<Channel number='4' name='Jazz' type='radio' source='tone.wav'/>" +
                "</TvEngine>");
        }

        /// <summary>
        /// A mono 8 kHz 16-bit WAV of a 440 Hz tone, seconds long.
        /// </summary>
        public static void WriteWav(string file, int seconds)
        {
            const int rate = 8000;
            int samples = rate * seconds;
            using (var w = new BinaryWriter(File.Create(file)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVE".ToCharArray());
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                    w.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / rate)));
            }
        }

        /// <summary>
        /// The element and the visible elements under it, in the page's order; read on the UI thread.
        /// </summary>
        public static IEnumerable<Element> Visible(Element e)
        {
            if (e is VisualElement v && !v.IsVisible)
                yield break;
            yield return e;
            foreach (Element c in ((IElementController)e).LogicalChildren)
                foreach (Element x in Visible(c))
                    yield return x;
        }

        /// <summary>
        /// Runs the action on the UI thread after what is queued there, and waits for it.
        /// </summary>
        public static void Ui(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEvent(false))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try { action(); } catch (Exception e) { error = e; }
                    done.Set();
                });
                Assert.True(done.WaitOne(20000));
            }
            if (error != null)
                throw new Exception("On the UI thread", error);
        }

        /// <summary>
        /// The player stops, so that LibVLC's threads let the test host end.
        /// </summary>
        public void Dispose()
        {
            var engine = Main.PlaybackEngine;
            if (engine != null)
                engine.GetPlayer().MPStop();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
