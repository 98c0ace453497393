using BaseTypes;
using ChList;
using EPG.Data;

namespace UIC.AppWindows
{
    /// <summary>
    /// The panel at the right of the window that describes a channel: the platform's window
    /// makes it, its ChRightDescriptionPanelManager shows and hides it.
    /// </summary>
    public abstract class ChRightDescriptionPanelBase
    {
        public abstract bool IsVisible();
        public abstract void Hide();

        /// <summary>
        /// Shows the channel with its guide (null when it has none) and its node in the list.
        /// </summary>
        public abstract void Update(Channel ch, EpgChannel epgChannel, Node node);
        public abstract void RequestFocus();
    }
}
