using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;

namespace UIC.RightSide
{
    /// <summary>
    /// The panel the right side of a window shows for its mode. The right side manager makes it,
    /// tells it when its view is added and goes, and hands it the window's commands, Back and
    /// menu key; a panel takes only those it overrides.
    /// </summary>
    public abstract class UicRightSideUiFragment
    {
        public readonly AppWindow OwnerAppWindow;

        protected UicRightSideUiFragment(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
        }

        /// <summary>
        /// The view is in the window and has its first size.
        /// </summary>
        public virtual void AfterCreatePanel()
        {
        }

        /// <summary>
        /// Runs while the view is still in the window, before it is taken out.
        /// </summary>
        public virtual void OnBeforeDestroyView()
        {
        }

        public virtual void OnAfterDestroyView()
        {
        }

        /// <summary>
        /// True when the panel used the Back.
        /// </summary>
        public virtual bool OnBackPressed(EBackType bt, bool isHardwareKey)
        {
            return false;
        }

        /// <summary>
        /// True when the panel answered the menu key; result then names the menu to open.
        /// </summary>
        public virtual bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
        {
            return false;
        }

        /// <summary>
        /// True when the panel carried the command out.
        /// </summary>
        public virtual bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return false;
        }

        /// <summary>
        /// The application goes to the background, and comes back.
        /// </summary>
        public virtual void OnSuspend()
        {
        }

        public virtual void OnResume()
        {
        }

        /// <summary>
        /// A panel with a background of its own; the others let the window's background show.
        /// </summary>
        public virtual bool IsNotTransparent()
        {
            return false;
        }

        /// <summary>
        /// A page of the left side is to be shown on this panel instead.
        /// </summary>
        public virtual void LeftSideShowOnRight(ELeftSideMode m, DlgPanelInitParams p)
        {
        }
    }
}
