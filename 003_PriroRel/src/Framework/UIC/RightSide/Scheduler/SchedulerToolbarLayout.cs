using UIC.AppWindows;
using UIC.Layouts;
using UIC.UIElementModels;

namespace UIC.RightSide.Scheduler
{
    /// <summary>
    /// The toolbar over the scheduler's task list.
    /// </summary>
    public class SchedulerToolbarLayout : ToolBarLayoutBase
    {
        public SchedulerToolbarLayout(IButtonsAndSearchLayoutOwner owner, IGroup group, AppWindow wnd) : base(owner, group, wnd)
        {
        }
    }
}
