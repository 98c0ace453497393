// Stand-in for the TV engine (a host that can't be had here): a playback engine of a graph.
namespace BaseEngine
{
    /// <summary>
    /// An engine that plays a graph's channel.
    /// </summary>
    public interface IBaseEngine
    {
        /// <summary>
        /// Whether the engine's sound can go through an equalizer; spectrumPossible tells
        /// whether it also reports the sound's spectrum.
        /// </summary>
        bool Engine_IsEqualizerPossible(out bool spectrumPossible);
    }
}
