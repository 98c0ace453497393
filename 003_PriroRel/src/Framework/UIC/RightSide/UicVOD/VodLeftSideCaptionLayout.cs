using UIC.AppWindows;
using UIC.Layouts;
using UIC.UIElementModels;

namespace UIC.RightSide.UicVOD
{
    /// <summary>
    /// The toolbar over the video-on-demand list.
    /// </summary>
    public class VodLeftSideCaptionLayout : ToolBarLayoutBase
    {
        public VodLeftSideCaptionLayout(IButtonsAndSearchLayoutOwner owner, IGroup group, AppWindow wnd) : base(owner, group, wnd)
        {
        }
    }
}
