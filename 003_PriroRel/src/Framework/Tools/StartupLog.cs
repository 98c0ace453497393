namespace Tools
{
    /// <summary>
    /// Log of the start of the application; lines carry the time since the process started.
    /// </summary>
    public static class StartupLog
    {
        public static void stWriteLine(string text)
        {
            System.TimeSpan t = System.DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime;
            System.Diagnostics.Trace.WriteLine("startup " + t.TotalMilliseconds.ToString("0") + "ms: " + text);
        }
    }
}
