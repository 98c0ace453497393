using UIC.AppWindows;
using UIC.RightSide;
using Xamarin.Forms;

namespace UIC.UIElementModels
{
    /// <summary>
    /// A right side panel made of Forms views: CreateView gives the view the manager puts on the
    /// window.
    /// </summary>
    public abstract class BaseRightSideUiFragmentForms : UicRightSideUiFragment, RightSideManager.ICreateView
    {
        protected BaseRightSideUiFragmentForms(AppWindow wnd) : base(wnd)
        {
        }

        /// <summary>
        /// state holds what the panel saved last time, or is null.
        /// </summary>
        public abstract View CreateView(MyBundle state);

        /// <summary>
        /// Column first, then row.
        /// </summary>
        protected static void GridAdd(Grid grid, View view, int column, int row)
        {
            grid.Children.Add(view, column, row);
        }
    }
}
