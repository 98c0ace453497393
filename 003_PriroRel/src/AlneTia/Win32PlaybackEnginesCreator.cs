/*
 * Creates playback engines and player implementations for Windows. The base creator is tried
 * first, and only when it returns nothing are WPF media player or libVLC engines built here. The
 * nested MeldaTraUIPlayerForProgEngineManager adapts a MeldaTraGraph to the engine manager: it
 * starts audio and colour settings when constructed, and forwards pause, volume and equalizer
 * queries to the global engine platform API.
 */
using BaseEngine;
using static BaseEngine.Graph;
using BaseEngine.VideoSurface;
using CommonWin32;
using CPC.Engines;
using CPC.Engines.ProgEngine;
using CPC.Engines.SystemPlayers;
using CPC.PlatformDepended;
using PriroRel;
using PriroRel.PlaybackEngines;
using PriroRel.WPF.PlaybackEngines.MP;
using Xamarin.Forms.Platform.WPF;
using System.Windows;
using UIC;
using UIC.Managers;

namespace AlneTia
{
    class Win32PlaybackEnginesCreator : IPlaybackEnginesCreator
    {
        #region IPlayEnginesCreator
        /// <summary>
        /// Make engine for BP,WF,WD... by way
        /// </summary>
        /// <param name="way">Want playback engine</param>
        /// <param name="error">Error out</param>
        /// <returns></returns>
        public override IBaseEngine Engines_CreatePlaybackEngine(GraphID graphID, EPlaybackEngineType way, ref string error)
        {
            // The base result wins: if the base already builds an engine for this way, the graph
            // ID and way are not examined further.
            IBaseEngine ret = base.Engines_CreatePlaybackEngine(graphID,way, ref error);
            if (ret != null)
            {
                return ret;
            }
            // Every way except TaskWindows is rebound to the media player graph ID before
            // construction. A TaskWindows request the base did not handle ends in null.
            if (way != EPlaybackEngineType.TaskWindows)
                graphID = GraphID.MediaPlayerGraphID();


            if (way == EPlaybackEngineType.WpfMediaPlayer)
                return new WpfMediaPlayerEngine(graphID);

            if (way == EPlaybackEngineType.LibVlcPlayer)
                return new LibVLCEngine(graphID);

            // Other ways return null, and error keeps whatever the base call wrote.
            return null;
        }

        public override BaseUIPlayerImplementation IMediaPlayerPlusOwner_CreatePlayerImplementation(MediaPlayerOwnerForEngine owner)
        {
            return new WpfMediaPlayerImp(owner);
        }

        public override IUIPlayerForProgEngineManager CreatePlayerForProgEngineManager(MeldaTraGraph en, IEnginePlatformApi api)
        {
            return new MeldaTraUIPlayerForProgEngineManager(en);
        }

        public class MeldaTraUIPlayerForProgEngineManager : IUIPlayerForProgEngineManager
        {
            MeldaTraGraph _MeldaTraGraph;

            #region IUIPlayerForProgEngineManager
            /// <summary>
            /// Construction starts audio from the stored volume, mute and step options and applies
            /// colour settings for the current graph, so creating this adapter has global side
            /// effects.
            /// </summary>
            public MeldaTraUIPlayerForProgEngineManager(MeldaTraGraph en)
            {
                _MeldaTraGraph = en;
                CPC.Engines.Audio._m.OnStart(CPC.Engines.Settings.CpcEnginesOptions.Volume100, CPC.Engines.Settings.CpcEnginesOptions.Mute, UIC.Options.VolumeStep);
                UIC.Managers.VideoColorsController.SetupColorParameters(BaseEngine.GraphID.Current());
            }

            public bool IsPipSupported()
            {
                return true;
            }

            public void BeforeSetChannel(BaseTypes.EPlayerWay mode, int setChannelID, BaseTypes.Channel ch)
            {

            }

            public void PlayUrl(int setChannelID, string url, bool froceStop)
            {
            }

            public void SetSurface(VideoSurfaceWrapper s, string debugStr)
            {

            }

            public void OnStopChannel()
            {
            }

            public EPauseResult Engine_Pause(BaseEngine.GraphID id)
            {
                return EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_Graph_Pause(id);
            }
            public void Engine_StopBeforUseTimeShift()
            {
            }

            public void SetVideoWindowController(BaseEngine.IVideoWindowController ipi)
            {
            }

            public void ChangePlaybackMode(int setChID, BaseTypes.EPlayerWay mode)
            {
            }

            public void SetVolume(float volumeLog, float volumeLine)
            {
                // Only the linear volume is used, scaled to a whole percent with truncation: 0.755
                // becomes 75 and 1.0 becomes 100.
                IEnginePlatformApi.g_EnginePlatformApi.EnAPI_SetVolume_loc((int)(volumeLine * 100));
            }

            public IEqualizerImplementation Engine_GetEqualizer(bool force, out bool isPossibleNow, IEqualizerImplementation engineApi)
            {
                // NotAvailable returns null. Available sets isPossibleNow and returns the
                // passed-in engineApi. Any other state also returns engineApi, but with
                // isPossibleNow false.
                var eqP = IEnginePlatformApi.g_EnginePlatformApi.EnAPI_AP_IsPressent();
                isPossibleNow = eqP == IEnginePlatformApi.EAPState.Available;
                if (eqP == IEnginePlatformApi.EAPState.NotAvailable) return null;
                return engineApi;
            }
            #endregion IUIPlayerForManager
        }
        #endregion

    }
}
