using System;

namespace CPC.Scheduler
{
    /// <summary>
    /// Tells the views that the scheduler's task list changed.
    /// </summary>
    public static class SchedulerProcessor
    {
        /// <summary>
        /// Raised on the thread that changed the list.
        /// </summary>
        public static event EventHandler OnUpdateSchedulerList;

        internal static void RaiseUpdateSchedulerList()
        {
            OnUpdateSchedulerList?.Invoke(null, EventArgs.Empty);
        }
    }
}
