// Stand-in for the TV engine (a host that can't be had here): its channels and guide, read from
// a small XML data file (format in TvEngine.xml beside this file), and the channel it plays,
// through the program's player when the platform makes one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BaseEngine;
using BaseTypes;
using CPC.Engines.Settings;
using CPC.PlatformDepended;
using EPG;
using EPG.Data;

namespace CPC.Engines
{
    public static class Main
    {
        /// <summary>
        /// True once a data file has loaded.
        /// </summary>
        public static bool IsProgEngineWorking;

        public static List<Channel> Channels = new List<Channel>();

        /// <summary>
        /// The channel list's node of each channel, parallel to Channels.
        /// </summary>
        public static List<ChList.Node> Nodes = new List<ChList.Node>();

        public static string DefaultDataFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TvEngine.xml");

        private static readonly Graph _Graph = new ProgEngine.MeldaTraGraph();

        public static Graph GetCurrentGraph()
        {
            return _Graph;
        }

        /// <summary>
        /// Reads the channels and their guide, replacing what was loaded. A relative source is
        /// taken from the data file's folder. Throws on a file that can't be read or is not in
        /// the format; then nothing changes. The engine's log (engine.log in that folder) exists
        /// from then on, off until logging is turned on.
        /// </summary>
        public static void Load(string file)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            DateTime loaded = DateTime.UtcNow;
            XElement root = XDocument.Load(file).Root;
            if (root.Name != "TvEngine")
                throw new InvalidDataException(file + ": the root element is not TvEngine");

            var channels = new List<Channel>();
            var nodes = new List<ChList.Node>();
            var guide = new List<EpgChannel>();
            foreach (XElement e in root.Elements("Channel"))
            {
                int number = Int(e, "number", 1, int.MaxValue, null);
                if (channels.Any(c => c.m_Number == number))
                    throw new InvalidDataException(file + ": channel number " + number + " is used twice");
                string type = (string)e.Attribute("type") ?? "tv";
                if (type != "tv" && type != "radio")
                    throw new InvalidDataException(file + ": channel " + number + ": type is neither tv nor radio");
                string source = (string)e.Attribute("source") ?? "";
                bool url = Uri.TryCreate(source, UriKind.Absolute, out Uri uri) && !uri.IsFile;
                var ch = new Channel
                {
                    m_ID = new ChannelID(number),
                    m_Number = number,
                    m_Caption = Text(e, "name"),
                    m_bRadio = type == "radio",
                    m_LogoName = (string)e.Attribute("logo") ?? "",
                    m_Source = source.Length == 0 || url ? source : Path.Combine(dir, source),
                    m_SignalLevel = Int(e, "signal", 0, 100, 0),
                    m_SignalQuality = Int(e, "quality", 0, 100, 0),
                    m_Bitrate = Int(e, "bitrate", 0, int.MaxValue, 0)
                };
                channels.Add(ch);
                nodes.Add(NewNode(ch));

                var epg = new EpgChannel { OrigenalChannel = ch };
                foreach (XElement ev in e.Elements("Event"))
                {
                    string startText = Text(ev, "start");
                    DateTime start = int.TryParse(startText, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int fromLoad)
                        ? loaded.AddMinutes(fromLoad)
                        : DateTime.Parse(startText, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                    epg.Events.Events.Add(new EpgEvent
                    {
                        UtcTimeAsDT = start,
                        UtcEndTimeAsDT = start.AddMinutes(Int(ev, "duration", 1, int.MaxValue, null)),
                        Text = new EpgEventText { Name = Text(ev, "name"), Description = (string)ev.Attribute("description") ?? "" }
                    });
                }
                epg.Events.Events.Sort((a, b) => a.UtcTimeAsDT.CompareTo(b.UtcTimeAsDT));
                guide.Add(epg);
            }

            Equalizer equalizer = LoadEqualizer(root.Element("Equalizer"), file);

            _Graph.StopRecord();
            _Equalizer = equalizer;
            Engines.Current = null;
            CurrentChannelStore.SetCurrent(null);
            EpgInstance.MainStorage.CurrentEpgChannel = null;
            EpgInstance.MainStorage.Channels = guide;
            Channels = channels;
            Nodes = nodes;
            IsProgEngineWorking = true;
            if (Log.g_EngineLog == null)
                Log.g_EngineLog = new Log(Path.Combine(dir, "engine.log"), false);
            PlatformDepended.EnginesCreator.bProgEngineLoaded = true;
            Log.WriteLine("TV engine: " + channels.Count + " channels from " + file);
        }

