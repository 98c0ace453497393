using NoPCL;
using UIC.UIElementModels;

namespace UIC.AppWindows
{
    /// <summary>
    /// The header bar of an app window, which can hold the window's buttons.
    /// </summary>
    public interface IAppWindowHeader
    {
        /// <summary>
        /// Whether the window can show a header.
        /// </summary>
        bool IsPossible();
        void OnAppWindowSize(double width, double height);
        void AddVisibleEvent(SimpleEventHandler ev);
        void RemoveVisibleEvent(SimpleEventHandler ev);

        /// <summary>
        /// Where other panels put their buttons in the header; null when it has no such place.
        /// </summary>
        IGroup GetGroupForButtons();
    }

    /// <summary>
    /// The header of a window that has none: never shown, so it never changes.
    /// </summary>
    public class NoAppWindowHeader : IAppWindowHeader
    {
        public bool IsPossible() { return false; }
        public void OnAppWindowSize(double width, double height) { }
        public void AddVisibleEvent(SimpleEventHandler ev) { }
        public void RemoveVisibleEvent(SimpleEventHandler ev) { }
        public IGroup GetGroupForButtons() { return null; }
    }
}
