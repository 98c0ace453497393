using System;

namespace UIC.AppWindows
{
    /// <summary>
    /// Whether the main window's header shows. The toolbars that hold the window's buttons hide
    /// them while it shows, as it holds them then.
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
