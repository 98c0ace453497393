namespace CPC.PlatformDepended
{
    /// <summary>
    /// The operating system's scheduler; the host sets _m at start. Without one no OS job is
    /// made.
    /// </summary>
    public static class SchedulerPlatformApi
    {
        public static ISchedulerPlatformApi _m;
    }
}
