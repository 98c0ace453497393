/*
 * Bottom OSD panel for volume. CreateView builds a horizontal stack holding a fixed-width grid
 * that VolumeControlHelper fills, and the helper is destroyed together with the panel.
 * OsdOnKeypress turns D-pad, Back and Enter presses into volume actions or a panel close, but only
 * while no left-side menu is open.
 */
using PriroRel.MyViews;
using PriroRel.OSD.ChannelInfo;
using System;
using UIC;
using UIC.Actions;
using UIC.Managers;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    class OSDVolume : BaseUIBottomPanel
    {
        VolumeControlHelper _VolumeHelper;
        StackLayout _MainLayout = new StackLayout();
        Grid _VolemeLayout = new DefaultFrameworkGrid("OSDVolume");
        public OSDVolume(UIC.AppWindows.AppWindow o) : base(o)
        { }

        public override View CreateView()
        {
            // Uses a uniform margin equal to the larger of the side border and RoundConterRarius.
            _MainLayout.Margin = new Thickness( Math.Max(Dimentions.LeftRightBorder,Code.FTVDisplayState.RoundConterRarius));
            _MainLayout.Orientation = StackOrientation.Horizontal;
            _VolemeLayout.WidthRequest = Dimentions.ToolBarVolumeMaxWidth;
            _VolemeLayout.VerticalOptions = LayoutOptions.Center;
            _VolumeHelper = new VolumeControlHelper(OwnerAppWindow, _VolemeLayout);
            _MainLayout.Children.Add(_VolemeLayout);
            // With the Volume100In25MaximumMode customization on, the volume grid is centered
            // within the free width.
            if (CPC.Customization.Manager.Current.GetDefault_BoolValue(CPC.Customization.BaseCustom.EBool.Volume100In25MaximumMode))
                _VolemeLayout.HorizontalOptions = LayoutOptions.CenterAndExpand;
            return _MainLayout;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            // Nulling the helper after destroying it makes a repeated OnDestroy skip it.
            if (_VolumeHelper != null)
            {
                _VolumeHelper.OnDestroy();
                _VolumeHelper = null;
            }
        }
        public override void UpdateInformation(object param)
        {
        }
        /// <summary>
        /// Returns false while a menu is open, so the key is not handled here. For the four keys it
        /// handles, it returns true on both press and release but acts only on the press, so
        /// releases are consumed as well.
        /// </summary>
        public override bool OsdOnKeypress(UIC.Helpers.UICKeyEventArgs args, ref bool ProcessByGui)
        {
            if (!UIC.LeftSide.LeftSideMode.IsNone(OwnerAppWindow.IUIMainApi_GetMenuMode()))
                return false;
            switch (args.UpdatedKey)
            {
                case MyKeycode.KEYCODE_DPAD_LEFT:
                    if (args.bIsDown)
                        ActionsManager._m.Execute(EAction.VodVolumeMinusVolume);
                    return true;
                case MyKeycode.KEYCODE_DPAD_RIGHT:
                    if (args.bIsDown)
                        ActionsManager._m.Execute(EAction.VodVolumePlusVolume);
                    return true;
                case MyKeycode.KEYCODE_BACK:
                    if (args.bIsDown)
                        OwnerAppWindow.OSD.IOSDPanelOwner_Close();
                    return true;
                case MyKeycode.KEYCODE_ENTER:
                    if (args.bIsDown)
                        ActionsManager._m.Execute(EAction.VodToggleMuteFullVolume);
                    return true;
                default:
                    return false;
            }
        }
    }
}
