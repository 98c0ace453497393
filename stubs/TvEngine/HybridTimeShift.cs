// Stand-in for the TV engine (a host that can't be had here): the time-shift buffer of the
// channel playing.
using System;

namespace CPC.Engines
{
    /// <summary>
    /// The time-shift buffer: it begins when the channel started playing and ends now; the
    /// position is now, less the time spent in pause.
    /// </summary>
    public class HybridTimeShift
    {
        public static HybridTimeShift _m = new HybridTimeShift();

        private DateTime _UtcBegin = DateTime.MinValue;
        private TimeSpan _Delay;
        private DateTime _UtcPausedAt;

        public bool bPaused { get; private set; }

        /// <summary>
        /// The stand-in plays channels only, never a file.
        /// </summary>
        public bool IsFileOld => false;
        public bool IsFile2 => false;

        /// <summary>
        /// While a channel plays without error.
        /// </summary>
        public bool IsPausePossible
        {
            get { lock (this) return _UtcBegin != DateTime.MinValue; }
        }

        /// <summary>
        /// MinValue while nothing plays.
        /// </summary>
        public DateTime UtcBeginTime
        {
            get { lock (this) return _UtcBegin; }
        }

        public DateTime UtcEndTime
        {
            get { lock (this) return _UtcBegin == DateTime.MinValue ? DateTime.MinValue : DateTime.UtcNow; }
        }

        public DateTime UtcPosition
        {
            get
            {
                lock (this)
                {
                    if (_UtcBegin == DateTime.MinValue)
                        return DateTime.MinValue;
                    return (bPaused ? _UtcPausedAt : DateTime.UtcNow) - _Delay;
                }
            }
        }

        /// <summary>
        /// The program's player pauses and resumes with the buffer.
        /// </summary>
        public void Pause()
        {
            lock (this)
            {
                if (_UtcBegin == DateTime.MinValue || bPaused)
                    return;
                _UtcPausedAt = DateTime.UtcNow;
                bPaused = true;
            }
            if (Main.PlaybackEngine != null)
                Main.PlaybackEngine.GetPlayer().DoPause();
        }

        public void Resume()
        {
            lock (this)
            {
                if (!bPaused)
                    return;
                _Delay += DateTime.UtcNow - _UtcPausedAt;
                bPaused = false;
            }
            if (Main.PlaybackEngine != null)
                Main.PlaybackEngine.GetPlayer().DoPlay();
        }

        /// <summary>
        /// Moves the playback to the moment, kept inside the buffer. The program's player, which
        /// began playing with the buffer, goes as far into what it plays as the moment is from
        /// the buffer's beginning.
        /// </summary>
        public void SeekTo(DateTime utc)
        {
            DateTime begin;
            lock (this)
            {
                if (_UtcBegin == DateTime.MinValue)
                    return;
                DateTime now = bPaused ? _UtcPausedAt : DateTime.UtcNow;
                if (utc < _UtcBegin) utc = _UtcBegin;
                if (utc > now) utc = now;
                _Delay = now - utc;
                begin = _UtcBegin;
            }
            if (Main.PlaybackEngine != null)
                Main.PlaybackEngine.GetPlayer().intNavChangePosition(utc - begin, false, 0);
        }

        /// <summary>
        /// A channel starts: a new buffer from now, or none when it cannot play.
        /// </summary>
        internal void Start(bool playing)
        {
            lock (this)
            {
                _UtcBegin = playing ? DateTime.UtcNow : DateTime.MinValue;
                _Delay = TimeSpan.Zero;
                bPaused = false;
            }
        }
    }
}
