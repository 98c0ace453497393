// Stand-in for the TV engine (a host that can't be had here): the network traffic of the
// playback, which is the bitrate the data file gives the channel playing.
using System;
using CPC.Engines;

namespace CPC.Engines
{
    /// <summary>
    /// A sample of the playback.
    /// </summary>
    public class GraphPlaybackInfo
    {
        /// <summary>
        /// The last sample; null while nothing plays.
        /// </summary>
        public static GraphPlaybackInfo LastValue;

        public class SignalInfo
        {
            /// <summary>
            /// kbit/s.
            /// </summary>
            public int m_TrafficSpeedMiddle;
        }

        public SignalInfo Signal = new SignalInfo();
    }
}

namespace Tools
{
    public static class SpeedArchive
    {
        public static readonly object LastValueUpdatedChangedLock = new object();

        public static event Action LastValueUpdatedChanged;

        /// <summary>
        /// Takes a sample of the channel playing into GraphPlaybackInfo.LastValue (null when none
        /// plays or it is in error) and tells the listeners; the UI timer calls it.
        /// </summary>
        public static void TakeSample()
        {
            BaseTypes.Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            GraphStatus status = GraphStatus.g_CurrentStatus;
            GraphPlaybackInfo value = null;
            if (ch != null && status != null && !status.IsError)
            {
                value = new GraphPlaybackInfo();
                value.Signal.m_TrafficSpeedMiddle = ch.m_Bitrate;
            }
            GraphPlaybackInfo.LastValue = value;

            Action handlers;
            lock (LastValueUpdatedChangedLock)
                handlers = LastValueUpdatedChanged;
            handlers?.Invoke();
        }
    }
}
