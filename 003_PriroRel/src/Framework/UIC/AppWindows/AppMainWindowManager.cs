using System;

namespace UIC.AppWindows
{
    /// <summary>
    /// Whether the OS shows the main window's own header: its title bar with the OS's buttons.
    /// The platform's window tells it (a full-screen window has none); the program's toolbars
    /// hide their own window buttons while it shows.
    /// </summary>
    public class AppMainWindowManager
    {
        public static AppMainWindowManager _m = new AppMainWindowManager();

        public bool bVisibleAppHeader { get; private set; }
        public event Action<bool> OnVisibleAppHeaderChanged;

        public void SetVisibleAppHeader(bool visible)
        {
            if (visible == bVisibleAppHeader)
                return;
            bVisibleAppHeader = visible;
            OnVisibleAppHeaderChanged?.Invoke(visible);
        }
    }
}
