// Stand-in for the TV engine (a host that can't be had here): the engine's calls into the
// platform it runs on. The stand-in's graph has no native codecs.
using System;
using System.Collections.Generic;
using BaseEngine;

namespace CPC.Engines.ProgEngine
{
    /// <summary>
    /// The engine's platform API: its volume, its audio processor, its codecs and the pause of
    /// its graph.
    /// </summary>
    public class EnginePlatformApiCPCImp : IEnginePlatformApi
    {
        public static EnginePlatformApiCPCImp g_DefaultEnginePlatformApi = new EnginePlatformApiCPCImp();

        public readonly OsWrapperImp OsWrapper = new OsWrapperImp();

        public class OsWrapperImp
        {
            /// <summary>
            /// The display's size in pixels, as the window last reported it; 0 before.
            /// </summary>
            public int DisplayWidth { get; private set; }
            public int DisplayHeight { get; private set; }

            public void EnAPI_SetDisplaySize(int width, int height)
            {
                DisplayWidth = width;
                DisplayHeight = height;
            }

            /// <summary>
            /// Pauses the graph's playback, or resumes it when paused; nothing while no channel
            /// plays in it.
            /// </summary>
            public Graph.EPauseResult EnAPI_Graph_Pause(GraphID id)
            {
                HybridTimeShift ts = HybridTimeShift._m;
                if (id != Main.GetCurrentGraph().ID || !ts.IsPausePossible)
                    return Graph.EPauseResult.ErrorCommandNotAllowedNow;
                if (ts.bPaused)
                {
                    ts.Resume();
                    return Graph.EPauseResult.No;
                }
                ts.Pause();
                return Graph.EPauseResult.Yes;
            }

            /// <summary>
            /// Shows the codec's own dialog over the window; false, as the graph has no codecs.
            /// </summary>
            public bool EnAPI_ShowCodecProperties(IntPtr parent, bool modal, string caption, string id)
            {
                return false;
            }
        }

        public override void EnAPI_SetVolume_loc(int volume100)
        {
            Audio._m.SetVolume(volume100);
        }

        /// <summary>
        /// The audio processor is there once the engine has loaded.
        /// </summary>
        public override EAPState EnAPI_AP_IsPressent()
        {
            return Main.IsProgEngineWorking ? EAPState.Available : EAPState.NotAvailable;
        }

        /// <summary>
        /// Adds the graph's codecs of the kind ("grph": the graph's filters) as id to name; the
        /// graph has none.
        /// </summary>
        public void EnAPI_EnumCodecs(string kind, Dictionary<string, string> codecs)
        {
        }
    }
}
