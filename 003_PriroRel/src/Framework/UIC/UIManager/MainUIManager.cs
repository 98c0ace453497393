using UIC.AppWindows;
using UIC.Layouts;

namespace UIC.UIManager
{
    /// <summary>
    /// The main window's parts for code that has no window of its own.
    /// </summary>
    public static class MainUIManager
    {
        /// <summary>
        /// The toolbar over the main window's left menu; null while there is none.
        /// </summary>
        public static ToolBarLayoutBase LeftMenuPanelCaptionModel
        {
            get { return AppWindowsManager._m.MainWindow == null ? null : AppWindowsManager._m.MainWindow.LeftMenuPanelCaptionModel; }
        }
    }
}
