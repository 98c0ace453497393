using BaseEngine;
using CPC.Engines;

namespace PriroRel.WPF.PlaybackEngines.MP
{
    /// <summary>
    /// The playback engine of the WPF media player, which shows its picture in the WPF TV window.
    /// </summary>
    class WpfMediaPlayerEngine : MediaPlayerOwnerForEngine, IBaseEngine
    {
        public WpfMediaPlayerEngine(GraphID graphID) : base(graphID)
        {
            _Player = new WpfMediaPlayerImp(this);
        }
    }
}
