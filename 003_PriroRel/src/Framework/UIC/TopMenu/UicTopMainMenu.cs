using UIC.AppWindows;
using UIC.MenuModels.TopMenus;
using UIC.MultiChannel;
using UIC.RightSide;

namespace UIC.TopMenu
{
    /// <summary>
    /// The main menu in a window's header, on a desktop OS where the window has a header of its
    /// own. Its visible controller shows and hides it.
    /// </summary>
    public abstract class UicTopMainMenu
    {
        public readonly AppWindow OwnerAppWindow;

        /// <summary>
        /// Where the menu shows, which decides its items.
        /// </summary>
        protected RootTopMainMenu.ECase _Case = RootTopMainMenu.ECase.AppHeader;
        protected readonly MainMenuVisibleController _MainMenuVisibleController;

        protected UicTopMainMenu(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
            _MainMenuVisibleController = new MainMenuVisibleController(this);
        }

        /// <summary>
        /// The TV shows: the window is in the TV's mode or a TV channel plays.
        /// </summary>
        public bool IsChannelListPresent
        {
            get
            {
                return OwnerAppWindow != null && (OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.TvPanel
                    || ProgTVMultiChannelManager._m.IsTvPlayback);
            }
        }

        /// <summary>
        /// A desktop's windows have a header; phones and TVs show the program full screen.
        /// </summary>
        public static bool IsGoodOS4AppHeader
        {
            get { return DisplayState.DisplayFormat2 == EDisplayFormat.Computer || DisplayState.ForceIsDesktop; }
        }

        public static bool IsAppHeaderPossible(AppWindow wnd)
        {
            return IsGoodOS4AppHeader && Options.bShowAppMenuHeader;
        }

        public virtual void OnDestroy()
        {
            _MainMenuVisibleController.OnDestroy();
        }

        /// <summary>
        /// The mouse pointer moved to y (dip) in the window.
        /// </summary>
        public abstract void OnMouseMove(double y);

        /// <summary>
        /// Makes the menu's items again.
        /// </summary>
        public abstract void RefreshMainMenu();
        public abstract void SetVisible(bool visible);
        public abstract bool IsSomeSubMenusOpened();
    }
}
