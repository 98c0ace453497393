using System;

namespace UIC.AppWindows
{
    /// <summary>
    /// Whether the window shows the channel's description panel at its right.
    /// </summary>
    public class ChRightDescriptionPanelManager
    {
        public bool IsVisible { get; private set; }

        /// <summary>
        /// Raised after the panel showed or hid; true when Back hid it.
        /// </summary>
        public event Action<bool> OnVisibleChanged;

        public void SetVisible(bool visible, bool hideFromBack)
        {
            if (visible == IsVisible)
                return;
            IsVisible = visible;
            OnVisibleChanged?.Invoke(hideFromBack);
        }
    }
}
