using System;
using PriroRel.PlatformDependedCode;
using UIC.UIManager;

namespace PriroRel.WPF.Code
{
    /// <summary>
    /// The main page's OS window is the WPF main window: the page's window buttons minimize and
    /// close it, and its topmost and full-screen states are the WPF window's.
    /// </summary>
    class UiWindowOsApi : IFtvOsWindowApi
    {
        readonly UiWindow _Window;

        public UiWindowOsApi(UiWindow w)
        {
            _Window = w;
        }

        /// <summary>
        /// Closes once the click that asked for it is over; closing the main window ends the
        /// program.
        /// </summary>
        public override void AsyncCloseWindow()
        {
            _Window.Dispatcher.BeginInvoke(new Action(_Window.Close));
        }

        public override void IAppMainWindow_SetTopmost(bool topmost)
        {
            _Window.IAppMainWindow_SetTopmost(topmost);
        }

        public override void IAppMainWindow_Minimize()
        {
            _Window.IAppMainWindow_Minimize();
        }

        public override EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode()
        {
            return _Window.IAppMainWindow_GetFullscreenMode();
        }

        public override void IAppMainWindow_SetFullscreenMode(EAppMainWindowFullScreenMode mode)
        {
            _Window.IAppMainWindow_SetFullscreenMode(mode);
        }
    }
}