        /// <summary>
        /// Plays the channel: it becomes the current one, with its guide; its source decides the
        /// graph status (an error when it is empty or a missing file) and a new time-shift buffer
        /// begins. A recording of the previous channel stops. A good source plays through the
        /// playback engine (PlaybackEngine), which reports its state as the graph status from
        /// then on; a bad one stops what the engine played.
        /// </summary>
        public static void PlayChannel(Channel ch)
        {
            if (ch == null)
                throw new ArgumentNullException(nameof(ch));
            _Graph.StopRecord();
            // The platform's UI player of the engine's own graph, made at the first channel; it
            // starts the sound with the saved volume and mute.
            if (_UiPlayer == null && EnginesCreator._m != null)
                _UiPlayer = EnginesCreator._m.CreatePlayerForProgEngineManager((ProgEngine.MeldaTraGraph)_Graph, ProgEngine.IEnginePlatformApi.g_EnginePlatformApi);

            string error = null;
            if (string.IsNullOrEmpty(ch.m_Source))
                error = "The channel has no source";
            else if (!(Uri.TryCreate(ch.m_Source, UriKind.Absolute, out Uri uri) && !uri.IsFile) && !File.Exists(ch.m_Source))
                error = "Source not found: " + ch.m_Source;

            if (error == null)
                error = PlayThroughPlayer(ch);
            else if (PlaybackEngine != null)
                PlaybackEngine.GetPlayer().MPStop();

            CurrentChannelStore.SetCurrent(ch);
            EpgInstance.MainStorage.CurrentEpgChannel = EpgInstance.MainStorage.GetChannel(ch.m_ID);
            HybridTimeShift._m.Start(error == null);
            GraphStatus.Set(new GraphStatus(error == null ? ENetworkConnectionStatus.Started : ENetworkConnectionStatus.BadURL, error));
            Log.WriteLine("Play " + ch.m_Number + " " + ch.m_Caption + (error == null ? "" : ": " + error));
            Tools.SpeedArchive.TakeSample();
            Engines.Current = PlaybackEngine ?? _Player;
            if (PlaybackEngine == null)
                OnCreatePlaybackEngine?.Invoke(error == null, EPlaybackEngineType.TaskWindows);
            CurrentChannelStore.RaiseChanged(ch);
        }

        /// <summary>
        /// The channel's node in the list, or a new one for a channel not loaded.
        /// </summary>
        public static ChList.Node GetNode(Channel ch)
        {
            int i = Channels.IndexOf(ch);
            List<ChList.Node> nodes = Nodes;
            return i >= 0 && i < nodes.Count ? nodes[i] : NewNode(ch);
        }

        private static ChList.Node NewNode(Channel ch)
        {
            return new ChList.Node { Name = ch.m_Caption, bRadio = ch.m_bRadio, Channel = ch };
        }

        private static string Text(XElement e, string name)
        {
            string s = (string)e.Attribute(name);
            if (string.IsNullOrEmpty(s))
                throw new InvalidDataException(e.Name + " without " + name + ": " + e);
            return s;
        }

        /// <summary>
        /// Raised when a channel starts playing on an engine: ok is false when it could not play.
        /// </summary>
        public static event Action<bool, EPlaybackEngineType> OnCreatePlaybackEngine;

        /// <summary>
        /// The engine that plays the channels' sources through the program's player: made by the
        /// platform's creator (EnginesCreator._m) of the kind EnginesSettings.PlaybackEngineType
        /// when the first good channel plays; null before, and while no creator is set (then a
        /// channel only changes the state).
        /// </summary>
        public static IBaseEngine PlaybackEngine { get; private set; }
        private static EPlaybackEngineType _PlaybackEngineType;

        /// <summary>
        /// Plays the source through the playback engine, which takes the volume and mute; null,
        /// or the error that stops it.
        /// </summary>
        private static string PlayThroughPlayer(Channel ch)
        {
            if (PlaybackEngine == null)
            {
                IPlaybackEnginesCreator creator = EnginesCreator._m;
                if (creator == null)
                    return null;
                string error = null;
                EPlaybackEngineType type = EnginesSettings.PlaybackEngineType;
                IBaseEngine engine = creator.Engines_CreatePlaybackEngine(GraphID.MediaPlayerGraphID(), type, ref error);
                if (engine == null)
                {
                    OnCreatePlaybackEngine?.Invoke(false, type);
                    return "No playback engine " + type + (string.IsNullOrEmpty(error) ? "" : ": " + error);
                }
                PlaybackEngine = engine;
                _PlaybackEngineType = type;
                Audio._m.OnChanged += ApplyVolume;
                ApplyVolume();
            }
            bool ok = PlaybackEngine.GetPlayer().Play2(new PlayParams(ch));
            OnCreatePlaybackEngine?.Invoke(ok, _PlaybackEngineType);
            return ok ? null : "The source cannot be played: " + ch.m_Source;
        }

