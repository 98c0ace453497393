using BaseEngine.VideoSurface;
using PriroRel.FtvAppWindows;
using UIC.MultiChannel;
using Xamarin.Forms;

namespace PriroRel.PlaybackUI
{
    /// <summary>
    /// The playback area of a radio channel: a radio has no picture, so the panel takes none of
    /// the player's surfaces and stays empty (the radio content panel shows the channel).
    /// </summary>
    class RadioPlaybackPanel : ProgTVMultiChannelManager.IPlaybackPanelBase
    {
        private readonly AppWindowForms _Owner;
        private readonly ContentView _Root = new ContentView();

        public RadioPlaybackPanel(AppWindowForms owner)
        {
            _Owner = owner;
            _Owner.FtvPanelsLayout.VideoPanelsLayout.SetupVideoPanel(_Root, 0, this);
        }

        public void OnDestroy()
        {
            _Owner.FtvPanelsLayout.VideoPanelsLayout.RemoveVideoPanel(_Root);
        }

        public void OnRotate()
        {
        }

        public void OnResizeMainLayout()
        {
        }

        public void IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType type, IVideoSurfaceEvents engine)
        {
        }

        public void IVideoWindowController_OnPlayerEngineDisconnect()
        {
        }

        public void IVideoWindowController_RequestRecreateOfSurface()
        {
        }

        public void IVideoWindowController_SetVideoSize(int width, int height, float ratio)
        {
        }
    }
}
