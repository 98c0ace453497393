using UIC.AppWindows;

namespace UIC.Layouts
{
    /// <summary>
    /// The caption of a window the customization shows without the program's own toolbars: it
    /// shows nothing.
    /// </summary>
    public class EmptyToolBarLayout : ToolBarLayoutBase
    {
        public EmptyToolBarLayout(AppWindow wnd) : base(null, null, wnd)
        {
        }
    }
}
