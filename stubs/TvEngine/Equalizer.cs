// Stand-in for the TV engine (a host that can't be had here): the equalizer of its sound.
using System.Collections.Generic;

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
}
