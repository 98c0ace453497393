// Stand-in for the TV engine (a host that can't be had here): the times of what plays, as a
// player reports them.
using System;

namespace CPC.Engines
{
    /// <summary>
    /// Preview: live, nothing to move in; TimeShift: a buffer or medium to move in.
    /// </summary>
    public enum EPlaybackType { Preview, TimeShift }

    /// <summary>
    /// What plays, as a buffer from m_UtcBeginTime to m_UtcEndTime with the picture at
    /// m_UtcViewTime (UTC); m_UtcEngineStartTime is when the playback started.
    /// </summary>
    public class TimeShiftStatus
    {
        public EPlaybackType m_Type;
        public DateTime m_UtcEngineStartTime;
        public DateTime m_UtcBeginTime;
        public DateTime m_UtcEndTime;
        public DateTime m_UtcViewTime;
        public int m_BufferUsedPercent;
    }
}
