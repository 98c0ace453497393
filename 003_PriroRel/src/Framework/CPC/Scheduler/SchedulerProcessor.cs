using System;

namespace CPC.Scheduler
{
    /// <summary>
    /// Runs the scheduler's tasks.
    /// </summary>
    public static class SchedulerProcessor
    {
        /// <summary>
        /// Raised, on any thread, after the tasks changed.
        /// </summary>
#pragma warning disable CS0067
        public static event EventHandler OnUpdateSchedulerList;
#pragma warning restore CS0067
    }
}
