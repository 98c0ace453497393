/*
 * Passes each context-menu call straight to the platform's IMenus held in _m. No call checks _m,
 * so the host must set it before any view asks for a menu.
 */
using BaseEngine;
using UIC.AppWindows;
using UIC.ChannelList;
using UIC.MenuModels;

namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The platform's context menus; the host sets _m at start.
    /// </summary>
    public static class Menus
    {
        public static IMenus _m;

        public static void InitContextMenu(object v, IMenus.ContextMenuOpeningHandler onOpening)
        {
            _m.InitContextMenu(v, onOpening);
        }

        /// <summary>
        /// Every argument goes through unchanged; a null oview opens the menu from the window
        /// instead of from a view.
        /// </summary>
        public static void ShowContextMenu(UicMenuItemList uicMenuList, AppWindow wnd, GraphID id, object oview, ChannelListModel modelOrNull, double x, double y)
        {
            _m.ShowContextMenu(uicMenuList, wnd, id, oview, modelOrNull, x, y);
        }

        public static void OnMainFormInit()
        {
            _m.OnMainFormInit();
        }
    }
}
