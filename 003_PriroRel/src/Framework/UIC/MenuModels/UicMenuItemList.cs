using System.Collections.Generic;
using UIC.AppWindows;

namespace UIC.MenuModels
{
    /// <summary>
    /// The items of a menu of a window, in their order.
    /// </summary>
    public class UicMenuItemList : List<UicMenuItem>
    {
        public readonly AppWindow OwnerAppWindow;

        public UicMenuItemList(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
        }
    }
}
