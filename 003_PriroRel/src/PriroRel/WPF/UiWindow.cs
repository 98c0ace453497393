using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using CPC.Customization;
using PriroRel.FtvAppWindows;
using PriroRel.WPF.Code;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.UIManager;
using Xamarin.Forms.Platform.WPF;

namespace PriroRel.WPF
{
    /// <summary>
    /// The main window: shows the Forms application's main page, comes back where it was left
    /// (AppWindowConfig) and goes full screen. With a transparent user interface it has no
    /// background, so the TV window behind it shows through. It is the main page's OS window,
    /// and gives the page its keys, its mouse and the mouse wheel.
    /// </summary>
    public class UiWindow : FormsApplicationPage, IAppMainWindow
    {
        /// <summary>
        /// The window's OS handle source, from the time the OS window exists.
        /// </summary>
        public HwndSource _UiHwndSource;

        /// <summary>
        /// Where the window was the last time it was a normal window (not maximized, minimized
        /// or full screen), in dip.
        /// </summary>
        public Rect _MyLastNormalBounds;

        static readonly Rect DefaultBounds = new Rect(100, 100, 1280, 720);

        readonly AppWindowConfig _Config;
        EAppMainWindowFullScreenMode _FullScreenMode = EAppMainWindowFullScreenMode.Normal;

        public UiWindow()
        {
            Title = Manager.OrigenalAppName;
            if (GlobalUI.bTransparentUiBackground)
            {
                WindowStyle = WindowStyle.None;
                AllowsTransparency = true;
                Background = Brushes.Transparent;
            }
            _MyLastNormalBounds = DefaultBounds;
            SourceInitialized += (s, e) => _UiHwndSource = (HwndSource)PresentationSource.FromVisual(this);
            LocationChanged += (s, e) => RememberNormalBounds();
            SizeChanged += (s, e) => RememberNormalBounds();
            LocationChanged += (s, e) => KeepTvWindow();
            SizeChanged += (s, e) => KeepTvWindow();
            StateChanged += (s, e) => KeepTvWindow();
            Closing += (s, e) => _Config.Save();
            Closed += (s, e) => App.g_TvWindowOrNull?.Close();
            MainUIManager.AppMainWindow = this;
            _Config = new AppWindowConfig(this);
            _Config.Load(DefaultBounds);
            // The place Load gave is the last normal one until the window moves.
            if (_FullScreenMode == EAppMainWindowFullScreenMode.Normal)
                _MyLastNormalBounds = new Rect(Left, Top, Width, Height);
            KeepTvWindow();

            AppWindowsManager.OnInitWindowBase += OnInitAppWindow;
            KeyDown += (s, e) => OnKey(e, false);
            KeyUp += (s, e) => OnKey(e, true);
            PreviewMouseMove += (s, e) => OnMouse(e, EMyTouchAction.Move);
            PreviewMouseLeftButtonDown += (s, e) => OnMouse(e, EMyTouchAction.Down);
            PreviewMouseLeftButtonUp += (s, e) => OnMouse(e, EMyTouchAction.Up);
            MouseLeave += (s, e) => OnMouse(e, EMyTouchAction.Leave);
            // Lists scroll by the wheel themselves; a turn no view took changes the volume.
            MouseWheel += (s, e) => AppWindowsManager.MainWindow?.OnGlobalMouseWheelHook(e.Delta);
        }

        /// <summary>
        /// The main page's window, once made, has this window as its OS window, and the pointer
        /// drawn as its mouse manager asks (which may be from another thread).
        /// </summary>
        void OnInitAppWindow(AppWindow w, object param)
        {
            var page = w as AppWindowForms;
            if (page == null || w.WindowClassID != MultiAppWindow.EWCID.Main)
                return;
            page.OsWindowApi = new UiWindowOsApi(this);
            w.PlatformDependedWindowApi = page.OsWindowApi;
            MouseManager m = w.MouseManager;
            m.Changed += () => Dispatcher.BeginInvoke(new Action(() =>
                Cursor = !m.IsVisible ? Cursors.None : !m.IsResizeCursor ? null : m.IsResizeVertical ? Cursors.SizeNS : Cursors.SizeWE));
        }

        /// <summary>
        /// The keys the focused view left go to the main page's window.
        /// </summary>
        void OnKey(KeyEventArgs e, bool isUp)
        {
            MyKeycode key = KeyConvertor.ToCPC(e);
            AppWindow w = AppWindowsManager.MainWindow;
            if (w != null && key != MyKeycode.None)
                e.Handled = w.DispatchKeyEvent(new UICKeyEventArgs(key, e.IsRepeat ? 1 : 0, isUp));
        }

        /// <summary>
        /// A press the menu's resize takes is held by the window until the button is let go.
        /// </summary>
        void OnMouse(MouseEventArgs e, EMyTouchAction act)
        {
            var w = AppWindowsManager.MainWindow as AppWindowForms;
            if (w == null)
                return;
            Point p = act == EMyTouchAction.Leave ? new Point(-1, -1) : e.GetPosition(this);
            if (!WindowMouse.OnMouse(w, p.X, p.Y, act))
                return;
            e.Handled = true;
            if (act == EMyTouchAction.Down)
                CaptureMouse();
            else if (act == EMyTouchAction.Up)
                ReleaseMouseCapture();
        }

        void RememberNormalBounds()
        {
            if (WindowState == WindowState.Normal && _FullScreenMode == EAppMainWindowFullScreenMode.Normal && IsLoaded)
                _MyLastNormalBounds = new Rect(Left, Top, ActualWidth, ActualHeight);
        }

        /// <summary>
        /// The TV window, if there is one, lies behind this window: on its last normal bounds and
        /// in its state (normal, minimized, or maximized for full screen).
        /// </summary>
        void KeepTvWindow()
        {
            Window tv = App.g_TvWindowOrNull;
            if (tv == null)
                return;
            Win32GuiFunctions.MoveWindowDip(tv, _MyLastNormalBounds.Left, _MyLastNormalBounds.Top, _MyLastNormalBounds.Width, _MyLastNormalBounds.Height);
            tv.WindowState = WindowState;
        }

        /// <summary>
        /// Comes up full screen; leaving full screen returns to normalBounds.
        /// </summary>
        public void SetFullScreenOnStart(Rect normalBounds)
        {
            Win32GuiFunctions.MoveWindowDip(this, normalBounds.Left, normalBounds.Top, normalBounds.Width, normalBounds.Height);
            IAppMainWindow_SetFullscreenMode(EAppMainWindowFullScreenMode.FullScreen);
        }

        public void IAppMainWindow_SetTopmost(bool topmost)
        {
            Topmost = topmost;
        }

        public void IAppMainWindow_Minimize()
        {
            WindowState = WindowState.Minimized;
        }

        public EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode()
        {
            return _FullScreenMode;
        }

        /// <summary>
        /// Full screen is a maximized window without a frame; normal gives back the frame.
        /// </summary>
        public void IAppMainWindow_SetFullscreenMode(EAppMainWindowFullScreenMode mode)
        {
            _FullScreenMode = mode;
            if (!AllowsTransparency)
                WindowStyle = mode == EAppMainWindowFullScreenMode.FullScreen ? WindowStyle.None : WindowStyle.SingleBorderWindow;
            WindowState = mode == EAppMainWindowFullScreenMode.FullScreen ? WindowState.Maximized : WindowState.Normal;
        }
    }
}
