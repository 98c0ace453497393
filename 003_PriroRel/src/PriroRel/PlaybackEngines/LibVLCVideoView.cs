/*
 * LibVLCSharp Forms VideoView used as a video surface, holding the MediaPlayer itself instead of
 * going through a separate renderer. SetMySurfaceEventsReceiver takes the player from a
 * LibVLCEngine and sets MediaPlayer. MyLayout2 applies zoom and aspect ratio. The first size
 * change raises AfterCreateSurface once. The settings and teardown methods from the surface
 * interfaces do nothing here.
 */
using System;

using UIC.AppWindows;
using BaseEngine;

using Xamarin.Forms;
using PriroRel.MyViews;
using LibVLCSharp.Shared;

using BaseEngine.VideoSurface;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UIC;

using WpfImage = System.Windows.Controls.Image;
using LibVLCSharp.Forms;

using CPC.Trace;
using PriroRel.FtvAppWindows;

namespace PriroRel.PlaybackEngines
{
    class LibVLCVideoView : LibVLCSharp.Forms.Shared.VideoView, INativeSurfaceView, ICrossPlatformVideoSurface
    {
        public EventHandler AfterCreateSurface;
        private IVideoSurfaceEvents _Events;
        LibVLCPlayerImp _LibVLCPlayer;
        /// <summary>
        /// Never cleared in this class, so the size-change event fires once per instance.
        /// </summary>
        private bool _bInited = false;
        
        public LibVLCVideoView()
        {
            SizeChanged += LibVLCVideoView_SizeChanged;
            
        }

        private void LibVLCVideoView_SizeChanged(object sender, EventArgs e)
        {
            if (_bInited)
                return;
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
            // Handlers are added, not replaced.
            AfterCreateSurface += afterCreateSurface;
        }

        public void SetAppWindowForms(AppWindowForms appWindowForms)
        {
            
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
            // Without a media player the call does nothing; margins are not changed here.
            if (MediaPlayer == null)
                return;

            bool isAndroid = CPC.Customization.GlobalCPC.CpcPlatform == CPC.Customization.CustomizationParams.EPlatform.Android_Forms;

            // On every platform the scale is the UI zoom.
            if (isAndroid)
            {
                MediaPlayer.Scale = p.UiZoom;
            }
            else
            {
                MediaPlayer.Scale = p.UiZoom;
            }

            // Needs _LibVLCPlayer to have been set by SetMySurfaceEventsReceiver.
            _LibVLCPlayer.VideoWindow_SetRatio(p.Ratio);          
        }

        public void SetMySurfaceEventsReceiver(IVideoSurfaceEvents receiver)
        {
            var vlcEngine = receiver as LibVLCEngine;
            if (vlcEngine != null)
            {
                // If the engine has no player yet, the previous MediaPlayer stays attached, with
                // the player it came from.
                _LibVLCPlayer = vlcEngine.Player ?? _LibVLCPlayer;

                if (_LibVLCPlayer != null)
                {
                    MediaPlayer = _LibVLCPlayer.MediaPlayer;
                }
            }
            else
            {
                // A receiver that is not a LibVLCEngine, including null, detaches the media
                // player.
                MediaPlayer = null;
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
            // Reports the same surface type as MyVlcVideoView.
            return EVideoSurfaceType.Forms_CustomLibVLC;
        }

        public void DestroyOldSurface(bool needDispose)
        {
            
        }
    }
}
