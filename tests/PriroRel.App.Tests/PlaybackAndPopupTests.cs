/*
 * These tests drive the running program through a shared fixture. Every UI action runs through
 * ProgramFixture.Ui. Checks poll the LibVLC MediaPlayer and GraphStatus until they reach the
 * expected state or a time limit passes. Helpers find visible views by their text, climb to the
 * nearest ancestor that takes taps and fire its tap recognizers, send keys to the window as a
 * press then a release, and list open popups by type name. Tests that change shared options,
 * layout, display state or recording restore them in finally blocks, because the program stays
 * alive for the whole "Program" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BaseEngine;
using BaseTypes;
using CPC.Engines;
using LibVLCSharp.Shared;
using PriroRel.MyViews;
using PriroRel.PlaybackEngines;
using PriroRel.PopupDialogs;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using UIC.Actions;
using UIC.Helpers;
using UIC.MenuModels;
using UIC.PlatformDepended.API;
using UIC.RightSide;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.App.Tests
{
    /// <summary>
    /// Playback of a channel's media file through the program's LibVLC player, and the popup
    /// dialogs and menus over the main page.
    /// </summary>
    [Collection("Program")]
    public class PlaybackAndPopupTests
    {
        /// <summary>
        /// Fixture shared by every test in the collection; it gives the page, the window and the
        /// working folder the tests write files into.
        /// </summary>
        readonly ProgramFixture _P;

        public PlaybackAndPopupTests(ProgramFixture p)
        {
            _P = p;
            // xUnit builds a new instance for each test, so every test starts with no popup open
            // and the Popups() assertions count only dialogs the test itself opened.
            ProgramFixture.Ui(PopupDialogsManager.CloseAll);
        }

        /// <summary>
        /// Read again on each use rather than cached: after OnInitFromNativeRenderer the player can
        /// hold a new MediaPlayer, and Mp then returns that one (the equalizer test checks it for
        /// null while it is being made).
        /// </summary>
        static LibVLCPlayerImp Player { get { return (LibVLCPlayerImp)Main.PlaybackEngine.GetPlayer(); } }
        static MediaPlayer Mp { get { return Player.MediaPlayer; } }

        /// <summary>
        /// Plays the channel of that number and, for a good source, waits until the player plays it.
        /// </summary>
        static void Play(int number)
        {
            // First throws when no channel has that number, so the test stops there.
            Channel ch = Main.Channels.First(c => c.m_Number == number);
            ProgramFixture.Ui(() => Main.PlayChannel(ch));
            // A channel with an empty source is not waited for, as it never plays. For the others,
            // all three conditions must hold: Time > 0 means the position has actually advanced,
            // not just the state changed. The failure message reports status, state and time as
            // they were.
            if (!string.IsNullOrEmpty(ch.m_Source))
                Assert.True(Poll(() => GraphStatus.g_CurrentStatus.Status == ENetworkConnectionStatus.OpenOK && Mp.State == VLCState.Playing && Mp.Time > 0),
                    "status " + GraphStatus.g_CurrentStatus.Status + ", player " + Mp.State + " at " + Mp.Time);
        }

        /// <summary>
        /// Checks the condition every 20 ms until the limit passes, then checks once more after the
        /// loop, so a condition that turns true right at the deadline still passes; with the
        /// default 5000 ms that is about 250 checks.
        /// </summary>
        static bool Poll(Func<bool> done, int ms = 5000)
        {
            for (DateTime end = DateTime.UtcNow.AddMilliseconds(ms); DateTime.UtcNow < end; Thread.Sleep(20))
                if (done())
                    return true;
            return done();
        }

        /// <summary>
        /// The visible elements of type T on the page, in the tree's order.
        /// </summary>
        List<T> Visible<T>(Element root = null) where T : Element
        {
            List<T> found = null;
            // The element tree is read inside Ui, and found is returned after Ui returns, so the
            // lookup must have finished by then; without a root the whole page is searched.
            ProgramFixture.Ui(() => found = ProgramFixture.Visible(root ?? _P.Page).OfType<T>().ToList());
            return found;
        }

        static string TextOf(Element e)
        {
            // Any element with a public Text property of type string matches. Elements without
            // one, or whose Text has another type, give null and so never equal a searched text.
            var p = e.GetType().GetProperty("Text");
            return p != null && p.PropertyType == typeof(string) ? (string)p.GetValue(e) : null;
        }

        /// <summary>
        /// The visible view with the text, or the nearest view around it that takes taps.
        /// </summary>
        View Find(string text, Element root = null)
        {
            // When several visible views carry the same text, the last one in tree order is taken.
            View v = Visible<View>(root).LastOrDefault(x => TextOf(x) == text);
            Assert.NotNull(v);
            // Climbs parents until one has a TapGestureRecognizer; if the chain runs out of Views,
            // the cast or the null parent throws and the test fails there.
            while (!v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                v = (View)v.Parent;
            return v;
        }

        static void Tap(View v)
        {
            ProgramFixture.Ui(() =>
            {
                // The recognizers are copied first, so a tap handler that changes the view's
                // recognizers does not disturb the loop.
                foreach (TapGestureRecognizer g in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    g.SendTapped(v);
            });
        }

        bool Key(MyKeycode key)
        {
            bool used = false;
            // Only the key-down result tells whether the window used the key; the key-up follows
            // so each call is a full press, and its result is ignored.
            ProgramFixture.Ui(() => used = _P.Window.DispatchKeyEvent(new UICKeyEventArgs(key, true)));
            ProgramFixture.Ui(() => _P.Window.DispatchKeyEvent(new UICKeyEventArgs(key, false)));
            return used;
        }

        /// <summary>
        /// The texts of a dialog's rows.
        /// </summary>
        List<string> Rows(PopupBaseDialog dlg)
        {
            // Each row is a FocusableGrid in the dialog, and its text is its first visible
            // MyLabel; a row without one makes First throw.
            return Visible<FocusableGrid>(dlg).Select(r => Visible<MyLabel>(r).First().Text).ToList();
        }

        List<string> Popups()
        {
            // Names come in tree order. With a message box under a folder dialog this gives
            // PopupBaseUIElementsDlg then PopupFolderSelectionDlg, the order the Back test
            // expects.
            return Visible<PopupBaseDialog>().Select(p => p.GetType().Name).ToList();
        }

        /// <summary>
        /// The channel info over the TV picture, with the toolbar, as Enter shows it.
        /// </summary>
        void ShowOsd()
        {
            ProgramFixture.Ui(() =>
            {
                // Clears the left side and shows the TV panel before the manual channel info; the
                // poll waits for the context-menu top button, which later tests tap.
                _P.Window.IUIMainApi_SwitchMode(UIC.LeftSide.ELeftSideMode.None, UIC.RightSide.ERightSideMode.TvPanel, null);
                _P.Window.OSD.Show(UIC.OSD.EOSDMode.ManualChannelInfo);
            });
            Assert.True(Poll(() => Visible<UIElements.TopButtonChannelOrPlaybackContextMenu>().Any()));
        }

        [Fact]
        public void Playback_AFileChannelPlaysWithItsTracksPausesResumesAndStops()
        {
            Play(1);
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            // LibVLC gives Length in milliseconds, so the file of channel 1 is 70 s long.
            Assert.Equal(70000, Mp.Length);
            // With true the audio tracks are listed; the out value is the index of the current
            // one. With false the subtitle tracks are listed, and none gives an empty list and -1.
            List<StreamItem> audio = Player.intGetTracks(ch, true, out int current);
            Assert.Single(audio);
            Assert.Equal(0, current);
            Assert.Empty(Player.intGetTracks(ch, false, out current));
            Assert.Equal(-1, current);
            Assert.Equal(1, Player.intGetMediaInfo().m_AudioChannels);

            // After the pause the time must stay where it was for 300 ms; after the resume it must
            // move past that point, not just report Playing.
            ProgramFixture.Ui(HybridTimeShift._m.Pause);
            Assert.True(Poll(() => Mp.State == VLCState.Paused));
            long at = Mp.Time;
            Thread.Sleep(300);
            Assert.Equal(at, Mp.Time);
            ProgramFixture.Ui(HybridTimeShift._m.Resume);
            Assert.True(Poll(() => Mp.State == VLCState.Playing && Mp.Time > at));

            // A file with subtitles beside it: its subtitle track is listed and present, and is
            // turned off and on again.
            File.Copy(Path.Combine(_P.Folder, "tone.wav"), Path.Combine(_P.Folder, "sub.wav"), true);
            // The .srt shares the base name of sub.wav, and its one cue runs from 0 to one minute
            // so it covers the start of playback.
            File.WriteAllText(Path.Combine(_P.Folder, "sub.srt"), "1\n00:00:00,000 --> 00:01:00,000\nHello\n");
            // Channel 91 is not in Main.Channels; it is passed straight to PlayChannel, so
            // Play(int) cannot be used for it.
            var sub = new Channel { m_ID = new ChannelID(91), m_Number = 91, m_Caption = "Sub", m_Source = Path.Combine(_P.Folder, "sub.wav") };
            ProgramFixture.Ui(() => Main.PlayChannel(sub));
            // The poll waits for SpuCount > 0, because the subtitle track shows up only once
            // playback has started.
            Assert.True(Poll(() => Mp.State == VLCState.Playing && Mp.SpuCount > 0));
            List<StreamItem> subs = Player.intGetTracks(sub, false, out current);
            Assert.Equal(new[] { "Track 1" }, subs.Select(s => s.Name));
            Assert.Equal(0, current);
            Assert.True(Player.intGetMediaInfo().m_IsSubtitlesPresent);
            // Null turns subtitles off, which VLC reports as Spu -1; choosing the track again sets
            // Spu to its IndexFromPid.
            Player.SetSubtitlesTrack(null);
            Assert.Equal(-1, Mp.Spu);
            Player.SetSubtitlesTrack(subs[0]);
            Assert.Equal(subs[0].IndexFromPid, Mp.Spu);

            // A channel without a source stops the player.
            Play(3);
            // No poll here: PlayChannel of a sourceless channel leaves the player Stopped and the
            // status in error as soon as it returns.
            Assert.Equal(VLCState.Stopped, Mp.State);
            Assert.True(GraphStatus.g_CurrentStatus.IsError);
        }

        [Fact]
        public void Playback_VolumeFromTheWheelAndTheMuteButtonReachThePlayer()
        {
            Play(1);
            // Starts unmuted at 100, so the first tap must give Mute with Volume 0 and the second
            // must bring back exactly 100.
            ProgramFixture.Ui(() => { Audio._m.SetMute(false); Audio._m.SetVolume(100); });
            ShowOsd();
            // A lambda, so the button is looked up again after each tap; it is the ImageButtonView
            // whose image file name contains "volume".
            Func<View> mute = () => Visible<ImageButtonView>().First(b => (((Image)b.Content).Source as FileImageSource)?.File?.Contains("volume") == true);
            Tap(mute());
            Assert.True(Poll(() => Mp.Mute && Mp.Volume == 0));
            Tap(mute());
            Assert.True(Poll(() => !Mp.Mute && Mp.Volume == 100));

            // Four wheel notches of -120 each take the volume from 100 to 80, five per notch.
            for (int i = 0; i < 4; i++)
                ProgramFixture.Ui(() => _P.Window.OnGlobalMouseWheelHook(-120));
            Assert.True(Poll(() => Mp.Volume == 80));
            // VLC reports 80 % as 0.79999995: taken as the level set, it is not set again and again.
            int reports = 0;
            // Counts VolumeChanged events for 300 ms after the level settles; fewer than five
            // shows the level is not being applied over and over.
            EventHandler<MediaPlayerVolumeChangedEventArgs> count = (s, e) => Interlocked.Increment(ref reports);
            Mp.VolumeChanged += count;
            Thread.Sleep(300);
            Mp.VolumeChanged -= count;
            Assert.True(reports < 5, reports + " volume reports");
        }

        [Fact]
        public void Playback_EqualizerPresetChosenInTheRadioPanelIsAppliedAndKeptByANewPlayer()
        {
            // The preset is a shared option; it is saved here and put back in finally, along with
            // the TV panel.
            short saved = UIC.Options.EqualizerPreset;
            try
            {
                // The radio panel shows the label starting with "EQ" that opens the preset list.
                ProgramFixture.Ui(() => _P.Window.IUIMainApi_SwitchMode(_P.Window.LeftSideManager.LeftSideMode, ERightSideMode.RadioPanel, null));
                Play(2);
                Tap(Visible<FocusableCaptionLabel>().First(l => (l.Text ?? "").StartsWith("EQ")));
                // Rock is looked for only inside the single open PopupCustomListMenu; choosing it
                // must close the list and write "EQ: Rock" on the label.
                Tap(Find("Rock", Visible<PopupCustomListMenu>().Single()));
                Assert.Empty(Popups());
                Assert.Equal("EQ: Rock", Visible<FocusableCaptionLabel>().First(l => (l.Text ?? "").StartsWith("EQ")).Text);

                IEqualizerImplementation eq = Main.GetEqualizer(false, out _);
                // The current band values must equal the Rock preset's values, both before and
                // after the player is made anew.
                short[] rock = eq.GetPressets(out short currentID).First(p => p.Name == "Rock").Values;
                Assert.Equal(rock, eq.GetBandsValues(out _, out _));
                // The native video view makes LibVLC anew: the new player takes the user's preset.
                ProgramFixture.Ui(() => Player.OnInitFromNativeRenderer(null));
                // Mp is checked for null because the new MediaPlayer may not exist yet while
                // LibVLC is rebuilt.
                Assert.True(Poll(() => Mp != null && Mp.State == VLCState.Playing));
                eq = Main.GetEqualizer(false, out _);
                Assert.Equal("Rock", eq.GetCurrentPreset(out currentID, "User"));
                Assert.Equal(rock, eq.GetBandsValues(out _, out _));
            }
            finally
            {
                UIC.Options.EqualizerPreset = saved;
                ProgramFixture.Ui(() => _P.Window.IUIMainApi_SwitchMode(_P.Window.LeftSideManager.LeftSideMode, ERightSideMode.TvPanel, null));
            }
        }

        [Fact]
        public void Playback_ASourceThePlayerCannotOpenIsAnError()
        {
            // A source the player cannot open must end as Crash with IsError set; playing channel
            // 1 afterwards must clear the error.
            var net = new Channel { m_ID = new ChannelID(90), m_Number = 90, m_Caption = "Net", m_Source = "http://127.0.0.1:9/none.ts" };
            ProgramFixture.Ui(() => Main.PlayChannel(net));
            Assert.True(Poll(() => GraphStatus.g_CurrentStatus.Status == ENetworkConnectionStatus.Crash && GraphStatus.g_CurrentStatus.IsError));
            Play(1);
            Assert.False(GraphStatus.g_CurrentStatus.IsError);
        }

        [Fact]
        public void Playback_DraggingTheTimeShiftBarToItsStartTakesThePlayerBack()
        {
            Play(1);
            // Waits for more than a second of play, so a jump back below 700 ms is plainly a seek
            // and not just the start of playback.
            Assert.True(Poll(() => Mp.Time > 1000));
            ShowOsd();
            Assert.True(Poll(() => Visible<MyViews.Skia.TimeShiftTrackBarView>().Any()));
            SKCanvasView bar = Visible<MyViews.Skia.TimeShiftTrackBarView>().Single();
            // Press and release at x = 0 with no move between them, which the bar takes as a seek
            // to its start.
            ProgramFixture.Ui(() =>
            {
                ((ISKCanvasViewController)bar).OnTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(0, 5), true));
                ((ISKCanvasViewController)bar).OnTouch(new SKTouchEventArgs(1, SKTouchAction.Released, new SKPoint(0, 5), true));
            });
            Assert.True(Poll(() => Mp.Time < 700));
        }

        [Fact]
        public void ContextMenu_TheChannelMenuOpensUnderItsButtonAndRecordRecords()
        {
            Play(1);
            ShowOsd();
            try
            {
                // The menu rows come in this order for a playing file; while it is open
                // AutoHideTimer.bAnyContextMenu is true.
                Tap(Visible<UIElements.TopButtonChannelOrPlaybackContextMenu>().Single());
                PopupMyContextMenu menu = Visible<PopupMyContextMenu>().Single();
                Assert.Equal(new[] { "Play", "Mute", "Record", "Zoom", "Brightness", "Picture colours", "Programme info" }, Rows(menu));
                Assert.True(UIC.AppWindows.AutoHideTimer.bAnyContextMenu);

                // Choosing Record must close the menu, clear the flag and leave a recording in the
                // current graph.
                Tap(Find("Record", menu));
                Assert.Empty(Popups());
                Assert.False(UIC.AppWindows.AutoHideTimer.bAnyContextMenu);
                Assert.NotNull(Main.GetCurrentGraph().IsAnyRecordingInGraph());
            }
            finally
            {
                // Stops the recording even when an assertion failed, so later tests start without
                // one.
                Main.GetCurrentGraph().StopRecord();
            }
        }

        [Fact]
        public void PictureMenu_BrightnessRightStepsTheBrightnessOfThePlayingPicture()
        {
            var brightness = UIC.Managers.VideoColorsController.GetBrightnessColorParameter();
            var hue = UIC.Managers.VideoColorsController.GetHueColorParameter();
            Play(1);
            // Brightness is reset before the menu opens, so one Right press gives 55.
            ProgramFixture.Ui(brightness.Reset);
            ShowOsd();
            try
            {
                Tap(Visible<UIElements.TopButtonChannelOrPlaybackContextMenu>().Single());
                Tap(Find("Brightness", Visible<PopupMyContextMenu>().Single()));
                Assert.True(Key(MyKeycode.RIGHT));
                Assert.Equal(55, CPC.Engines.Settings.CpcEnginesOptions.Brightness);
                // VLC leaves the picture as it is at 1.
                Assert.Equal(1.1, Mp.AdjustFloat(VideoAdjustOption.Brightness), 3);
                // VLC's hue is in degrees: 75 turns it by 90.
                ProgramFixture.Ui(() => hue.SetValue(75));
                Assert.Equal(90, Mp.AdjustFloat(VideoAdjustOption.Hue), 3);
            }
            finally
            {
                // Both colour values are reset in finally, since the option is shared with later
                // tests.
                ProgramFixture.Ui(brightness.Reset);
                ProgramFixture.Ui(hue.Reset);
            }
        }

        [Fact]
        public void PictureMenu_ZoomsSliderInANarrowWindowEndsAtThePanelsEdge()
        {
            Play(1);
            ShowOsd();
            try
            {
                Tap(Visible<UIElements.TopButtonChannelOrPlaybackContextMenu>().Single());
                Tap(Find("Zoom", Visible<PopupMyContextMenu>().Single()));
                Assert.True(Poll(() => Visible<MyViews.Skia.ZoomCustomView>().Any()));
                // The page is narrowed to 320 x 240 only after the zoom slider is shown, so the
                // slider has to follow the new width.
                ProgramFixture.Ui(() => _P.Page.Layout(new Rectangle(0, 0, 320, 240)));
                var slider = Visible<MyViews.Skia.ZoomCustomView>().Single();
                // Without touch there is no 100% button beside it.
                ProgramFixture.Ui(() => Assert.Equal(((View)slider.Parent).Width, slider.X + slider.WidthRequest, 3));
            }
            finally
            {
                // Back closes the zoom view; then the page is laid out at 1280 x 720 again.
                Key(MyKeycode.BACK);
                ProgramFixture.Ui(() => _P.Page.Layout(new Rectangle(0, 0, 1280, 720)));
            }
        }

        [Fact]
        public void ContextMenu_ASubMenuOpensBesideAndAChoiceClosesTheChainAndATapBesideCloses()
        {
            string chosen = null;
            var list = new UicMenuItemList(_P.Window);
            // "More" has no action of its own; OpeningEvent builds its sub-list with "Deep" when
            // it is opened.
            list.Add(new UicMenuItem("More", null) { OpeningEvent = () => { var sub = new UicMenuItemList(_P.Window); sub.Add(new UicMenuItem("Deep", () => chosen = "Deep")); return sub; } });
            ProgramFixture.Ui(() => Menus.ShowContextMenu(list, _P.Window, GraphID.Current(), null, null, 10, 10));
            Tap(Find("More"));
            // The sub-menu opens as a second PopupMyContextMenu beside the first; choosing Deep
            // runs its action and closes both.
            Assert.Equal(new[] { "PopupMyContextMenu", "PopupMyContextMenu" }, Popups());
            Tap(Find("Deep"));
            Assert.Equal("Deep", chosen);
            Assert.Empty(Popups());

            // A new menu closes what is open; a tap beside the menu closes it.
            ProgramFixture.Ui(() => PlatformDialogs._m.MessageBox_WithCustom("Note", "Text", () => { }, "More", () => { }));
            ProgramFixture.Ui(() => Menus.ShowContextMenu(list, _P.Window, GraphID.Current(), null, null, 10, 10));
            Assert.Equal(new[] { "PopupMyContextMenu" }, Popups());
            // The menu's Content is the layer around the rows, so tapping it is a tap beside the
            // menu.
            View layer = Visible<PopupMyContextMenu>().Single().Content;
            Tap(layer);
            Assert.Empty(Popups());
        }

        [Fact]
        public void MessagePopup_ShowsItsTextAndButtonsAndItsButtonsCloseIt()
        {
            int ok = 0, custom = 0;
            ProgramFixture.Ui(() => PlatformDialogs._m.MessageBox_WithCustom("Caption", "The message", () => ok++, "Details", () => custom++));
            PopupBaseDialog box = Visible<PopupBaseUIElementsDlg>().Single();
            // Texts in tree order: caption, message, then the OK, Cancel and custom buttons.
            var texts = Visible<View>(box).Select(TextOf).Where(t => !string.IsNullOrEmpty(t)).ToList();
            Assert.Equal(new[] { "Caption", "The message", "OK", "Cancel", "Details" }, texts);
            Tap(Find("OK", box));
            Assert.Empty(Popups());
            Assert.Equal(1, ok);

            ProgramFixture.Ui(() => PlatformDialogs._m.MessageBox_WithCustom("Caption", "The message", () => ok++, "Details", () => custom++));
            Tap(Find("Details"));
            Assert.Empty(Popups());
            Assert.Equal(1, custom);
            ProgramFixture.Ui(() => PlatformDialogs._m.MessageBox_WithCustom("Caption", "The message", () => ok++, "Details", () => custom++));
            // Cancel closes the box without running either callback, so ok is still 1 from the
            // first box.
            Tap(Find("Cancel"));
            Assert.Empty(Popups());
            Assert.Equal(1, ok);
        }

        [Fact]
        public void FolderSelection_ReturnsTheFolderOpenedWhenSelectIsTapped()
        {
            string records = Path.Combine(_P.Folder, "Records");
            Directory.CreateDirectory(records);
            string chosen = null;
            ProgramFixture.Ui(() => PlatformDialogs._m.SelectFolderDialogAsync(_P.Folder, f => chosen = f));
            // Tapping the folder opens it, and the dialog's caption then shows its full path.
            Tap(Find("Records"));
            Assert.Equal(records, Visible<CaptionLabel>(Visible<PopupFolderSelectionDlg>().Single()).Single().Text);
            Tap(Find("Select"));
            Assert.Equal(records, chosen);
            Assert.Empty(Popups());
        }

        [Fact]
        public void FolderSelection_UpGoesToTheRootFoldersAndFileModeListsTheMaskedFiles()
        {
            string dir = Path.Combine(_P.Folder, "Lists");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "b.m3u"), "");
            File.WriteAllText(Path.Combine(dir, "a.m3u"), "");
            File.WriteAllText(Path.Combine(dir, "c.txt"), "");
            string chosen = null;
            // File mode with the mask "m3u": the list holds ".." and then the matching files
            // sorted by name, c.txt is left out, and there is no Select button. Tapping a file
            // returns its path.
            ProgramFixture.Ui(() => PlatformDialogs._m.OpenFileDialog(dir, "m3u", "", (f, s, caption) => chosen = f));
            var dlg = Visible<PopupFolderSelectionDlg>().Single();
            Assert.Equal(new[] { "..", "a.m3u", "b.m3u" }, Rows(dlg));
            Assert.DoesNotContain(Visible<TextButtonView>(dlg), b => b.Text == "Select");
            Tap(Find("b.m3u"));
            Assert.Equal(Path.Combine(dir, "b.m3u"), chosen);

            ProgramFixture.Ui(() => PlatformDialogs._m.SelectFolderDialogAsync("/", f => { }));
            dlg = Visible<PopupFolderSelectionDlg>().Single();
            // At "/", ".." leads to the list of root folders, here just "/", still without Select.
            Tap(Find("..", dlg));
            Assert.Equal(new[] { "/" }, Rows(dlg));
            Assert.DoesNotContain(Visible<TextButtonView>(dlg), b => b.Text == "Select");
        }

        [Fact]
        public void Popup_ShowsOverAWindowWithoutTheAppHeader()
        {
            // On a TV no window has the app header, so the window's root grid has no rows.
            var format = UIC.DisplayState.DisplayFormat2;
            var desktop = UIC.DisplayState.ForceIsDesktop;
            try
            {
                ProgramFixture.Ui(() =>
                {
                    UIC.DisplayState.DisplayFormat2 = UIC.EDisplayFormat.TV;
                    UIC.DisplayState.ForceIsDesktop = false;
                    // The page and its VideoEpg window are built on the UI thread while the TV
                    // format is in force.
                    var page = new FtvAppWindows.AppWindowContentPage();
                    page.CreateAppWindow(null, UIC.AppWindows.MultiAppWindow.EWCID.VideoEpg);
                    var tip = new PopupToolTipTextMessage(page.MyAppWindow);
                    Assert.True(tip.Show("Recording started"));
                    // The tip is added to the root layout's children, even though that grid has no
                    // rows.
                    Assert.Contains(tip, page.MyAppWindow.FtvPanelsLayout.RootLayout.Children);
                    tip.Close();
                });
            }
            finally
            {
                UIC.DisplayState.DisplayFormat2 = format;
                UIC.DisplayState.ForceIsDesktop = desktop;
            }
        }

        [Fact]
        public void Back_ClosesTheTopPopupOfTheStackOnly()
        {
            ProgramFixture.Ui(() => PlatformDialogs._m.MessageBox_WithCustom("Caption", "The message", () => { }, "Details", () => { }));
            ProgramFixture.Ui(() => PlatformDialogs._m.SelectFolderDialogAsync(_P.Folder, f => { }));
            // The folder dialog opened second is on top; each Back is used by the window and
            // closes only the topmost popup.
            Assert.Equal(new[] { "PopupBaseUIElementsDlg", "PopupFolderSelectionDlg" }, Popups());
            Assert.True(Key(MyKeycode.BACK));
            Assert.Equal(new[] { "PopupBaseUIElementsDlg" }, Popups());
            Assert.True(Key(MyKeycode.BACK));
            Assert.Empty(Popups());
        }
    }
}
