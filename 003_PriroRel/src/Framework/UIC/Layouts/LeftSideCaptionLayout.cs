using UIC.AppWindows;
using UIC.UIElementModels;

namespace UIC.Layouts
{
    /// <summary>
    /// The caption over the left menu of a window whose right side has no toolbar of its own: a
    /// toolbar without buttons or search.
    /// </summary>
    public class LeftSideCaptionLayout : ToolBarLayoutBase
    {
        public LeftSideCaptionLayout(IButtonsAndSearchLayoutOwner owner, IGroup group, AppWindow wnd) : base(owner, group, wnd)
        {
        }
    }
}
