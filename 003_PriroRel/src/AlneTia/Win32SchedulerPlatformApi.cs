/*
 * Registers and removes scheduler items as Windows task scheduler jobs, and added jobs launch this
 * program's own executable.
 */
using CommonWin32;
using CPC.PlatformDepended;
using CPC.Scheduler;

namespace AlneTia
{
    class Win32SchedulerPlatformApi : ISchedulerPlatformApi
    {
        #region ISchedulerConfigAndSystemWrapper
        public override bool AddSchedulerJobInOs(SchedulerItem item)
        {
            string executable =  CommonFunctions.GetMyExeName();
            // Success is whatever the task scheduler helper reports.
            return Win32TaskScheduler.AddSchedulerJobInOs(item, executable, "", "", true);
        }
        public override bool DeleteSchedulerJobInOS(SchedulerItem item)
        {
            return Win32TaskScheduler.DeleteSchedulerJobInOS(item);
        }
        #endregion
    }
}
