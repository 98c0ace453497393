/*
 * Video surface view that hands a LibVLC MediaPlayer to a platform renderer through IRenderer.
 * SetMySurfaceEventsReceiver picks the player from a LibVLCEngine and attaches its MediaPlayer to
 * the renderer. MyLayout2 then turns pixel layout parameters into margins, a scale and an aspect
 * ratio. The first size change raises AfterCreateSurface once; OnDestroyFromRenderer clears the
 * flag so the next size change raises it again.
 */
using System;

using Xamarin.Forms;
using LibVLCSharp.Shared;

using BaseEngine.VideoSurface;
using BaseEngine;
using PriroRel.FtvAppWindows;

using PriroRel.PlaybackEngines;

namespace PriroRel.MyViews
{
    public class MyVlcVideoView : View, INativeSurfaceView, ICrossPlatformVideoSurface
    {
        private AppWindowForms OwnerAppWindow;
        public IRenderer Renderer;
        /// <summary>
        /// Handlers are added, not replaced, by SetAfterCreateSurface.
        /// </summary>
        public EventHandler AfterCreateSurface;

        public MyVlcVideoView()
        {
            SizeChanged += View_SizeChanged;
        }

        public void OnDestroyFromRenderer()
        {
            _bInited = false;
        }

        /// <summary>
        /// _LibVLCPlayer must already be set by SetMySurfaceEventsReceiver.
        /// </summary>
        public void OnInitFromNativeRenderer(string[] vlcparams)
        {
            _LibVLCPlayer.OnInitFromNativeRenderer(vlcparams);
        }

        public  interface IRenderer
        {
            void SetMediaPlayer(MediaPlayer mp);

            MediaPlayer GetMediaPlayer();
            
        }

        private IVideoSurfaceEvents _Events;
        LibVLCPlayerImp _LibVLCPlayer;
        private bool _bInited = false;
        
        private void View_SizeChanged(object sender, EventArgs e)
        {
            if (_bInited)
                return;
            // The flag is set before the event fires, so only the first size change after creation
            // or destroy raises it.
            _bInited = true;

            if (AfterCreateSurface != null)
            {
                AfterCreateSurface(this, EventArgs.Empty);
            }
        }

        public ICrossPlatformVideoSurface GetAPI()
        {
            return this;
        }

        public void OnAfterCreateSurface(ICrossPlatformVideoSurface api)
        {
            // Raised whatever the state of _bInited, with null event arguments.
            if (AfterCreateSurface != null)
            {
                AfterCreateSurface(this, null);
            }
        }

        public VideoSurfaceWrapper ResendOfSurface()
        {
            return null;
        }

        public void SetAfterCreateSurface(EventHandler afterCreateSurface)
        {
            AfterCreateSurface += afterCreateSurface;
        }

        public void SetAppWindowForms(AppWindowForms appWindowForms)
        {
            OwnerAppWindow = appWindowForms;
        }

        public void SetChangingParentMode(bool cpm)
        {
            
        }

        public void SetGraphID(GraphID graphID)
        {
            
        }

        public void SoftRecreate()
        {
            
        }

        public void UpdatePipState(bool fullscreen)
        {
            
        }

        public void MyLayout2(VideoSurfaceLayoutParams p)
        {
            // Without a renderer or its media player the layout is left as it is.
            var mp = Renderer != null ? Renderer.GetMediaPlayer() : null;
            if (mp == null)
                return;


            // margins
            var parentView = Parent as View;
            double parentWidth = 1;
            if (parentView != null)
            {
                parentWidth = parentView.Width;
                var parentHeight = parentView.Height;


                // Margins turn the pixel rectangle into DIPs inside the parent, with the shift
                // added to the offset. At a scale of 1, a parent 1000 wide with LeftPx 100, ShiftX
                // 0 and WidthPx 600 gives a left margin of 100 and a right margin of 300.
                this.Margin =
                    new Thickness(UIC.DisplayState.PixelsToDip(p.LeftPx + p.ShiftX),
                                UIC.DisplayState.PixelsToDip(p.TopPx + p.ShiftY),
                                parentWidth -
                                UIC.DisplayState.PixelsToDip(p.WidthPx + p.LeftPx + p.ShiftX)
                                ,
                                parentHeight -
                                UIC.DisplayState.PixelsToDip(p.HeightPx + p.TopPx + p.ShiftY)
                               );
            }

            mp.Scale = LibVLCPlayerImp.CalcScale(this, p);

            // Needs _LibVLCPlayer to have been set by SetMySurfaceEventsReceiver.
            _LibVLCPlayer.VideoWindow_SetRatio(p.Ratio);
        }

        public void SetMySurfaceEventsReceiver(IVideoSurfaceEvents receiver)
        {
            var vlcEngine = receiver as LibVLCEngine;
            if (vlcEngine != null)
            {
                // With no player in the engine yet, the renderer's media player keeps its player.
                _LibVLCPlayer = vlcEngine.Player ?? _LibVLCPlayer;

                if (_LibVLCPlayer != null && Renderer != null)
                {
                    Renderer.SetMediaPlayer(_LibVLCPlayer.MediaPlayer);
                }
            }
            else
            {
                // A receiver that is not a LibVLCEngine, including null, detaches the media player
                // from the renderer.
                if (Renderer != null)
                {
                    Renderer.SetMediaPlayer(null);
                }
            }
            // The receiver is stored in any case and, if not null, told to initialise with a tag
            // naming this method.
            _Events = receiver;

            if (_Events != null)
            {
                _Events.ISourceEvents_Init(null, "SetMySurfaceEventsReceiver");
            }
        }

        public IVideoSurfaceEvents GetMySurfaceEventsReceiver()
        {
            return _Events;
        }

        public void BeforeDestroy()
        {
            
        }

        public EVideoSurfaceType GetSurfaceType()
        {
            return EVideoSurfaceType.Forms_CustomLibVLC;
        }

        public void DestroyOldSurface(bool needDispose)
        {
            
        }
    }
}
