using PriroRel.FtvAppWindows;
using UIC.Actions;

namespace PriroRel.WPF.Code
{
    /// <summary>
    /// The main window's mouse over its page, in dip from the page's top left corner: the window
    /// learns where the pointer is (its header shows under the pointer), and a drag from the
    /// menu's edge resizes the menu.
    /// </summary>
    static class WindowMouse
    {
        /// <summary>
        /// Leave comes with x and y of -1: the pointer is over none of the page. Returns whether
        /// the menu's resize has the mouse, so that the views under it don't get it too.
        /// </summary>
        public static bool OnMouse(AppWindowForms w, double x, double y, EMyTouchAction act)
        {
            w.PlatformDependedMouseApi.OnMouseMove(x, y);
            w.TopMainMenuApi.OnMouseMove(y);
            bool wasMoving = w.ResizingMenuManager.IsMoving;
            bool took = w.ResizingMenuManager.OnTouchEventDipIfNeed((float)x, (float)y, act, false);
            return act == EMyTouchAction.Down ? took : wasMoving || w.ResizingMenuManager.IsMoving;
        }
    }
}
