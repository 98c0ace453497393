using System;
using CPC.Engines;
using CPC.PlatformDepended;
using EPG;
using EPG.Data;
using PriroRel.MyViews.Skia;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.OSD;
using UIC.OSD.Timeshift;
using UIC.RightSide;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    /// <summary>
    /// The time-shift bar of the channel info: it shows the engine's buffer and playback
    /// position, seeks where the user lets it go, and tells the guide which programme plays
    /// while the playback is behind live. It hides on a playback error and when turned off.
    /// </summary>
    class ChannelInfoTimeShiftModel
    {
        /// <summary>
        /// A playback this far behind live counts as live.
        /// </summary>
        public static readonly TimeSpan LiveTolerance = TimeSpan.FromSeconds(5);

        static bool g_bTimeShiftVisible = true;

        public readonly AppWindow OwnerAppWindow;
        internal readonly TimeShiftTrackBarView _PanelTimeShiftBar = new TimeShiftTrackBarView();
        readonly StackLayout _Place;
        readonly Action<EpgEvent> _OnChangedCurrentEpgEvent;
        readonly bool _bEngineWorking;
        bool _bError;
        EpgEvent _LastEvent;

        public bool IsTimeShiftControlTrackingMode { get { return TimeShiftTimeWindow._m.IsTrakingMode; } }

        public static void DoChangeTimeShiftVisible(bool visible)
        {
            g_bTimeShiftVisible = visible;
        }

        public ChannelInfoTimeShiftModel(StackLayout place, Action<EpgEvent> onChangedCurrentEpgEventByTimeshift, bool isProgEngineWorking, bool isManualChannelInfo, AppWindow w)
        {
            OwnerAppWindow = w;
            _Place = place;
            _OnChangedCurrentEpgEvent = onChangedCurrentEpgEventByTimeshift;
            _bEngineWorking = isProgEngineWorking;
            _PanelTimeShiftBar._Model = new TimeShiftTrackBarModel(_PanelTimeShiftBar, TimeShiftTimeWindow._m);
            _PanelTimeShiftBar.HorizontalOptions = LayoutOptions.FillAndExpand;
            OnUpdateSize(w.IUIMainApi_VideoPanel_GetMode());
            place.Children.Insert(0, _PanelTimeShiftBar);
            Update();
        }

        public void OnTimer()
        {
            Sync.UIRunAsync(Update);
        }

        void Update()
        {
            HybridTimeShift ts = HybridTimeShift._m;
            if (!IsTimeShiftControlTrackingMode)
                TimeShiftTimeWindow._m.SetTimes(ts.UtcBeginTime, ts.UtcEndTime, ts.UtcPosition, 1);
            _PanelTimeShiftBar.IsVisible = g_bTimeShiftVisible && _bEngineWorking && !_bError && TimeShiftTimeWindow._m.IsTimeshiftPressent;

            EpgEvent e = null;
            DateTime pos = TimeShiftTimeWindow._m.GetTimes().UtcCurrentTime;
            EpgChannel epg = EpgInstance.MainStorage.CurrentEpgChannel;
            if (_PanelTimeShiftBar.IsVisible && epg != null && DateTime.UtcNow - pos > LiveTolerance)
            {
                int i = epg.Events.FindEventForTime(pos);
                e = i >= 0 ? epg.Events[i] : null;
            }
            if (e != _LastEvent)
            {
                _LastEvent = e;
                _OnChangedCurrentEpgEvent(e);
            }
            _PanelTimeShiftBar.InvalidateFromModel();
        }

        /// <summary>
        /// The bar claims no key; the channel info acts on them.
        /// </summary>
        public bool OnKeypress(UICKeyEventArgs args, out bool result)
        {
            result = false;
            return false;
        }

        public void OnUpdateSize(ERightSideMode mode)
        {
            _PanelTimeShiftBar.HeightRequest = UIC.Dimentions.ToolBarVolumeHeight;
        }

        public void _StateManager_UpdateTimeshiftVisibleAfterErrorChange(bool error)
        {
            _bError = error;
            Update();
        }

        public void OnDestory()
        {
            _PanelTimeShiftBar.OnDestroy();
            _Place.Children.Remove(_PanelTimeShiftBar);
        }

        /// <summary>
        /// The time-shift bar of the channel info shows if it was off, and goes if it was on.
        /// </summary>
        public static void ToggleTimeshiftVisible()
        {
            g_bTimeShiftVisible = !g_bTimeShiftVisible;
        }
    }
}
