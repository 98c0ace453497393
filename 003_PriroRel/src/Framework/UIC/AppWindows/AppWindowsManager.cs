namespace UIC.AppWindows
{
    /// <summary>
    /// The program's windows; the main window is the one the TV shows in.
    /// </summary>
    public class AppWindowsManager
    {
        public static AppWindowsManager _m = new AppWindowsManager();

        public AppWindow MainWindow;

        public static AppWindow CurrentWindow { get { return _m.MainWindow; } }
        public static AppWindow ProgDVBWindow { get { return _m.MainWindow; } }

        /// <summary>
        /// The window that dialogs open over: the current one.
        /// </summary>
        public static AppWindow DefaultDialogWindow { get { return CurrentWindow; } }
    }
}
