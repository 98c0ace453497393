using System;

namespace UIC.AppWindows
{
    /// <summary>
    /// Whether the OS shows the main window's own header: its title bar with the OS's buttons.
    /// No platform here shows it (the WPF window has none); the program's toolbars would hide their
    /// own window buttons while it shows.
    /// </summary>
    public class AppMainWindowManager
    {
        public static AppMainWindowManager _m = new AppMainWindowManager();

        public bool bVisibleAppHeader { get; private set; }
        public event Action<bool> OnVisibleAppHeaderChanged;
    }
}
