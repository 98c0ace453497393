/*
 * Bottom OSD panel that shows channel guide information. The constructor builds the zone layout.
 * CreateView then creates the views and the model and wires them together, returning the layout's
 * root as the panel content. Updates and destruction run under a lock on the model, and left/right
 * keys are forwarded to the action manager when no menu is open.
 */
using System;
using CPC;
using UIC.Helpers;
using BaseTypes;
using UIC.Actions;
using UIC.AppWindows;
using UIC.LeftSide;

namespace PriroRel.OSD.GuideInfo
{
    class OSDGuideInfo : BaseUIBottomPanel
    {
        GuideInfoZonesLayout _Zones;
        GuideInfoViews _Views;
        GuideInfoModel _Model;

        // Constructor
        public OSDGuideInfo(AppWindow o) : base(o)
        {
            _Zones = new GuideInfoZonesLayout(o);
        }

        public override Xamarin.Forms.View CreateView()
        {
            // Order matters: the views need the zones, the model needs the views, and InitModel
            // needs both.
            _Views = new GuideInfoViews(OwnerAppWindow, _Zones);
            _Model = new GuideInfoModel(_Views);
            _Views.InitModel(_Model);
            return _Zones.RootView;
        }

        public override void AfterCreate()
        {
        }

        public override bool IsPossibleForAutoHide()
        {
            return true;
        }

        /// <summary>
        /// Left and right are consumed on both press and release when no menu mode is active, but
        /// the action runs only on press. Other keys, or any exception, which is logged, return
        /// false.
        /// </summary>
        public override bool OsdOnKeypress(UICKeyEventArgs args, ref bool ProcessByGui)
        {
            try
            {
                if (LeftSideMode.IsNone(OwnerAppWindow.IUIMainApi_GetMenuMode()))
                {
                    switch (args.UpdatedKey)
                    {
                        case MyKeycode.VK_LEFT:
                        case MyKeycode.VK_RIGHT:
                        {
                            if (args.bIsDown)
                            {
                                  ActionsManager._m.DoFirstLeftRight(OwnerAppWindow, args.Key);
                            }

                            return true;
                        }
                        default:
                        {
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                UILog.Log("OsdOnKeypress " + ex.ToString());   
            }

            return false;
        }

        public override void UpdateInformation(Object param)
        {
            // Returns quietly if called before CreateView has built the model.
            if (_Model == null)
            {
                return;
            }

            lock(_Model)
            {
                if (!_Model._bWorking)
                {
                    return;
                }

                _Model.UpdateSizeMode();
                // A param that is not a ChList.Node reaches the model as null.
                _Model.OnSetChannel(param as ChList.Node);
            }
        }

        public override void OnDestroy()
        {
            if (_Model == null)
            {
                return;
            }

            // The flag is cleared before the lock is taken, so it is set even while another thread
            // holds the lock.
            _Model.__bWorking = false;
         
            lock (_Model)
            {
                _Model.OnDestroy();

                base.OnDestroy();
            }
        }
    }
}
