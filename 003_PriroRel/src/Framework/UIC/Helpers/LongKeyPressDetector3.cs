using System;
using UIC.Actions;

namespace UIC.Helpers
{
    /// <summary>
    /// Tells a long key press from a short one by the time from the key's first going down (its
    /// repeats do not restart it) to its going up.
    /// </summary>
    public class LongKeyPressDetector3
    {
        public enum EUpResult { NoDown, ShortPress, LongPress }

        public static TimeSpan LongPressDuration = TimeSpan.FromMilliseconds(700);

        MyKeycode _Key = MyKeycode.None;
        DateTime _DownUtc;

        public void OnDown(MyKeycode key)
        {
            if (key == _Key)
                return;
            _Key = key;
            _DownUtc = DateTime.UtcNow;
        }

        /// <summary>
        /// NoDown for a key that did not go down last.
        /// </summary>
        public EUpResult OnUp(MyKeycode key)
        {
            if (key != _Key || key == MyKeycode.None)
                return EUpResult.NoDown;
            _Key = MyKeycode.None;
            return DateTime.UtcNow - _DownUtc >= LongPressDuration ? EUpResult.LongPress : EUpResult.ShortPress;
        }
    }
}
