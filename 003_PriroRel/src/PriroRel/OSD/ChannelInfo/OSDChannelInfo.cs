/*
 * Hosts the channel info as a bottom OSD panel and forwards panel events to ChannelInfoModel. The
 * constructor only makes the zones. CreateView then builds views and model in order: the model
 * reads the views' zones, InitModel needs the model, and AfterInit comes last. A manual channel
 * info never auto-hides.
 */
using UIC.AppWindows;
using Xamarin.Forms;
using UIC.LeftSide;
using UIC.Helpers;
using UIC.Actions;
using System;
using Xamarin.Forms.PlatformConfiguration;
using UIC.OSD.ChannelInfo;
using BaseTypes;
using UIC.Managers;

namespace PriroRel.OSD.ChannelInfo
{
    class OSDChannelInfo : BaseUIBottomPanel
    {

        ChannelInfoZonesLayout _Zones;
        ChannelInfoViews _Views;
        ChannelInfoModel _Model;
        bool _bIsManualChannelInfo;
        /// <summary>
        /// Null until CreateView runs; UpdateInformation, OnDestroy and OnTimer check for that.
        /// </summary>
        internal UICChannelInfoModel ChannelInfoModel { get { return _Model; } }

        public OSDChannelInfo(AppWindow o, bool isManualChannelInfo):base(o)
        {
            _bIsManualChannelInfo = isManualChannelInfo;
            _Zones = new ChannelInfoZonesLayout(o);
        }

        public override View CreateView()
        {
            _Views = new ChannelInfoViews(OwnerAppWindow, _Zones);
            _Model = new ChannelInfoModel(_Views, _bIsManualChannelInfo);
            _Views.InitModel(_Model);
            _Model.AfterInit();
            return _Zones.RootView;
        }

        public override void AfterCreate()
        {
        }

        public override bool IsPossibleForAutoHide()
        {
            return !_bIsManualChannelInfo;
        }

        /// <summary>
        /// Keys are ignored while any left-side menu is open, and the model decides next. Otherwise
        /// LEFT and RIGHT act on key-down and are consumed both ways, while OK returns
        /// resultByEvent, which is false whenever the model passed. Exceptions are logged and the
        /// key is reported as unhandled.
        /// </summary>
        public override bool OsdOnKeypress(UICKeyEventArgs args, ref bool ProcessByGui)
        {
            bool resultByEvent;
            try
            {
                if (!LeftSideMode.IsNone(OwnerAppWindow.IUIMainApi_GetMenuMode()))
                    return false;

                if (_Model.OnKeypress(args, out resultByEvent))
                    return resultByEvent;
                
                switch (args.UpdatedKey)
                {
                    case MyKeycode.LEFT:
                    case MyKeycode.RIGHT:
                        if (args.bIsDown)
                            ActionsManager._m.DoFirstLeftRight(OwnerAppWindow, args.Key);
                        return true;
                    case MyKeycode.OK:
                        return resultByEvent;
                }
            }
            catch (Exception e) { CPC.UILog.Log("OsdOnKeypress " + e.ToString()); };
            return false;
        }


        public override void UpdateInformation(object param)
        {
            if (_Model == null)
                return;

            // Same lock as the model's OnTimer, so a channel update never overlaps a tick.
            lock (_Model)
            {
                if (!_Model._bWorking)
                    return;
                _Model.UpdateSizeMode();
                _Model.OnSetChannel();
            }
        }


        public override void OnDestroy()
        {
            if (_Model == null)
                return;
            // __bWorking is cleared before the lock is taken; destruction itself runs inside it.
            _Model.__bWorking = false;
            lock (_Model)
            {
                _Model.OnDestroy();
                base.OnDestroy();
            }
        }

        

        public override void OnTimer()
        {
            if (_Model != null)
                _Model.OnTimer();

        }
        
    }
}
