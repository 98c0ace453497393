using System.Collections.Generic;
using UIC.AppWindows;

namespace UIC.MenuModels
{
    /// <summary>
    /// The items of a menu, in order, for a window.
    /// </summary>
    public class UicMenuItemList : List<UicMenuItem>
    {
        public readonly AppWindow OwnerAppWindow;

        public UicMenuItemList(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
        }

        public UicMenuItem Add(string text, NoPCL.SimpleEventHandler clicked)
        {
            var item = new UicMenuItem(text, clicked);
            Add(item);
            return item;
        }
    }
}
