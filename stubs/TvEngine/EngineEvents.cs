// Stand-in for the TV engine (a host that can't be had here): the events of a graph's playback.
using System;
using BaseEngine;
using CPC.PlatformDepended;

namespace CPC.Engines
{
    public static class EngineEvents
    {
        /// <summary>
        /// A graph's player has opened its medium and plays; raised on the UI thread.
        /// </summary>
        public static event Action<GraphID> AfterInitPlayback;

        /// <summary>
        /// Raises AfterInitPlayback later, on the UI thread.
        /// </summary>
        public static void AsyncRaiseAfterInitPlayback(GraphID id)
        {
            Sync.UIRunAsync(() => AfterInitPlayback?.Invoke(id));
        }
    }
}
