// Stand-in for the TV engine (a host that can't be had here): the UI side of its own graph.
namespace CPC.Engines.ProgEngine
{
    /// <summary>
    /// The UI's player for the TV engine's own graph (IPlaybackEnginesCreator makes it).
    /// </summary>
    public interface IUIPlayerForProgEngineManager
    {
    }
}
