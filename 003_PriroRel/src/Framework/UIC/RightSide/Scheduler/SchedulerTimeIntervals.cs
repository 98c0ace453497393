using System.Collections.Generic;
using BaseTypes;
using CPC.Scheduler;
using EPG.Data;

namespace UIC.RightSide.Scheduler
{
    /// <summary>
    /// The scheduler's tasks on one channel, taken when made, against which a programme is
    /// marked: a channel switch that starts within the programme is a reminder of it; any other
    /// task that overlaps it records it.
    /// </summary>
    public class SchedulerTimeIntervals
    {
        readonly List<SchedulerItem> _Tasks = new List<SchedulerItem>();

        public SchedulerTimeIntervals(ChannelID channel)
        {
            foreach (SchedulerItem it in CPCScheduler._m.GetList())
                if (it.m_ChannelID != null && it.m_ChannelID.CompareIDes(channel) == 0)
                    _Tasks.Add(it);
        }

        public bool IsReminderTask(EpgEvent ev)
        {
            foreach (SchedulerItem it in _Tasks)
                if (it.m_Type == EType.eChangeChannel && ev.UtcTimeAsDT <= it.m_UtcStartTime && it.m_UtcStartTime < ev.UtcEndTimeAsDT)
                    return true;
            return false;
        }

        public bool IsRecordTask(EpgEvent ev)
        {
            foreach (SchedulerItem it in _Tasks)
                if (it.m_Type != EType.eChangeChannel && it.m_UtcStartTime < ev.UtcEndTimeAsDT && ev.UtcTimeAsDT < it.m_UtcStartTime + it.m_Duration)
                    return true;
            return false;
        }
    }
}
