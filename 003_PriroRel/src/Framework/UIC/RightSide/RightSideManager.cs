using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using Xamarin.Forms;

namespace UIC.RightSide
{
    /// <summary>
    /// The right side of a window: which mode it shows.
    /// </summary>
    public class RightSideManager
    {
        public ERightSideMode RightSideMode = ERightSideMode.None;

        /// <summary>
        /// The time-shift navigation buttons show while the right side is in time-shift mode.
        /// </summary>
        public bool IsTimeshiftNavigationMode()
        {
            return RightSideMode == ERightSideMode.TimeShift;
        }

        /// <summary>
        /// A panel that gives the view the platform's manager shows.
        /// </summary>
        public interface ICreateView
        {
            View CreateView(MyBundle state);
        }

        public readonly AppWindow OwnerAppWindow;

        /// <summary>
        /// The panel shown; null while the mode has none.
        /// </summary>
        protected UicRightSideUiFragment _UiFragment;

        /// <summary>
        /// What the next panel made is to start from; null for nothing.
        /// </summary>
        protected MyBundle _InstanceState;

        public RightSideManager()
        {
        }

        public RightSideManager(AppWindow w)
        {
            OwnerAppWindow = w;
        }

        /// <summary>
        /// Shows the mode: the panel of the old one goes, the panel of the new one comes. The
        /// mode already shown keeps its panel.
        /// </summary>
        public void SwitchMode(ERightSideMode mode, DlgPanelInitParams imps)
        {
            if (mode == RightSideMode && _UiFragment != null)
                return;
            RightSideMode = mode;
            CreateAndSetPanel(mode, imps);
        }

        /// <summary>
        /// The platform's manager makes the panel of the mode and puts its view on the window; a
        /// window without a right side shows nothing.
        /// </summary>
        protected virtual void CreateAndSetPanel(ERightSideMode mode, DlgPanelInitParams imps)
        {
        }

        public bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return _UiFragment != null && _UiFragment.SendSimpleCommand(cmd);
        }

        public bool OnBackPressed(EBackType bt, bool isHardwareKey)
        {
            return _UiFragment != null && _UiFragment.OnBackPressed(bt, isHardwareKey);
        }

        public bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
        {
            return _UiFragment != null && _UiFragment.OnMenuButton(menuEventParams, ref result);
        }

        public void OnSuspend()
        {
            if (_UiFragment != null)
                _UiFragment.OnSuspend();
        }

        public void OnResume()
        {
            if (_UiFragment != null)
                _UiFragment.OnResume();
        }

        public void LeftSideShowOnRight(ELeftSideMode m, DlgPanelInitParams p)
        {
            if (_UiFragment != null)
                _UiFragment.LeftSideShowOnRight(m, p);
        }
    }
}
