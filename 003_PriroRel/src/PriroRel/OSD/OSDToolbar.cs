/*
 * Builds and maintains the top toolbar of the on-screen display as one horizontal grid. CreateView
 * places optional back, clock, battery, volume, lock, description, context-menu and window buttons
 * around a stretching drag area. CreateView and AfterCreate subscribe to window, header,
 * orientation and description-panel events, and OnDestroy removes those subscriptions and destroys
 * the items. Button focus and visibility are recomputed from the left-side menu mode and the video
 * panel mode whenever either changes. On a size change, the free width is passed through the items
 * in the order GetAllItems gives, and whatever remains goes to the volume and search text.
 */
using CPC.PlatformDepended;
using NoPCL;
using PriroRel.UIElements;
using PriroRel.UIElements.TopPanel;
using System;
using System.Collections.Generic;
using UIC;
using UIC.AppWindows;
using UIC.Layouts;
using UIC.RightSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    class OSDToolbar : BaseUITopPanel
    {
        /// <summary>
        /// Row height is one button plus the border, plus the top safe-area inset only when the
        /// platform requests safe-area padding. It is recomputed on every read, which is why
        /// OnChangeOrientation reassigns it.
        /// </summary>
        public static double FixHeight => Dimentions.ToolBarButtonSize + Dimentions.LeftRightBorder + (UIC.PlatformDepended.API.MobileFullscreenMode.IsRequestSafeAreaPadding() ? Code.FTVDisplayState.SafeAreaPadding.Top : 0);
        Grid _MainLayout=new DefaultFrameworkGrid("OSDToolbar");
        /// <summary>
        /// CreateView assigns this in either menu mode. UpdateVisibleOfButtons subtracts its width
        /// and margins from the space it hands out.
        /// </summary>
        Grid _LeftMenuExpendedPanelStackLayout;
        /// <summary>
        /// Items owned by the toolbar. The mode update iterates them for focus and visibility, and
        /// OnDestroy destroys each one.
        /// </summary>
        readonly List<ITopPanelItem> _Buttons=new List<ITopPanelItem>();
        /// <summary>
        /// Creates the grid for expanded left-caption-menu items, spaced like the toolbar buttons.
        /// The group gap goes on the side facing the rest of the toolbar: a left margin in
        /// right-menu mode, where the grid is added last, and a right margin otherwise, where it is
        /// added first.
        /// </summary>
        public static Grid InitLayout(IGroup parent)
        {
            var res = new DefaultFrameworkGrid("InitLayout");
            res.ColumnSpacing = Dimentions.ToolBarButtonDiv;
            if (Options.RightMenuMode)
                res.Margin = new Thickness(Dimentions.VerticalGroupsDiv, 0, 0, 0);
            else
                res.Margin = new Thickness(0, 0,Dimentions.VerticalGroupsDiv, 0);
            parent.AddChild(res);
            // Hands the new grid to the expanded-panel class through a horizontal group wrapper;
            // OnDestroy calls DoneLayout on the same class.
            ExpandedButtonPanelForLeftCaptionMenu.InitLayout2(new MyGridGroupHor(res));
            return res;
        }
        UIC.ChannelList.Search.SearchTextPanelController _SearchTextPanelController;
        UIC.UIElementModels.TopButtons.TopButtonsParams _ButtonBaseParams;
        TopButtonChannelOrPlaybackContextMenu _TopButtonChannelOrPlaybackContextMenu;
        VodOsdToolbarTopButtonBackButton _BackButtonForVod;
        TopButtonLock _TopButtonLock;
        TopButtonRightDescription _TopButtonRightDescription;
        TopPanelClockView _TopPanelClockView;
        TopPanelBatteryLevelView _TopPanelBatteryLevelView;
        TopPanelVolumeView _TopPanelVolumeView;
        WindowButtonsHelper _WindowButtonsHelper;
        public OSDToolbar(AppWindow o):base(o)
        {
            _ButtonBaseParams=new TopButtonsParams(OwnerAppWindow);
        }
        bool _bTerminated = false;
        bool _bVolumeInSecondLine = false;
        /// <summary>
        /// Items are added left to right through the wrapper. With a left menu the expanded panel
        /// comes first, then the optional back, clock and battery items, then a star column, then
        /// volume, lock, description, context menu and window buttons; with a right menu the
        /// expanded panel comes last.
        /// </summary>
        public override View CreateView()
        {
            var bVolume = TopPanelVolumeView.IsNeedVisibleVolume;
            _MainLayout.ColumnSpacing = Dimentions.ToolBarButtonDiv;
            _MainLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            var bottomMainLayout = new MyGridGroupHor(_MainLayout);
            _MainLayout.RowDefinitions.Add(new RowDefinition { Height = FixHeight});
            _MainLayout.HeightRequest = FixHeight;
            // Clearing the columns makes the indexes of the items added below start at zero.
            _MainLayout.ColumnDefinitions.Clear();
            if (!Options.RightMenuMode)
                _LeftMenuExpendedPanelStackLayout = InitLayout(bottomMainLayout);
            if (!OwnerAppWindow.VideoTapMode.bOpenChannelListBySecondTap&&!_ButtonBaseParams.OwnerAppWindow.AppWindowHeaderApi.IsPossible())
                _Buttons.Add(_BackButtonForVod = new VodOsdToolbarTopButtonBackButton(bottomMainLayout,_ButtonBaseParams));
            if (UIC.PlatformDepended.API.MobileFullscreenMode.IsFullscreen())
                _TopPanelClockView = new TopPanelClockView(bottomMainLayout, OwnerAppWindow);
            if (FtvPlatformDepended.BatteryLevel.IsNeedBattery() && UIC.PlatformDepended.API.MobileFullscreenMode.IsFullscreen())
                _TopPanelBatteryLevelView = new TopPanelBatteryLevelView(bottomMainLayout, OwnerAppWindow);
            // The move-window touch receiver takes the next free column. Its Star width makes it
            // absorb all the width left between the left and right groups.
            var idxMoveView = _MainLayout.ColumnDefinitions.Count;
            _MainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            _MainLayout.GridAdd(new MyViews.NativeTouchReceiverMoveWnd(_ButtonBaseParams.OwnerAppWindow),idxMoveView,0);
            if (bVolume)
            {
                if (!_bVolumeInSecondLine)
                {
                    _TopPanelVolumeView = new TopPanelVolumeView(OwnerAppWindow);
                    bottomMainLayout.AddChild( _TopPanelVolumeView.Root);
                }
            }
            // The lock button is left out in mobile portrait mode, but the description button is
            // still given the lock reference, which may then be null.
            if (!_ButtonBaseParams.OwnerAppWindow.DisplayState.IsMobilePortraitMode)
                _Buttons.Add(_TopButtonLock = new TopButtonLock(bottomMainLayout, _ButtonBaseParams));
            _Buttons.Add(_TopButtonRightDescription = new TopButtonRightDescription(bottomMainLayout, _ButtonBaseParams, _TopButtonLock));
            // Without OS picture-in-picture the context menu button goes before the window
            // buttons; with it, the button goes after them.
            var bPIP = UIC.PlatformDepended.API.OsPictureInPicture.IsPossible();
            if (!bPIP)
                _Buttons.Add(_TopButtonChannelOrPlaybackContextMenu = new TopButtonChannelOrPlaybackContextMenu(bottomMainLayout, _ButtonBaseParams, TopButtonMenuBase.EContextMenuPlace.TopRight));
            _WindowButtonsHelper = new WindowButtonsHelper();
            _WindowButtonsHelper.Create(_Buttons, bottomMainLayout, _ButtonBaseParams, WindowButtonsHelper.EOwner.OsdToolbar,true);
            if (bPIP)
                _Buttons.Add(_TopButtonChannelOrPlaybackContextMenu = new TopButtonChannelOrPlaybackContextMenu(bottomMainLayout, _ButtonBaseParams, TopButtonMenuBase.EContextMenuPlace.TopRight));
            if (_bVolumeInSecondLine && bVolume)
            {
                _TopPanelVolumeView = new TopPanelVolumeView(OwnerAppWindow);
                _MainLayout.RowDefinitions.Add(new RowDefinition { Height=GridLength.Auto});
                _MainLayout.GridAdd(_TopPanelVolumeView.Root,0,1);
                Grid.SetColumnSpan(_TopPanelVolumeView.Root, _MainLayout.ColumnDefinitions.Count);
                _TopPanelVolumeView.SetSecondLineMode(true);
                _TopPanelVolumeView.Root.Margin = new Thickness(Dimentions.ToolBarButtonSize,0,Dimentions.ToolBarButtonSize,0);
            }
            // If the grid accepts UpdateVisibleOfButtons as its delayed size handler, every item
            // is first given a width of -1 through HideAllItems, until the first real width pass
            // runs.
            if (_MainLayout.SetDelayedSizeChangedIfNeed(UpdateVisibleOfButtons))
                HideAllItems();
            if (Options.RightMenuMode)
                _LeftMenuExpendedPanelStackLayout = InitLayout(bottomMainLayout);
            // Applies the current menu and video modes once at creation; later changes arrive
            // through the subscriptions made here and in AfterCreate.
            LeftMenuPanelManager_OnChangeMeniMode(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode);
            OwnerAppWindow.ChRightDescriptionPanelManager.OnVisibleChanged += ChRightDescriptionPanelManager_OnVisibleChanged;
            return _MainLayout;
        }
        /// <summary>
        /// Reapplies FixHeight to the single fixed row and to the height request, since its
        /// safe-area term is read again on each access.
        /// </summary>
        void OnChangeOrientation()
        {
            _MainLayout.RowDefinitions[0].Height = FixHeight;
            _MainLayout.HeightRequest = FixHeight;
        }
        private void ChRightDescriptionPanelManager_OnVisibleChanged(bool HideFromBack)
        {
            LeftMenuPanelManager_OnChangeMeniMode(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode);
        }
        /// <summary>
        /// Buttons are focusable only while the left side is neither bottom-opened nor temporarily
        /// bottom-opened. Each TopButtonBase is then updated with the side mode and the current
        /// video panel mode.
        /// </summary>
        private void LeftMenuPanelManager_OnChangeMeniMode(UIC.LeftSide.ELeftSideMode panelmode, ERightSideMode vmode)
        {
            var mode = OwnerAppWindow.IUIMainApi_VideoPanel_GetMode();
            bool bPanelVisible = panelmode != UIC.LeftSide.ELeftSideMode.BottomOpened && panelmode != UIC.LeftSide.ELeftSideMode.BottomTemporaryOpened;
            foreach (var V in _Buttons)
            {
                // Items that are not TopButtonBase are skipped by this loop.
                var b = V as TopButtonBase;
                if (b != null)
                {
                    b.SetFocusable(bPanelVisible);
                    b.OnUpdateVisible(panelmode, mode);
                }
            }
            if (_BackButtonForVod != null)
                _BackButtonForVod.OnUpdateVisible(panelmode, OwnerAppWindow.IUIMainApi_VideoPanel_GetMode());
        }
        /// <summary>
        /// Subscriptions are made once the view exists. Removing OnAppMenuChanged before adding it
        /// keeps it registered only once if AfterCreate runs again.
        /// </summary>
        public override void AfterCreate()
        {
            if (_TopPanelVolumeView != null)
                _TopPanelVolumeView.AfterCreate();
            OwnerAppWindow.AppWindowHeaderApi.RemoveVisibleEvent(OnAppMenuChanged);
            OwnerAppWindow.ModeSwitched += LeftMenuPanelManager_OnChangeMeniMode;
            OwnerAppWindow.AppWindowHeaderApi.AddVisibleEvent(OnAppMenuChanged);
            OwnerAppWindow.DisplayState.OnChangeOrientation += OnChangeOrientation;
        }
        private void OnAppMenuChanged()
        {
            LeftMenuPanelManager_OnChangeMeniMode(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode);
        }
        /// <summary>
        /// The order here decides which items see the most width, because the remaining width is
        /// passed by reference through them in this sequence. Entries can be null when an item was
        /// never created, so callers skip nulls.
        /// </summary>
        private List<ITopPanelItem> GetAllItems()
        {
            var vMode = OwnerAppWindow.IUIMainApi_VideoPanel_GetMode();
            // This flag only decides where volume sits in the order: early when the video panel
            // shows film playback or the channel list, and after the search buttons otherwise.
            var bVolume = vMode == ERightSideMode.PlaybackFilm || vMode == ERightSideMode.ChannelsList;
            var res = new List<ITopPanelItem>();
            res.Add(_TopButtonChannelOrPlaybackContextMenu);
            res.Add(_BackButtonForVod);
            if (bVolume && !_bVolumeInSecondLine)
                res.Add(_TopPanelVolumeView);
            res.Add(_WindowButtonsHelper.TopButtonWindowMinimization);
            res.Add(_WindowButtonsHelper.TopButtonWindowFullscreen);
            res.Add(_WindowButtonsHelper.TopButtonWindowClose);
            res.AddRange(ExpandedButtonPanelForLeftCaptionMenu.g_TopExpandedItems);
            res.Add(_TopButtonRightDescription);
            if (_SearchTextPanelController != null)
                _SearchTextPanelController.Panel.GetButtons(res);
            if (!bVolume && !_bVolumeInSecondLine)
                res.Add(_TopPanelVolumeView);
            res.Add(_TopPanelBatteryLevelView);
            res.Add(_TopPanelClockView);
            res.Add(_WindowButtonsHelper.TopButtonAndroidPIP);
            res.Add(_TopButtonLock);
            return res;
        }
        /// <summary>
        /// Passes a width of -1 to every non-null item. The width is shared by reference, so any
        /// change one item makes is seen by the next.
        /// </summary>
        private void HideAllItems()
        {
            var items = GetAllItems();
            double w = -1;
            foreach(var V in items)
                V?.ITopPanelItem_UpdateWidthPull(ref w);
        }
        /// <summary>
        /// The starting width is the grid width minus padding, the window helper's divider width,
        /// three column gaps, and the expanded panel with its margins. Example: 1000 wide, no
        /// padding, divider 40, gap 8, panel 100 with 8 of margin gives 1000 - 40 - 24 - 108 = 828.
        /// One gap is then taken off after each item that reports true.
        /// </summary>
        private void UpdateVisibleOfButtons()
        {
            ExpandedButtonPanelForLeftCaptionMenu.g_LastToolbarHeight = _MainLayout.Height;
            lock (this)
            {
                // Nothing is laid out after destruction or before the grid has a positive width.
                if (_bTerminated || _MainLayout.Width <= 0)
                    return;
                double volumeHDiv = 0;
                double hdiv = _MainLayout.ColumnSpacing;
                double w = _MainLayout.Width-_MainLayout.Padding.HorizontalThickness;
                w -= _WindowButtonsHelper.CurrentHorizontalDivModelWidth;
                w -= hdiv * 3;
                w -= _LeftMenuExpendedPanelStackLayout.Width + _LeftMenuExpendedPanelStackLayout.Margin.HorizontalThickness;
                w -= volumeHDiv;
                var items = GetAllItems();
                // Batching makes the grid apply all visibility and width changes together at
                // BatchCommit.
                _MainLayout.BatchBegin();
                foreach (var V in items)
                    if (V != null)
                      if (V.ITopPanelItem_UpdateWidthPull(ref w))
                        w -= hdiv;
                if (_TopPanelVolumeView != null && !_bVolumeInSecondLine)
                {
                    _TopPanelVolumeView.ApplyWidth(w + volumeHDiv);
                }
                    if (_SearchTextPanelController != null)
                    {
                        w += volumeHDiv;
                        _SearchTextPanelController.Panel.SearchText.ApplyWidth(ref w);
                    }
                _MainLayout.BatchCommit();
            }
        }
        /// <summary>
        /// Ticks are posted to the UI thread. Under the lock, the terminated flag stops clock and
        /// battery updates once OnDestroy has set it, and any exception is swallowed inside the
        /// posted action.
        /// </summary>
        public override void OnTimer()
        {
            Sync.UIRunAsync(() =>
            {
                try
                {
                    lock (this)
                    {
                        if (_bTerminated)
                            return;
                        if (_TopPanelClockView != null)
                            _TopPanelClockView.OnTimer();
                        if (_TopPanelBatteryLevelView != null)
                            _TopPanelBatteryLevelView.OnTimer();
                    }
                }
                catch { }
            });
        }
        /// <summary>
        /// Removes all four event subscriptions, then sets the terminated flag under the lock that
        /// OnTimer and UpdateVisibleOfButtons also take. The volume, clock and battery views are
        /// destroyed separately because they are never added to _Buttons.
        /// </summary>
        public override void OnDestroy()
        {
            OwnerAppWindow.ChRightDescriptionPanelManager.OnVisibleChanged -= ChRightDescriptionPanelManager_OnVisibleChanged;
            OwnerAppWindow.AppWindowHeaderApi.RemoveVisibleEvent(OnAppMenuChanged);
            base.OnDestroy();
            lock (this)
            {
                _bTerminated = true;
                ExpandedButtonPanelForLeftCaptionMenu.DoneLayout();
                OwnerAppWindow.ModeSwitched -= LeftMenuPanelManager_OnChangeMeniMode;
                OwnerAppWindow.DisplayState.OnChangeOrientation -= OnChangeOrientation;
                // No null check is needed: only newly constructed items are ever added to
                // _Buttons.
                foreach (var V in _Buttons)
                    V.OnDestroy();
                if (_TopPanelVolumeView != null)
                    _TopPanelVolumeView.OnDestroy();
                if (_TopPanelClockView != null)
                    _TopPanelClockView.OnDestroy();
                if (_TopPanelBatteryLevelView != null)
                    _TopPanelBatteryLevelView.OnDestroy();
            }
        }
    }
}
