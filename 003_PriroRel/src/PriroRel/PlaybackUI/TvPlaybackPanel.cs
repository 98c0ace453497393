using PriroRel.FtvAppWindows;
using PriroRel.MainForm;
using UIC.MultiChannel;
using Xamarin.Forms;

namespace PriroRel.PlaybackUI
{
    /// <summary>
    /// The panel that shows a TV channel's picture: the window's main picture, lowest in its
    /// content row, which the layout sizes.
    /// </summary>
    class TvPlaybackPanel : ProgTVMultiChannelManager.IPlaybackPanelBase
    {
        readonly AppWindowForms _Wnd;
        readonly Grid _View = new DefaultFrameworkGrid("TvPlaybackPanel");

        public TvPlaybackPanel(AppWindowForms wnd)
        {
            _Wnd = wnd;
            _Wnd.FtvPanelsLayout.VideoPanelsLayout.SetupVideoPanel(_View, 0, this);
        }

        public void OnRotate()
        {
            _Wnd.FtvPanelsLayout.VideoPanelsLayout.ResizeVideoPanels();
        }

        public void OnResizeMainLayout()
        {
            _Wnd.FtvPanelsLayout.VideoPanelsLayout.ResizeVideoPanels();
        }

        public void OnDestroy()
        {
            _Wnd.FtvPanelsLayout.VideoPanelsLayout.RemoveVideoPanel(_View);
        }
    }
}
