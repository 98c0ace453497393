using System.Threading;
using CPC.Engines;
using CPC.PlatformDepended;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements
{
    /// <summary>
    /// Shows while the engine waits for the channel's stream: it opens, buffers or waits for its
    /// address. A tap shows the channel's info.
    /// </summary>
    class TopButtonUpdateInd : TopButtonBase
    {
        readonly Timer _Timer;
        bool _bWaiting;

        /// <param name="checkMs">How often the indicator looks at the engine.</param>
        public TopButtonUpdateInd(IGroup group, TopButtonsParams p, int checkMs) : base(group, p, "update")
        {
            _bWaiting = IsWaiting();
            OnUpdateVisible(ELeftSideMode.None, ERightSideMode.None);
            _Timer = new Timer(s => OnTimer(), null, checkMs, checkMs);
        }

        static bool IsWaiting()
        {
            GraphStatus status = GraphStatus.g_CurrentStatus;
            return status != null && (status.Status == ENetworkConnectionStatus.Preparing
                || status.Status == ENetworkConnectionStatus.Buffering || status.Status == ENetworkConnectionStatus.DelayedURL);
        }

        void OnTimer()
        {
            if (IsWaiting() == _bWaiting)
                return;
            _bWaiting = !_bWaiting;
            Sync.UIRunAsync(() => OnUpdateVisible(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode));
        }

        protected override bool IsNeedVisible(ELeftSideMode left, ERightSideMode right)
        {
            return _bWaiting;
        }

        protected override void OnClick()
        {
            if (OwnerAppWindow.OSD != null)
                OwnerAppWindow.OSD.Show(UIC.OSD.EOSDMode.ManualChannelInfo);
        }

        public override void OnDestroy()
        {
            _Timer.Dispose();
            base.OnDestroy();
        }
    }
}
