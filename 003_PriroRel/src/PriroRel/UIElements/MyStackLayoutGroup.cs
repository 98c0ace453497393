using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.UIElements
{
    /// <summary>
    /// A stack layout as a group: each child goes after the others.
    /// </summary>
    class MyStackLayoutGroup : IGroup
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
