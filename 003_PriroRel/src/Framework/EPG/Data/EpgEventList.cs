using System;
using System.Collections.Generic;

namespace EPG.Data
{
    /// <summary>
    /// The programmes of a channel in time order.
    /// </summary>
    public class EpgEventList
    {
        public List<EpgEvent> Events = new List<EpgEvent>();

        public EpgEvent this[int index] => Events[index];

        public int Count => Events.Count;

        /// <summary>
        /// Index of the programme running at the time, or -1.
        /// </summary>
        public int FindEventForTime(DateTime utcTime)
        {
            lock (Events)
            {
                return Events.FindIndex(e => e.UtcTimeAsDT <= utcTime && utcTime < e.UtcEndTimeAsDT);
            }
        }
    }
}
