using CPC.PlatformDepended;
using Xamarin.Forms;

namespace PriroRel.FtvAppWindows
{
    /// <summary>
    /// The view that has the focus in a window.
    /// </summary>
    class FocusManagerForms
    {
        private readonly AppWindowForms _Owner;

        /// <summary>
        /// Null while no view has the focus.
        /// </summary>
        public View FocusedView { get; private set; }

        public FocusManagerForms(AppWindowForms owner)
        {
            _Owner = owner;
        }

        public void DoRequestFocus(View v)
        {
            if (v == null)
                return;
            FocusedView = v;
            v.Focus();
        }

        /// <summary>
        /// Focuses v once the UI thread is free, such as after the layout of a new page.
        /// </summary>
        public void DoAsyncRequestFocus(View v)
        {
            Sync.UIRunAsync(() => DoRequestFocus(v));
        }

        /// <summary>
        /// parent leaves the window: the focus goes with it if it was in it.
        /// </summary>
        public void OnRemovedFocusedView(View parent)
        {
            for (Element e = FocusedView; e != null; e = e.Parent)
                if (e == parent)
                {
                    FocusedView = null;
                    return;
                }
        }
    }
}
