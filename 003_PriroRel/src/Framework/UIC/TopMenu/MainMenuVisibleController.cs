using UIC.AppWindows;
using UIC.LeftSide;
using UIC.MultiChannel;
using UIC.RightSide;

namespace UIC.TopMenu
{
    /// <summary>
    /// Shows and hides a window's header. The header shows, but while the window shows the TV
    /// full screen: then it shows only with the OSD, while the mouse pointer is over it, or after
    /// the menu button. The menu's items follow whether the TV shows.
    /// </summary>
    public class MainMenuVisibleController
    {
        readonly UicTopMainMenu _Owner;
        bool _bInited;
        bool _bFullScreen;
        bool _bOsdVisible;
        bool _bMouseOver;
        bool _bMenuButton;
        bool _bChannelListPresent;

        public bool IsVisible { get; private set; }

        public MainMenuVisibleController(UicTopMainMenu owner)
        {
            _Owner = owner;
        }

        AppWindow Window { get { return _Owner.OwnerAppWindow; } }

        /// <summary>
        /// The header is built: its menu is filled and it shows.
        /// </summary>
        public void AfterInit()
        {
            _bInited = true;
            Window.ModeSwitched += OnModeSwitched;
            ProgTVMultiChannelManager._m.IsTvPlaybackChanged += OnTvPlaybackChanged;
            _bFullScreen = Window.RightSideManager.RightSideMode == ERightSideMode.psFullScreen;
            _bChannelListPresent = _Owner.IsChannelListPresent;
            _Owner.RefreshMainMenu();
            Update(true);
        }

        public void OnDestroy()
        {
            if (!_bInited)
                return;
            _bInited = false;
            Window.ModeSwitched -= OnModeSwitched;
            ProgTVMultiChannelManager._m.IsTvPlaybackChanged -= OnTvPlaybackChanged;
        }

        void OnModeSwitched(ELeftSideMode left, ERightSideMode right)
        {
            _bFullScreen = right == ERightSideMode.psFullScreen;
            _bMenuButton = false;
            OnTvPlaybackChanged();
            Update(false);
        }

        void OnTvPlaybackChanged()
        {
            if (_bChannelListPresent == _Owner.IsChannelListPresent)
                return;
            _bChannelListPresent = !_bChannelListPresent;
            _Owner.RefreshMainMenu();
        }

        /// <summary>
        /// The OSD showed or hid. Returns whether the header follows it, as it does while the TV
        /// shows full screen.
        /// </summary>
        public bool FromOSD_SetVisible(bool visible)
        {
            _bOsdVisible = visible;
            if (!visible)
                _bMenuButton = false;
            Update(false);
            return _bFullScreen;
        }

        /// <summary>
        /// The pointer at y over a header height high shows it. A header hidden since it was
        /// made has no height yet: it counts as high as its buttons.
        /// </summary>
        public void OnMouseMove(double y, double headerHeight)
        {
            if (headerHeight <= 0)
                headerHeight = Dimentions.ToolBarButtonSize;
            _bMouseOver = y >= 0 && y <= headerHeight;
            Update(false);
        }

        /// <summary>
        /// While the TV shows full screen the menu button shows the header, and hides it again.
        /// Returns whether the button was used.
        /// </summary>
        public bool OnMenuButton(MenuEventParams menuEventParams)
        {
            if (!_bFullScreen)
                return false;
            _bMenuButton = !_bMenuButton;
            Update(false);
            return true;
        }

        /// <summary>
        /// The header keeps its height whatever the window's size, so a new size changes nothing
        /// here.
        /// </summary>
        public void OnAppWindowSize(double width, double height)
        {
        }

        void Update(bool force)
        {
            if (!_bInited)
                return;
            bool visible = !_bFullScreen || _bOsdVisible || _bMouseOver || _bMenuButton;
            if (visible == IsVisible && !force)
                return;
            IsVisible = visible;
            _Owner.SetVisible(visible);
        }
    }
}
