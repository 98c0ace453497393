using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CommonWin32
{
    /// <summary>
    /// Sleep, hibernation and power off of the computer.
    /// </summary>
    public static class SleepControl
    {
        [DllImport("powrprof.dll", SetLastError = true)]
        static extern bool SetSuspendState(bool hibernate, bool forceCritical, bool disableWakeEvent);

        /// <summary>
        /// true hibernates, false puts the computer to sleep.
        /// </summary>
        public static void Sleep(bool hibernate)
        {
            SetSuspendState(hibernate, false, false);
        }

        /// <summary>
        /// With the dialog Windows shows its shutdown notice and waits; without it the computer powers off at once.
        /// </summary>
        public static void PowerOff(bool IsNeedDialog)
        {
            Process.Start("shutdown", IsNeedDialog ? "/s" : "/s /t 0");
        }
    }
}
