// Stand-in for the TV engine (a host that can't be had here): the time of the playback.
using System;

namespace CPC.Engines
{
    /// <summary>
    /// The moment the playback shows, which is behind the clock in time-shift.
    /// </summary>
    public static class ChannelTime
    {
        /// <summary>
        /// The playback position; the clock while nothing plays.
        /// </summary>
        public static DateTime UtcNow()
        {
            DateTime pos = HybridTimeShift._m.UtcPosition;
            return pos == DateTime.MinValue ? DateTime.UtcNow : pos;
        }

        /// <summary>
        /// How far into the played file (from the start of the buffer) the moment is; zero while
        /// nothing plays.
        /// </summary>
        public static TimeSpan FileDateTime2TimeSpan(DateTime utc)
        {
            DateTime begin = HybridTimeShift._m.UtcBeginTime;
            if (begin == DateTime.MinValue || utc < begin)
                return TimeSpan.Zero;
            return utc - begin;
        }
    }
}
