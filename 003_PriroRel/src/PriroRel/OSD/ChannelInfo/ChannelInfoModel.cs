/*
 * Drives the channel info OSD panel by wiring its views to a logo submodel, a timeshift submodel
 * and, in most layouts, an indicators manager for the button strip. The constructor builds those
 * parts from the zones of the ChannelInfoViews it receives. Timer ticks, keypresses and
 * destruction go to the timeshift submodel before the base model. The error state decides whether
 * the try-again button shows and whether the EPG caption, description and right panel are hidden.
 */
using BaseTypes;
using CPC.Customization;
using CPC.Engines;
using CPC.Loc;
using PriroRel.OSD.GuideInfo;
using System;
using UIC.OSD.ChannelInfo;
using UIC.OSD.GuideInfo;
using UIC.OSD.Timeshift;
using UIC.RightSide;
using UIC.Helpers;
using UIC.PlatformDepended;
using Xamarin.Forms;
using CPC.PlatformDepended;
using UIC.OSD.ChannelInfo.Indicators;
using UIC.LeftSide;
using PriroRel.MyViews;

namespace PriroRel.OSD.ChannelInfo
{
    class ChannelInfoModel : UICChannelInfoModel
    {
        ChannelInfoViews _ProgTVViews;
        ChannelInfoLogoModel _LogoModel;
        ChannelInfoTimeShiftModel _TimeShiftModel;

        /// <summary>
        /// Cast with as, so it is null if the views carry zones of another type; the constructor
        /// relies on it being a ChannelInfoZonesLayout.
        /// </summary>
        public ChannelInfoZonesLayout Zones
        {
            get
            {
                return _ProgTVViews.Zones as ChannelInfoZonesLayout;
            }
        }

        IndicatorsManager IndicatorsManager
        {
            get
            {
                return _IndicatorsManager as IndicatorsManager;
            }
        }
        public ChannelInfoModel(ChannelInfoViews v, bool isManualChannelInfo) : base(v, v.OwnerAppWindow)
        {
            _ProgTVViews = v;
            _LogoModel = new ChannelInfoLogoModel(v.Zones.LogoView);
            _TimeShiftModel = new ChannelInfoTimeShiftModel(_ProgTVViews.Zones.TimeshiftPanelZone, _EpgFields.OnChangedCurrentEpgEventByTimeshift, Main.IsProgEngineWorking, isManualChannelInfo, _ProgTVViews.OwnerAppWindow);
            // Same test as ChannelInfoZonesLayout.bNeedIndicatorsInOsd. With OSD buttons at the
            // bottom in record tracking mode, no indicators manager is made here and the resize
            // handler is not attached, so IndicatorsZone_SizeChanged only runs when the manager
            // exists.
            if (!(GlobalUI.bOsdButtonsInBottom && _TimeShiftModel.OwnerAppWindow.RightSideManager.RightSideMode== ERightSideMode.RecordTracking))
            {
                _IndicatorsManager = new IndicatorsManager(Zones.IndicatorsZone2, _TimeShiftModel, this, _TimeShiftModel.OwnerAppWindow, !Zones.bIndicatorsInBottom, Zones.bSmallIndicatorsBottoms, UICIndicatorsManager.EButtons.All);
                _ProgTVViews.Zones.RootView.SizeChanged += IndicatorsZone_SizeChanged;
            }
            UpdateTimeshiftVisibleAfterErrorChange += _TimeShiftModel._StateManager_UpdateTimeshiftVisibleAfterErrorChange;
        }

        public override void AfterInit()
        {
            base.AfterInit();
        }

        private void IndicatorsZone_SizeChanged(object sender, EventArgs e)
        {
            IndicatorsManager.OnResize(Zones.RootView.Width, Zones.bSmallIndicatorsBottoms);
        }

        /// <summary>
        /// Submodels are destroyed before the base model.
        /// </summary>
        public override void OnDestroy()
        {
            _TimeShiftModel.OnDestory();
            _LogoModel.OnDestroy();
            base.OnDestroy();
        }

        public override void OnTimer()
        {
            // OSDChannelInfo locks this same object around UpdateInformation and OnDestroy, so a
            // tick never overlaps them; work runs only while _bWorking is set.
            lock (this)
            {
                if (_bWorking)
                {
                    _TimeShiftModel.OnTimer();
                    base.OnTimer();
                }
            }
        }

        /// <summary>
        /// The return value says whether the key was handled, and result is what the caller should
        /// report. The timeshift submodel gets the key first. Otherwise only OK is taken, and only
        /// during an error state: it retries the channel on key-down and is consumed on both down
        /// and up. Every false return leaves result false.
        /// </summary>
        public bool OnKeypress(UICKeyEventArgs args, out bool result)
        {
            if (_TimeShiftModel != null)
            {
                if (_TimeShiftModel.OnKeypress(args, out result))
                    return true;
            }
            result = false;
            if (bLastErrorState == false)
                return false;
            
            switch (args.UpdatedKey)
            {
                case UIC.Actions.MyKeycode.OK:
                    result = true;
                    if (args.bIsDown)
                        ShortFunctions.DoTryChannelAgain();
                    return true;
            }
            return false;
        }
        protected override void LogoModel_OnSetChannel(Channel channel)
        {
            if (_LogoModel != null)
                _LogoModel.OnChannelChange(channel);
        }

        protected override bool IsTimeShiftControlNoTrackingMode()
        {
            return _TimeShiftModel == null || !_TimeShiftModel.IsTimeShiftControlTrackingMode;
        }

        protected override void UpdateTimeShiftSize()
        {
            if (_TimeShiftModel != null)
                _TimeShiftModel.OnUpdateSize(_TimeShiftModel.OwnerAppWindow.IUIMainApi_VideoPanel_GetMode());
        }

        /// <summary>
        /// With errorState true, the try-again button shows and caption, description and right
        /// panel are hidden. With false, the description stays hidden when the display forces full
        /// screen on a small screen, and the right panel appears only if the next EPG frame is
        /// needed.
        /// </summary>
        protected override void UiUpdateViewsOnErrorState(bool errorState)
        {
            _ProgTVViews._TryAgainButton.IsVisible = errorState;
            _ProgTVViews._CurrentEpgDescription.bForceHide = errorState || OwnerAppWindow.DisplayState.bForceAllScreenOnSmallScreen;
            _ProgTVViews._CurrentEpgCaption.bForceHide = errorState;
            _ProgTVViews.Zones.bRightPanelVisible = !errorState && _EpgFields.bNeedNextEpgFrame;
        }

        void ShowTimeshiftClick()
        {
            if (_ProgTVViews.OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.None)
            {
                _ProgTVViews.OwnerAppWindow.OSD.ToNoneOrRecordMode();
                _ProgTVViews.OwnerAppWindow.OSD.ShowTimeshift(true);
            }
        }


        /// <summary>
        /// Keeps the right panel hidden during an error even when asked to show it, matching
        /// UiUpdateViewsOnErrorState.
        /// </summary>
        public override void SetNextEpgFrameVisible(bool v)
        {
            _ProgTVViews.Zones.bRightPanelVisible = v && !bLastErrorState;
        }
    }
}
