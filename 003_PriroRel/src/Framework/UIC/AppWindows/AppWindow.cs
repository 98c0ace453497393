using System;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.MenuModels;
using UIC.OSD;
using UIC.RightSide;

namespace UIC.AppWindows
{
    /// <summary>
    /// Which window of the program this is.
    /// </summary>
    public enum EWCID { Main }

    /// <summary>
    /// A window of the program: its left side (menu), right side (main area), OSD over the
    /// picture, and display state. The platform's window class builds the sides.
    /// </summary>
    public class AppWindow
    {
        public readonly EWCID WindowClassID;
        public DisplayState DisplayState = new DisplayState();
        public RightSideManager RightSideManager = new RightSideManager();
        public LeftSideManager LeftSideManager = new LeftSideManager();
        /// <summary>
        /// Null in windows without an OSD.
        /// </summary>
        public OSDManager OSD;
        public readonly AutoHideTimer AutoHideLeftSide = new AutoHideTimer();

        /// <summary>
        /// Raised after either side changed its mode.
        /// </summary>
        public event Action<ELeftSideMode, ERightSideMode> ModeSwitched;

        /// <summary>
        /// Raised when the window asks for a dialog page on its left side.
        /// </summary>
        public event Action<ELeftSideMode, DlgPanelInitParams> PopupDlgPanelRaised;

        public AppWindow(EWCID id)
        {
            WindowClassID = id;
        }

        public EMenuMode IUIMainApi_GetMenuMode()
        {
            return LeftSideManager.MenuMode;
        }

        public ERightSideMode IUIMainApi_VideoPanel_GetMode()
        {
            return RightSideManager.RightSideMode;
        }

        public void IUIMainApi_SwitchMode(ELeftSideMode left, ERightSideMode right, DlgPanelInitParams par)
        {
            LeftSideManager.LeftSideMode = left;
            RightSideManager.RightSideMode = right;
            ModeSwitched?.Invoke(left, right);
        }

        public void RaisePopupDlgPanel(ELeftSideMode mode, DlgPanelInitParams par)
        {
            PopupDlgPanelRaised?.Invoke(mode, par);
            if (PlatformDepended.API.PlatformDialogs._m != null)
                PlatformDepended.API.PlatformDialogs.PopupBaseUIElementsDlg(mode, par);
        }

        public readonly VideoTapMode VideoTapMode = new VideoTapMode();

        /// <summary>
        /// The window's header bar; the header itself sets this when the window has one.
        /// </summary>
        public IAppWindowHeader AppWindowHeaderApi = new NoAppWindowHeader();

        public readonly ChRightDescriptionPanelManager ChRightDescriptionPanelManager = new ChRightDescriptionPanelManager();

        /// <summary>
        /// Set by the toolbar's lock button: the buttons that read it ignore the user's taps.
        /// </summary>
        public bool bInputLocked;

        /// <summary>
        /// The platform's window closes or minimizes its OS window; a window without one does
        /// nothing.
        /// </summary>
        public virtual void AsyncCloseWindow()
        {
        }

        public virtual void MinimizeWindow()
        {
        }
    }

    /// <summary>
    /// Time of the user's last key or touch, from which a panel hides itself after a while.
    /// </summary>
    public class AutoHideTimer
    {
        public DateTime LastEventUtc = DateTime.UtcNow;

        public void OnKeyEvent()
        {
            LastEventUtc = DateTime.UtcNow;
        }

        public bool IsElapsed(double seconds)
        {
            if (bAnyContextMenu)
                return false;
            return (DateTime.UtcNow - LastEventUtc).TotalSeconds >= seconds;
        }

        /// <summary>
        /// Set while a context menu is open over any window: then nothing hides by itself.
        /// </summary>
        public static bool bAnyContextMenu;
    }
}
