using System;

namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The on-screen keyboard of touch platforms; a desktop has none, so it never shows there.
    /// </summary>
    public static class VirtKeyboard
    {
        /// <summary>
        /// Raised by the platform when its keyboard shows (true) or goes (false).
        /// </summary>
        public static event Action<bool> OnKeyboardVisible;

        public static void RaiseKeyboardVisible(bool visible)
        {
            OnKeyboardVisible?.Invoke(visible);
        }
    }
}
