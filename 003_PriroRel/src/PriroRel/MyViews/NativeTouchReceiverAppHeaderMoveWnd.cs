namespace PriroRel.MyViews
{
    /// <summary>
    /// The free part of a window's header, on which the user drags the window.
    /// </summary>
    class NativeTouchReceiverAppHeaderMoveWnd : NativeTouchReceiverMoveWnd
    {
        public NativeTouchReceiverAppHeaderMoveWnd(UIC.AppWindows.AppWindow wnd) : base(wnd)
        {
        }
    }
}
