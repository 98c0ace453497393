/*
 * Tests the start and the app-wide services around it on the same shared program: the loading
 * manager's registration state and branding text, the main page's header, menu and window buttons,
 * the scheduler listed from its file, the zoom OSD, and the settings and volume kept in the data
 * folder's ini file. Registration tests make new LoadingManager instances and run only their first
 * pre-initialisation on the UI thread, with the billing state and a branded build set before;
 * Restore puts the defaults back and saves the settings. UI tests drive the page with WindowMouse
 * events, direct tap recognizer calls and key events inside ProgramFixture.Ui, and in finally
 * blocks go back to the TV panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CPC.Customization;
using CPC.Engines;
using CPC.PlatformDepended;
using CPC.Scheduler;
using PriroRel.FtvAppWindows.AppHeaderTopMenu;
using PriroRel.MyViews;
using PriroRel.MyViews.Skia;
using PriroRel.PlatformDependedCode;
using PriroRel.PopupDialogs;
using PriroRel.RightSideForms;
using PriroRel.UIElements;
using PriroRel.WPF.Code;
using UIC;
using UIC.Actions;
using UIC.Actions.Items;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.OSD;
using UIC.RightSide;
using Xamarin.Forms;
using Xunit;
using ERegState = CPC.PlatformDepended.IAppBilling.ERegState;

namespace PriroRel.App.Tests
{
    /// <summary>
    /// Shares the started program with the other classes of the collection, one test after another.
    /// </summary>
    [Collection("Program")]
    public class StartTests
    {
        /// <summary>
        /// The started program, shared with the other test classes.
        /// </summary>
        readonly ProgramFixture _P;

        /// <summary>
        /// xUnit passes in the collection's one fixture instance.
        /// </summary>
        public StartTests(ProgramFixture p)
        {
            _P = p;
        }

        [Fact]
        public void Start_BuildsTheMainPageWithTheTvAndItsFirstChannel()
        {
            // The fixture starts unpaid: an expired trial, and the loader marks that the splash
            // must wait.
            Assert.Equal(CPC.PlatformDepended.IAppBilling.ERegState.ExpiredTrial, _P.Loading.RegState);
            Assert.True(_P.Loading.bNeedDelay);
            // The fixture's window is the program's main window.
            Assert.Same(_P.Window, UIC.AppWindows.AppWindowsManager.MainWindow);
            Assert.Equal(ERightSideMode.TvPanel, _P.Window.RightSideManager.RightSideMode);
            // The first channel of the fixture's data plays after the start.
            Assert.Equal(1, CurrentChannelStore.UI_GetCurrent_Channel().m_Number);
        }

        [Fact]
        public void MainPage_SizedAsTheHostShowsItBeforeItsWindowIsMade_TakesTheSize()
        {
            ProgramFixture.Ui(() =>
            {
                // A page made outside a window, as the host may show it before its window exists.
                var page = new PriroRel.FtvAppWindows.AppMainWindowContentPage();
                page.Layout(new Rectangle(0, 0, 1280, 720));
                Assert.Equal(1280, page.Width);
            });
        }

        [Fact]
        public void Registration_LicenceOptionBeforeBilling_HideFlagsMakeItInApp_BrandsShowPoweredBy()
        {
            try
            {
                // A trial state with 12 days left, set before the pre-initialisation reads it.
                AppBilling.SetStateForTest(ERegState.TrialLicense, 12);
                LoadingManager l = PreInit();
                Assert.Equal(ERegState.TrialLicense, l.RegState);
                Assert.Equal(12, l.TrialDays);
                // The default branding gives no powered-by line.
                Assert.Null(l.PoweredText);

                // The licence option counts as the program sets it; a line in the settings file
                // does not set it.
                Options.ProVersionRegistred = Options.EProVersionRegistredState.LicenseForUpdateFromMK;
                // The licence option set in code turns the state into an activated licence update.
                Assert.Equal(ERegState.Activated_LicenseUpdate, PreInit().RegState);
                Options.ProVersionRegistred = Options.EProVersionRegistredState.None;
                CPC.UIOptions.Ini.WriteString("Options", "ProVersionRegistred", "LicenseForUpdateFromMK");
                // The same value written only into the settings file leaves the trial state.
                Assert.Equal(ERegState.TrialLicense, PreInit().RegState);

                // An expired trial, with a branded build that hides the registrations and a set
                // original name.
                AppBilling.SetStateForTest(ERegState.ExpiredTrial, 0);
                Manager.OrigenalAppName = "CityTV";
                Manager.Current = new Build(BaseCustom.EHideFlags.Registrations, "");
                l = PreInit();
                // Hiding registrations gives the in-app state, whatever the billing state.
                Assert.Equal(ERegState.InApp, l.RegState);
                // Such a build shows the powered-by line.
                Assert.StartsWith("Powered by ProgTV", l.PoweredText);

                // A build that hides the freemium ads and the space also gets the in-app state,
                // but no powered-by line.
                Manager.Current = new Build(BaseCustom.EHideFlags.FreemiumAds | BaseCustom.EHideFlags.Space, "");
                l = PreInit();
                Assert.Equal(ERegState.InApp, l.RegState);
                Assert.Null(l.PoweredText);
            }
            finally
            {
                // Puts the billing state, branding and options back, even if an assert failed.
                Restore();
            }
        }

        [Fact]
        public void RegistrationBanner_OpensTheProPageInTrialStates_OtherwiseAsksForRegistration()
        {
            try
            {
                // Three trial-like states and the registered state.
                foreach (ERegState state in new[] { ERegState.TrialLicense, ERegState.ExpiredTrial, ERegState.Forgotten, ERegState.Registered })
                {
                    // A different page per state, so each iteration's opened address can be told
                    // apart.
                    string url = "https://www.tvvendor.example/pro/" + state;
                    Manager.Current = new Build(0, url);
                    AppBilling.SetStateForTest(state, 3);
                    // Cleared first, so each iteration checks only what this banner click set.
                    Options.g_NeedRegistrationAfterStart = false;
                    PreInit().DoRegBannerClick();
                    // Every state but Registered counts as trial here: its click opens the build's
                    // pro page and does not ask for registration.
                    bool trial = state != ERegState.Registered;
                    Assert.Equal(trial, Forms.LastOpenedUri == new Uri(url));
                    Assert.Equal(!trial, Options.g_NeedRegistrationAfterStart);
                }

                // A build without a pro page asks for the registration in the trial too.
                Manager.Current = new Build(0, "");
                // The same trial state, but the build has no pro page.
                AppBilling.SetStateForTest(ERegState.ExpiredTrial, 0);
                Options.g_NeedRegistrationAfterStart = false;
                // The last opened address before the click; it must stay the same object, so
                // nothing new was opened.
                Uri last = Forms.LastOpenedUri;
                PreInit().DoRegBannerClick();
                Assert.Same(last, Forms.LastOpenedUri);
                // Instead the registration is asked for after the start.
                Assert.True(Options.g_NeedRegistrationAfterStart);
            }
            finally
            {
                Restore();
            }
        }

        [Fact]
        public void HeaderTvAndRadioItems_SwitchTheWindowsMode()
        {
            // The window is read once; its methods are called on the UI thread.
            var w = _P.Window;
            try
            {
                ProgramFixture.Ui(() =>
                {
                    // The TV with no menu fills the screen, so the header is hidden.
                    w.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, null);
                    // The TV shows full screen: the header shows only under the pointer.
                    Assert.DoesNotContain(ProgramFixture.Visible(_P.Page).OfType<MyTopMenuBarItem>(), i => i.Text == "Radio");
                    // A move near the top of the page, at y 5, shows the header.
                    WindowMouse.OnMouse(w, 600, 5, EMyTouchAction.Move);
                    Tap(ProgramFixture.Visible(_P.Page).OfType<MyTopMenuBarItem>().Single(i => i.Text == "Radio"));
                    // The header's Radio item switches the right side to the radio panel.
                    Assert.Equal(ERightSideMode.RadioPanel, w.RightSideManager.RightSideMode);
                });
                // A second UI call, after the radio panel has been built from the queued work.
                ProgramFixture.Ui(() =>
                {
                    // It lists the radio channels.
                    Assert.Contains(ProgramFixture.Visible(_P.Page).OfType<Label>(), l => l.Text == "2 Music");
                    Tap(ProgramFixture.Visible(_P.Page).OfType<MyTopMenuBarItem>().Single(i => i.Text == "TV"));
                    // The TV item switches back.
                    Assert.Equal(ERightSideMode.TvPanel, w.RightSideManager.RightSideMode);
                });
            }
            finally
            {
                // Closes any popups and moves the pointer out of the window, so the header hides
                // again for the next test.
                ProgramFixture.Ui(() =>
                {
                    PopupDialogsManager.CloseAll();
                    WindowMouse.OnMouse(w, -1, -1, EMyTouchAction.Leave);
                });
            }
        }

        [Fact]
        public void HeaderSchedulerListsTheTasksOfItsFile_ToolbarMenuZoomShowsTheZoomOsd()
        {
            var w = _P.Window;
            // The scheduler's file in the app's data folder; its folder is made first, as it may
            // not exist yet.
            string file = Path.Combine(FileSystem.GetDefaultAppDataFolder().GetPath(), CPCScheduler.FileName);
            // Two days on at 20:00 UTC, so both tasks lie in the future.
            DateTime at = DateTime.UtcNow.Date.AddDays(2).AddHours(20);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<Scheduler>" +
                $"<Task type='eChangeChannel' start='{at:yyyy-MM-ddTHH:mm:ssZ}' duration='30' channel='1'/>" +
                $"<Task type='eChangeChannel' start='{at.AddHours(-3):yyyy-MM-ddTHH:mm:ssZ}' duration='90' channel='2'/></Scheduler>");
            // The file is read anew, as at a start.
            CPCScheduler._m = new CPCScheduler();
            try
            {
                // Starts from the TV with no popups, shows the header with the pointer at the top
                // and taps its Scheduler item.
                ProgramFixture.Ui(() =>
                {
                    PopupDialogsManager.CloseAll();
                    w.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, null);
                    WindowMouse.OnMouse(w, 600, 5, EMyTouchAction.Move);
                    Tap(ProgramFixture.Visible(_P.Page).OfType<MyTopMenuBarItem>().Single(i => i.Text == "Scheduler"));
                });
                // Null until the list is read; the loop sleeps 100 ms between tries, up to 50
                // tries, until rows are listed.
                List<string> rows = null;
                for (int i = 0; i < 50 && !(rows?.Count > 0); i++, Thread.Sleep(100))
                    ProgramFixture.Ui(() => rows = ((IEnumerable)ProgramFixture.Visible(_P.Page).OfType<MyListView>().Single().ItemsSource).Cast<IEnumerable>()
                        .SelectMany(day => day.OfType<SchedulerListView.SchedulerItemModel>()).Select(r => r.Caption + " " + r.Duration).ToList());
                // The channel-2 task starts three hours earlier, so it is listed first; each row
                // gives the channel's name and the duration.
                Assert.Equal(new[] { "Music 01:30:00", "News 00:30:00" }, rows);
                // The back button returns to the TV panel.
                ProgramFixture.Ui(() => Tap(ProgramFixture.Visible(_P.Page).OfType<TopButtonBackButton>().Single()));
                Assert.Equal(ERightSideMode.TvPanel, w.RightSideManager.RightSideMode);

                // Set before the OSD is shown, so its zoom page shows this value.
                ZoomIn.SetZoom(120);
                ProgramFixture.Ui(() =>
                {
                    // The pointer leaves the window first, so the header is hidden when the OSD
                    // shows.
                    WindowMouse.OnMouse(w, -1, -1, EMyTouchAction.Leave);
                    w.OSD.Show(EOSDMode.ManualChannelInfo);
                });
                // Opens the channel's context menu, then taps the row whose first label is Zoom.
                ProgramFixture.Ui(() => Tap(ProgramFixture.Visible(_P.Page).OfType<UIElements.TopButtonChannelOrPlaybackContextMenu>().Single()));
                ProgramFixture.Ui(() => Tap(ProgramFixture.Visible(_P.Page).OfType<FocusableGrid>().Single(r => ProgramFixture.Visible(r).OfType<MyLabel>().FirstOrDefault()?.Text == "Zoom")));
                ProgramFixture.Ui(() =>
                {
                    Assert.Equal(EOSDMode.Zoom, w.OSD.Mode);
                    var zoom = ProgramFixture.Visible(_P.Page).OfType<ZoomCustomView>().Single();
                    // The label beside the zoom view shows the zoom set above.
                    Assert.Equal("120%", ((StackLayout)zoom.Parent).Children.OfType<Label>().Single().Text);
                    // BACK closes the zoom OSD.
                    w.DispatchKeyEvent(new UICKeyEventArgs(MyKeycode.BACK, true));
                    Assert.Equal(EOSDMode.None, w.OSD.Mode);
                });
            }
            finally
            {
                // Puts the zoom back, removes the file and reads the scheduler anew without it,
                // even if an assert failed.
                ZoomIn.SetZoom(100);
                File.Delete(file);
                CPCScheduler._m = new CPCScheduler();
                ProgramFixture.Ui(() => WindowMouse.OnMouse(w, -1, -1, EMyTouchAction.Leave));
            }
        }

        [Fact]
        public void MenuPanel_ResizesByDragOnItsEdge_WithinItsBounds()
        {
            var w = _P.Window;
            // Gives 0 until the menu's place has been found.
            Func<double> menu = () => 0;
            try
            {
                // The guide on both sides, so the left menu is shown with its edge to drag.
                ProgramFixture.Ui(() => w.IUIMainApi_SwitchMode(ELeftSideMode.Epg, ERightSideMode.Epg, null));
                ProgramFixture.Ui(() =>
                {
                    // The menu's place is found by its debug name; its width is the menu's width.
                    View place = ProgramFixture.Visible(_P.Page).OfType<DefaultFrameworkGrid>().Single(v => v.Debug == "LeftPanelMenuPlace");
                    menu = () => Math.Round(place.Width);
                    // 384 is 0.3 of the page's 1280 width, the landscape share finally sets back.
                    Assert.Equal(384, menu());
                    // A press away from the edge moves nothing.
                    Drag(w, 200, 640);
                });
                ProgramFixture.Ui(() =>
                {
                    Assert.Equal(384, menu());
                    // A drag from the edge at 384 to 640 makes the menu 640 wide.
                    Drag(w, 384, 640);
                });
                ProgramFixture.Ui(() =>
                {
                    // Each drag is checked in the next UI call, after the resize has been handled.
                    Assert.Equal(640, menu());
                    Drag(w, 640, 10);
                });
                ProgramFixture.Ui(() =>
                {
                    // The drag to 10 stops at 128, a tenth of the 1280 width.
                    Assert.Equal(128, menu());
                    Drag(w, 128, 1270);
                });
                // The drag to 1270 stops at 1152, nine tenths of the width.
                ProgramFixture.Ui(() => Assert.Equal(1152, menu()));
            }
            finally
            {
                ProgramFixture.Ui(() =>
                {
                    // Puts back the landscape share of 0.3 and the TV panel, even if an assert
                    // failed.
                    DisplayState.SetMenuWidth(w, UIC.AppWindows.PanelsLayoutManager.EMenuWidthMode.Landscape, 0.3f);
                    w.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, null);
                });
            }
        }

        [Fact]
        public void WindowButtons_ReachTheWindowsOsApi()
        {
            var w = _P.Window;
            // The window's own OS API, restored in finally.
            IFtvOsWindowApi old = w.OsWindowApi;
            var os = new OsWindow();
            try
            {
                ProgramFixture.Ui(() =>
                {
                    // As the host's window joins itself to the page's window.
                    w.OsWindowApi = os;
                    // Both of the window's API fields take the stub, so every button reaches it.
                    w.PlatformDependedWindowApi = os;
                    // The radio panel is shown while the header's buttons are tapped.
                    w.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.RadioPanel, null);
                });
                ProgramFixture.Ui(() =>
                {
                    Tap(ProgramFixture.Visible(_P.Page).OfType<TopButtonWindowMinimization>().First());
                    // Minimising reaches the OS window's minimise.
                    Assert.Equal("minimize", string.Join(",", os.Calls));
                    Tap(ProgramFixture.Visible(_P.Page).OfType<TopButtonWindowFullscreen>().First());
                    Tap(ProgramFixture.Visible(_P.Page).OfType<TopButtonWindowFullscreen>().First());
                    // The first tap sets full screen; the stub then reports that mode, so the
                    // second tap sets it back to normal.
                    Assert.Equal("minimize,FullScreen,Normal", string.Join(",", os.Calls));
                    Tap(ProgramFixture.Visible(_P.Page).OfType<TopButtonWindowClose>().First());
                    // The close button reaches the window's asynchronous close.
                    Assert.Equal("minimize,FullScreen,Normal,close", string.Join(",", os.Calls));
                });
            }
            finally
            {
                ProgramFixture.Ui(() =>
                {
                    // Puts back the window's own API and the TV panel, even if an assert failed.
                    w.OsWindowApi = old;
                    w.PlatformDependedWindowApi = old;
                    w.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, null);
                });
            }
        }

        [Fact]
        public void Settings_AreSavedToTheDataFolder_AndLoadedFromThem()
        {
            // The fixture's command line makes this data folder the one the settings are saved in.
            string file = Path.Combine(_P.Folder, "data", "UIOptions.ini");
            try
            {
                // Two options set before the save: one that is written, one that is not.
                Options.ColorScheme = Options.EColorScheme.LightGreen;
                Options.g_NeedRegistrationAfterStart = true;
                ShortFunctions.SaveAllSettings();
                var saved = new Tools.IniFile(file);
                // The colour scheme is written by its enum name.
                Assert.Equal("LightGreen", saved.ReadString("Options", "ColorScheme", null));
                // The registration flag is not written to the file at all.
                Assert.Null(saved.ReadString("Options", "g_NeedRegistrationAfterStart", null));

                Options.ColorScheme = Options.EColorScheme.Dark;
                // Loading replaces the scheme set in memory with the saved one.
                ShortFunctions.LoadAllSettings(false);
                Assert.Equal(Options.EColorScheme.LightGreen, Options.ColorScheme);
            }
            finally
            {
                // Sets the defaults back and saves them, so the file holds them for later tests.
                Options.ColorScheme = Options.EColorScheme.Dark;
                Options.g_NeedRegistrationAfterStart = false;
                ShortFunctions.SaveAllSettings();
            }
        }

        [Fact]
        public void VolumeAndMute_SetByTheUser_AreSavedAndGivenToTheEngineAtTheNextStart()
        {
            string file = Path.Combine(_P.Folder, "data", "UIOptions.ini");
            try
            {
                ProgramFixture.Ui(() =>
                {
                    // From 100, two wheel steps down, then the mute toggle.
                    Audio._m.SetVolume(100);
                    _P.Window.OnGlobalMouseWheelHook(-120);
                    _P.Window.OnGlobalMouseWheelHook(-120);
                    ActionsManager._m.Execute(EAction.VodToggleMuteFullVolume);
                });
                // Saved outside the UI call, after the changes above have been made.
                ShortFunctions.SaveAllSettings();
                var saved = new Tools.IniFile(file);
                // Each wheel step lowers the volume by 5: 100 - 2 x 5 = 90.
                Assert.Equal("90", saved.ReadString("CpcEnginesOptions", "Volume100", null));
                Assert.Equal("True", saved.ReadString("CpcEnginesOptions", "Mute", null));

                // The next start: the engine's sound as it begins, the settings read, the engine's
                // UI player made.
                ProgramFixture.Ui(() =>
                {
                    // The options take the values an engine starts with, so only a load of the
                    // file can bring back 90 and mute.
                    CPC.Engines.Settings.CpcEnginesOptions.Volume100 = 100;
                    CPC.Engines.Settings.CpcEnginesOptions.Mute = false;
                    // The engine reports its sound as it begins: volume 100, not muted.
                    Audio._m.OnStart(100, false, 5);
                    ShortFunctions.LoadAllSettings(false);
                    // Making the UI player for the current graph must hand the loaded volume and
                    // mute to the engine.
                    EnginesCreator._m.CreatePlayerForProgEngineManager((CPC.Engines.ProgEngine.MeldaTraGraph)Main.GetCurrentGraph(), CPC.Engines.ProgEngine.IEnginePlatformApi.g_EnginePlatformApi);
                    Assert.Equal(90, Audio._m.Volume);
                    // The saved volume and mute win over the engine's starting values.
                    Assert.True(Audio._m.bMute);
                });
            }
            finally
            {
                // Unmutes and sets 100, then saves, so later tests start from full sound.
                ProgramFixture.Ui(() => { Audio._m.SetMute(false); Audio._m.SetVolume(100); });
                ShortFunctions.SaveAllSettings();
            }
        }

        /// <summary>
        /// A new loading, pre-initialised as the host does it on its UI thread.
        /// </summary>
        static LoadingManager PreInit()
        {
            // Only the first pre-initialisation runs, which sets the registration state and the
            // branding text the tests read.
            var l = new LoadingManager();
            ProgramFixture.Ui(l.First_PrePreInit);
            return l;
        }

        static void Restore()
        {
            // The defaults: an expired trial, the base branding with its original name, and both
            // registration options cleared.
            AppBilling.SetStateForTest(ERegState.ExpiredTrial, 0);
            Manager.Current = new BaseCustom();
            Manager.OrigenalAppName = "ProgTV";
            Options.ProVersionRegistred = Options.EProVersionRegistredState.None;
            Options.g_NeedRegistrationAfterStart = false;
            // Saved, so the settings file also holds the defaults.
            ShortFunctions.SaveAllSettings();
        }

        /// <summary>
        /// The mouse pressed at x on the menu's height, moved to toX and let go.
        /// </summary>
        static void Drag(PriroRel.FtvAppWindows.AppWindowForms w, double x, double toX)
        {
            // Press, move and release at y 300, a height where the menu is.
            WindowMouse.OnMouse(w, x, 300, EMyTouchAction.Down);
            WindowMouse.OnMouse(w, toX, 300, EMyTouchAction.Move);
            WindowMouse.OnMouse(w, toX, 300, EMyTouchAction.Up);
        }

        static void Tap(View v)
        {
            // Calls each tap recognizer of the view directly, without hit testing.
            foreach (TapGestureRecognizer g in v.GestureRecognizers.OfType<TapGestureRecognizer>())
                g.SendTapped(v);
        }

        /// <summary>
        /// A branded build: what it hides, and where its pro version is sold.
        /// </summary>
        class Build : BaseCustom
        {
            /// <summary>
            /// The flags the build hides; 0 hides nothing.
            /// </summary>
            readonly EHideFlags _Hide;
            /// <summary>
            /// The pro page's address; empty means the build has none.
            /// </summary>
            readonly string _Url;

            public Build(EHideFlags hide, string url)
            {
                _Hide = hide;
                _Url = url;
            }

            public override bool IsHide(EHideFlags flag)
            {
                // True if any bit of the asked flag is among the hidden ones.
                return (_Hide & flag) != 0;
            }

            /// <summary>
            /// The address the registration banner opens in trial states.
            /// </summary>
            public override string ProVersionUrl { get { return _Url; } }
        }

        /// <summary>
        /// The OS window, which notes what the page asks of it.
        /// </summary>
        class OsWindow : IFtvOsWindowApi
        {
            /// <summary>
            /// The calls in the order the page made them.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            public override void IAppMainWindow_Minimize() { Calls.Add("minimize"); }
            public override void AsyncCloseWindow() { Calls.Add("close"); }
            /// <summary>
            /// Starts at the enum's default value and holds the last mode set.
            /// </summary>
            UIC.UIManager.EAppMainWindowFullScreenMode _Mode;
            public override UIC.UIManager.EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode() { return _Mode; }
            /// <summary>
            /// Keeps the mode, so a later get returns it, and notes the mode's name.
            /// </summary>
            public override void IAppMainWindow_SetFullscreenMode(UIC.UIManager.EAppMainWindowFullScreenMode mode) { _Mode = mode; Calls.Add(mode.ToString()); }
        }
    }
}
