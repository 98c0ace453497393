// Stand-in for the TV engine (a host that can't be had here): its own graph.
using BaseEngine;

namespace CPC.Engines.ProgEngine
{
    /// <summary>
    /// The graph the TV engine plays its channels in (Main.GetCurrentGraph).
    /// </summary>
    public class MeldaTraGraph : Graph
    {
    }
}
