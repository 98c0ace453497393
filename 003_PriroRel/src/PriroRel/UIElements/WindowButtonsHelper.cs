using System.Collections.Generic;
using UIC;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;
using UIC.UIManager;
using Xamarin.Forms;

namespace PriroRel.UIElements
{
    /// <summary>
    /// The window's minimize, full-screen and close buttons at the end of a toolbar, after a
    /// divider that parts them from the toolbar's own items.
    /// </summary>
    class WindowButtonsHelper
    {
        public enum EOwner { OsdToolbar, WindowHeader, AppWindowHeader, EpgPanel, SchedulePanel }

        BoxView _Divider;

        public TopButtonWindowMinimization TopButtonWindowMinimization { get; private set; }
        public TopButtonWindowFullscreen TopButtonWindowFullscreen { get; private set; }
        public TopButtonWindowClose TopButtonWindowClose { get; private set; }

        /// <summary>
        /// The OS's picture-in-picture button; null, as no platform here can enter it.
        /// </summary>
        public TopButtonBase TopButtonAndroidPIP { get; private set; }

        /// <summary>
        /// Width of the divider, which the toolbar keeps free of its items.
        /// </summary>
        public double CurrentHorizontalDivModelWidth { get { return _Divider != null && _Divider.IsVisible ? _Divider.WidthRequest : 0; } }

        /// <summary>
        /// The buttons are the same for each owner. With bAddToList they also go into buttons;
        /// otherwise the caller reaches them through AddTopPanelItems.
        /// </summary>
        public void Create(List<ITopPanelItem> buttons, IGroup group, TopButtonsParams p, EOwner owner, bool bAddToList = true)
        {
            _Divider = new BoxView { Color = Color.Transparent, WidthRequest = Dimentions.VerticalGroupsDiv };
            group.AddChild(_Divider);
            TopButtonWindowMinimization = new TopButtonWindowMinimization(group, p);
            TopButtonWindowFullscreen = new TopButtonWindowFullscreen(group, p);
            TopButtonWindowClose = new TopButtonWindowClose(group, p);
            if (bAddToList)
                AddTopPanelItems(buttons);
        }

        public void AddTopPanelItems(List<ITopPanelItem> items)
        {
            items.Add(TopButtonWindowMinimization);
            items.Add(TopButtonWindowFullscreen);
            items.Add(TopButtonWindowClose);
        }
    }

    class TopButtonWindowMinimization : TopButtonBase
    {
        public TopButtonWindowMinimization(IGroup group, TopButtonsParams p) : base(group, p, "minimize")
        {
        }

        protected override void OnClick()
        {
            OwnerAppWindow.MinimizeWindow();
        }
    }

    class TopButtonWindowFullscreen : TopButtonBase
    {
        public TopButtonWindowFullscreen(IGroup group, TopButtonsParams p) : base(group, p, "fullscreen")
        {
        }

        /// <summary>
        /// A full-screen window goes back to normal; any other goes full screen.
        /// </summary>
        protected override void OnClick()
        {
            UIC.AppWindows.IAppMainWindow w = OwnerAppWindow.PlatformDependedWindowApi;
            w.IAppMainWindow_SetFullscreenMode(w.IAppMainWindow_GetFullscreenMode() == EAppMainWindowFullScreenMode.FullScreen
                ? EAppMainWindowFullScreenMode.Normal : EAppMainWindowFullScreenMode.FullScreen);
        }
    }

    class TopButtonWindowClose : TopButtonBase
    {
        public TopButtonWindowClose(IGroup group, TopButtonsParams p) : base(group, p, "close")
        {
        }

        protected override void OnClick()
        {
            OwnerAppWindow.AsyncCloseWindow();
        }
    }
}
