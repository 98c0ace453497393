using UIC.Actions;

namespace UIC.Helpers
{
    /// <summary>
    /// A key going down or up. UpdatedKey is the key as the program acts on it; it differs from
    /// Key only where a platform's key is mapped to another.
    /// </summary>
    public class UICKeyEventArgs
    {
        public MyKeycode Key;
        public MyKeycode UpdatedKey;
        public bool bIsDown;

        public UICKeyEventArgs(MyKeycode key, bool isDown)
        {
            Key = key;
            UpdatedKey = key;
            bIsDown = isDown;
        }

        /// <summary>
        /// 0 for the first key-down of a press; counts up while the key repeats.
        /// </summary>
        public int RepeatCount0ForFirst;
        /// <summary>
        /// Set on the key going up after it was held long.
        /// </summary>
        public bool bIsLongPress;

        /// <summary>
        /// A key from a platform that counts its repeats; a repeat acts as a press here.
        /// </summary>
        public UICKeyEventArgs(MyKeycode key, int repeatCount, bool isUp) : this(key, !isUp)
        {
        }
    }
}
