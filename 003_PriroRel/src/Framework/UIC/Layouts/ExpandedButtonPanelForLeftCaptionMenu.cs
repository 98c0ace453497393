using System.Collections.Generic;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace UIC.Layouts
{
    /// <summary>
    /// The place in the OSD toolbar where the left side's caption menu puts its extra buttons
    /// while the toolbar shows; the items stay empty until a caption fills them.
    /// </summary>
    public static class ExpandedButtonPanelForLeftCaptionMenu
    {
        public static IGroup g_Group;
        public static readonly List<ITopPanelItem> g_TopExpandedItems = new List<ITopPanelItem>();

        /// <summary>
        /// Height of the toolbar at its last layout, for panels that start below it.
        /// </summary>
        public static double g_LastToolbarHeight;

        public static void InitLayout2(IGroup group)
        {
            g_Group = group;
        }

        /// <summary>
        /// The toolbar is gone: its place and the items put there go with it.
        /// </summary>
        public static void DoneLayout()
        {
            g_Group = null;
            g_TopExpandedItems.Clear();
        }
    }
}
