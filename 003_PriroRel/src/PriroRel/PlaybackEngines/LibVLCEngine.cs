using System;
using System.Collections.Generic;
using System.IO;
using BaseEngine;
using CPC.Engines;
using CPC.Engines.Settings;
using LibVLCSharp.Shared;

namespace PriroRel.PlaybackEngines
{
    /// <summary>
    /// The LibVLC playback engine: one LibVLC instance and the player on it. Video and sound go
    /// to no device where there is none to go to (IsVideoOutputNone, IsAudioOutputNone). On
    /// Linux the sound then goes to ALSA's null device, which keeps the player's volume and mute
    /// (LibVLC's dummy output, used elsewhere, has neither).
    /// </summary>
    internal class LibVLCEngine : MediaPlayerOwnerForEngine, IBaseEngine
    {
        internal LibVLC _LibVLC;

        internal LibVLCPlayerImp Player { get { return (LibVLCPlayerImp)_Player; } }

        /// <summary>
        /// No picture when the setting asks for none, or under Mono, where the program has no
        /// WPF window to show it in.
        /// </summary>
        internal static bool IsVideoOutputNone
        {
            get { return EnginesSettings.LibVlc.bNoVideoOutput || Type.GetType("Mono.Runtime") != null; }
        }

        /// <summary>
        /// No sound when the setting asks for none, or on Linux without a sound card (/dev/snd).
        /// </summary>
        internal static bool IsAudioOutputNone
        {
            get { return EnginesSettings.LibVlc.bNoAudioOutput || (Environment.OSVersion.Platform == PlatformID.Unix && !Directory.Exists("/dev/snd")); }
        }

        public LibVLCEngine(GraphID graphID) : base(graphID)
        {
            _Player = new LibVLCPlayerImp(this);
            _LibVLC = NewLibVLC(new string[0]);
        }

        /// <summary>
        /// The native view that shows the picture needs LibVLC made with its options: LibVLC is
        /// made anew with them, and what played plays again on it.
        /// </summary>
        internal void OnInitFromNativeRenderer(string[] vlcparams)
        {
            Player.DestroyMediaPlayer("OnInitFromNativeRenderer", true);
            LibVLC old = _LibVLC;
            _LibVLC = NewLibVLC(vlcparams ?? new string[0]);
            old.Dispose();
            Player.TryReopenLastChannel();
        }

        private static LibVLC NewLibVLC(string[] vlcparams)
        {
            Core.Initialize();
            var options = new List<string>(vlcparams);
            if (IsVideoOutputNone)
                options.Add("--vout=dummy");
            if (IsAudioOutputNone && Environment.OSVersion.Platform == PlatformID.Unix)
                options.AddRange(new[] { "--aout=alsa", "--alsa-audio-device=null" });
            else if (IsAudioOutputNone)
                options.Add("--aout=dummy");
            return new LibVLC(options.ToArray());
        }
    }
}
