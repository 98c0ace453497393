using System;

namespace UIC.Helpers
{
    /// <summary>
    /// Tells a long touch from a tap by how long the finger or button was held.
    /// </summary>
    public class LongTouchDurationDetector
    {
        public static TimeSpan LongTouchDuration = TimeSpan.FromMilliseconds(500);

        DateTime _DownUtc = DateTime.MinValue;

        public void OnDown()
        {
            _DownUtc = DateTime.UtcNow;
        }

        /// <summary>
        /// True when held at least LongTouchDuration since OnDown; false without an OnDown.
        /// </summary>
        public bool OnUp()
        {
            bool isLong = _DownUtc != DateTime.MinValue && DateTime.UtcNow - _DownUtc >= LongTouchDuration;
            _DownUtc = DateTime.MinValue;
            return isLong;
        }
    }
}
