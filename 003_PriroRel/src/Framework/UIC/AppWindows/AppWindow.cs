using System;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.MenuModels;
using UIC.OSD;
using UIC.RightSide;
using BaseTypes;
using CPC.Engines;
using EPG;
using NoPCL;
using UIC.Actions;
using UIC.Helpers;
using UIC.LeftSide.Caption;
using UIC.MultiChannel;
using UIC.TopMenu;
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
        /// Raised when the window asks for a dialog page and the platform has no popups for it.
        /// </summary>
        public event Action<ELeftSideMode, DlgPanelInitParams> PopupDlgPanelRaised;

        public AppWindow(EWCID id)
        {
            WindowClassID = id;
            if (id == EWCID.Main)
                AppWindowsManager.MainWindow = this;
            ModeSwitched += (left, right) => BackgroudManager_OnChangeMode(right);
            ChRightDescriptionPanelManager.OnVisibleChanged += OnChRightDescriptionVisibleChanged;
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
            RightSideManager.SwitchMode(right, par);
            ModeSwitched?.Invoke(left, right);
        }

        /// <summary>
        /// Shows the dialog page of mode: as the platform's popup where it has one, otherwise on
        /// the left side.
        /// </summary>
        public void RaisePopupDlgPanel(ELeftSideMode mode, DlgPanelInitParams par)
        {
            if (PlatformDepended.API.PlatformDialogs._m != null)
                PlatformDepended.API.PlatformDialogs.PopupBaseUIElementsDlg(mode, par);
            else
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
            PlatformDependedWindowApi.IAppMainWindow_Minimize();
        }

        /// <summary>
        /// The layout of the window's panels; the platform's window makes it.
        /// </summary>
        public PanelsLayoutManager PanelsLayout;

        /// <summary>
        /// Raised after the window applied a new skin or colour scheme.
        /// </summary>
        public SimpleEventHandler OnSkinChange;

        /// <summary>
        /// The main menu of the window's header; the header itself sets this when the window has
        /// one.
        /// </summary>
        public UicTopMainMenu TopMainMenuApi = new NoTopMainMenu();

        /// <summary>
        /// The header's back button, which a page's buttons hand the focus to; null without one.
        /// </summary>
        public IBackButton BackButton;

        /// <summary>
        /// The OS window of the platform. The host sets it to its window; until then the window
        /// has no OS window, and keeping it on top or minimizing it does nothing.
        /// </summary>
        public IAppMainWindow PlatformDependedWindowApi = new NoAppMainWindow();

        class NoAppMainWindow : IAppMainWindow
        {
            public void IAppMainWindow_SetTopmost(bool topmost) { }
            public void IAppMainWindow_Minimize() { }
            public UIManager.EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode() { return UIManager.EAppMainWindowFullScreenMode.Normal; }
            public void IAppMainWindow_SetFullscreenMode(UIManager.EAppMainWindowFullScreenMode mode) { }
        }

        public readonly MouseManager MouseManager = new MouseManager();
        public readonly PlatformDependedMouseApi PlatformDependedMouseApi = new PlatformDependedMouseApi();

        public virtual void OnActive()
        {
        }

        public virtual void OnClose()
        {
        }

        /// <summary>
        /// The window got a new size, in dip.
        /// </summary>
        public virtual void OnResize(double width, double height)
        {
            DisplayState.UpdateScreenSize(width, height);
        }

        public virtual void ApplySkinAndTheme()
        {
        }

        public virtual void AfterRotate(double width, double height)
        {
        }

        /// <summary>
        /// The right side switched to another mode, which may want another background.
        /// </summary>
        public virtual void BackgroudManager_OnChangeMode(ERightSideMode mode)
        {
        }

        /// <summary>
        /// Makes the panel that describes the current channel at the right; null where the
        /// window has none.
        /// </summary>
        public virtual ChRightDescriptionPanelBase CreateChRightDescriptionPanel()
        {
            return null;
        }

        /// <summary>
        /// Makes the panel that plays a channel of the kind; null where the window plays none.
        /// </summary>
        public virtual ProgTVMultiChannelManager.IPlaybackPanelBase CreatePlaybackPanel(bool isRadio)
        {
            return null;
        }

        ChRightDescriptionPanelBase _ChRightDescriptionPanel;

        /// <summary>
        /// Shows the description panel with the guide of the current channel, or hides it.
        /// </summary>
        void OnChRightDescriptionVisibleChanged(bool hideFromBack)
        {
            if (!ChRightDescriptionPanelManager.IsVisible)
            {
                if (_ChRightDescriptionPanel != null)
                    _ChRightDescriptionPanel.Hide();
                _ChRightDescriptionPanel = null;
                return;
            }
            if (_ChRightDescriptionPanel == null)
                _ChRightDescriptionPanel = CreateChRightDescriptionPanel();
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            if (_ChRightDescriptionPanel != null && ch != null)
                _ChRightDescriptionPanel.Update(ch, EpgInstance.MainStorage.GetChannel(ch.m_ID), Main.GetNode(ch));
        }

        /// <summary>
        /// What the platform's window does for the key dispatch: its focus, its popup dialogs and
        /// the keys of the focused view.
        /// </summary>
        public interface IDispatchKeyEventBack
        {
            /// <summary>
            /// A text box has the focus: the keys are typed into it.
            /// </summary>
            bool DispatchKeyEvent_IsTextInFocus();
            bool DispatchKeyEvent_NotFocused();
            bool DispatchKeyEvent_TryCloseTopDialog();
            bool DispatchKeyEvent_IsAnyPopupDialog(bool onlyIfTextBox);

            /// <summary>
            /// The focused view gets the key; the arrows it leaves move the focus.
            /// </summary>
            bool MyKeyProcessor2(UICKeyEventArgs args);

            /// <summary>
            /// Gives the focus to the left side (true) or the right side.
            /// </summary>
            bool FocusSearch(bool toLeft);
        }

        public IDispatchKeyEventBack DispatchKeyEventBack;

        /// <summary>
        /// A key of the keyboard or the remote control, from the platform's window. A text box
        /// with the focus keeps the keys; Back closes the top popup dialog, and the dialog's views
        /// get the other keys. Otherwise the digits (and Back and Enter while digits are typed) go
        /// to the channel search; the OSD's panel gets the key while it shows, then the
        /// focused view of the left or right side, then the OSD (Enter shows the channel info).
        /// Left and right with no view focused give the focus to that side. Returns whether the
        /// key was used.
        /// </summary>
        public bool DispatchKeyEvent(UICKeyEventArgs args)
        {
            AutoHideLeftSide.OnKeyEvent();
            IDispatchKeyEventBack back = DispatchKeyEventBack;
            if (back != null)
            {
                if (back.DispatchKeyEvent_IsTextInFocus())
                    return false;
                if (back.DispatchKeyEvent_IsAnyPopupDialog(false))
                {
                    if (args.bIsDown && args.UpdatedKey == MyKeycode.BACK)
                        return back.DispatchKeyEvent_TryCloseTopDialog();
                    return back.MyKeyProcessor2(args);
                }
            }
            if (args.bIsDown && AppWindowSearchManager.OnKeyDown(args.UpdatedKey, null))
                return true;
            bool osdShown = OSD != null && !OSD.IsNoneOrSubtitles;
            if (osdShown && OSD.OnKeyEvent(args))
                return true;
            if (back != null && !back.DispatchKeyEvent_NotFocused() && back.MyKeyProcessor2(args))
                return true;
            if (!osdShown && OSD != null && OSD.OnKeyEvent(args))
                return true;
            if (back != null && args.bIsDown && back.DispatchKeyEvent_NotFocused()
                && (args.UpdatedKey == MyKeycode.LEFT || args.UpdatedKey == MyKeycode.RIGHT))
                return back.FocusSearch(args.UpdatedKey == MyKeycode.LEFT);
            return false;
        }

        /// <summary>
        /// The mouse wheel turned over the picture: a turn up raises the volume, down lowers it.
        /// </summary>
        public void OnGlobalMouseWheelHook(int delta)
        {
            if (delta != 0)
                ActionsManager._m.Execute(delta > 0 ? EAction.VodVolumePlusVolume : EAction.VodVolumeMinusVolume);
        }

        /// <summary>
        /// The command goes to the left side's page, else to the right side's panel; true when one
        /// carried it out.
        /// </summary>
        public bool IUIMainApi_SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return LeftSideManager.SendSimpleCommand(cmd) || RightSideManager.SendSimpleCommand(cmd);
        }

        public EMenuMode IUIMainApi_GetMenuSubMode()
        {
            return LeftSideManager.MenuSubMode;
        }

        /// <summary>
        /// The toolbar over the left menu; null while the window shows none.
        /// </summary>
        public UIC.Layouts.ToolBarLayoutBase LeftMenuPanelCaptionModel;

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
        /// A page is done (its button was not handled by the page): the popup dialog on top, which
        /// shows it, closes; without one the left menu goes back to the page before it, or closes.
        /// </summary>
        public void IUIMainApi_Back(EBackType bt, ELeftSideDialogButton btn)
        {
            IDispatchKeyEventBack back = DispatchKeyEventBack;
            if (back != null && back.DispatchKeyEvent_IsAnyPopupDialog(false))
                back.DispatchKeyEvent_TryCloseTopDialog();
            else
                LeftSideManager.GoBack();
        }


        /// <summary>
        /// The window's place in the channel list.
        /// </summary>
        public readonly ChannelList.ChannelListState ChannelListState = new ChannelList.ChannelListState();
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
            return !bLockButtonValue && !bAnyContextMenu && (DateTime.UtcNow - LastEventUtc).TotalSeconds >= seconds;
        }

        /// <summary>
        /// The lock button is on: what shows stays, it does not hide by itself.
        /// </summary>
        public bool bLockButtonValue;

        /// <summary>
        /// Set while a context menu is open over any window: then nothing hides by itself.
        /// </summary>
        public static bool bAnyContextMenu;
    }
}
