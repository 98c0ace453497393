/*
 * Abstract base for the TV and radio content panels, holding a root grid, the top and bottom OSD
 * panels, a middle touch view and an optional equalizer. Subclasses fill the grid and then call
 * CreateView here, which registers the panels with the window's OSD manager if there is one and
 * returns the grid. The base also handles the menu button, re-initialises the OSD on resume after
 * a suspend, lets the equalizer take the back key, and releases the equalizer and the OSD on
 * teardown.
 */
using static CPC.Customization.BaseCustom;
using UIC;
using UIC.AppWindows;
using UIC.MenuModels;
using UIC.UIElementModels;
using Xamarin.Forms;
using PriroRel.OSD;
using UIC.LeftSide;

namespace PriroRel.RightSideForms
{
    abstract class TvOrRadioBaseContentPanelWithOSDManager : BaseRightSideUiFragmentForms, OSD.OSDManagerForms.IOSDManagerOwner
    {
        /// <summary>
        /// Left null here and created by subclasses, so every use checks for null.
        /// </summary>
        protected PriroRel.RightSideForms.Equalizer.EqualizerPanel _EqualizerPanel;

        /// <summary>
        /// Created in the constructor so that it exists before a subclass's CreateView uses it.
        /// </summary>
        protected MiddlePanelTouchTransparencyView _MiddlePanelFromMouseEvent;
        protected Grid _RootLayout = new DefaultFrameworkGrid("vOrRadioBase");
        protected PriroRel.MyViews.SimpleGradientSingleLayout _TopOsdPanel = new PriroRel.MyViews.SimpleGradientSingleLayout(true, false);
        protected PriroRel.MyViews.SimpleGradientSingleLayout _BottomOsdPanel = new PriroRel.MyViews.SimpleGradientSingleLayout(true, false);


        /// <summary>
        /// Set by OnSuspend and cleared by OnResume; the OSD is re-initialised only on a resume
        /// that follows a suspend.
        /// </summary>
        bool _Suspended = false;

        public TvOrRadioBaseContentPanelWithOSDManager(AppWindow wnd) : base(wnd)
        {
            _MiddlePanelFromMouseEvent = new MiddlePanelTouchTransparencyView(OwnerAppWindow) { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        }
        public override View CreateView(MyBundle state)
        {
            _RootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

            // Registers this panel as the OSD owner together with its bottom and top panels.
            if (OwnerAppWindow.OSD != null)
                ((OSDManagerForms)OwnerAppWindow.OSD).OnInitParentPanel(this, _BottomOsdPanel, _TopOsdPanel);

            return _RootLayout;
        }
    
        public override void AfterCreatePanel()
        {
            if (_EqualizerPanel != null)
                _EqualizerPanel.AfterCreate();

            // After creation, the timeshift part of the channel info is made visible.
            PriroRel.OSD.ChannelInfoTimeShiftModel.DoChangeTimeShiftVisible(true);
        }

        public override bool IsNotTransparent()
        {
            return true;
        }


        protected abstract void DoMenuWhenChannelContextMenu(MenuEventParams menuEventParams);


        /// <summary>
        /// Always returns true. In the channel-panel submenu the subclass decides what happens.
        /// Otherwise, unless customization hides the middle context menu, the result becomes the
        /// foreign control menu when the config device menu is open and the history tree has a
        /// selection, or else the channel-panel menu carrying the bind-key flag. When the menu is
        /// hidden, the result is left unchanged.
        /// </summary>
        public override bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
        {
            if (OwnerAppWindow.IUIMainApi_GetMenuSubMode() == EMenuMode.eTvChannelsPanelMenu)
            {
                DoMenuWhenChannelContextMenu(menuEventParams);
            }
            else if (!CPC.Customization.Manager.Current.IsHide(EHideFlags.eTV_MiddleContextMenu))
            {
                if ((OwnerAppWindow.IUIMainApi_GetMenuMode() == EMenuMode.eSelectConfigDeviceMenu) && (ChList.ChListHistoryTree.IsSelected()))
                {
                    result = new MenuListResult(EMenuMode.eForeignControlContextMenu);
                }
                else
                {
                    result = new MenuListResult(EMenuMode.eTvChannelsPanelMenu);
                    result.IsBindKey = menuEventParams.IsBindKey;
                }
            }
            return true;
        }

        public override void OnSuspend()
        {
            _Suspended = true;
        }
        public override void OnResume()
        {
            if(_Suspended)
                if (OwnerAppWindow.OSD != null)
                    OwnerAppWindow.OSD.OnInitParentPanel(false);
            _Suspended = false;
        }

        public override void OnBeforeDestroyView()
        {
            // Keep-screen-on is switched off before the equalizer and the OSD are released.
            DisplayState.SetKeepScreenOn(this, false);

            if (_EqualizerPanel != null)
                _EqualizerPanel.OnDestroy();  
            if(OwnerAppWindow.OSD != null)
                OwnerAppWindow.OSD.OnDoneParentPanel();

        }
        /// <summary>
        /// A back from the OSD never reaches the equalizer; other back types are consumed only when
        /// IEqualizerIternalApi_OnOkInBand returns true.
        /// </summary>
        public override bool OnBackPressed(EBackType bt, bool isHardwareKey)
        {
            if (bt != EBackType.eOSD)
            {
                if (_EqualizerPanel != null && _EqualizerPanel.IEqualizerIternalApi_OnOkInBand())
                {
                    return true;
                }
            }
            return false;
        }

        #region OSDManagerForms.IOSDManagerOwner
        /// <summary>
        /// Called through IOSDManagerOwner so that subclasses can set their own OSD panel
        /// backgrounds.
        /// </summary>
        abstract public void OSDManagerOwner_SetTopTranserency(bool tr);
        abstract public void OSDManagerOwner_SetBottomTranserency(bool tr);

        #endregion IOSDManagerOwner
    }
}
