using PriroRel.FtvAppWindows;
using UIC.MultiChannel;

namespace PriroRel.PlaybackUI
{
    /// <summary>
    /// The panel that plays a radio channel: a radio channel has no picture, so it puts nothing
    /// in the window's layout; the right side's radio panel shows the channel.
    /// </summary>
    class RadioPlaybackPanel : ProgTVMultiChannelManager.IPlaybackPanelBase
    {
        public RadioPlaybackPanel(AppWindowForms wnd)
        {
        }

        public void OnRotate()
        {
        }

        public void OnResizeMainLayout()
        {
        }

        public void OnDestroy()
        {
        }
    }
}
