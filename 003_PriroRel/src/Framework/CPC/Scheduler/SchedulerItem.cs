using System;
using BaseTypes;

namespace CPC.Scheduler
{
    /// <summary>
    /// What a scheduler task does: switch to its channel, or carry out a command.
    /// </summary>
    public enum EType { eChangeChannel, eProcessCmd }

    /// <summary>
    /// A task of the scheduler.
    /// </summary>
    public class SchedulerItem
    {
        public DateTime m_UtcStartTime;
        public TimeSpan m_Duration;
        public EType m_Type;
        public ChannelID m_ChannelID;

        /// <summary>
        /// The outcome of the task's last run: negative when it failed, 0 before any run.
        /// </summary>
        public int m_LastExecuteResult;
    }
}
