using System;

namespace UIC.OSD.Timeshift
{
    /// <summary>
    /// The time window of the time-shift buffer as the engine reports it: from the oldest
    /// buffered moment to the newest, with the playback position inside. While the user drags the
    /// cursor (tracking mode) the position shown is the dragged one.
    /// </summary>
    public class TimeShiftTimeWindow
    {
        public static TimeShiftTimeWindow _m = new TimeShiftTimeWindow();

        public class TimesSpanshot
        {
            public DateTime UtcBeginTime = DateTime.MinValue;
            public DateTime UtcEndTime = DateTime.MinValue;
            public DateTime UtcCurrentTime = DateTime.MinValue;
            /// <summary>
            /// How full the buffer is, 0..1.
            /// </summary>
            public double BufferLevel;
        }

        private readonly object _Lock = new object();
        private TimesSpanshot _Times = new TimesSpanshot();
        private DateTime _TrackingTime;

        public bool IsTrakingMode { get; private set; }

        public bool IsTimeshiftPressent
        {
            get { lock (_Lock) return _Times.UtcEndTime > _Times.UtcBeginTime; }
        }

        /// <summary>
        /// The engine reports its buffer and playback position.
        /// </summary>
        public void SetTimes(DateTime utcBegin, DateTime utcEnd, DateTime utcCurrent, double bufferLevel)
        {
            lock (_Lock)
                _Times = new TimesSpanshot { UtcBeginTime = utcBegin, UtcEndTime = utcEnd, UtcCurrentTime = utcCurrent, BufferLevel = bufferLevel };
        }

        public TimesSpanshot GetTimes()
        {
            lock (_Lock)
            {
                return new TimesSpanshot
                {
                    UtcBeginTime = _Times.UtcBeginTime,
                    UtcEndTime = _Times.UtcEndTime,
                    UtcCurrentTime = IsTrakingMode ? _TrackingTime : _Times.UtcCurrentTime,
                    BufferLevel = _Times.BufferLevel
                };
            }
        }

        public void Track(DateTime utcTime)
        {
            lock (_Lock)
            {
                _TrackingTime = utcTime;
                IsTrakingMode = true;
            }
        }

        /// <summary>
        /// Ends tracking and moves the playback position, and the engine's, to the time, kept
        /// inside the buffer.
        /// </summary>
        public void SeekTo(DateTime utcTime)
        {
            lock (_Lock)
            {
                IsTrakingMode = false;
                if (utcTime < _Times.UtcBeginTime) utcTime = _Times.UtcBeginTime;
                if (utcTime > _Times.UtcEndTime) utcTime = _Times.UtcEndTime;
                _Times.UtcCurrentTime = utcTime;
            }
            CPC.Engines.HybridTimeShift._m.SeekTo(utcTime);
        }

        /// <summary>
        /// A drag over the picture: each move shifts the position shown by the fraction dif of
        /// the buffer's length (from the playback position at the first move); the end of the drag
        /// (finished) moves the playback there.
        /// </summary>
        public void OnTimeshiftTouchPosition(bool finished, double dif)
        {
            if (finished)
            {
                DateTime target;
                lock (_Lock)
                {
                    if (!IsTrakingMode)
                        return;
                    target = _TrackingTime;
                }
                SeekTo(target);
                return;
            }
            lock (_Lock)
            {
                if (_Times.UtcEndTime <= _Times.UtcBeginTime)
                    return;
                DateTime from = IsTrakingMode ? _TrackingTime : _Times.UtcCurrentTime;
                DateTime to = from + TimeSpan.FromTicks((long)((_Times.UtcEndTime - _Times.UtcBeginTime).Ticks * dif));
                if (to < _Times.UtcBeginTime) to = _Times.UtcBeginTime;
                if (to > _Times.UtcEndTime) to = _Times.UtcEndTime;
                _TrackingTime = to;
                IsTrakingMode = true;
            }
        }

        /// <summary>
        /// Ends tracking without moving the playback.
        /// </summary>
        public void CancelTracking()
        {
            lock (_Lock)
                IsTrakingMode = false;
        }
    }
}
