namespace UIC.UIManager
{
    public enum EAppMainWindowFullScreenMode { Normal, FullScreen }

    /// <summary>
    /// The OS window of the main page.
    /// </summary>
    public interface IAppMainWindow
    {
        EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode();
        void IAppMainWindow_SetFullscreenMode(EAppMainWindowFullScreenMode mode);
    }
}
