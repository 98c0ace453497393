using System;
using BaseEngine;
using BaseEngine.VideoSurface;
using BaseTypes;
using CPC.Engines;
using PriroRel.FtvAppWindows;
using PriroRel.MyViews;
using UIC;
using UIC.Actions.Items;
using UIC.MultiChannel;
using Xamarin.Forms;

namespace PriroRel.PlaybackUI
{
    /// <summary>
    /// The video area of a TV channel, with the surface the player draws its picture into: a
    /// player that draws into the WPF TV window gets the transparent NativeSurfaceView, through
    /// which that window is seen; one that draws into a Forms view gets MyVlcVideoView. The
    /// picture is fitted into the panel at its ratio, zoomed by the user's zoom and centred.
    /// </summary>
    class TvPlaybackPanel : ProgTVMultiChannelManager.IPlaybackPanelBase
    {
        private readonly AppWindowForms _Owner;
        private readonly Grid _Root = new Grid();
        private INativeSurfaceView _Surface;
        private EVideoSurfaceType _SurfaceType;
        private IVideoSurfaceEvents _Engine;
        private float _VideoRatio;

        public TvPlaybackPanel(AppWindowForms owner)
        {
            _Owner = owner;
            _Root.SizeChanged += (s, e) => Layout();
            _Owner.FtvPanelsLayout.VideoPanelsLayout.SetupVideoPanel(_Root, 0, this);
        }

        public void OnDestroy()
        {
            RemoveSurface();
            _Owner.FtvPanelsLayout.VideoPanelsLayout.RemoveVideoPanel(_Root);
        }

        public void OnRotate()
        {
            Layout();
        }

        public void OnResizeMainLayout()
        {
            Layout();
        }

        public void IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType type, IVideoSurfaceEvents engine)
        {
            Device.BeginInvokeOnMainThread(() => ShowSurface(type, engine));
        }

        public void IVideoWindowController_OnPlayerEngineDisconnect()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                RemoveSurface();
                _Engine = null;
            });
        }

        public void IVideoWindowController_RequestRecreateOfSurface()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_Engine != null)
                    ShowSurface(_SurfaceType, _Engine);
            });
        }

        public void IVideoWindowController_SetVideoSize(int width, int height, float ratio)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _VideoRatio = ratio;
                Layout();
            });
        }

        private void ShowSurface(EVideoSurfaceType type, IVideoSurfaceEvents engine)
        {
            RemoveSurface();
            _Engine = engine;
            _SurfaceType = type;
            INativeSurfaceView s = type == EVideoSurfaceType.Forms_CustomLibVLC ? (INativeSurfaceView)new MyVlcVideoView() : new NativeSurfaceView();
            s.SetAppWindowForms(_Owner);
            s.SetGraphID(GraphID.MediaPlayerGraphID());
            s.SetAfterCreateSurface(OnSurfaceCreated);
            _Surface = s;
            _Root.Children.Add((View)s);
        }

        private void OnSurfaceCreated(object sender, EventArgs e)
        {
            ICrossPlatformVideoSurface api = _Surface == sender ? _Surface.GetAPI() : null;
            if (api == null)
                return;
            api.SetMySurfaceEventsReceiver(_Engine);
            Layout();
        }

        private void RemoveSurface()
        {
            if (_Surface == null)
                return;
            ICrossPlatformVideoSurface api = _Surface.GetAPI();
            if (api != null)
            {
                api.SetMySurfaceEventsReceiver(null);
                api.BeforeDestroy();
            }
            _Surface.DestroyOldSurface(true);
            _Root.Children.Remove((View)_Surface);
            _Surface = null;
        }

        /// <summary>
        /// Fits the picture (at its ratio; the panel's while none is known) into the panel and
        /// zooms it by ZoomIn (100: fitted), centred; the channel's ratio, when set, is what the
        /// player shows it in.
        /// </summary>
        private void Layout()
        {
            ICrossPlatformVideoSurface api = _Surface != null ? _Surface.GetAPI() : null;
            float pw = DisplayState.DipToPixels(_Root.Width);
            float ph = DisplayState.DipToPixels(_Root.Height);
            if (api == null || pw <= 0 || ph <= 0)
                return;
            float ratio = _VideoRatio > 0 ? _VideoRatio : pw / ph;
            float zoom = ZoomIn.GetZoom() / 100f;
            float w = Math.Min(pw, ph * ratio) * zoom;
            float h = w / ratio;
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            api.MyLayout2(new VideoSurfaceLayoutParams
            {
                LeftPx = (pw - w) / 2,
                TopPx = (ph - h) / 2,
                WidthPx = w,
                HeightPx = h,
                VideoPanelWidthPx = pw,
                VideoPanelHeightPx = ph,
                Ratio = ch != null ? ch.m_Ratio : Ratio.Unknow()
            });
        }
    }
}
