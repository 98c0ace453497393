using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.UIElements
{
    /// <summary>
    /// A stack layout as a group: children in the layout's order.
    /// </summary>
    public class MyStackLayoutGroup : IGroup
    {
        readonly StackLayout _Layout;

        public MyStackLayoutGroup(StackLayout layout)
        {
            _Layout = layout;
        }

        public void AddChild(View view)
        {
            _Layout.Children.Add(view);
        }

        /// <summary>
        /// The view expands along the stack to take the room left.
        /// </summary>
        public int AddStarChild(View view)
        {
            if (_Layout.Orientation == StackOrientation.Vertical)
                view.VerticalOptions = LayoutOptions.FillAndExpand;
            else
                view.HorizontalOptions = LayoutOptions.FillAndExpand;
            _Layout.Children.Add(view);
            return _Layout.Children.Count - 1;
        }

        public void ClearChilds()
        {
            _Layout.Children.Clear();
        }

        public int GetChildCount()
        {
            return _Layout.Children.Count;
        }

        public object IGroup_GetParent()
        {
            return _Layout;
        }

        public object IGroup_GetChild(int index)
        {
            return _Layout.Children[index];
        }
    }
}
