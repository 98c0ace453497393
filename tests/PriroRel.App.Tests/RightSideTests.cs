/*
 * Drives the started program's right-hand panels through the collection's shared fixture, so every
 * test here works on one program, one window and one page. Each step runs on the UI thread through
 * ProgramFixture.Ui, reads the page through the visible-element walk, fires tap recognizers
 * directly, and polls with WaitFor where the panels update later. Tests pick a channel from the
 * fixture's data file, switch the right side's mode and check the panel, the engine and the
 * options. State is global (Main, the options, the scheduler's instance), so most tests return to
 * the TV panel or restore what they change before they end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BaseEngine;
using CPC.Engines;
using CPC.PlatformDepended;
using CPC.Scheduler;
using PriroRel.ChannelsRelations;
using PriroRel.MainForm;
using PriroRel.MyViews;
using PriroRel.MyViews.Skia;
using PriroRel.PopupDialogs;
using PriroRel.RightSideForms;
using PriroRel.UIEpg;
using UIC.Actions;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.RightSide;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.App.Tests
{
    /// <summary>
    /// Joins the collection whose fixture starts the program once; xUnit runs the tests of one
    /// collection one after another, so tests here can share the window but see what earlier tests
    /// left.
    /// </summary>
    [Collection("Program")]
    public class RightSideTests
    {
        /// <summary>
        /// The started program, shared with the other test classes of the collection.
        /// </summary>
        readonly ProgramFixture _P;

        /// <summary>
        /// xUnit passes the collection's one fixture instance to every test class of the
        /// collection.
        /// </summary>
        public RightSideTests(ProgramFixture p)
        {
            _P = p;
        }

        /// <summary>
        /// The cast holds only because the fixture's main window is the Forms window.
        /// </summary>
        RightSideManagerForms Right => (RightSideManagerForms)_P.Window.RightSideManager;
        /// <summary>
        /// Null when the right side is in mode None, as EachModeShowsItsPanel checks; it must be
        /// read on the UI thread like the rest of the page.
        /// </summary>
        View RightView => ((PanelsLayoutManagerForms)_P.Window.PanelsLayout)._OsdParentPanel.Content;

        /// <summary>
        /// First throws if no channel has the number; 1 to 4 are the channels written by the
        /// fixture.
        /// </summary>
        void Play(int number)
        {
            // The lookup and the start run inside one UI call, so the play has begun when Play
            // returns.
            ProgramFixture.Ui(() => Main.PlayChannel(Main.Channels.First(c => c.m_Number == number)));
        }

        /// <summary>
        /// Keeps the left side's current mode and changes only the right one.
        /// </summary>
        void SwitchTo(ERightSideMode mode)
        {
            ProgramFixture.Ui(() => _P.Window.IUIMainApi_SwitchMode(_P.Window.LeftSideManager.LeftSideMode, mode, new DlgPanelInitParams()));
        }

        /// <summary>
        /// The visible elements of the kind under e, in the page's order.
        /// </summary>
        static List<T> Visible<T>(Element e) where T : Element
        {
            // The fixture's walk stops at any hidden element, so a view under a hidden parent is
            // left out even if it is visible itself.
            return ProgramFixture.Visible(e).OfType<T>().ToList();
        }

        static List<string> Texts(Element e)
        {
            // Labels with null or empty text are dropped, so index positions in the asserts count
            // only labels that show something.
            return Visible<Label>(e).Select(l => l.Text).Where(s => !string.IsNullOrEmpty(s)).ToList();
        }

        static void Tap(View v)
        {
            // Calls each tap recognizer on the view directly, without hit testing; a view with no
            // recognizer takes the tap silently.
            foreach (var g in v.GestureRecognizers.OfType<TapGestureRecognizer>())
                g.SendTapped(v);
        }

        /// <summary>
        /// Polls on the UI thread until the condition holds, for at most 5 s.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            // Each check runs on the UI thread, and the test thread sleeps between checks so
            // queued UI work can run; 50 tries with 100 ms between give about 5 s plus the time of
            // the UI calls.
            bool ok = false;
            for (int i = 0; i < 50 && !ok; i++)
            {
                ProgramFixture.Ui(() => ok = condition());
                if (!ok)
                    Thread.Sleep(100);
            }
            // Fails the test if the condition never held.
            Assert.True(ok);
        }

        [Fact]
        public void EachModeShowsItsPanel()
        {
            // Several modes share a panel type: both radio modes show RadioContentPanel, and
            // MediaPlayRemotely and Admin both show RightOptionsPanelForms.
            var panels = new Dictionary<ERightSideMode, Type>
            {
                { ERightSideMode.TvPanel, typeof(TvContentPanel) },
                { ERightSideMode.RadioPanel, typeof(RadioContentPanel) },
                { ERightSideMode.RadioAdditionPanel, typeof(RadioContentPanel) },
                { ERightSideMode.VsPanel, typeof(TeletextVideoPanelForms) },
                { ERightSideMode.VsAdditionPanel, typeof(SmallestInfoForAndroidPiPForms) },
                { ERightSideMode.Epg, typeof(EpgListPanel) },
                { ERightSideMode.ProgDvbUIC_ChannelRelations, typeof(ChannelsRelationsPanel) },
                { ERightSideMode.ProgDvb_TaskManager, typeof(SchedulerTaskListPanel) },
                { ERightSideMode.MediaPlayRemotely, typeof(RightOptionsPanelForms) },
                { ERightSideMode.Admin, typeof(RightOptionsPanelForms) },
                { ERightSideMode.ExtWidthAdditionPanel, typeof(ExtWidthAdditionPanel) },
            };
            // The switch and the checks are two UI calls: the second runs after what the switch
            // queued, so the new panel is in place when it is checked.
            foreach (var p in panels)
            {
                SwitchTo(p.Key);
                ProgramFixture.Ui(() =>
                {
                    Assert.IsType(p.Value, Right.UiFragment);
                    Assert.NotNull(RightView);
                    Assert.True(RightView.IsVisible, p.Key + " shows");
                });
            }
            // Mode None takes the panel away entirely, so RightView is null rather than hidden.
            SwitchTo(ERightSideMode.None);
            ProgramFixture.Ui(() => Assert.Null(RightView));
            // Leaves the TV panel for the tests that follow.
            SwitchTo(ERightSideMode.TvPanel);
        }

        [Fact]
        public void Equalizer_PresetSetsTheBands_MovingOneSetsTheEngineAndTheUserPreset_FlatResets()
        {
            // Channel 2 is the radio channel playing the fixture's WAV file, so the radio panel
            // has an equalizer to show.
            Play(2);
            SwitchTo(ERightSideMode.RadioPanel);
            bool possible;
            IEqualizerImplementation eq = Main.GetEqualizer(false, out possible);
            short current, min, max;
            // The current preset's ID comes back in current, which is not used here.
            List<EqualizerPreset> presets = eq.GetPressets(out current);
            // Single fails if no caption, or more than one, starts with the equalizer's prefix.
            Func<Label> modeText = () => Visible<FocusableCaptionLabel>(RightView).Single(l => l.Text.StartsWith("EQ: "));
            // Slider values are doubles; rounding them to short lets them be compared with the
            // presets' short band values.
            Func<short[]> sliders = () => Visible<Slider>(RightView).Select(s => (short)Math.Round(s.Value)).ToArray();
            // Opens the preset menu with a tap on the caption, then in a second UI call, after the
            // menu is built, taps the parent of the label with the preset's name.
            Action<string> choose = name =>
            {
                ProgramFixture.Ui(() => Tap(modeText()));
                ProgramFixture.Ui(() =>
                {
                    // The last popup menu in page order is the one just opened.
                    var menu = Visible<PopupCustomListMenu>(_P.Page).Last();
                    Tap((View)Visible<Label>(menu).Single(l => l.Text == name).Parent);
                });
            };

            // Choosing a preset from the menu must set the caption, the sliders and the engine's
            // bands alike.
            choose("Rock");
            short[] rock = presets.Single(p => p.Name == "Rock").Values;
            ProgramFixture.Ui(() =>
            {
                Assert.Equal("EQ: Rock", modeText().Text);
                Assert.Equal(rock, sliders());
                // The engine's bands are read back through the same equalizer object the panel
                // drives.
                Assert.Equal(rock, eq.GetBandsValues(out min, out max).ToArray());
            });

            // A drag on the second band's slider.
            ProgramFixture.Ui(() => Visible<Slider>(RightView)[1].Value = rock[1] - 3);
            // Runs after the slider change has been handled in the earlier UI call.
            ProgramFixture.Ui(() =>
            {
                // The expected user values are Rock's with the second band 3 lower; if Rock's
                // second band were 4, it would be 1.
                short[] user = rock.ToArray();
                user[1] -= 3;
                Assert.Equal(user, eq.GetBandsValues(out min, out max).ToArray());
                // Moving one band stores all of the bands as the user preset's values in the
                // options.
                Assert.Equal(user, UIC.Options.UserPresetValues.ToArray());
                // The chosen preset becomes the user preset's ID, which the caption then names.
                Assert.Equal(Equalizer.UserPresetID, UIC.Options.EqualizerPreset);
                Assert.Equal("EQ: UserPreset", modeText().Text);
            });

            // Flat must zero every slider and leave the engine with no equalizing at all.
            choose("Flat");
            ProgramFixture.Ui(() =>
            {
                Assert.All(sliders(), v => Assert.Equal(0, v));
                Assert.True(eq.IsEqualizerNone());
                // The option holds Flat's own ID, not the user preset's.
                Assert.Equal(presets.Single(p => p.Name == "Flat").ID, UIC.Options.EqualizerPreset);
            });
        }

        [Fact]
        public void RadioPanel_ShowsTheEngineSpectrum_AndTurnsItOffWhenLeft()
        {
            // Going through the TV panel first makes the radio panel be entered anew, which is
            // when the spectrum is turned on.
            Play(2);
            SwitchTo(ERightSideMode.TvPanel);
            SwitchTo(ERightSideMode.RadioPanel);
            // Entering the radio panel turns the engine's spectrum on.
            Assert.True(Graph.ApSpecterEnabled);
            // The engine reports a loud low band and silence above it.
            Graph.ApSpecterBands = new float[] { 1, 0 };
            // The view is taken once; the later checks read its bars without looking it up again.
            SpectrumView view = null;
            ProgramFixture.Ui(() => view = Visible<SpectrumView>(RightView).Single());
            // Waits until the view has taken the reported bands: more than one bar and the first
            // one above zero.
            WaitFor(() => view._SpectrValues.Length > 1 && view._SpectrValues[0] > 0);
            ProgramFixture.Ui(() =>
            {
                double[] bars = view._SpectrValues;
                // A band at 1 fills the view: the first bar equals the view's height converted to
                // pixels, and a silent band gives a bar of 0.
                Assert.Equal((double)UIC.DisplayState.DipToPixels((int)view.Height), bars[0]);
                Assert.Equal(0, bars[bars.Length - 1]);
            });

            // Leaving the radio panel must switch the spectrum off and clear the bands.
            SwitchTo(ERightSideMode.TvPanel);
            Assert.False(Graph.ApSpecterEnabled);
            Assert.Null(Graph.ApSpecterBands);
        }

        [Fact]
        public void RadioPanel_DownAndUpPlayTheNextAndThePreviousChannel()
        {
            // Starts on the radio channel 2, then enters the radio panel anew through the TV
            // panel.
            Play(2);
            SwitchTo(ERightSideMode.TvPanel);
            SwitchTo(ERightSideMode.RadioPanel);
            // Sends a key press and its release within one UI call, as a remote would.
            Action<MyKeycode> key = k => ProgramFixture.Ui(() =>
            {
                _P.Window.DispatchKeyEvent(new UICKeyEventArgs(k, true));
                _P.Window.DispatchKeyEvent(new UICKeyEventArgs(k, false));
            });
            // From the equalizer Down goes to the panel of the channel's information, where Down
            // and Up page through the radio channels.
            key(MyKeycode.DPAD_DOWN);
            // The first Down only moves the focus from the equalizer; the channel stays 2.
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            key(MyKeycode.DPAD_DOWN);
            // Down plays the next radio channel: 3 is a TV channel in the fixture's data, so 4
            // follows 2.
            Assert.Equal(4, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            key(MyKeycode.DPAD_UP);
            // Up goes back to the previous radio channel.
            Assert.Equal(2, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
            // Leaves the TV panel for the tests that follow.
            SwitchTo(ERightSideMode.TvPanel);
        }

        [Fact]
        public void SchedulerList_ShowsTheTasks_AndDeletingOneRemovesItAndItsJob()
        {
            // The folder the job files are written to, handed on through SCHTASKS_DIR.
            string jobs = Path.Combine(_P.Folder, "schtasks");
            Directory.CreateDirectory(jobs);
            Environment.SetEnvironmentVariable("SCHTASKS_DIR", jobs);
            // A stub folder found five levels above the test binaries' folder; put first on PATH,
            // a program named schtasks is looked up there before anywhere else.
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/schtasks"));
            // Prepends only once, so repeated runs in one process do not keep growing PATH.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stub))
                Environment.SetEnvironmentVariable("PATH", stub + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // Three days on at the current UTC hour with the minutes dropped: if it is 14:37 now,
            // the task is at 14:00 then.
            DateTime at = DateTime.UtcNow.AddDays(3).Date.AddHours(DateTime.UtcNow.Hour);
            // The tasks as the scheduler keeps them, each with its job in the OS, read as at a start.
            File.WriteAllText(Path.Combine(FileSystem.GetDefaultAppDataFolder().GetPath(), CPCScheduler.FileName), "<Scheduler>" +
                $"<Task type='eChangeChannel' start='{at:yyyy-MM-ddTHH:mm:ssZ}' duration='30' channel='1'/>" +
                $"<Task type='eChangeChannel' start='{at.AddMinutes(-7):yyyy-MM-ddTHH:mm:ssZ}' duration='45' channel='2'/></Scheduler>");
            // The job of the channel-1 task, named after its start to the minute; the test checks
            // that deleting the task removes this file.
            string newsJob = Path.Combine(jobs, "PriroRel " + at.ToString("yyyyMMddHHmm") + ".xml");
            File.WriteAllText(newsJob, "<Task/>");
            File.WriteAllText(Path.Combine(jobs, "PriroRel " + at.AddMinutes(-7).ToString("yyyyMMddHHmm") + ".xml"), "<Task/>");
            // A new scheduler reads the task file, as at a start, and replaces the shared instance
            // the list panel uses.
            CPCScheduler._m = new CPCScheduler();
            // Each task is found by its start time, which is unique among the two written here.
            SchedulerItem news = CPCScheduler._m.GetList().Single(i => i.m_UtcStartTime == at);
            SchedulerItem music = CPCScheduler._m.GetList().Single(i => i.m_UtcStartTime == at.AddMinutes(-7));

            // Opens the scheduler's list on the right side.
            SwitchTo(ERightSideMode.Scheduler);
            MyListView list = null;
            // The list's source is one group per day; flattening the groups gives every row in
            // page order.
            Func<List<SchedulerListView.SchedulerItemModel>> rows = () => ((IEnumerable)list.ItemsSource).Cast<IEnumerable>()
                .SelectMany(day => day.Cast<SchedulerListView.SchedulerItemModel>()).ToList();
            // Assigns the list inside the poll; grouping on marks the list as filled with the
            // grouped rows.
            WaitFor(() => (list = Visible<MyListView>(RightView).Single()).IsGroupingEnabled);
            // -1 until the news task's row is found.
            int newsRow = -1, newsGroup = -1;
            ProgramFixture.Ui(() =>
            {
                // Music starts first; each row shows the start, the duration and the channel.
                var mine = rows().Where(r => r._Item == news || r._Item == music).ToList();
                // Other rows may be listed; of the two written here, the channel-2 task comes
                // first, as it starts 7 minutes earlier.
                Assert.Equal(new[] { music, news }, mine.Select(r => r._Item));
                // The news row's group and its place in that group address the cell of the
                // templated list.
                var groups = ((IEnumerable)list.ItemsSource).Cast<IList>().ToList();
                newsGroup = groups.FindIndex(g => g.Contains(mine[1]));
                newsRow = groups[newsGroup].IndexOf(mine[1]);
                var cell = (ViewCell)((ITemplatedItemsList<Cell>)list.TemplatedItems).GetGroup(newsGroup)[newsRow];
                // The cell's texts are the start time as the row model gives it, the duration and
                // the channel's name.
                Assert.Equal(new[] { mine[1].Time, "00:30:00", "News" }, Texts(cell.View));
            });

            // Taps the row as the list itself reports a tap, by group and row.
            ProgramFixture.Ui(() => list.NotifyRowTapped(newsGroup, newsRow, null));
            ProgramFixture.Ui(() =>
            {
                // The last popup dialog in page order is the task's page opened by the tap.
                var page = Visible<PopupBaseUIElementsDlg>(_P.Page).Last();
                Assert.Contains("Channel switch", Texts(page));
                Tap(Visible<TextButtonView>(page).Single(b => b.Text == "Delete"));
            });
            // Waits until the news task's row is gone while the other task's row stays.
            WaitFor(() => rows().Any(r => r._Item == music) && !rows().Any(r => r._Item == news));
            // Deleting the task removes its job file too.
            Assert.False(File.Exists(newsJob));
            // A fresh scheduler reading the task file no longer has the task, so the delete was
            // saved.
            Assert.DoesNotContain(new CPCScheduler().GetList(), i => i.m_UtcStartTime == at);

            // What is left of the test: the page on top, and the other task.
            ProgramFixture.Ui(() =>
            {
                // Closes the task's page if it is still up, so the next test starts without it.
                if (Visible<PopupBaseUIElementsDlg>(_P.Page).Any())
                    _P.Window.DispatchKeyEvent(new UICKeyEventArgs(MyKeycode.BACK, true));
            });
            // Removes the other task too, so the shared scheduler keeps none of this test's tasks.
            CPCScheduler._m.Delete(music);
        }

        [Fact]
        public void DescriptionPanel_ShownOverTheTv_KeepsItsCellWhenTheGuideSetsTheMenuBeside()
        {
            // The window and its layout manager are read once; their fields are used on the UI
            // thread.
            var w = _P.Window;
            var layout = (PanelsLayoutManagerForms)w.PanelsLayout;
            try
            {
                ProgramFixture.Ui(() =>
                {
                    // The order matters: the panel is shown over the TV with no menu, and only
                    // then does the guide set the menu beside it.
                    w.IUIMainApi_SwitchMode(UIC.LeftSide.ELeftSideMode.None, ERightSideMode.TvPanel, null);
                    w.ChRightDescriptionPanelManager.SetVisible(true, false);
                    w.IUIMainApi_SwitchMode(UIC.LeftSide.ELeftSideMode.Epg, ERightSideMode.TvPanel, null);
                });
                ProgramFixture.Ui(() =>
                {
                    // The OSD's column, as when the panel is shown with the menu beside; the OSD keeps the height.
                    Assert.Equal(2, Grid.GetColumn(layout._RightDescriptionLayout));
                    Assert.Equal(0, Grid.GetRow(layout._RightDescriptionLayout));
                    Assert.Equal(720, layout._OsdParentPanel.Height);
                });
            }
            finally
            {
                // Hides the panel and goes back to the TV without a menu, even if the checks
                // failed.
                ProgramFixture.Ui(() =>
                {
                    w.ChRightDescriptionPanelManager.SetVisible(false, false);
                    w.IUIMainApi_SwitchMode(UIC.LeftSide.ELeftSideMode.None, ERightSideMode.TvPanel, null);
                });
            }
        }

        [Fact]
        public void RightOptionsPanel_ShowsItsPage()
        {
            // Admin mode shows the options panel with its information page.
            SwitchTo(ERightSideMode.Admin);
            ProgramFixture.Ui(() =>
            {
                List<string> texts = Texts(RightView);
                // The page's first text is its heading, and it counts the four channels of the
                // fixture's data.
                Assert.Equal("Info and about", texts[0]);
                Assert.Contains("Channels: 4", texts);
            });

            // A left side page shown on the right takes the parameters it is given.
            ProgramFixture.Ui(() => Right.LeftSideShowOnRight(UIC.LeftSide.ELeftSideMode.PopupMessageBox, new DlgPanelInitParams { Caption = "Note", DialogText = "Saved" }));
            // The caption and the dialog text given in the parameters are the first two texts
            // shown.
            ProgramFixture.Ui(() => Assert.Equal(new[] { "Note", "Saved" }, Texts(RightView).Take(2)));
            // Leaves the TV panel for the tests that follow.
            SwitchTo(ERightSideMode.TvPanel);
        }

        /// <summary>
        /// An engine that reports both the equalizer and the spectrum as possible and has no
        /// player.
        /// </summary>
        class SpectrumEngine : IBaseEngine
        {
            public bool Engine_IsEqualizerPossible(out bool spectrumPossible) { spectrumPossible = true; return true; }
            public BaseUIPlayerImplementation GetPlayer() { return null; }
        }

        [Fact]
        public void TvEqualizer_RightFromTheCaptionGoesToTheSpectrumButton_ElseToTheBands()
        {
            // Channel 1 is the TV channel; the engine in use is saved so that finally can restore
            // it.
            Play(1);
            SwitchTo(ERightSideMode.TvPanel);
            IBaseEngine engine = Main.Engines.Current;
            try
            {
                // Opens the equalizer over the TV the same way the program's simple command does.
                ProgramFixture.Ui(() => _P.Window.IUIMainApi_SendSimpleCommand(UIC.AppWindows.EUICSimpleCommands.ShowEqualizerPanel));
                FocusableCaptionLabel caption = null;
                View spectrumButton = null;
                // Finds the caption, checks that bands are shown, and takes the last child of the
                // caption's row as the spectrum button; the assignments inside feed the later
                // checks.
                Func<bool> shown = () => (caption = Visible<FocusableCaptionLabel>(_P.Page).SingleOrDefault(l => (l.Text ?? "").StartsWith("EQ: "))) != null
                    && Visible<EqBandView>(_P.Page).Any() && (spectrumButton = ((StackLayout)caption.Parent).Children.Last()) != null;
                // Focuses the caption, then presses and releases Right on it.
                Action right = () =>
                {
                    _P.Window.FocusManager.DoRequestFocus(caption);
                    _P.Window.DispatchKeyEvent(new UICKeyEventArgs(MyKeycode.DPAD_RIGHT, true));
                    _P.Window.DispatchKeyEvent(new UICKeyEventArgs(MyKeycode.DPAD_RIGHT, false));
                };
                // The player reports no spectrum: no button, Right goes to the last band.
                WaitFor(() => shown() && !spectrumButton.IsVisible);
                // With no spectrum button shown, Right from the caption lands on the last band,
                // seen by its focused background.
                ProgramFixture.Ui(() =>
                {
                    right();
                    Assert.Equal(ProgSharedRes.MyColors.FocusedColor, Visible<EqBandView>(_P.Page).Last().BackgroundColor);
                });

                // An engine with a spectrum: Right goes to its button, not on to the bands.
                Main.Engines.Current = new SpectrumEngine();
                // The panel follows the swapped engine and shows the button; the poll waits for
                // that.
                WaitFor(() => shown() && spectrumButton.IsVisible);
                ProgramFixture.Ui(() =>
                {
                    // Notes any focus request on the last band, so that passing through it to the
                    // button would be caught.
                    bool bandFocused = false;
                    Visible<EqBandView>(_P.Page).Last().FocusChangeRequested += (s, e) => bandFocused = true;
                    right();
                    Assert.Equal(ProgSharedRes.MyColors.FocusedColor, spectrumButton.BackgroundColor);
                    Assert.False(bandFocused);
                });
            }
            finally
            {
                // Puts the saved engine back and closes the OSD, even if the checks failed.
                Main.Engines.Current = engine;
                ProgramFixture.Ui(() => _P.Window.OSD.IOSDPanelOwner_Close());
            }
        }

        [Fact]
        public void RadioEqualizer_InALowWindowKeepsItsButtonsRowInside()
        {
            // Channel 2 is radio, so the radio panel shows its equalizer.
            Play(2);
            try
            {
                // A page only 420 high, lower than the fixture's 720.
                ProgramFixture.Ui(() => _P.Page.Layout(new Rectangle(0, 0, 1280, 420)));
                // Through the TV panel, so the radio panel is entered anew under the low layout.
                SwitchTo(ERightSideMode.TvPanel);
                SwitchTo(ERightSideMode.RadioPanel);
                // Waits for the bands and for the caption to have a height, which it gets only
                // once laid out.
                WaitFor(() => Visible<EqBandView>(RightView).Any() && Visible<FocusableCaptionLabel>(RightView).Single().Height > 0);
                ProgramFixture.Ui(() =>
                {
                    // The caption's parent is the row of buttons, and that row's parent is the
                    // panel's grid.
                    var buttons = (View)Visible<FocusableCaptionLabel>(RightView).Single().Parent;
                    var grid = (Grid)buttons.Parent;
                    // The row's bottom must not pass the grid's height less its bottom padding.
                    Assert.True(buttons.Bounds.Bottom <= grid.Height - grid.Padding.Bottom, buttons.Bounds + " in " + grid.Bounds);
                });
            }
            finally
            {
                // Puts back the fixture's 1280x720 layout and the TV panel, even if the check
                // failed.
                ProgramFixture.Ui(() => _P.Page.Layout(new Rectangle(0, 0, 1280, 720)));
                SwitchTo(ERightSideMode.TvPanel);
            }
        }

        [Fact]
        public void TvPanel_AStreamingEngineMadeTwiceShowsOneChromecastLabel()
        {
            // The label is checked on the TV panel.
            SwitchTo(ERightSideMode.TvPanel);
            // The engine's event, as an engine that plays to a Chromecast raises it.
            var created = (Action<bool, EPlaybackEngineType>)typeof(Main).GetField("OnCreatePlaybackEngine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            // Counts the labels whose text is the streaming device's name.
            Func<int> labels = () => Texts(RightView).Count(t => t == "Chromecast");
            // Raising the creation event twice with the streaming type must still leave a single
            // label.
            ProgramFixture.Ui(() => { created(true, EPlaybackEngineType.PureStreaming); created(true, EPlaybackEngineType.PureStreaming); });
            ProgramFixture.Ui(() => Assert.Equal(1, labels()));
            // Creating a LibVLC player removes the label.
            ProgramFixture.Ui(() => created(true, EPlaybackEngineType.LibVlcPlayer));
            ProgramFixture.Ui(() => Assert.Equal(0, labels()));
        }

        [Fact]
        public void TimeshiftSwipe_MovesByTheDragFromWhereItBegan()
        {
            // A fixed UTC start, so the expected time does not depend on the clock.
            var begin = new DateTime(2026, 12, 13, 20, 0, 0, DateTimeKind.Utc);
            ProgramFixture.Ui(() =>
            {
                // The timeshift window the swipe moves the playback time in.
                var window = UIC.OSD.Timeshift.TimeShiftTimeWindow._m;
                // 100 minutes buffered, playing at minute 50; a drag of a tenth of the screen's width.
                window.SetTimes(begin, begin.AddMinutes(100), begin.AddMinutes(50), 1);
                // A swipe that begins at x 400.
                var swipe = new RightSideForms.SwipeActions.TimeshiftSwipe(400, 0, false);
                swipe.OnMove(400 + (float)_P.Window.DisplayState.ScreenWidthDip / 10, 0);
                // A drag of a tenth of the screen's width moves a tenth of the 100 buffered
                // minutes: 50 + 10 = 60, within a second.
                Assert.Equal(begin.AddMinutes(60), window.GetTimes().UtcCurrentTime, TimeSpan.FromSeconds(1));
                // Ends the swipe, so later tests start without one.
                swipe.OnCancel();
            });
        }

        [Fact]
        public void PictureInPictureInfo_ShowsTheChannelAndItsState()
        {
            // Channel 3 has an empty source in the fixture's data.
            Play(3);
            SwitchTo(ERightSideMode.TvPanel);
            SwitchTo(ERightSideMode.VsAdditionPanel);
            // The panel shows the channel's number and name, then the error, and no other text.
            WaitFor(() => Texts(RightView).SequenceEqual(new[] { "3. Broken", "The channel has no source" }));
            // The error line, the last label, is drawn in the error color.
            ProgramFixture.Ui(() => Assert.Equal(ProgSharedRes.MyColors.ErrorColor, Visible<Label>(RightView).Last().TextColor));

            Play(1);
            // Waits for the panel to follow the play, then for its two lines.
            WaitFor(() => Texts(RightView).Count == 2);
            ProgramFixture.Ui(() =>
            {
                List<string> texts = Texts(RightView);
                Assert.Equal("1. News", texts[0]);
                // The second line ends with the programme on now: in the fixture's data it began
                // 30 minutes ago and lasts 60.
                Assert.EndsWith("Morning show", texts[1]);
            });
            SwitchTo(ERightSideMode.TvPanel);
        }

        [Fact]
        public void EqualizerSettings_ComeBackAfterARestart_AndTheUserPresetGivesTheUserValues()
        {
            // Plays the radio channel 2 so there is an equalizer to set.
            Play(2);
            bool possible;
            IEqualizerImplementation eq = Main.GetEqualizer(false, out possible);
            short current, min, max;
            EqualizerPreset pop = eq.GetPressets(out current).Single(p => p.Name == "Pop");
            // The settings file in the app's data folder, removed in finally.
            string ini = Path.Combine(FileSystem.GetDefaultAppDataFolder().GetPath(), "UIOptions.ini");
            try
            {
                // Values set by hand, then a preset chosen: the preset is what is kept.
                var user = new List<short> { 3, -2, 1, 0, 0, 0, 0, 0, 0, 4 };
                // Sets the user values by hand, then a preset; both are written by the save.
                UIC.Options.UserPresetValues = user;
                UIC.Options.EqualizerPreset = pop.ID;
                ShortFunctions.SaveAllSettings();
                // Clears both in memory, so the asserts below can only pass on what the load read
                // back.
                UIC.Options.EqualizerPreset = 0;
                UIC.Options.UserPresetValues = null;
                ShortFunctions.LoadAllSettings(false);
                Assert.Equal(pop.ID, UIC.Options.EqualizerPreset);
                // The user values come back with the preset, though the preset is the one in use.
                Assert.Equal(user, UIC.Options.UserPresetValues);

                // Choosing the user preset after another preset gives the stored user values to
                // the engine.
                eq.SetPreset(pop.ID);
                eq.SetPreset(Equalizer.UserPresetID);
                Assert.Equal(user, eq.GetBandsValues(out min, out max));
            }
            finally
            {
                // Removes the file, so later loads do not read these values.
                File.Delete(ini);
            }
        }
    }
}
