using System;

namespace UIC.AppWindows
{
    /// <summary>
    /// The mouse pointer over a window: whether it shows and whether it is the arrow that
    /// resizes the menu. The platform's window draws the pointer from it on Changed.
    /// </summary>
    public class MouseManager
    {
        public bool IsVisible { get; private set; } = true;
        public bool IsResizeCursor { get; private set; }

        /// <summary>
        /// The resize arrow points up and down (the menu lies under the picture) rather than
        /// left and right.
        /// </summary>
        public bool IsResizeVertical { get; private set; }

        public event Action Changed;

        public void Show()
        {
            Set(true, IsResizeCursor, IsResizeVertical);
        }

        /// <summary>
        /// Hides the pointer over the picture while the user does not move it.
        /// </summary>
        public void Hide()
        {
            Set(false, IsResizeCursor, IsResizeVertical);
        }

        public void SetResizeCursor(bool resize, bool vertical)
        {
            Set(IsVisible, resize, vertical);
        }

        void Set(bool visible, bool resize, bool vertical)
        {
            if (visible == IsVisible && resize == IsResizeCursor && vertical == IsResizeVertical)
                return;
            IsVisible = visible;
            IsResizeCursor = resize;
            IsResizeVertical = vertical;
            Changed?.Invoke();
        }
    }
}
