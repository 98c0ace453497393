/*
 * Places a traffic graph view in the channel info layout and keeps it visible only while there is
 * no error, the left menu is hidden and the engine runs. AddViewToLayout creates the view lazily,
 * only when IsTrafficGraphVisibleMode allows it. AdditionCreateInUiThread then subscribes to speed
 * archive updates, and each update posts OnTimer to the UI thread. BeforeRemoveView and OnDestroy
 * drop the view, and OnDestroy also unsubscribes both events. lock(this) guards _TrafficGraphView
 * between the UI thread and update callbacks.
 */
using CPC;
using CPC.Engines;
using CPC.PlatformDepended;
using CPC.Customization;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using Xamarin.Forms.Xaml;

namespace PriroRel.OSD.ChannelInfo
{
    internal class TrafficChartModel
    {
        private TrafficGraphView _TrafficGraphView;

        private AppWindow OwnerAppWindow;
        private Xamarin.Forms.StackLayout _Parent;
        private bool _LastLeftMenuVisible;
        private bool _LastError;

        private bool _LastVisible = true;
        /// <summary>
        /// Forces the first UpdateVisibility to apply even when the computed value equals the
        /// initial true.
        /// </summary>
        private bool _FirstCheck = true;

        internal TrafficChartModel(AppWindow o)
        {
            OwnerAppWindow = o;
            OwnerAppWindow.OSD.LeftMenuVisibleChanged += OnLeftMenuVisibleChange;
            _TrafficGraphView = null;
        }

        internal void AdditionCreateInUiThread()
        {
            // Subscribes only if the view already exists, so this must run after AddViewToLayout.
            // The archive's own lock guards the event change.
            if (_TrafficGraphView != null)
                lock (Tools.SpeedArchive.LastValueUpdatedChangedLock)
                    Tools.SpeedArchive.LastValueUpdatedChanged += ProgDvbEngine_LastValueUpdatedChanged;
        }

        internal void OnDestroy()
        {
            OwnerAppWindow.OSD.LeftMenuVisibleChanged -= OnLeftMenuVisibleChange;
            lock (this)
            {
                _TrafficGraphView = null;
                lock (Tools.SpeedArchive.LastValueUpdatedChangedLock)
                    Tools.SpeedArchive.LastValueUpdatedChanged -= ProgDvbEngine_LastValueUpdatedChanged;
            }
        }

        internal void BeforeRemoveView()
        {
            lock (this)
            {
                _TrafficGraphView = null;
                _Parent = null;
            }
        }

        internal void AddViewToLayout(Xamarin.Forms.StackLayout vg, int insertIndex)
        {
            // The parent is kept even when no view is created, so UpdateVisibility can insert the
            // view later at index 2.
            _Parent = vg;
            if (IsTrafficGraphVisibleMode())
            {
                lock (this)
                {
                    // At most one view is created, so repeated calls never insert it twice.
                    if (_TrafficGraphView == null)
                    {
                        _TrafficGraphView = new TrafficGraphView(OwnerAppWindow);
                        _TrafficGraphView.WidthRequest = UIC.Dimentions.TrafficChartWidth;
                        _TrafficGraphView.VerticalOptions = new Xamarin.Forms.LayoutOptions(Xamarin.Forms.LayoutAlignment.Fill, false);
                        vg.Children.Insert(insertIndex, _TrafficGraphView);
                    }
                }
            }
        }

        private void ProgDvbEngine_LastValueUpdatedChanged()
        {
            // The callback is posted to the UI thread, and the null check runs under the lock
            // because BeforeRemoveView or OnDestroy may already have cleared the view.
            Sync.UIRunAsync(() => { lock (this) { if (_TrafficGraphView != null) _TrafficGraphView.OnTimer(); } });
        }

        public bool IsTrafficGraphVisibleMode()
        {
            if (Manager.Current.IsHide(Customization.BaseCustom.EHideFlags.TrafficChart))
                return false;

            if (CPC.Engines.HybridTimeShift._m.IsFileOld)
                return false;

            if (!Main.IsProgEngineWorking)
                return false;

            // After the hide flag, old timeshift file and engine checks, the graph is allowed
            // unless the size is at or below MIDDLE and in portrait.
            return OwnerAppWindow.DisplayState.SizeMode > UIC.PlatformDepended.DialogStyles.ESizeMode.MIDDLE || !OwnerAppWindow.DisplayState.IsPortrait;
        }

        private void OnLeftMenuVisibleChange(bool leftMenuVisible)
        {
            _LastLeftMenuVisible = leftMenuVisible;
            UpdateVisibility();
        }

        public void OnError(bool err)
        {
            if (_LastError == err)
                return;
            _LastError = err;
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // Neither the hide flag nor the size is checked here. Those only decide whether the
            // view is created, so this decides just its visibility.
            bool visible = (!_LastError && !_LastLeftMenuVisible &&
                 Main.IsProgEngineWorking && !CPC.Engines.HybridTimeShift._m.IsFileOld);

            if (_LastVisible == visible && !_FirstCheck)
                return;

            _FirstCheck = false;
            _LastVisible = visible;

            // Creates the view late at index 2 if it became allowed after the layout was built.
            if (IsTrafficGraphVisibleMode() && _TrafficGraphView == null && _Parent != null)
                AddViewToLayout(_Parent, 2);

            if (_TrafficGraphView != null)
                _TrafficGraphView.IsVisible = _LastVisible;
        }
    }
}
