using BaseEngine;
using UIC.AppWindows;
using UIC.ChannelList;
using UIC.MenuModels;

namespace UIC.PlatformDepended
{
    /// <summary>
    /// How the platform shows the program's menus.
    /// </summary>
    public abstract class IMenus
    {
        /// <summary>
        /// Shows the menu at x, y of the view in the window; a channel list's menu comes with
        /// the list's model.
        /// </summary>
        public abstract void ShowContextMenu(UicMenuItemList uicMenuList, AppWindow wnd, GraphID id, object oview, ChannelListModel modelOrNull, double x, double y);
        public abstract void OnMainFormInit();
    }
}
