/*
 * Hosts the app's windows inside Xamarin.Forms pages. A ContentPage creates an AppWindowForms
 * through a replaceable factory, shows that window's root panel layout as its content, and turns
 * each size allocation into either a resize call or a rotation call on the window. The main-window
 * page subclass also drives startup, running lifecycle, safe-area setup, window creation, theming
 * and menu init in a fixed order. AppWindowForms builds its OS api, background, focus, side and
 * panel managers in its constructor and routes resize, theme and close events to them. A key-back
 * adapter forwards focus and popup queries, and a manager subclass applies skin and color scheme
 * globally before the base theming step.
 */
using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.FtvAppWindows
{
    using PriroRel.Code;
    using PriroRel.LeftSideForms;
    using PriroRel.MainForm;
    using PriroRel.MyViews;
    using PriroRel.OSD;
    using PriroRel.PlatformDependedCode;
    using PriroRel.PlaybackUI;
    using PriroRel.PopupDialogs;
    using PriroRel.RightSideForms;
    using PriroRel.UIElements;
    using UIC;
    using UIC.AppWindows;
    using static UIC.AppWindows.MultiAppWindow;
    using UIC.Helpers;
    using UIC.LifeCycle;
    using UIC.MultiChannel;
    using UIC.OptionsElements;
    using UIC.PlatformDepended;
    using UIC.PlatformDepended.API;
    using UIC.RightSide;
    using UIC.UIElementModels;
    using static PriroRel.MyViews.NativeGradientBackground;

    /// <summary>
    /// Page that owns one AppWindowForms in MyAppWindow; the field stays null until CreateAppWindow
    /// runs, and FirstInit dereferences it, so CreateAppWindow must come first.
    /// </summary>
    public class AppWindowContentPage : ContentPage
    {
        #region public
        public AppWindowForms MyAppWindow;
        #endregion

        #region

        public AppWindowContentPage()
        {
            BackgroundColor = MyColors.AppBackgroundColor;
        }

        public virtual void FirstInit(IAppWindowHandler windowHandler)
        {
            MyAppWindow.PlatformDependedWindowApi.IAppMainWindow_SetTopmost(TopMostOptions.bTopmost);
        }
        /// <summary>
        /// Builds the window through the static factory, so an assigned replacement factory can
        /// supply a subclass; only the Main id is also registered as the manager's main window, and
        /// the page then shows the window's root panel layout.
        /// </summary>
        public void CreateAppWindow(IAppWindowHandler windowHandler, EWCID id)
        {
            MyAppWindow = AppWindowForms.AppWindowFormsFactory.CreateAppWindow(windowHandler, id, this);
            if (id == EWCID.Main)
            {
                AppWindowsManager.MainWindow = MyAppWindow;
            }

            Content = MyAppWindow.Content;
        }
        #endregion

        #region
        /// <summary>
        /// Last allocated size; -1 until the first allocation.
        /// </summary>
        private double _width = -1;
        private double _height = -1;
        /// <summary>
        /// Orientation seen at the previous allocation: -1 before any, 0 for landscape or locked
        /// orientation, 1 for portrait.
        /// </summary>
        private int _bIsPortretInLastTime = -1;
        private object sizeLock = 1;
        protected override void OnSizeAllocated(double width, double height)
        {
            // Serializes allocations so the stored size and orientation are compared and updated
            // as one step.
            lock (sizeLock)
            {
                var isFirst = _width < 0;
                isFirst = false;
                var bIDSameSize = _width == width && _height == height;
                // A square size counts as landscape, and when orientation changes are disabled
                // every size reports 0, so no rotation is ever detected.
                var bIsPortretInThisTime = (CPC.Customization.GlobalUI.bImpossibleChangeOrientation || width >= height) ? 0 : 1;
                // The -1 start value keeps the first allocation from counting as a rotation.
                var bChangedOrientation = _bIsPortretInLastTime >= 0 && _bIsPortretInLastTime != bIsPortretInThisTime;
                _width = width;
                _height = height;
                _bIsPortretInLastTime = bIsPortretInThisTime;
                // Plain resizes go to OnResize, while a rotation skips it and is handled below.
                // Example: 800x600 then 1024x600 stays at 0, so OnResize(1024, 600) runs; 800x600
                // then 600x800 flips 0 to 1, so only OnOrientationChanged runs.
                if (!bIDSameSize && !isFirst && !bChangedOrientation)
                    MyAppWindow?.OnResize(width, height);

                bool bCanUpdateOrientation = !isFirst && bChangedOrientation;
                base.OnSizeAllocated(width, height);

                if (bCanUpdateOrientation && !bIDSameSize)
                {
                    OnOrientationChanged(width, height);

                }
                else
                {
                    // When no rotation is handled, the display state still refreshes its screen
                    // size, even if the size did not change.
                    if (MyAppWindow != null)
                        MyAppWindow.DisplayState.UpdateScreenSize();
                }
            }

        }
        /// <summary>
        /// The base rotation step only relays to the window; MyAppWindow must already be set.
        /// </summary>
        protected virtual void OnOrientationChanged(double width, double height)
        {
            MyAppWindow.AfterRotate(width, height);
        }
        #endregion
    }

    public class AppMainWindowContentPage : AppWindowContentPage
    {
        /// <summary>
        /// Display state is reset and recreated before the window re-lays out its panels;
        /// multi-channel playback and popups are told afterwards, once the panels match the new
        /// orientation.
        /// </summary>
        protected override void OnOrientationChanged(double width, double height)
        {
            FTVDisplayState.Init2();
            MyAppWindow.DisplayState.OnCreate();
            base.OnOrientationChanged(width, height);
            ProgTVMultiChannelManager._m.OnRotate();
            PopupDialogsManager.OnRotate();
        }
        /// <summary>
        /// Startup order for the main page: the lifecycle is created and OS safe-area params are
        /// set before the window is built; theming follows window creation; base.FirstInit
        /// dereferences MyAppWindow so it must come after CreateAppWindow; start and resume then
        /// run, and menus init last.
        /// </summary>
        public override void FirstInit(IAppWindowHandler windowHandler)
        {
            MainLifeCycle._m.OnCreate(true);

            UIC.PlatformDepended.API.DisplayPlatformApi.SetupSafeAreaAndOtherOSParams();
            CreateAppWindow(windowHandler, EWCID.Main);

            AppWindowsManager._m.ApplySkinAndTheme();
            base.FirstInit(windowHandler);
            ((CpcMainLifeCycle)MainLifeCycle._m).OnStart();
            ((CpcMainLifeCycle)MainLifeCycle._m).OnResume();
            UIC.PlatformDepended.API.Menus.OnMainFormInit();
        }
    }

    public class AppWindowForms : AppWindow
    {
        #region public
        /// <summary>
        /// Static and writable, so another factory can be assigned before pages create windows.
        /// </summary>
        public static IAppWindowFormsFactory AppWindowFormsFactory = new AppWindowFormsFactoryImp();
        private class AppWindowFormsFactoryImp : IAppWindowFormsFactory
        {
            public AppWindowForms CreateAppWindow(IAppWindowHandler windowHandler, EWCID id, AppWindowContentPage cp)
            {
                return new AppWindowForms(windowHandler, id, cp);
            }
        }

        public View Content { get { return FtvPanelsLayout.MainRootLayout; } }
        public AppWindowContentPage AppWindowContentPage { get; private set; }

        /// <summary>
        /// Casts the base PanelsLayout, so it throws if a layout of another type was assigned.
        /// </summary>
        public PanelsLayoutManagerForms FtvPanelsLayout { get { return (PanelsLayoutManagerForms)PanelsLayout; } }
        internal ResizeMenuPanel ResizingMenuManager;
        public FtvBackgroudManager BackgroudManager;
        internal FocusManagerForms FocusManager;
        public IFtvOsWindowApi OsWindowApi;
        #endregion

        #region protected

        /// <summary>
        /// Protected so windows are made through the factory; if the display state has no width yet
        /// (below 1), it is measured before any manager is built.
        /// </summary>
        protected AppWindowForms(IAppWindowHandler windowHandler, EWCID id, AppWindowContentPage cp)
            : base(id)
        {
            OsWindowApi = new IFtvOsWindowApi();
            if (DisplayState.ScreenWidthDip < 1)
                DisplayState.UpdateScreenSize();
            AppWindowContentPage = cp;

            ResizingMenuManager = new ResizeMenuPanel(this);
            DispatchKeyEventBack = new UICDispatchKeyEventBack(this);
            BackgroudManager = new FtvBackgroudManager(this);
            FocusManager = new FocusManagerForms(this);
            // Virtual call from the constructor: an override runs before the deriving class's own
            // constructor body.
            CreateRightSideManager();

            PanelsLayout = new PanelsLayoutManagerForms(this);

            LeftSideManager = new LeftSideManagerForms(this);

            // Init events fire last, once the panel, left-side and right-side managers exist.
            AppWindowsManager.RaiseInitWindowBase(this, null);
            AppWindowsManager.RaiseInitWindowTopMenu(this, null);
        }


        protected virtual void CreateRightSideManager()
        {
            // Only the main window gets an OSD manager; every window gets a right-side manager.
            if (WindowClassID == EWCID.Main)
                OSD = new OSDManagerForms(this);
            RightSideManager = new RightSideManagerForms(this);
        }

        #endregion

        #region public
        public override void OnActive()
        {
            OsWindowApi.OnActive();
            base.OnActive();
        }
        public override void OnClose()
        {
            OsWindowApi.OnClose();
            base.OnClose();
        }
        /// <summary>
        /// The base resize runs first, then the panels scale down if the window is too small and
        /// raise their pre-resize events; both steps are skipped while no panel layout exists.
        /// </summary>
        public override void OnResize(double width, double height)
        {
            base.OnResize(width, height);
            var panels = FtvPanelsLayout;
            if (panels != null)
            {
                panels.ScaleIfWindowTooSmall(width, height);
                panels.BeforeResizingEvents(width, height);
            }
        }
        public override void ApplySkinAndTheme()
        {
            var panels = FtvPanelsLayout;
            if (panels != null && panels.MainRootLayout != null)
            {
                SkinManagerForms._m.ApplySkinsToView(panels.MainRootLayout);
            }

            // Only the LightRed and LightGreen schemes count as light for the background.
            var isLight = Options.ColorScheme == Options.EColorScheme.LightRed || Options.ColorScheme == Options.EColorScheme.LightGreen;
            BackgroudManager.ApplyTheme(isLight);
            if (OnSkinChange != null)
            {
                OnSkinChange();
            }
        }
        public override void AfterRotate(double width, double height)
        {
            PanelsLayout.AfterRotate(width, height);
        }
        public override void BackgroudManager_OnChangeMode(ERightSideMode mode)
        {
            BackgroudManager.OnChangeMode(mode);
        }
        #endregion

        public override ChRightDescriptionPanelBase CreateChRightDescriptionPanel()
        {
            return new ChRightDescriptionPanel(this);
        }
        public override ProgTVMultiChannelManager.IPlaybackPanelBase CreatePlaybackPanel(bool isRadio)
        {
            return isRadio ? (ProgTVMultiChannelManager.IPlaybackPanelBase)new RadioPlaybackPanel(this) : (ProgTVMultiChannelManager.IPlaybackPanelBase)new TvPlaybackPanel(this);
        }

        public override void AsyncCloseWindow()
        {
            OsWindowApi.AsyncCloseWindow();
        }

        /// <summary>
        /// Sums X and Y offsets from the view up through its parents until the root layout.
        /// Example: a view at (10, 5) in a parent at (100, 40) that sits directly in the root gives
        /// (110, 45). If the root is not an ancestor, the walk stops at the first parent that is
        /// not a View and returns the sum so far; passing the root gives (0, 0).
        /// </summary>
        public Point GetWindowPositionOrView(View cur)
        {
            double theXpos = 0;
            double theYpos = 0;
            View last = FtvPanelsLayout.MainRootLayout;
            while (cur != last)
            {
                theYpos += (float)cur.Y;
                theXpos += (float)cur.X;

                cur = cur.Parent as View;
                if (cur == null)
                    break;
            }

            return new Point(theXpos, theYpos);
        }
    }


    /// <summary>
    /// Adapter that answers the shared window code's back-key questions from this window's focus
    /// manager and the global popup manager.
    /// </summary>
    class UICDispatchKeyEventBack : AppWindow.IDispatchKeyEventBack
    {
        AppWindowForms OwnerAppWindow;
        public UICDispatchKeyEventBack(AppWindowForms ownerAppWindow)
        {
            OwnerAppWindow = ownerAppWindow;
        }

        #region KeyBack Events
        public bool DispatchKeyEvent_IsTextInFocus()
        {
            return OwnerAppWindow.FocusManager.IsTextInFocus();
        }
        public bool DispatchKeyEvent_NotFocused()
        {
            return !OwnerAppWindow.FocusManager.IsReallyFocused();
        }
        public bool DispatchKeyEvent_TryCloseTopDialog()
        {
            return PopupDialogsManager.TryCloseTopDialog();
        }
        public bool DispatchKeyEvent_IsAnyPopupDialog(bool onlyIfTextBox)
        {
            return PopupDialogsManager.IsAnyDialogOpened(onlyIfTextBox) != null;
        }
        /// <summary>
        /// The ready flag from the focus manager is dropped; only whether the key was processed is
        /// returned.
        /// </summary>
        public bool MyKeyProcessor2(UICKeyEventArgs args)
        {
            bool ready;
            return OwnerAppWindow.FocusManager.MyKeyProcessor(args, out ready);
        }
        public bool FocusSearch(bool toLeft)
        {
            return toLeft ? OwnerAppWindow.FocusManager.DoFindLeft(true) : OwnerAppWindow.FocusManager.DoFindRight(true);
        }
        #endregion
    }
    class AppWindowsManagerForms : AppWindowsManager
    {
        #region overrides
        const bool bOnlyOneWindowActive = false;
        AppWindowContentPage _InitCP;
        EWCID _InitID;
        /// <summary>
        /// Records the requested id and returns null; no child window object is created here.
        /// </summary>
        public override AppWindow CreateChildAppWindow(EWCID id, bool modal)
        {
            _InitID = id;
            return null;
        }
        public override void CloseChildAppWindow2(AppWindow w)
        {
        }
        #endregion
        #region public
        /// <summary>
        /// Returns the current window as AppWindowForms, or null if the current window is of
        /// another type.
        /// </summary>
        public static AppWindowForms FindAppWindowForView(View w)
        {
            return CurrentWindow as AppWindowForms;
        }
        #endregion


        /// <summary>
        /// Global theming order: skin, then the color palette (light for LightRed or LightGreen,
        /// high-contrast focus, e-ink mode), then the app background color, then the platform UI,
        /// and the base step last.
        /// </summary>
        public override void ApplySkinAndTheme()
        {
            SkinManagerForms._m.ApplySkin();

            MyColors.OnColorScheme(Options.ColorScheme == Options.EColorScheme.LightRed || Options.ColorScheme == Options.EColorScheme.LightGreen,
                Options.bHiContrastFocus, Options.ColorScheme == Options.EColorScheme.EinkMode);
            SkinManagerForms._m.UpdateAppBackgroudColor();
            FtvPlatformDepended.PlatformUI.OnApplyTheme();
            base.ApplySkinAndTheme();
        }

    }
}
