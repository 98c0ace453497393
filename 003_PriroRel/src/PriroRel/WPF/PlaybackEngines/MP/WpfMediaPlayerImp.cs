/*
 * Drives a WPF MediaPlayer for one playback engine. Play2 checks the URL, creates the player once
 * and starts it, and the player's events report opening, buffering, failure and end to the owner
 * and to the engine events. On opening, the picture becomes a uniformly stretched video brush on
 * the TV window's background, which DestroyMediaPlayer turns back to black. Mute and linear volume
 * are kept in fields even when there is no player, and Play2 applies both again through SetVolume.
 * _bTerminated is set by DestroyMediaPlayer and cleared by Play2; while it is set, every event
 * handler does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BaseEngine;
using BaseEngine.VideoSurface;
using BaseTypes;
using CPC.Engines;
using CPC.Engines.SystemPlayers;

namespace PriroRel.WPF.PlaybackEngines.MP
{
    /// <summary>
    /// Plays through the WPF media player (System.Windows.Media.MediaPlayer), on the UI thread:
    /// its picture fills the WPF TV window's background at its own ratio. It has no tracks to
    /// choose and no equalizer.
    /// </summary>
    class WpfMediaPlayerImp : BaseUIPlayerImplementation
    {
        /// <summary>
        /// Created by InitMediaPlayer on the first playable URL and reused by later plays; null
        /// again after DestroyMediaPlayer.
        /// </summary>
        private MediaPlayer _MediaPlayer;
        /// <summary>
        /// The pause state is tracked here, since the player does not expose one; Play2 clears it
        /// and intPause flips it.
        /// </summary>
        private bool _Paused;
        private bool _Mute;
        /// <summary>
        /// The last linear volume from SetVolume, kept so that Play2 can apply it to a new player;
        /// it starts at full.
        /// </summary>
        private float _VolumeLine = 1;

        internal WpfMediaPlayerImp(ISystemPlayerImpOwner owner) : base(owner)
        {
        }

        public override bool intIsInited()
        {
            return _MediaPlayer != null;
        }

        public override void intSetVideoWindowController(IVideoWindowController ipi)
        {
            _VideoWindowController = ipi;
            // With a player already there, the controller connects at once; otherwise
            // InitMediaPlayer connects it when the player is created.
            if (ipi != null && _MediaPlayer != null)
                ipi.IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType.WPF, SystemPlayerImpOwner.ISystemPlayerImpOwner_GetVideoPanelOfPlayer());
        }

        public override bool Play2(PlayParams p)
        {
            // The previous medium stops first; the player object is kept and opens the new URI.
            MPStop();
            _bTerminated = false;
            _Paused = false;
            _LastPlayParams = p;
            _LastSetChannelTime = DateTime.UtcNow;
            string url = p.GetFixedUrl();
            // An empty URL is not a failure: the state shows no connection and Play2 still returns
            // true.
            if (string.IsNullOrEmpty(url))
            {
                SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.None);
                return true;
            }
            if (url == Channel.CHANNEL_DELAYED_URL)
            {
                SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.DelayedURL);
                return true;
            }
            Uri uri;
            // An unreadable or non-absolute URL sets BadURL; this is the only case in which Play2
            // returns false.
            if (!Channel.IsReadableUrl(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.BadURL);
                return false;
            }
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.Preparing);
            InitMediaPlayer();
            // Open only starts opening; the size, the presence of video and the duration become
            // known at MediaOpened.
            _MediaPlayer.Open(uri);
            if (p.FileStartPosition != TimeSpan.Zero)
                _MediaPlayer.Position = p.FileStartPosition;
            // The saved volume and mute go to the player, which may be new; SetVolume ignores the
            // logarithmic value 0.
            SetVolume(0, _VolumeLine);
            _MediaPlayer.Play();
            return true;
        }

        private void InitMediaPlayer()
        {
            // The handlers are attached once per player object; a second call keeps the existing
            // player.
            if (_MediaPlayer != null)
                return;
            _MediaPlayer = new MediaPlayer();
            _MediaPlayer.MediaOpened += MediaPlayer_MediaOpened;
            _MediaPlayer.MediaFailed += MediaPlayer_MediaFailed;
            _MediaPlayer.MediaEnded += MediaPlayer_MediaEnded;
            _MediaPlayer.BufferingStarted += MediaPlayer_BufferingStarted;
            _MediaPlayer.BufferingEnded += MediaPlayer_BufferingEnded;
            if (_VideoWindowController != null)
                _VideoWindowController.IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType.WPF, SystemPlayerImpOwner.ISystemPlayerImpOwner_GetVideoPanelOfPlayer());
        }

        private void MediaPlayer_MediaOpened(object sender, EventArgs e)
        {
            // Events from a player that DestroyMediaPlayer has terminated are dropped; each
            // handler below has the same check.
            if (_bTerminated) return;
            int w = _MediaPlayer.NaturalVideoWidth;
            int h = _MediaPlayer.NaturalVideoHeight;
            Window tv = App.g_TvWindowOrNull;
            // A 1280×720 picture in a 1920×1200 window scales by 1.5 to 1920×1080, leaving 60-dip
            // bands above and below.
            if (tv != null && _MediaPlayer.HasVideo && w > 0 && h > 0)
                tv.Background = new DrawingBrush(new VideoDrawing { Player = _MediaPlayer, Rect = new Rect(0, 0, w, h) }) { Stretch = Stretch.Uniform };
            // Audio-only media have width 0, so no ratio is reported for them.
            if (w > 0)
                OnRatio(w, h, OnRatio_AUTO_RATIO, false);
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.OpenOK);
            EngineEvents.AsyncRaiseAfterInitPlayback(GraphID.MediaPlayerGraphID());
            StaticEngineEvents.DoMediaProperties(GraphID.MediaPlayerGraphID(), intGetMediaInfo());
        }

        private void MediaPlayer_MediaFailed(object sender, ExceptionEventArgs e)
        {
            if (_bTerminated) return;
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetErrorFromProvider(new TextErrorMsg(e.ErrorException.Message));
        }

        private void MediaPlayer_MediaEnded(object sender, EventArgs e)
        {
            if (_bTerminated) return;
            StaticEngineEvents.DoPlaybackFinished(GraphID.MediaPlayerGraphID());
        }

        private void MediaPlayer_BufferingStarted(object sender, EventArgs e)
        {
            if (_bTerminated) return;
            // BufferingProgress runs from 0 to 1 and is sent as a percentage: 0.42 becomes 42.
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.Buffering, (int)(_MediaPlayer.BufferingProgress * 100));
        }

        private void MediaPlayer_BufferingEnded(object sender, EventArgs e)
        {
            if (_bTerminated) return;
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.OpenOK);
        }

        public override void MPStop()
        {
            if (_MediaPlayer != null)
                _MediaPlayer.Stop();
        }

        public override void DoPause()
        {
            // DoPause and DoPlay toggle only when the state differs, so repeated calls do nothing.
            if (!_Paused)
                intPause();
        }

        public override void DoPlay()
        {
            if (_Paused)
                intPause();
        }

        public override Graph.EPauseResult intPause()
        {
            // There is nothing to toggle without a player, or when the open medium cannot pause.
            if (_MediaPlayer == null || !_MediaPlayer.CanPause)
                return Graph.EPauseResult.ErrorCommandNotAllowedNow;
            if (_Paused)
                _MediaPlayer.Play();
            else
                _MediaPlayer.Pause();
            _Paused = !_Paused;
            // The result names the new state: Yes when the player is now paused.
            return _Paused ? Graph.EPauseResult.Yes : Graph.EPauseResult.No;
        }

        public override bool IsPaused()
        {
            return _Paused;
        }

        public override void DoMute(bool mute)
        {
            // Stored so that SetVolume, and a player created later, apply it too.
            _Mute = mute;
            if (_MediaPlayer != null)
                _MediaPlayer.IsMuted = mute;
        }

        /// <summary>
        /// The WPF player takes the linear level.
        /// </summary>
        public override void SetVolume(float volumeLog, float volumeLine)
        {
            _VolumeLine = volumeLine;
            if (_MediaPlayer != null)
            {
                _MediaPlayer.Volume = volumeLine;
                // Mute is applied again with each volume change, so a change of volume never
                // unmutes.
                _MediaPlayer.IsMuted = _Mute;
            }
        }

        public override void DestroyMediaPlayer(string debugSource, bool forRecreate)
        {
            // A destroy meant for re-creation is skipped when there is no player, and _bTerminated
            // is left as it is.
            if (forRecreate && _MediaPlayer == null) return;
            // Set before stopping, so that any event the player still raises is ignored.
            _bTerminated = true;
            if (_VideoWindowController != null)
                _VideoWindowController.IVideoWindowController_OnPlayerEngineDisconnect();
            if (_MediaPlayer != null)
            {
                Window tv = App.g_TvWindowOrNull;
                // The TV window drops the video brush before the player is closed.
                if (tv != null)
                    tv.Background = Brushes.Black;
                _MediaPlayer.Stop();
                _MediaPlayer.Close();
                _MediaPlayer = null;
            }
        }

        /// <summary>
        /// The picture goes to the TV window, not to a surface.
        /// </summary>
        public override void SetSurface(VideoSurfaceWrapper s, bool possibleForStartPlayStatus, string debugStr)
        {
        }

        public override void OnDestroySurface()
        {
            if (_VideoWindowController != null)
                _VideoWindowController.IVideoWindowController_OnPlayerEngineDisconnect();
        }

        public override MediaProperties intGetMediaInfo()
        {
            var mi = new MediaProperties();
            if (_MediaPlayer != null && !_bTerminated)
            {
                mi.m_Width = _MediaPlayer.NaturalVideoWidth;
                mi.m_Height = _MediaPlayer.NaturalVideoHeight;
                // Only the natural size is reported; it is 0 by 0 before the medium opens or for
                // audio alone.
                mi.m_AspectRatio = Ratio.Unknow();
            }
            return mi;
        }

        public override List<StreamItem> intGetTracks(Channel ch, bool needAudio, out int current)
        {
            // No tracks are listed; -1 marks that none is selected.
            current = -1;
            return new List<StreamItem>();
        }

        public override bool SetSubtitlesTrack(StreamItem item)
        {
            return false;
        }

        /// <summary>
        /// A medium of known length is a buffer from the playback's start to its length, else a
        /// preview.
        /// </summary>
        public override void intUpdateTimeShiftStatus(ref TimeShiftStatus tss)
        {
            if (tss == null || _MediaPlayer == null || _bTerminated) return;
            // A medium of unknown length, such as a stream, has no TimeSpan duration.
            if (!_MediaPlayer.NaturalDuration.HasTimeSpan)
            {
                tss.m_Type = EPlaybackType.Preview;
                return;
            }
            tss.m_Type = EPlaybackType.TimeShift;
            // Times count from Play2's start: a 10-minute file played 3 minutes in spans start to
            // start + 10 minutes, with view time start + 3 minutes.
            tss.m_UtcEngineStartTime = _LastSetChannelTime;
            tss.m_UtcBeginTime = _LastSetChannelTime;
            tss.m_UtcEndTime = _LastSetChannelTime + _MediaPlayer.NaturalDuration.TimeSpan;
            tss.m_UtcViewTime = _LastSetChannelTime + _MediaPlayer.Position;
            tss.m_BufferUsedPercent = 100;
        }

        public override bool intNavChangePosition(TimeSpan seconds, bool isOffset, int generation)
        {
            if (_MediaPlayer == null) return false;
            // With an offset, -30 s moves from 5:00 to 4:30; otherwise seconds is the absolute
            // position.
            _MediaPlayer.Position = isOffset ? _MediaPlayer.Position + seconds : seconds;
            return true;
        }
    }
}
