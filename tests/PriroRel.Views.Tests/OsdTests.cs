/*
 * Drives the on-screen display panels through xUnit. Each test instance writes a three-channel
 * engine file to the temp folder and loads it, resets the shared volume, mute and zoom, and wires
 * an OSDManagerForms to a recording main window and two gradient layouts. Tests then play
 * channels, send key presses, run actions and timer ticks, and read back the labels and views left
 * visible in the bottom bar. Any work that touches Forms elements goes through Ui, which queues it
 * on the main thread and blocks until it has run. The test class is also the manager's owner, so
 * it sees the bottom bar's transparency changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CPC.Engines;
using CPC.PlatformDepended;
using PriroRel.MyViews;
using PriroRel.OSD;
using PriroRel.PlatformDependedCode;
using UIC;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.OSD;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.Views.Tests
{
    /// <summary>
    /// The OSD panels over the picture, on the OSD manager as the main window creates it and
    /// the TV panel hands it its bars, on the engine's data from a file made here.
    /// </summary>
    [Collection("Forms")]
    public class OsdTests : OSDManagerForms.IOSDManagerOwner
    {
        /// <summary>
        /// Records the calls that the platform's window carries out.
        /// </summary>
        class Window : AppWindow
        {
            /// <summary>
            /// Close and minimize requests in the order they arrive; the toolbar test compares this
            /// whole sequence.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            public Window() : base(MultiAppWindow.EWCID.Main) { }
            public override void AsyncCloseWindow() { Calls.Add("close"); }
            public override void MinimizeWindow() { Calls.Add("minimize"); }
        }

        /// <summary>
        /// Records the texts of the context menus that the views open.
        /// </summary>
        class Menus : UIC.PlatformDepended.IMenus
        {
            /// <summary>
            /// Item texts of every menu shown, appended in order, so a second menu would extend the
            /// list the toolbar test compares.
            /// </summary>
            public readonly List<string> Shown = new List<string>();
            public override void InitContextMenu(object v, ContextMenuOpeningHandler onOpening) { }
            /// <summary>
            /// Only the item texts are kept; window, graph, position and model are ignored.
            /// </summary>
            public override void ShowContextMenu(UIC.MenuModels.UicMenuItemList list, AppWindow wnd, BaseEngine.GraphID id, object oview, UIC.ChannelList.ChannelListModel modelOrNull, double x, double y) { Shown.AddRange(list.Select(i => i.Text)); }
            public override void OnMainFormInit() { }
        }

        readonly Window _Window = new Window();
        readonly OSDManagerForms _Osd;
        /// <summary>
        /// The manager fills these two layouts in OnInitParentPanel; Texts walks the bottom one,
        /// and the hide test expects its Content to become null.
        /// </summary>
        readonly SimpleGradientSingleLayout _Bottom = new SimpleGradientSingleLayout(true, false);
        readonly SimpleGradientSingleLayout _Top = new SimpleGradientSingleLayout(true, false);
        /// <summary>
        /// Set by the manager through the owner interface: false while a panel shows, true once the
        /// hide test's tick has emptied the bar.
        /// </summary>
        bool _BottomTransparent;

        /// <summary>
        /// Top transparency is not checked by any test, so it is not recorded.
        /// </summary>
        public void OSDManagerOwner_SetTopTranserency(bool tr) { }
        public void OSDManagerOwner_SetBottomTranserency(bool tr) { _BottomTransparent = tr; }

        public OsdTests()
        {
            Forms.Init();
            // The sync object is created inside Ui, on the same main thread that every later Ui
            // call runs on.
            Ui(() => Sync._m = new WpfSync());
            // Taken once so all events are relative to one instant: Morning show began 30 minutes
            // ago and lasts 60, so it is current; Weather at +30 and Sport at +60 follow; Hits
            // began 10 minutes ago and lasts 20.
            DateTime now = DateTime.UtcNow;
            string dir = Path.Combine(Path.GetTempPath(), "OsdTests");
            Directory.CreateDirectory(dir);
            // Channels 1 and 2 point at this empty file; channel 3's empty source is what gives
            // the no-source error.
            File.WriteAllText(Path.Combine(dir, "news.ts"), "");
            string file = Path.Combine(dir, "TvEngine.xml");
            // Minutes from now as a UTC timestamp with a Z suffix, to the second.
            Func<int, string> at = m => now.AddMinutes(m).ToString("yyyy-MM-ddTHH:mm:ssZ");
            File.WriteAllText(file,
                "<TvEngine>" +
                "<Channel number='1' name='News' source='news.ts' signal='80' quality='70' bitrate='4000'>" +
                $"<Event start='{at(-30)}' duration='60' name='Morning show' description='Guests talk'/>" +
                $"<Event start='{at(30)}' duration='30' name='Weather'/>" +
                $"<Event start='{at(60)}' duration='30' name='Sport'/></Channel>" +
                "<Channel number='2' name='Music' type='radio' source='news.ts'>" +
                $"<Event start='{at(-10)}' duration='20' name='Hits'/></Channel>" +
                "<Channel number='3' name='Broken' source=''/>" +
                "</TvEngine>");
            Main.Load(file);
            // Volume, mute and zoom are static and other tests change them, so each test starts
            // from 50 and 100: one volume step then gives 55, one zoom step 105.
            Audio._m.SetMute(false);
            Audio._m.SetVolume(50);
            UIC.Actions.Items.ZoomIn.SetZoom(100);
            // Registered before the manager is built from this window.
            AppWindowsManager.MainWindow = _Window;
            // As AppWindowForms.CreateRightSideManager and the TV panel's CreateView do.
            _Window.OSD = _Osd = new OSDManagerForms(_Window);
            // Runs on the main thread because it puts content into the layouts; this instance is
            // passed as the owner.
            Ui(() => _Osd.OnInitParentPanel(this, _Bottom, _Top));
        }

        /// <summary>
        /// Runs the action on the UI thread after what is queued there, and waits for it.
        /// </summary>
        static void Ui(Action action)
        {
            // A throw on the main thread cannot reach the test thread, so it is caught there and
            // rethrown below with the original as inner exception.
            Exception error = null;
            using (var done = new ManualResetEvent(false))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try { action(); } catch (Exception e) { error = e; }
                    // Set after the catch, so a throwing action still releases the wait.
                    done.Set();
                });
                // Fails after ten seconds instead of hanging when the main thread never gets to
                // the action.
                Assert.True(done.WaitOne(10000));
            }
            if (error != null)
                throw new Exception("On the UI thread", error);
        }

        static void Play(int number)
        {
            // First throws if no channel has that number.
            Main.PlayChannel(Main.Channels.First(c => c.m_Number == number));
            // An empty action queued last returns only after the work the channel change queued
            // has run.
            Ui(() => { });
        }

        void Key(MyKeycode key)
        {
            // Press and release in one main-thread action, as a real key gives both.
            Ui(() =>
            {
                _Osd.OnKeyEvent(new UICKeyEventArgs(key, true));
                _Osd.OnKeyEvent(new UICKeyEventArgs(key, false));
            });
            // Lets work the key handlers queued run before the test reads state.
            Ui(() => { });
        }

        static string ImageName(ImageButtonView b)
        {
            // Name of the image file without path or extension, or "" when the source is not a
            // file image; the cast throws if the content is not an Image.
            return Path.GetFileNameWithoutExtension((((Image)b.Content).Source as FileImageSource)?.File ?? "");
        }

        static void Tap(View v)
        {
            // Takes the first gesture recognizer to be a tap recognizer; the cast throws
            // otherwise.
            Ui(() => ((TapGestureRecognizer)v.GestureRecognizers[0]).SendTapped(v));
        }

        /// <summary>
        /// Depth-first, parent before children; a hidden VisualElement cuts off its whole subtree,
        /// while elements that are not visual pass through.
        /// </summary>
        static IEnumerable<Element> Visible(Element e)
        {
            var v = e as VisualElement;
            if (v != null && !v.IsVisible)
                yield break;
            yield return e;
            foreach (Element c in ((IElementController)e).LogicalChildren)
                foreach (Element d in Visible(c))
                    yield return d;
        }

        /// <summary>
        /// The texts the bottom bar shows.
        /// </summary>
        List<string> Texts()
        {
            List<string> res = null;
            // Read on the main thread; a label inside a hidden container is left out.
            Ui(() => res = Visible(_Bottom).OfType<Label>().Select(l => l.Text).ToList());
            return res;
        }

        [Fact]
        public void ChannelInfo_ShowsTheChannelAndItsProgrammesAndFollowsAChannelChange()
        {
            // Playing a channel opens ChannelInfo without any key.
            Play(1);
            Assert.Equal(EOSDMode.ChannelInfo, _Osd.Mode);
            Assert.NotNull(_Osd.InfoButtonPanelOrNull);
            var texts = Texts();
            Assert.Contains("1. News", texts);
            Assert.Contains("Morning show", texts);
            Assert.Contains("Guests talk", texts);
            // Morning show started 30 minutes before now and lasts 60, so 30 minutes remain;
            // Weather and Sport also last 30.
            Assert.Contains("30 min", texts);
            // Only the ending is matched, since these labels start with other text.
            Assert.Contains(texts, t => t.EndsWith(" Weather"));
            Assert.Contains(texts, t => t.EndsWith(" Sport"));
            Assert.Contains("Signal 80%, quality 70%", texts);

            // Right switches to the next channel of the list.
            Key(MyKeycode.RIGHT);
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            texts = Texts();
            Assert.Contains("2. Music", texts);
            Assert.Contains("Hits", texts);
            // The panel is rebuilt for the new channel, not added to.
            Assert.DoesNotContain("Morning show", texts);
        }

        [Fact]
        public void GuideInfo_ShowsTheChannelAndItsProgrammes()
        {
            Play(1);
            Ui(() => _Osd.Show(EOSDMode.GuideInfo));
            var texts = Texts();
            Assert.Contains("1. News", texts);
            Assert.Contains("Morning show", texts);
            Assert.Contains(texts, t => t.EndsWith(" Weather"));

            // Changing channel while GuideInfo shows updates the same panel.
            Play(2);
            Assert.Contains("2. Music", Texts());
        }

        [Fact]
        public void Volume_KeysChangeTheEngineVolumeAndTheView()
        {
            Play(1);
            // One volume-up action: 50 → 55.
            Ui(() => ActionsManager._m.Execute(EAction.VodVolumePlusVolume));
            Assert.Equal(EOSDMode.Volume, _Osd.Mode);
            Assert.Equal(55, Audio._m.Volume);
            Assert.Contains("55%", Texts());

            // Each Left lowers by 5: 55 → 50 → 45.
            Key(MyKeycode.LEFT);
            Key(MyKeycode.LEFT);
            Assert.Equal(45, Audio._m.Volume);
            Assert.Contains("45%", Texts());

            Key(MyKeycode.ENTER);
            Assert.True(Audio._m.bMute);
            Assert.Contains("Mute", Texts());
            // The second Enter unmutes, leaving the shared state unmuted for other tests.
            Key(MyKeycode.ENTER);
            Assert.False(Audio._m.bMute);
        }

        [Fact]
        public void Zoom_KeysChangeTheZoomAndTheView()
        {
            Play(1);
            // One zoom-up action: 100 → 105; each Right or Left then moves by 5.
            Ui(() => ActionsManager._m.Execute(EAction.ZoomPlusVolume));
            Assert.Equal(EOSDMode.Zoom, _Osd.Mode);
            Assert.Contains("105%", Texts());
            Key(MyKeycode.RIGHT);
            Assert.Equal(110, UIC.Actions.Items.ZoomIn.GetZoom());
            Assert.Contains("110%", Texts());
            Key(MyKeycode.LEFT);
            // Three Lefts from 110: 105, 100, 95.
            Key(MyKeycode.LEFT);
            Key(MyKeycode.LEFT);
            Assert.Equal(95, UIC.Actions.Items.ZoomIn.GetZoom());
            // Enter goes back to 100.
            Key(MyKeycode.ENTER);
            Assert.Equal(100, UIC.Actions.Items.ZoomIn.GetZoom());
        }

        [Fact]
        public void ColorParameters_AParameterIsChangedAndReset()
        {
            Play(1);
            var brightness = UIC.Managers.VideoColorsController.GetBrightnessColorParameter();
            // Starts from 50 whatever an earlier test left; two Rights then give 55 and 60.
            brightness.Reset();
            Ui(() => _Osd.Show(EOSDMode.ManualColorParameters));
            Key(MyKeycode.RIGHT);
            Key(MyKeycode.RIGHT);
            Assert.Equal(60, CPC.Engines.Settings.CpcEnginesOptions.Brightness);
            Assert.Contains("60", Texts());
            // Up from the first bar goes round to the reset button; Enter there resets all.
            Key(MyKeycode.DPAD_UP);
            Key(MyKeycode.ENTER);
            Assert.Equal(50, CPC.Engines.Settings.CpcEnginesOptions.Brightness);
            Assert.Contains("50", Texts());
            // The reset button does not close the panel.
            Assert.Equal(EOSDMode.ManualColorParameters, _Osd.Mode);
        }

        [Fact]
        public void Indicators_ShowTheEngineStateAndAClickEndsIt()
        {
            // The indicators are for touch screens.
            Code.FTVDisplayState.Init2();
            Play(1);
            // A recording and mute are both set so that their indicators appear.
            Main.GetCurrentGraph().StartRecord();
            Audio._m.SetMute(true);
            // Called from the test thread; the first empty Ui runs what the tick queued, the
            // second what that work queued in turn.
            _Osd.OnTimer();
            Ui(() => { });
            Ui(() => { });
            ImageButtonView[] shown = null;
            var zone = ((PriroRel.OSD.ChannelInfo.ChannelInfoModel)_Osd.InfoButtonPanelOrNull.ChannelInfoModel).Zones.IndicatorsZone2;
            Ui(() => shown = Visible(zone).OfType<ImageButtonView>().ToArray());
            // Indicator order: record, mute, then previous and next channel.
            Assert.Equal(new[] { "toolbar_record", "toolbar_mute", "toolbar_prev", "toolbar_next" }, shown.Select(ImageName));
            // A tap on the record indicator ends the recording.
            Tap(shown[0]);
            Assert.Null(Main.GetCurrentGraph().IsAnyRecordingInGraph());
            // Mute is shared static state and is put back.
            Audio._m.SetMute(false);
        }

        [Fact]
        public void Panels_HideAfterTheirTimeUnlessAskedFor()
        {
            Play(1);
            Assert.False(_BottomTransparent);
            // Backdated by the auto-hide time so the next tick finds it elapsed.
            _Window.AutoHideLeftSide.LastEventUtc = DateTime.UtcNow.AddSeconds(-OSDManager.AutoHideSeconds);
            _Osd.OnTimer();
            Ui(() => { });
            Assert.Equal(EOSDMode.None, _Osd.Mode);
            Assert.Null(_Bottom.Content);
            Assert.True(_BottomTransparent);

            // Enter asks for the channel info: it stays.
            Key(MyKeycode.ENTER);
            Assert.Equal(EOSDMode.ManualChannelInfo, _Osd.Mode);
            // Same backdating as above, yet the manually asked panel stays.
            _Window.AutoHideLeftSide.LastEventUtc = DateTime.UtcNow.AddSeconds(-OSDManager.AutoHideSeconds);
            _Osd.OnTimer();
            Ui(() => { });
            Assert.Equal(EOSDMode.ManualChannelInfo, _Osd.Mode);
            // Back closes it.
            Key(MyKeycode.BACK);
            Assert.Equal(EOSDMode.None, _Osd.Mode);
        }

        [Fact]
        public void ChannelInfo_OnAPlaybackErrorShowsItAndOkTriesAgain()
        {
            Play(1);
            // Left from the first channel goes round to the last, which has no source.
            Key(MyKeycode.LEFT);
            // From channel 1 the list wraps round to channel 3.
            Assert.Equal(3, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            var texts = Texts();
            Assert.Contains("3. Broken", texts);
            Assert.Contains("The channel has no source", texts);
            Assert.Contains("Try again", texts);
            // A failed channel shows no signal line.
            Assert.DoesNotContain(texts, t => t.StartsWith("Signal"));

            int played = 0;
            // Counts channel changes on OK; removed right after since the event is static and
            // would outlive the test.
            CurrentChannelChangedHandler count = p => played++;
            CurrentChannelStore.CurrentChannelChanged += count;
            Key(MyKeycode.OK);
            CurrentChannelStore.CurrentChannelChanged -= count;
            Assert.Equal(1, played);

            // Back on a channel that plays, its next programmes show again.
            Key(MyKeycode.RIGHT);
            // Right from channel 3 wraps to channel 1, whose Weather label returns.
            Assert.Contains(Texts(), t => t.EndsWith(" Weather"));
        }

        [Fact]
        public void GuideInfo_OnAnUprightPhoneTheNextProgrammesGoUnderWhenNarrowAndTheWindowTurns()
        {
            // Display format is static; saved here and put back in finally.
            var format = DisplayState.DisplayFormat2;
            DisplayState.DisplayFormat2 = EDisplayFormat.Handphone;
            try
            {
                Play(1);
                Ui(() => _Osd.Show(EOSDMode.GuideInfo));
                var panel = (Grid)_Bottom.Content;
                // Wide, the next programmes stand beside; the window turns upright, and narrow
                // they go under the panel and wider back beside; then the window turns back.
                Ui(() => _Window.OnResize(1000, 600));
                Ui(() => panel.Layout(new Rectangle(0, 0, 1000, 150)));
                Ui(() => _Window.OnResize(600, 1000));
                Ui(() => panel.Layout(new Rectangle(0, 0, 600, 150)));
                Ui(() => panel.Layout(new Rectangle(0, 0, 450, 150)));
                Ui(() => panel.Layout(new Rectangle(0, 0, 600, 150)));
                Ui(() => _Window.OnResize(1000, 600));
                Ui(() => panel.Layout(new Rectangle(0, 0, 1000, 150)));
                // After all the turns and widths, ending wide in landscape, the grid has four rows
                // and still shows the next programmes.
                Assert.Equal(4, panel.RowDefinitions.Count);
                Assert.Contains(Texts(), t => t.EndsWith(" Weather"));
            }
            finally
            {
                DisplayState.DisplayFormat2 = format;
            }
        }

        [Fact]
        public void TimeShiftBar_ShowsWhileTheEngineHasABufferAndNoError()
        {
            Play(1);
            Func<bool> barShown = () =>
            {
                bool res = false;
                // Looked up on the main thread, through visible elements only.
                Ui(() => res = Visible(_Bottom).OfType<PriroRel.MyViews.Skia.TimeShiftTrackBarView>().Any());
                return res;
            };
            Thread.Sleep(20);
            _Osd.OnTimer();
            Assert.True(barShown());
            // Channel 3 fails to play, so after the tick the bar is gone.
            Play(3);
            _Osd.OnTimer();
            Assert.False(barShown());
        }

        [Fact]
        public void Toolbar_EachButtonSendsItsCommand()
        {
            Play(1);
            Dictionary<string, ImageButtonView> buttons = null;
            // Keyed by image name; ToDictionary throws if two buttons share one.
            Ui(() => buttons = ((IElementController)_Top.Content).LogicalChildren.OfType<PriroRel.UIElements.TopButtonBase>().ToDictionary(b => ImageName(b), b => (ImageButtonView)b));
            // Sorted so the order of the buttons does not matter.
            Assert.Equal(new[] { "back", "close", "description", "fullscreen", "menu", "minimize", "unlock" }, buttons.Keys.OrderBy(k => k));

            Tap(buttons["description"]);
            Assert.True(_Window.ChRightDescriptionPanelManager.IsVisible);
            var menus = new Menus();
            // Installed before the menu tap so its texts are recorded; it is not restored
            // afterwards.
            UIC.PlatformDepended.API.Menus._m = menus;
            Tap(buttons["menu"]);
            Assert.Equal(new[] { "Play", "Mute", "Record", "Zoom", "Brightness", "Picture colours", "Programme info" }, menus.Shown);
            Tap(buttons["minimize"]);
            Tap(buttons["close"]);
            // Minimize and close in the order tapped.
            Assert.Equal(new[] { "minimize", "close" }, _Window.Calls);
            // Locked, the description button does nothing.
            Tap(buttons["unlock"]);
            // The unlock button locks input.
            Assert.True(_Window.bInputLocked);
            Tap(buttons["description"]);
            // Still visible: while locked, the second tap did not hide the panel.
            Assert.True(_Window.ChRightDescriptionPanelManager.IsVisible);
            Tap(buttons["back"]);
            // Back still works while locked and closes the OSD.
            Assert.Equal(EOSDMode.None, _Osd.Mode);
        }
    }
}
