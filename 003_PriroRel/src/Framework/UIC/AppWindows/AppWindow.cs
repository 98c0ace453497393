using System;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.MenuModels;
using UIC.OSD;
using UIC.RightSide;
using static UIC.AppWindows.MultiAppWindow;

namespace UIC.AppWindows
{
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
            LeftSideManager.SwitchMode(left, par);
            RightSideManager.RightSideMode = right;
            ModeSwitched?.Invoke(left, right);
        }

        public void RaisePopupDlgPanel(ELeftSideMode mode, DlgPanelInitParams par)
        {
            PopupDlgPanelRaised?.Invoke(mode, par);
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

        public PanelsLayoutManager PanelsLayout;

        /// <summary>
        /// The toolbar over the left menu; null while the window shows none.
        /// </summary>
        public UIC.Layouts.ToolBarLayoutBase LeftMenuPanelCaptionModel;

        /// <summary>
        /// Set by the window's header when it has a Back button.
        /// </summary>
        public IBackButton BackButton;

        /// <summary>
        /// Finds a channel by the digits the user types on this window.
        /// </summary>
        public UIC.UIManager.ChannelSearchManager AppWindowSearchManager = new UIC.UIManager.ChannelSearchManager(null);

        /// <summary>
        /// The search panel while a search shows; null otherwise.
        /// </summary>
        public UIC.ChannelList.Search.SearchTextPanelController CurrentSearchPanel
        {
            get { return AppWindowSearchManager.IsSearchModeVisible() ? AppWindowSearchManager.SearchTextPanel : null; }
        }

        /// <summary>
        /// A page of the left menu is done (its button was not handled by the page): the menu goes
        /// back to the page before it, or closes.
        /// </summary>
        public void IUIMainApi_Back(EBackType bt, ELeftSideDialogButton btn)
        {
            LeftSideManager.GoBack();
        }

        /// <summary>
        /// The left menu's page gets the command; returns whether it acted on it.
        /// </summary>
        public bool IUIMainApi_SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return LeftSideManager.SendSimpleCommand(cmd);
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
            return (DateTime.UtcNow - LastEventUtc).TotalSeconds >= seconds;
        }
    }
}
