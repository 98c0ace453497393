using System;
using System.Collections.Generic;
using BaseEngine;
using LibVLCSharp.Shared;
using Equalizer = LibVLCSharp.Shared.Equalizer;

namespace PriroRel.PlaybackEngines
{
    /// <summary>
    /// LibVLC's equalizer on a media player: one of LibVLC's presets (their indexes as IDs), or
    /// the user's bands (UserPresetID) once a band is set. It changes nothing (is none) until a
    /// preset or band is set, and while every band is at 0. Gains go from -20 to 20 dB.
    /// </summary>
    internal class LibVlcEqualizer : IEqualizerImplementation
    {
        public const short UserPresetID = -1;
        private const short MinGain = -20;
        private const short MaxGain = 20;

        private static bool? _IsPossible;

        private readonly MediaPlayer _MediaPlayer;
        private Equalizer _Equalizer;
        private short _PresetID = UserPresetID;

        /// <summary>
        /// Whether this LibVLC has an equalizer (bands to set).
        /// </summary>
        public static bool IsPossible
        {
            get
            {
                if (_IsPossible == null)
                {
                    try
                    {
                        using (var e = new Equalizer())
                            _IsPossible = e.BandCount > 0;
                    }
                    catch (Exception)
                    {
                        _IsPossible = false;
                    }
                }
                return _IsPossible.Value;
            }
        }

        public LibVlcEqualizer(MediaPlayer mp)
        {
            _MediaPlayer = mp;
        }

        /// <summary>
        /// Takes the equalizer off the player, which is going.
        /// </summary>
        public void Destroy()
        {
            lock (this)
            {
                if (_Equalizer != null)
                {
                    _MediaPlayer.UnsetEqualizer();
                    _Equalizer.Dispose();
                    _Equalizer = null;
                }
                _PresetID = UserPresetID;
            }
        }

        public List<EqualizerPreset> GetPressets(out short currentPreset)
        {
            var list = new List<EqualizerPreset>();
            using (var probe = new Equalizer())
            {
                for (uint i = 0; i < probe.PresetCount; i++)
                {
                    using (var e = new Equalizer(i))
                        list.Add(new EqualizerPreset { ID = (short)i, Name = probe.PresetName(i), Values = Gains(e).ToArray() });
                }
            }
            currentPreset = _PresetID;
            return list;
        }

        /// <summary>
        /// A preset's gains go to the player; the user preset sets the gains the user kept
        /// (UIC.Options.UserPresetValues; the bands stay as they are when the user kept none). An
        /// unknown ID changes nothing.
        /// </summary>
        public void SetPreset(short id)
        {
            lock (this)
            {
                if (id == UserPresetID)
                {
                    List<short> user = UIC.Options.UserPresetValues;
                    if (user != null && user.Count > 0)
                    {
                        if (_Equalizer == null)
                            _Equalizer = new Equalizer();
                        for (int i = 0; i < user.Count && i < _Equalizer.BandCount; i++)
                            _Equalizer.SetAmp(Math.Max(MinGain, Math.Min(MaxGain, user[i])), (uint)i);
                        _MediaPlayer.SetEqualizer(_Equalizer);
                    }
                    _PresetID = UserPresetID;
                    return;
                }
                using (var probe = new Equalizer())
                {
                    if (id < 0 || id >= probe.PresetCount)
                        return;
                }
                if (_Equalizer != null)
                    _Equalizer.Dispose();
                _Equalizer = new Equalizer((uint)id);
                _PresetID = id;
                _MediaPlayer.SetEqualizer(_Equalizer);
            }
        }

        public string GetCurrentPreset(out short id, string userPresetName)
        {
            id = _PresetID;
            if (id == UserPresetID)
                return userPresetName;
            using (var e = new Equalizer())
                return e.PresetName((uint)id);
        }

        public bool IsEqualizerNone()
        {
            lock (this)
                return _Equalizer == null || Gains(_Equalizer).TrueForAll(v => v == 0);
        }

        /// <summary>
        /// The gain is kept within -20..20; the bands are then the user's.
        /// </summary>
        public void SetBand(short index, short value)
        {
            lock (this)
            {
                if (_Equalizer == null)
                    _Equalizer = new Equalizer();
                if (index < 0 || index >= _Equalizer.BandCount)
                    return;
                _Equalizer.SetAmp(Math.Max(MinGain, Math.Min(MaxGain, value)), (uint)index);
                _PresetID = UserPresetID;
                _MediaPlayer.SetEqualizer(_Equalizer);
            }
        }

        public List<int> GetBandsFreq()
        {
            var list = new List<int>();
            using (var e = new Equalizer())
            {
                for (uint i = 0; i < e.BandCount; i++)
                    list.Add((int)Math.Round(e.BandFrequency(i)));
            }
            return list;
        }

        /// <summary>
        /// All 0 while no preset or band was set.
        /// </summary>
        public List<short> GetBandsValues(out short minValue, out short maxValue)
        {
            minValue = MinGain;
            maxValue = MaxGain;
            lock (this)
            {
                if (_Equalizer != null)
                    return Gains(_Equalizer);
            }
            using (var e = new Equalizer())
                return Gains(e);
        }

        private static List<short> Gains(Equalizer e)
        {
            var list = new List<short>();
            for (uint i = 0; i < e.BandCount; i++)
                list.Add((short)Math.Round(e.Amp(i)));
            return list;
        }
    }
}
