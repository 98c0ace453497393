using CPC.Scheduler;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// The operating system's scheduler, which starts the application for a scheduler task.
    /// </summary>
    public abstract class ISchedulerPlatformApi
    {
        public abstract bool AddSchedulerJobInOs(SchedulerItem item);
        public abstract bool DeleteSchedulerJobInOS(SchedulerItem item);
    }
}
