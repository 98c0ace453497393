using System.Collections.Generic;

namespace CPC.Scheduler
{
    /// <summary>
    /// The scheduler's tasks.
    /// </summary>
    public class CPCScheduler
    {
        public static CPCScheduler _m = new CPCScheduler();

        readonly List<SchedulerItem> _Items = new List<SchedulerItem>();

        /// <summary>
        /// A copy of the tasks, by start time.
        /// </summary>
        public List<SchedulerItem> GetList()
        {
            lock (_Items)
            {
                var list = new List<SchedulerItem>(_Items);
                list.Sort((a, b) => a.m_UtcStartTime.CompareTo(b.m_UtcStartTime));
                return list;
            }
        }
    }
}
