using System;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// Runs actions on the UI thread.
    /// </summary>
    public interface ISync
    {
        void UIRunAsync(Action action);
        void UIRunSyncAndWait(Action action);
    }
}
