using BaseEngine;
using UIC.AppWindows;
using UIC.ChannelList;
using UIC.MenuModels;

namespace UIC.PlatformDepended
{
    /// <summary>
    /// Context menus of the platform; the host registers it in API.Menus._m.
    /// </summary>
    public abstract class IMenus
    {
        /// <summary>
        /// Builds the menu of a view at the moment it opens; null shows no menu.
        /// </summary>
        public delegate UicMenuItemListResult ContextMenuOpeningHandler();

        /// <summary>
        /// Gives the view v a context menu built by onOpening each time it opens; a null
        /// onOpening takes the menu away.
        /// </summary>
        public abstract void InitContextMenu(object v, ContextMenuOpeningHandler onOpening);

        /// <summary>
        /// Opens the menu at x, y from the view oview (or from the window when oview is null).
        /// modelOrNull is the channel list the menu was opened from.
        /// </summary>
        public abstract void ShowContextMenu(UicMenuItemList uicMenuList, AppWindow wnd, GraphID id, object oview, ChannelListModel modelOrNull, double x, double y);

        public abstract void OnMainFormInit();
    }
}
