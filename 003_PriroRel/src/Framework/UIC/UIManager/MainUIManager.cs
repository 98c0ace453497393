namespace UIC.UIManager
{
    /// <summary>
    /// The user interface's main parts; the host sets them when it makes them.
    /// </summary>
    public static class MainUIManager
    {
        /// <summary>
        /// The OS window that shows the main page; null where the host has none.
        /// </summary>
        public static AppWindows.IAppMainWindow AppMainWindow;
    }
}
