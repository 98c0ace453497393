using System;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// What the platform does for the application as a whole.
    /// </summary>
    public interface IApplicationFunctions
    {
        void FinalTerminateApp();
        IntPtr GetMainWinHandleForDialogs();
    }
}
