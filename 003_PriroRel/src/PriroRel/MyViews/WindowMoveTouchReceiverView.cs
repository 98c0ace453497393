namespace PriroRel.MyViews
{
    /// <summary>
    /// The free part beside a window's buttons, on which the user drags the window.
    /// </summary>
    class WindowMoveTouchReceiverView : NativeTouchReceiverMoveWnd
    {
        public WindowMoveTouchReceiverView(UIC.AppWindows.AppWindow wnd) : base(wnd)
        {
        }
    }
}
