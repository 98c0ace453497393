using CPC.Engines;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements
{
    /// <summary>
    /// Shows while the engine waits for the channel's stream: it opens, buffers or waits for its
    /// address. A tap shows the channel's info.
    /// </summary>
    class TopButtonUpdateInd : TopButtonStateInd
    {
        /// <param name="checkMs">How often the indicator looks at the engine.</param>
        public TopButtonUpdateInd(IGroup group, TopButtonsParams p, int checkMs) : base(group, p, "update", checkMs)
        {
        }

        protected override bool IsStateOn()
        {
            GraphStatus status = GraphStatus.g_CurrentStatus;
            return status != null && (status.Status == ENetworkConnectionStatus.Preparing
                || status.Status == ENetworkConnectionStatus.Buffering || status.Status == ENetworkConnectionStatus.DelayedURL);
        }

        protected override void OnClick()
        {
            if (OwnerAppWindow.OSD != null)
                OwnerAppWindow.OSD.Show(UIC.OSD.EOSDMode.ManualChannelInfo);
        }
    }
}
