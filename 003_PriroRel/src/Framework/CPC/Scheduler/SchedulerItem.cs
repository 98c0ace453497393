using System;

namespace CPC.Scheduler
{
    /// <summary>
    /// A task of the scheduler.
    /// </summary>
    public class SchedulerItem
    {
        public DateTime m_UtcStartTime;
    }
}
