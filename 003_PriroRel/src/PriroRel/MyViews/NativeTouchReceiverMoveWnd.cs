using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The free part of a toolbar, on which the user drags the window. It is transparent; on WPF
    /// its renderer (NativeTouchReceiverMoveWndRenderer) moves the window.
    /// </summary>
    class NativeTouchReceiverMoveWnd : View
    {
        public NativeTouchReceiverMoveWnd(UIC.AppWindows.AppWindow wnd)
        {
            BackgroundColor = MyColors.Transparent;
        }
    }
}
