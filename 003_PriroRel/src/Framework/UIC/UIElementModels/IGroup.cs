using Xamarin.Forms;

namespace UIC.UIElementModels
{
    /// <summary>
    /// A layout that places the views added to it in its own order.
    /// </summary>
    public interface IGroup
    {
        void AddChild(View view);
        object IGroup_GetParent();
        object IGroup_GetChild(int index);

        /// <summary>
        /// Adds the view in a place that takes the room the others leave; returns its index.
        /// </summary>
        int AddStarChild(View view);
        void ClearChilds();
        int GetChildCount();
    }
}
