using System.Collections.Generic;
using UIC.AppWindows;

namespace UIC.MenuModels
{
    /// <summary>
    /// The items of one menu, in the order shown, for the window it opens in.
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
