using System;
using System.Collections.Generic;
using CPC.Engines;
using UIC.Actions;
using UIC.AppWindows;
using UIC.OSD.ChannelInfo.Indicators;

namespace UIC.OSD.ChannelInfo
{
    /// <summary>
    /// The row of indicators of the channel info: the state ones (recording, mute) show while
    /// their state holds and a click ends it; the navigation ones (previous and next channel)
    /// always show. Indicators that don't fit the row's width are hidden from the end.
    /// </summary>
    public class UICIndicatorsManager
    {
        public enum EButtons { All, all = All, netxtAndPrev, favorites }

        protected bool _SmallButtonsMode;
        protected readonly List<IBaseForButtonAndDiv> _AllButtons = new List<IBaseForButtonAndDiv>();
        readonly List<IndicatorBase> _Indicators = new List<IndicatorBase>();
        readonly IndicatorBase.UpdateVisibleParams _Params = new IndicatorBase.UpdateVisibleParams();
        double _Spacing;

        /// <summary>
        /// All: the state indicators, a spacer and the navigation; netxtAndPrev: the navigation;
        /// favorites: the state indicators.
        /// </summary>
        protected void Init(IIndicatorButtonFactory f, object parent, object timeShift, UICChannelInfoModel model, bool inOsdChannelInfo, bool smallButtons, double spacing, EButtons eButtons)
        {
            _SmallButtonsMode = smallButtons;
            _Spacing = spacing;
            AppWindow w = f.GetOwnerUicWindow();
            if (eButtons != EButtons.netxtAndPrev)
            {
                Add(f, parent, new Indicator(parent, f, "toolbar_record", "Indicator_Recording, click to stop", () => Main.GetCurrentGraph().IsAnyRecordingInGraph() != null, () => Main.GetCurrentGraph().StopRecord()));
                Add(f, parent, new Indicator(parent, f, "toolbar_mute", "Indicator_Sound is off, click to turn on", () => Audio._m.bMute, () => Audio._m.SetMute(false)));
            }
            if (eButtons == EButtons.All)
                _AllButtons.Add(f.CreateButtonsDiv(parent));
            if (eButtons != EButtons.favorites)
            {
                Add(f, parent, new Indicator(parent, f, "toolbar_prev", "Indicator_Previous channel", () => true, () => ActionsManager._m.DoFirstLeftRight(w, MyKeycode.LEFT)));
                Add(f, parent, new Indicator(parent, f, "toolbar_next", "Indicator_Next channel", () => true, () => ActionsManager._m.DoFirstLeftRight(w, MyKeycode.RIGHT)));
            }
            UpdateVisible();
        }

        void Add(IIndicatorButtonFactory f, object parent, IndicatorBase ib)
        {
            ib.Create(parent);
            _Indicators.Add(ib);
            _AllButtons.Add(ib.Button);
        }

        public void UpdateVisible()
        {
            foreach (var ib in _Indicators)
                ib.UpdateVisible2(_Params);
        }

        /// <summary>
        /// Gives the indicators the width of the zone in order; those after the first that
        /// doesn't fit are hidden. A width of 0 or less (not laid out yet) hides none.
        /// </summary>
        protected void UpdateVisibleOfButtons(double zoneWidth)
        {
            double w = zoneWidth;
            bool fits = true;
            foreach (var ib in _Indicators)
            {
                if (zoneWidth > 0 && fits)
                {
                    w -= ib.Button.GetWidth() + _Spacing;
                    fits = w >= 0;
                }
                ib.bAllowForVisible = zoneWidth <= 0 || fits;
            }
            UpdateVisible();
        }

        /// <summary>
        /// On a phone held upright the radio's buttons are split between playback and live.
        /// </summary>
        public static bool IsNeedSplitMode(AppWindow w)
        {
            return w.DisplayState.IsMobilePortraitMode;
        }

        /// <summary>
        /// An indicator of one state: shown while isShown holds, a click runs click.
        /// </summary>
        class Indicator : IndicatorBase
        {
            readonly string _ResourceID, _ToolTipID;
            readonly Func<bool> _IsShown;
            readonly Action _Click;

            public Indicator(object parent, IIndicatorButtonFactory f, string resourceID, string toolTipID, Func<bool> isShown, Action click) : base(parent, f)
            {
                _ResourceID = resourceID;
                _ToolTipID = toolTipID;
                _IsShown = isShown;
                _Click = click;
            }

            public override string GetResourceID() { return _ResourceID; }
            public override string GetToolTip() { return CPC.Loc.g.GetString(_ToolTipID); }
            public override void OnClick() { _Click(); }
            protected override bool IsItRequiredToShow(UpdateVisibleParams p) { return _IsShown(); }
        }
    }
}
