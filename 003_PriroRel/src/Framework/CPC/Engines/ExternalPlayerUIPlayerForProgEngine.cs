namespace CPC.Engines
{
    /// <summary>
    /// An external player program shows the engine's picture; the application shows none.
    /// </summary>
    public class ExternalPlayerUIPlayerForProgEngine : UIC.Engines.ProgEngine.UIPlayerForProgEngine.IEnginePlusImpBase
    {
    }
}
