using System;
using System.Collections.Generic;
using BaseEngine;
using BaseEngine.VideoSurface;
using BaseTypes;
using CPC.Engines.SystemPlayers;

namespace CPC.Engines
{
    /// <summary>
    /// A player of the platform (LibVLC, the WPF media player) that an engine plays through: the
    /// engine asks it to play, pause, set the volume...; the player reports its state to its
    /// owner and its picture to the video panel (the video window controller).
    /// </summary>
    public abstract class BaseUIPlayerImplementation
    {
        /// <summary>
        /// The ratio a player gives OnRatio when its picture's ratio is not known.
        /// </summary>
        protected const float OnRatio_AUTO_RATIO = 0;

        protected readonly ISystemPlayerImpOwner SystemPlayerImpOwner;
        protected IVideoWindowController _VideoWindowController;
        /// <summary>
        /// Set while the player is torn down: its late events are not reported.
        /// </summary>
        protected volatile bool _bTerminated;
        protected PlayParams _LastPlayParams;
        protected DateTime _LastSetChannelTime;
        /// <summary>
        /// The ratio a picture of unknown ratio is shown in; automatic: the picture's own.
        /// </summary>
        protected Ratio _AutoRatio = Ratio.Unknow();

        private int _VideoWidth;
        private int _VideoHeight;
        private float _VideoRatio;

        protected BaseUIPlayerImplementation(ISystemPlayerImpOwner owner)
        {
            SystemPlayerImpOwner = owner;
        }

        public abstract bool intIsInited();

        /// <summary>
        /// Plays what p names, after stopping what played; false when it cannot be played.
        /// </summary>
        public abstract bool Play2(PlayParams p);

        public abstract void MPStop();

        public abstract void DoPause();

        public abstract void DoPlay();

        /// <summary>
        /// Pauses, or resumes when paused.
        /// </summary>
        public abstract BaseEngine.Graph.EPauseResult intPause();

        public abstract bool IsPaused();

        public abstract void DoMute(bool mute);

        /// <summary>
        /// volumeLine is the level from 0 to 1; volumeLog the same level in dB (0 at full).
        /// </summary>
        public abstract void SetVolume(float volumeLog, float volumeLine);

        /// <summary>
        /// Lets the platform's player go; forRecreate: only to make it anew (nothing to do when
        /// there is none).
        /// </summary>
        public abstract void DestroyMediaPlayer(string debugSource, bool forRecreate);

        public abstract void SetSurface(VideoSurfaceWrapper s, bool possibleForStartPlayStatus, string debugStr);

        public abstract void OnDestroySurface();

        public abstract MediaProperties intGetMediaInfo();

        /// <summary>
        /// The audio (needAudio) or subtitle tracks, with the index in the list of the one in use
        /// (-1: none).
        /// </summary>
        public abstract List<StreamItem> intGetTracks(Channel ch, bool needAudio, out int current);

        /// <summary>
        /// Uses the audio or subtitle track; null turns subtitles off.
        /// </summary>
        public abstract bool SetSubtitlesTrack(StreamItem item);

        /// <summary>
        /// Fills in the playback's times: a seekable medium as a time-shift buffer, else a
        /// preview.
        /// </summary>
        public abstract void intUpdateTimeShiftStatus(ref TimeShiftStatus tss);

        /// <summary>
        /// Moves the playback to the time from the start, or by it when isOffset.
        /// </summary>
        public abstract bool intNavChangePosition(TimeSpan seconds, bool isOffset, int generation);

        public virtual void intSetVideoWindowController(IVideoWindowController ipi)
        {
            _VideoWindowController = ipi;
        }

        /// <summary>
        /// The player's equalizer; none by default.
        /// </summary>
        public virtual IEqualizerImplementation GetOrCreateEqualizer(bool force, out bool isPossibleNow)
        {
            isPossibleNow = false;
            return null;
        }

        /// <summary>
        /// The player reports its picture's size and ratio (OnRatio_AUTO_RATIO: not known, then
        /// _AutoRatio or, when that is automatic, the size's own); the video panel lays the
        /// picture out again. With notDoubleSetlayout an unchanged picture is not laid out again.
        /// </summary>
        public virtual void OnRatio(int width, int height, float playerRatio, bool notDoubleSetlayout)
        {
            float ratio = playerRatio;
            if (ratio == OnRatio_AUTO_RATIO)
                ratio = !_AutoRatio.IsAutoOrUnknow ? _AutoRatio.FloatValue : height > 0 ? (float)width / height : 0;
            bool same = width == _VideoWidth && height == _VideoHeight && ratio == _VideoRatio;
            _VideoWidth = width;
            _VideoHeight = height;
            _VideoRatio = ratio;
            if (same && notDoubleSetlayout)
                return;
            IVideoWindowController c = _VideoWindowController;
            if (c != null)
                c.IVideoWindowController_SetVideoSize(width, height, ratio);
        }
    }
}
