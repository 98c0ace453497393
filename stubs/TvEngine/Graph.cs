// Stand-in for the TV engine (a host that can't be had here): the playback graph, with its
// spectrum and its recording.
using System;
using System.IO;
using BaseTypes;
using CPC.Engines;
using CPC.Engines.Settings;

namespace BaseEngine
{
    /// <summary>
    /// The playback graph of the TV engine. Its audio processor reports the spectrum of the sound
    /// it plays as band levels from 0 to 1, low bands first.
    /// </summary>
    public class Graph
    {
        /// <summary>
        /// Band levels of the last audio block, set by the engine as it plays; null while it
        /// reports nothing.
        /// </summary>
        public static float[] ApSpecterBands;

        public readonly GraphID ID = new GraphID();

        private RecordProcessID _Record;

        /// <summary>
        /// Levels of numbars bars from 0 to maxlevel; each bar takes the loudest of the bands it
        /// covers. For example 8 bands on 4 bars give bands 0-1, 2-3, 4-5 and 6-7.
        /// </summary>
        public static int[] ApSpecterGetValues(int numbars, int maxlevel)
        {
            float[] bands = ApSpecterBands;
            if (bands == null || bands.Length == 0 || numbars <= 0)
                return null;

            int[] values = new int[numbars];
            for (int i = 0; i < numbars; i++)
            {
                int first = i * bands.Length / numbars;
                int last = Math.Max(first + 1, (i + 1) * bands.Length / numbars);
                float level = 0;
                for (int b = first; b < last; b++)
                    level = Math.Max(level, bands[b]);
                values[i] = (int)Math.Round(Math.Min(1, level) * maxlevel);
            }
            return values;
        }

        /// <summary>
        /// The running recording, or null.
        /// </summary>
        public RecordProcessID IsAnyRecordingInGraph()
        {
            lock (this)
                return _Record;
        }

        /// <summary>
        /// Records the current channel while it plays without error: the file is named after the
        /// channel and the local start time, in the record folder when one is set. Does nothing
        /// while a recording runs or nothing plays.
        /// </summary>
        public void StartRecord()
        {
            RecordProcessID rec;
            lock (this)
            {
                Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
                GraphStatus status = GraphStatus.g_CurrentStatus;
                if (_Record != null || ch == null || status == null || status.IsError)
                    return;
                DateTime utcStart = DateTime.UtcNow;
                string name = ch.m_Caption + " " + utcStart.ToLocalTime().ToString("yyyy-MM-dd HH-mm-ss") + ".ts";
                foreach (char c in Path.GetInvalidFileNameChars())
                    name = name.Replace(c, '_');
                string folder = EnginesSettings.Record.m_Folder;
                string file = string.IsNullOrEmpty(folder) ? name : Path.Combine(folder, name);
                _Record = rec = new RecordProcessID(this, ch.m_Bitrate, utcStart, file);
            }
            Log.WriteLine("Record started: " + rec.FileName);
            StaticEngineEvents.DoUpdateRecordState(rec, ERecordUpdateType.Execute);
        }

        public void StopRecord()
        {
            RecordProcessID rec;
            lock (this)
            {
                rec = _Record;
                if (rec == null)
                    return;
                rec.Stop(DateTime.UtcNow);
                _Record = null;
            }
            Log.WriteLine("Record stopped: " + rec.FileName);
            StaticEngineEvents.DoUpdateRecordState(rec, ERecordUpdateType.Stop);
        }

        /// <summary>
        /// Set while the UI shows the spectrum: only then does the engine report it.
        /// </summary>
        public static bool ApSpecterEnabled;

        /// <summary>
        /// Turning the spectrum off drops the levels last reported.
        /// </summary>
        public static void ApSpecterEnable(bool on)
        {
            ApSpecterEnabled = on;
            if (!on)
                ApSpecterBands = null;
        }

        /// <summary>
        /// The teletext of the graph's channel.
        /// </summary>
        public readonly TeletextApi Teletext = new TeletextApi();

        /// <summary>
        /// What a pause request did: paused (Yes), resumed (No), or nothing, as nothing can be
        /// paused now.
        /// </summary>
        public enum EPauseResult { Yes, No, ErrorCommandNotAllowedNow }
    }

    /// <summary>
    /// Names a graph; two IDs are equal when they are the same object.
    /// </summary>
    public class GraphID
    {
        public static GraphID Current()
        {
            return Main.GetCurrentGraph().ID;
        }

        /// <summary>
        /// The graph the program's player plays in: the stand-in engine's one graph.
        /// </summary>
        public static GraphID MediaPlayerGraphID()
        {
            return Current();
        }

        /// <summary>
        /// Names the graph playing the current channel.
        /// </summary>
        public bool IsCurrent { get { return Equals(Current()); } }
    }
}
