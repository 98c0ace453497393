namespace Tools
{
    /// <summary>
    /// Whether the user turned the logs on; off by default.
    /// </summary>
    public static class Log
    {
        public static bool bEnabledLogs;
    }
}
