using UIC.AppWindows;
using UIC.Layouts;

namespace UIC.UIManager
{
    /// <summary>
    /// The user interface's main parts, for code that has no window of its own; the host sets
    /// them when it makes them.
    /// </summary>
    public static class MainUIManager
    {
        /// <summary>
        /// The OS window that shows the main page; null where the host has none.
        /// </summary>
        public static IAppMainWindow AppMainWindow;

        /// <summary>
        /// The toolbar over the main window's left menu; null while there is none.
        /// </summary>
        public static ToolBarLayoutBase LeftMenuPanelCaptionModel
        {
            get { return AppWindowsManager.MainWindow == null ? null : AppWindowsManager.MainWindow.LeftMenuPanelCaptionModel; }
        }
    }
}
