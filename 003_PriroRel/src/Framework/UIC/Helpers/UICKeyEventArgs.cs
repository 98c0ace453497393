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
    }
}
