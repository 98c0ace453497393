namespace CPC.Engines
{
    /// <summary>
    /// A media player that plays for the user interface.
    /// </summary>
    public abstract class BaseUIPlayerImplementation
    {
    }
}
