using System;

namespace CPC.Scheduler
{
    /// <summary>
    /// What a task of the scheduler does.
    /// </summary>
    public enum EType
    {
        /// <summary>
        /// Switches to the task's channel at its start: a reminder of the programme then.
        /// </summary>
        eChangeChannel,
    }

    /// <summary>
    /// A task of the scheduler.
    /// </summary>
    public class SchedulerItem
    {
        public DateTime m_UtcStartTime;
        public TimeSpan m_Duration;
        public BaseTypes.ChannelID m_ChannelID;
        public EType m_Type;
    }
}
