// Stand-in for the TV engine (a host that can't be had here): a recording and the events that
// report it (nothing is written to disk; the size is what the channel's bitrate would have given),
// and the playback's events.
using System;
using BaseEngine;
using CPC.Scheduler;

namespace BaseEngine
{
    /// <summary>
    /// A recording of a graph, from its start until stopped.
    /// </summary>
    public class RecordProcessID
    {
        public readonly string FileName;
        public readonly DateTime UtcStartTime;
        private readonly Graph _Graph;
        private readonly int _BitrateKbits;
        private DateTime _UtcStopTime = DateTime.MaxValue;

        internal RecordProcessID(Graph graph, int bitrateKbits, DateTime utcStart, string fileName)
        {
            _Graph = graph;
            _BitrateKbits = bitrateKbits;
            UtcStartTime = utcStart;
            FileName = fileName;
        }

        internal void Stop(DateTime utcNow)
        {
            _UtcStopTime = utcNow;
        }

        public GraphID GetGraphID()
        {
            return _Graph.ID;
        }

        /// <summary>
        /// Name, start, duration so far (up to the stop) and size: seconds × bitrate.
        /// </summary>
        public RecordStatus GetStatus()
        {
            DateTime end = _UtcStopTime < DateTime.UtcNow ? _UtcStopTime : DateTime.UtcNow;
            TimeSpan duration = end > UtcStartTime ? end - UtcStartTime : TimeSpan.Zero;
            return new RecordStatus
            {
                m_FileName = FileName,
                m_UtcStartTime = UtcStartTime,
                m_Duration = duration,
                m_Size = (long)(duration.TotalSeconds * _BitrateKbits * 1000 / 8)
            };
        }
    }

    public class RecordStatus
    {
        public string m_FileName;
        public DateTime m_UtcStartTime;
        public TimeSpan m_Duration;
        /// <summary>
        /// In bytes.
        /// </summary>
        public long m_Size;
    }
}

namespace CPC.Engines
{
    public enum ERecordUpdateType { Execute, Pause, Stop }

    public delegate void UpdateRecordStateHandler(RecordProcessID recID, ERecordUpdateType state, string fname, ESchedulerCommand finishComand);

    public static class StaticEngineEvents
    {
        /// <summary>
        /// A recording started (Execute) or stopped (Stop).
        /// </summary>
        public static event UpdateRecordStateHandler UpdateRecordState;

        internal static void DoUpdateRecordState(RecordProcessID rec, ERecordUpdateType state)
        {
            UpdateRecordState?.Invoke(rec, state, rec.FileName, ESchedulerCommand.None);
        }

        /// <summary>
        /// The graph's medium played to its end.
        /// </summary>
        public static event Action<GraphID> PlaybackFinished;

        /// <summary>
        /// The player learnt new properties of the medium it plays.
        /// </summary>
        public static event Action<GraphID, MediaProperties> MediaPropertiesChanged;

        public static void DoPlaybackFinished(GraphID id)
        {
            PlaybackFinished?.Invoke(id);
        }

        public static void DoMediaProperties(GraphID id, MediaProperties mp)
        {
            MediaPropertiesChanged?.Invoke(id, mp);
        }
    }
}
