using CPC.Loc;
using CPC.Scheduler;
using UIC.LeftSide;

namespace UIC.DialogPanels
{
    /// <summary>
    /// A task of the scheduler (the SchedulerItem in ObjectParam): a channel switch or another
    /// command, and when it runs.
    /// </summary>
    public class SchedulerItemDlgPanel : BaseDlgPanel
    {
        public SchedulerItemDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            var item = (SchedulerItem)Params.ObjectParam;
            ViewCreator.AddText(g.GetString("Text_Start") + ": " + item.m_UtcStartTime.ToLocalTime().ToString("g"));
        }

        public override string GetCaption()
        {
            return Mode == ELeftSideMode.eSchedulerChannelItem ? g.GetString("Caption_Channel switch") : g.GetString("Caption_Task");
        }

        public override string GetCustomButtonCaptionOrNull()
        {
            return g.GetString("Button_Delete");
        }

        /// <summary>
        /// The task goes from the scheduler with its job in the OS, and the page closes.
        /// </summary>
        public override bool DoCustomButton()
        {
            CPCScheduler._m.Delete((SchedulerItem)Params.ObjectParam);
            return false;
        }
    }
}
