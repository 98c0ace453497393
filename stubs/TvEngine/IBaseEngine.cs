// Stand-in for the TV engine (a host that can't be had here): a playback engine of a graph.
using CPC.Engines;

namespace BaseEngine
{
    /// <summary>
    /// An engine that plays a graph's channel; the platform makes those that play through a
    /// player of its own (IPlaybackEnginesCreator).
    /// </summary>
    public interface IBaseEngine
    {
        /// <summary>
        /// Whether the engine's sound can go through an equalizer; spectrumPossible tells
        /// whether it also reports the sound's spectrum.
        /// </summary>
        bool Engine_IsEqualizerPossible(out bool spectrumPossible);

        /// <summary>
        /// The player the engine plays through.
        /// </summary>
        BaseUIPlayerImplementation GetPlayer();
    }
}