        private static void ApplyVolume()
        {
            BaseUIPlayerImplementation player = PlaybackEngine.GetPlayer();
            float line = Audio._m.Volume / 100f;
            player.SetVolume(line > 0 ? (float)(20 * Math.Log10(line)) : -100, line);
            player.DoMute(Audio._m.bMute);
        }

        private static int Int(XElement e, string name, int min, int max, int? def)
        {
            string s = (string)e.Attribute(name);
            if (s == null && def.HasValue)
                return def.Value;
            if (!int.TryParse(s ?? "", NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) || v < min || v > max)
                throw new InvalidDataException(e.Name + ": " + name + " must be a whole number from " + min + " to " + max + ": " + e);
            return v;
        }

        public static readonly PlaybackEngines Engines = new PlaybackEngines();

        private static Equalizer _Equalizer;
        private static IEqualizerImplementation _EqualizerWithSettings;

        /// <summary>
        /// The data file gives the engine an equalizer.
        /// </summary>
        public static bool IsEqualizerPossible => _Equalizer != null;

        /// <summary>
        /// The equalizer: the playback engine's player's while one plays the sources, else the data
        /// file's; each set up from the user settings (UIC.Options.EqualizerPreset) when first
        /// asked for; null when the engine has none. Without force the data file's is null too
        /// while no channel plays. isPossibleNow: a channel plays without error.
        /// </summary>
        public static IEqualizerImplementation GetEqualizer(bool force, out bool isPossibleNow)
        {
            IEqualizerImplementation eq;
            if (PlaybackEngine != null)
                eq = PlaybackEngine.GetPlayer().GetOrCreateEqualizer(force, out isPossibleNow);
            else
            {
                GraphStatus status = GraphStatus.g_CurrentStatus;
                isPossibleNow = CurrentChannelStore.UI_GetCurrent_Channel() != null && status != null && !status.IsError;
                eq = _Equalizer;
                if (!force && !isPossibleNow)
                    return null;
            }
            if (eq == null)
                return null;
            lock (eq)
            {
                if (_EqualizerWithSettings != eq)
                {
                    _EqualizerWithSettings = eq;
                    eq.SetPreset(UIC.Options.EqualizerPreset);
                }
            }
            return eq;
        }

        private static readonly TvEnginePlayer _Player = new TvEnginePlayer();
        private static ProgEngine.IUIPlayerForProgEngineManager _UiPlayer;

        /// <summary>
        /// The TV engine's own graph: its sound goes through the engine's equalizer, when the
        /// data file gives one, and reports its spectrum.
        /// </summary>
        private class TvEnginePlayer : IBaseEngine
        {
            /// <summary>
            /// The engine's own graph plays through no player of the program.
            /// </summary>
            public BaseUIPlayerImplementation GetPlayer()
            {
                return null;
            }

            public bool Engine_IsEqualizerPossible(out bool spectrumPossible)
            {
                spectrumPossible = _Equalizer != null;
                return _Equalizer != null;
            }
        }

        private static Equalizer LoadEqualizer(XElement e, string file)
        {
            if (e == null)
                return null;
            List<int> freqs = Text(e, "bands").Split(',').Select(f => ParseInt(f, e, "bands", 1, int.MaxValue)).ToList();
            short min = (short)Int(e, "min", short.MinValue, 0, null);
            short max = (short)Int(e, "max", 0, short.MaxValue, null);
            var presets = new List<EqualizerPreset>();
            foreach (XElement p in e.Elements("Preset"))
            {
                short id = (short)Int(p, "id", 0, short.MaxValue, null);
                if (presets.Any(x => x.ID == id))
                    throw new InvalidDataException(file + ": equalizer preset id " + id + " is used twice");
                short[] values = Text(p, "values").Split(',').Select(v => (short)ParseInt(v, p, "values", min, max)).ToArray();
                if (values.Length != freqs.Count)
                    throw new InvalidDataException(file + ": equalizer preset " + id + " needs one value per band");
                presets.Add(new EqualizerPreset { ID = id, Name = Text(p, "name"), Values = values });
            }
            return new Equalizer(freqs, min, max, presets);
        }

        private static int ParseInt(string s, XElement e, string name, int min, int max)
        {
            if (!int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) || v < min || v > max)
                throw new InvalidDataException(e.Name + ": " + name + " must be whole numbers from " + min + " to " + max + ": " + e);
            return v;
        }
    }
}
