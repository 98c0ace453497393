using System;
using System.IO;

namespace CPC.Engines
{
    /// <summary>
    /// The engine log: lines with their time, appended to a file while the log is enabled.
    /// </summary>
    public class Log
    {
        public static Log g_EngineLog;

        public bool IsLogEnabled;
        private readonly string _FileName;

        public Log(string fileName, bool enabled)
        {
            _FileName = fileName;
            IsLogEnabled = enabled;
        }

        public static void WriteLine(string text)
        {
            Log log = g_EngineLog;
            if (log == null || !log.IsLogEnabled)
                return;
            lock (log)
            {
                File.AppendAllText(log._FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + text + Environment.NewLine);
            }
        }

        /// <summary>
        /// Begins a line, with its time, that later Writes continue.
        /// </summary>
        public void WriteLineNoEOF(string text)
        {
            if (!IsLogEnabled)
                return;
            lock (this)
            {
                File.AppendAllText(_FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + text);
            }
        }

        /// <summary>
        /// Appends the text as it is, continuing the line.
        /// </summary>
        public static void Write(string text)
        {
            Log log = g_EngineLog;
            if (log == null || !log.IsLogEnabled)
                return;
            lock (log)
            {
                File.AppendAllText(log._FileName, text);
            }
        }
    }
}
