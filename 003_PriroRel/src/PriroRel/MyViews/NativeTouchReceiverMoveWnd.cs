using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The free part of a toolbar, on which the user drags the window. It is transparent and does
    /// nothing else: IFtvOsWindowApi offers no way to move the window.
    /// </summary>
    class NativeTouchReceiverMoveWnd : View
    {
        public NativeTouchReceiverMoveWnd(UIC.AppWindows.AppWindow wnd)
        {
            BackgroundColor = MyColors.Transparent;
        }
    }
}
