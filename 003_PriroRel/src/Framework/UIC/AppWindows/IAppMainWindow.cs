using UIC.UIManager;

namespace UIC.AppWindows
{
    /// <summary>
    /// The platform's OS window of an app window.
    /// </summary>
    public interface IAppMainWindow
    {
        /// <summary>
        /// Keeps the window above the other windows of the desktop, or no longer.
        /// </summary>
        void IAppMainWindow_SetTopmost(bool topmost);
        void IAppMainWindow_Minimize();

        EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode();
        void IAppMainWindow_SetFullscreenMode(EAppMainWindowFullScreenMode mode);
    }
}
