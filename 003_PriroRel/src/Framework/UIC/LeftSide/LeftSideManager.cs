using UIC.MenuModels;

namespace UIC.LeftSide
{
    /// <summary>
    /// The left side of a window: which page it shows and which menu is open on it.
    /// </summary>
    public class LeftSideManager
    {
        public ELeftSideMode LeftSideMode = ELeftSideMode.None;
        public EMenuMode MenuMode = EMenuMode.eUnknown;

        /// <summary>
        /// The context menu open over the page; eUnknown while none is.
        /// </summary>
        public EMenuMode MenuSubMode = EMenuMode.eUnknown;
    }

    public static class LeftSideMode
    {
        /// <summary>
        /// No menu is open.
        /// </summary>
        public static bool IsNone(EMenuMode mode)
        {
            return mode == EMenuMode.eUnknown;
        }
    }
}
