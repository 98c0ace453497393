using System;

namespace UIC.AppWindows
{
    /// <summary>
    /// The program's windows; the main window is the one the TV shows in. The platform's
    /// subclass makes the child windows and applies the skin.
    /// </summary>
    public class AppWindowsManager
    {
        public static AppWindowsManager _m = new AppWindowsManager();

        /// <summary>
        /// The newest window of the Main kind; it sets itself here when made.
        /// </summary>
        public static AppWindow MainWindow;

        public static AppWindow CurrentWindow { get { return MainWindow; } }
        public static AppWindow ProgDVBWindow { get { return MainWindow; } }

        /// <summary>
        /// The window that dialogs open in, and the one that plays.
        /// </summary>
        public static AppWindow DefaultDialogWindow { get { return MainWindow; } }
        public static AppWindow PlaybackWindow { get { return MainWindow; } }

        /// <summary>
        /// Raised when a window has made its managers, and when its header's menu was made or
        /// removed.
        /// </summary>
        public static event Action<AppWindow, object> OnInitWindowBase;
        public static event Action<AppWindow, object> OnInitWindowTopMenu;

        public static void RaiseInitWindowBase(AppWindow w, object param)
        {
            OnInitWindowBase?.Invoke(w, param);
        }

        public static void RaiseInitWindowTopMenu(AppWindow w, object param)
        {
            OnInitWindowTopMenu?.Invoke(w, param);
        }

        /// <summary>
        /// Applies the skin and the colour scheme to every window.
        /// </summary>
        public virtual void ApplySkinAndTheme()
        {
            if (MainWindow != null)
                MainWindow.ApplySkinAndTheme();
        }

        /// <summary>
        /// Opens a child window of the kind; null where the platform opens none.
        /// </summary>
        public virtual AppWindow CreateChildAppWindow(MultiAppWindow.EWCID id, bool modal)
        {
            return null;
        }

        public virtual void CloseChildAppWindow2(AppWindow w)
        {
        }
    }
}
