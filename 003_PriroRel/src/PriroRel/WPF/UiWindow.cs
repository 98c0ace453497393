using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using CPC.Customization;
using PriroRel.WPF.Code;
using UIC.AppWindows;
using UIC.UIManager;
using Xamarin.Forms.Platform.WPF;

namespace PriroRel.WPF
{
    /// <summary>
    /// The main window: shows the Forms application's main page, comes back where it was left
    /// (AppWindowConfig) and goes full screen. With a transparent user interface it has no
    /// background, so the TV window behind it shows through.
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
            Closing += (s, e) => _Config.Save();
            MainUIManager.AppMainWindow = this;
            _Config = new AppWindowConfig(this);
            _Config.Load(DefaultBounds);
        }

        void RememberNormalBounds()
        {
            if (WindowState == WindowState.Normal && _FullScreenMode == EAppMainWindowFullScreenMode.Normal && IsLoaded)
                _MyLastNormalBounds = new Rect(Left, Top, ActualWidth, ActualHeight);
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
