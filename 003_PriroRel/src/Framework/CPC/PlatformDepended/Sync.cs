using System;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// UI-thread marshalling of the platform; the host sets _m at start.
    /// </summary>
    public static class Sync
    {
        public static ISync _m;

        public static void UIRunAsync(Action action)
        {
            _m.UIRunAsync(action);
        }

        public static void UIRunSyncAndWait(Action action)
        {
            _m.UIRunSyncAndWait(action);
        }
    }
}
