using System;
using System.Threading;
using CPC.Engines;
using CPC.PlatformDepended;
using EPG;
using PriroRel.RightSideForms;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.MenuModels;
using UIC.PlatformDepended.API;
using UIC.RightSide;
using UIC.RightSide.UicEpg;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.UIEpg
{
    /// <summary>
    /// The right side's EPG mode: the EPG toolbar over the guide of the channel playing, which
    /// follows a channel change and opens on the programme on air. The toolbar's clock ticks
    /// every second.
    /// </summary>
    class EpgListPanel : BaseRightSideUiFragmentForms, IUIKeyEvent
    {
        StackLayout _MainLayout = new StackLayout();
        readonly StackLayout _ToolBarLayout = new StackLayout();
        EpgPanelToolbar _Toolbar;
        EpgListModel _Model;
        Timer _ClockTimer;

        public EpgListPanel(AppWindow wnd) : base(wnd)
        {
        }

        /// <summary>
        /// The panel's guide; null before CreateView.
        /// </summary>
        public EpgListModel Model { get { return _Model; } }

        public override View CreateView(MyBundle state)
        {
            _MainLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            _MainLayout.Children.Add(_ToolBarLayout);
            _Toolbar = new EpgPanelToolbar(_ToolBarLayout, this, false);

            _Model = new EpgListModel(OwnerAppWindow, null, EpgListModel.EIntegrationMode.EpgPanel, EpgInstance.MainStorage.CurrentEpgChannel);
            var list = (View)_Model.GetViewObject();
            list.VerticalOptions = LayoutOptions.FillAndExpand;
            _MainLayout.Children.Add(list);
            _Model.InitToolbar(this, () => _Toolbar.RequestFocus());

            CurrentChannelStore.CurrentChannelChanged += OnCurrentChannelChanged;
            _ClockTimer = new Timer(s => _Toolbar.OnTimer(), null, 1000, 1000);
            return _MainLayout;
        }

        public override void AfterCreatePanel()
        {
            GotoNow();
            base.AfterCreatePanel();
        }

        void OnCurrentChannelChanged(SetChannelParams p)
        {
            Sync.UIRunAsync(() =>
            {
                if (_Model == null)
                    return;
                _Model.Update(p.Channel, null, null);
                GotoNow();
            });
        }

        /// <summary>
        /// Selects the programme on air (or the nearest one).
        /// </summary>
        public bool GotoNow()
        {
            return GotoUtcTime(DateTime.UtcNow);
        }

        /// <summary>
        /// Selects the programme at the time (or the nearest one) and puts it at the top.
        /// </summary>
        public bool GotoUtcTime(DateTime utc)
        {
            return _Model.GotoUtcTime(utc, false, true, EEnsureVisibleMode.Top);
        }

        public void Search(string textOrNull)
        {
            _Model.Search(textOrNull);
        }

        /// <summary>
        /// The search closed: the whole guide shows again, on the programme on air.
        /// </summary>
        public void AfterSearch()
        {
            _Model.AfterSearch();
            GotoNow();
        }

        public void ToTV()
        {
            OwnerAppWindow.IUIMainApi_SwitchMode(ELeftSideMode.None, ERightSideMode.TvPanel, new DlgPanelInitParams());
        }

        /// <summary>
        /// Opens the guide's menu under the view (the toolbar's menu button).
        /// </summary>
        public void ShowMenu(View from)
        {
            int selected;
            var list = MenuModelsFactory.CreateMenus3(OwnerAppWindow, EMenuMode.Guide_Context_List, new DlgPanelInitParams(), out selected);
            Menus.ShowContextMenu(list, OwnerAppWindow, BaseEngine.GraphID.Current(), from, null, 0, from.Height);
        }

        public override bool OnBackPressed(EBackType bt, bool isHardwareKey)
        {
            return _Toolbar != null && _Toolbar.OnBackPressed();
        }

        public override void OnBeforeDestroyView()
        {
            CurrentChannelStore.CurrentChannelChanged -= OnCurrentChannelChanged;
            _ClockTimer?.Dispose();
            _ClockTimer = null;
            _Model?.OnDestroy();
            _Toolbar?.OnDestroy();
        }

        public override void OnAfterDestroyView()
        {
            _MainLayout = null;
            _Model = null;
        }

        public void IUIKeyEvent_OnLeft()
        {
            if (!UIC.Options.RightMenuMode)
                OwnerAppWindow.IUIMainApi_SendSimpleCommand(EUICSimpleCommands.eSetFocusMenu);
        }

        public void IUIKeyEvent_OnRight()
        {
            if (UIC.Options.RightMenuMode)
                OwnerAppWindow.IUIMainApi_SendSimpleCommand(EUICSimpleCommands.eSetFocusMenu);
        }

        public void IUIKeyEvent_OnFocus()
        {
            _Toolbar.RequestFocus();
        }
    }
}
