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
        /// Adds view to take the room the other children leave.
        /// </summary>
        void AddStarChild(View view);
        void ClearChilds();
        int GetChildCount();
    }
}
