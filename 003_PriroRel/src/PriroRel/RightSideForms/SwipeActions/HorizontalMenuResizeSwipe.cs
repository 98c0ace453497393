/*
 * Forwards a horizontal resize drag on a focusable grid to the main window's resizing menu
 * manager, shifting x from the grid's coordinates toward the main root layout's. The constructor
 * sends the start at once and moves follow. Both finish and cancel end the resize with a FINISHED
 * event.
 */
using UIC.AppWindows;

namespace PriroRel.RightSideForms.SwipeActions
{
    class HorizontalMenuResizeSwipe : SwipeProcess
    {
        MyViews.FocusableGrid _Owner;

        public HorizontalMenuResizeSwipe(float x, float y, MyViews.FocusableGrid own)
        {
            _Owner = own;
            DoResizeOnTouch(x,y, UIC.Actions.EMyTouchAction.STARTED);
        }

        /// <summary>
        /// Adds the X offset of each ancestor from the owner's parent up to, but not including, the
        /// main root layout; y is passed through unchanged. The owner must sit inside that layout,
        /// or the walk reaches a null parent.
        /// </summary>
        void DoResizeOnTouch(float x, float y, UIC.Actions.EMyTouchAction ev)
        {
            var par = (Xamarin.Forms.View)_Owner.Parent;
            var last = ((PriroRel.MainForm.PanelsLayoutManagerForms)AppWindowsManager.CurrentWindow.PanelsLayout).MainRootLayout;
            while ((object)par != (object)last)
            {
                x += (float)par.X;
                par = par.Parent as Xamarin.Forms.View;
            }

            var wnd = (FtvAppWindows.AppWindowForms)AppWindowsManager.MainWindow;
            wnd.ResizingMenuManager.OnTouchEventDip(x, y, ev, true);
        }

        public override void OnMove(float x, float y)
        {
            DoResizeOnTouch(x, y, UIC.Actions.EMyTouchAction.MOVING);
        }

        public override void OnFinish()
        {
            var wnd = (FtvAppWindows.AppWindowForms)AppWindowsManager.MainWindow;
            wnd.ResizingMenuManager.OnTouchEventDip(0, 0, UIC.Actions.EMyTouchAction.FINISHED, true);
        }

        public override void OnCancel()
        {
            OnFinish();
        }
    }
}
