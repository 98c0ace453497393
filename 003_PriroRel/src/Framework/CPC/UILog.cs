namespace CPC
{
    /// <summary>
    /// The application log; lines go to the trace listeners while logging is on.
    /// </summary>
    public static class UILog
    {
        public static bool IsLogEnabled = true;

        public static void Log(string text)
        {
            if (IsLogEnabled)
                System.Diagnostics.Trace.WriteLine(text);
        }
    }
}
