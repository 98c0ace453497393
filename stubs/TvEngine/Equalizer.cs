// Stand-in for the TV engine (a host that can't be had here): the equalizer of its sound, with
// the bands and presets of its data file (TvEngine.xml).
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseEngine
{
    /// <summary>
    /// An equalizer of a playback engine: its bands and presets, and the preset or values in use.
    /// </summary>
    public interface IEqualizerImplementation
    {
        /// <summary>
        /// The engine's presets; currentPreset is the ID of the one in use.
        /// </summary>
        List<EqualizerPreset> GetPressets(out short currentPreset);

        void SetPreset(short id);

        /// <summary>
        /// The name of the preset in use, or userPresetName while the bands were set by hand.
        /// </summary>
        string GetCurrentPreset(out short id, string userPresetName);

        /// <summary>
        /// True while the equalizer changes nothing: every band at 0.
        /// </summary>
        bool IsEqualizerNone();

        void SetBand(short index, short value);

        /// <summary>
        /// Centre frequency of each band in Hz, low bands first.
        /// </summary>
        List<int> GetBandsFreq();

        /// <summary>
        /// The value of each band; minValue and maxValue give the range every band takes.
        /// </summary>
        List<short> GetBandsValues(out short minValue, out short maxValue);
    }

    public class EqualizerPreset
    {
        public short ID;
        public string Name;
        public short[] Values;
    }

    /// <summary>
    /// The TV engine's equalizer. The user preset holds the values set by hand, which the user
    /// settings keep (UIC.Options.UserPresetValues).
    /// </summary>
    public class Equalizer : IEqualizerImplementation
    {
        public const short UserPresetID = -1;

        private readonly List<int> _Freqs;
        private readonly short _Min;
        private readonly short _Max;
        private readonly List<EqualizerPreset> _Presets;
        private readonly short[] _Values;
        private short _Current = UserPresetID;

        public Equalizer(List<int> freqs, short min, short max, List<EqualizerPreset> presets)
        {
            _Freqs = freqs;
            _Min = min;
            _Max = max;
            _Presets = presets;
            _Values = new short[freqs.Count];
        }

        public List<EqualizerPreset> GetPressets(out short currentPreset)
        {
            lock (this)
            {
                currentPreset = _Current;
                return new List<EqualizerPreset>(_Presets);
            }
        }

        /// <summary>
        /// A preset of the engine sets its values; the user preset sets the values the user kept
        /// (the bands stay as they are when the user kept none). An unknown ID changes nothing.
        /// </summary>
        public void SetPreset(short id)
        {
            lock (this)
            {
                if (id == UserPresetID)
                {
                    List<short> user = UIC.Options.UserPresetValues;
                    if (user != null && user.Count == _Values.Length)
                        for (int i = 0; i < _Values.Length; i++)
                            _Values[i] = Clamp(user[i]);
                    _Current = UserPresetID;
                    return;
                }
                EqualizerPreset p = _Presets.FirstOrDefault(x => x.ID == id);
                if (p == null)
                    return;
                for (int i = 0; i < _Values.Length; i++)
                    _Values[i] = i < p.Values.Length ? Clamp(p.Values[i]) : (short)0;
                _Current = id;
            }
        }

        public string GetCurrentPreset(out short id, string userPresetName)
        {
            lock (this)
            {
                id = _Current;
                short current = _Current;
                EqualizerPreset p = _Presets.FirstOrDefault(x => x.ID == current);
                return p == null ? userPresetName : p.Name;
            }
        }

        public bool IsEqualizerNone()
        {
            lock (this)
                return _Values.All(v => v == 0);
        }

        /// <summary>
        /// The value is kept within the range; the bands are then the user's.
        /// </summary>
        public void SetBand(short index, short value)
        {
            lock (this)
            {
                if (index < 0 || index >= _Values.Length)
                    return;
                _Values[index] = Clamp(value);
                _Current = UserPresetID;
            }
        }

        public List<int> GetBandsFreq()
        {
            return new List<int>(_Freqs);
        }

        public List<short> GetBandsValues(out short minValue, out short maxValue)
        {
            lock (this)
            {
                minValue = _Min;
                maxValue = _Max;
                return new List<short>(_Values);
            }
        }

        private short Clamp(short v)
        {
            return Math.Max(_Min, Math.Min(_Max, v));
        }
    }
}
