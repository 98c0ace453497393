using System;

namespace EPG.Data
{
    /// <summary>
    /// One programme of the guide.
    /// </summary>
    public class EpgEvent
    {
        public DateTime UtcTimeAsDT;
        public DateTime UtcEndTimeAsDT;
    }
}
