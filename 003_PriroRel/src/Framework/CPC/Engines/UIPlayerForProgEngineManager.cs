using BaseEngine;

namespace CPC.Engines
{
    /// <summary>
    /// Chooses how the picture of a TV engine graph is shown; holds the graph and the engine's
    /// platform API.
    /// </summary>
    public class UIPlayerForProgEngineManager
    {
        public readonly Graph _Engine;
        public readonly object _EnginePlatformApi;

        public UIPlayerForProgEngineManager(Graph engine, object enginePlatformApi)
        {
            _Engine = engine;
            _EnginePlatformApi = enginePlatformApi;
        }
    }
}
