using BaseEngine;
using UIC.AppWindows;
using UIC.ChannelList;
using UIC.MenuModels;

namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The menus of the platform; the host sets _m at start.
    /// </summary>
    public static class Menus
    {
        public static IMenus _m;

        /// <summary>
        /// Shows the menu at x, y of the view in the window.
        /// </summary>
        public static void ShowContextMenu(UicMenuItemList list, AppWindow wnd, GraphID id, object view, ChannelListModel modelOrNull, double x, double y)
        {
            if (_m != null)
                _m.ShowContextMenu(list, wnd, id, view, modelOrNull, x, y);
        }

        /// <summary>
        /// The main window is made.
        /// </summary>
        public static void OnMainFormInit()
        {
            if (_m != null)
                _m.OnMainFormInit();
        }
    }
}
