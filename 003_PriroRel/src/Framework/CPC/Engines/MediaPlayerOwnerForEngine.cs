namespace CPC.Engines
{
    /// <summary>
    /// The engine side that a media player plays for.
    /// </summary>
    public class MediaPlayerOwnerForEngine
    {
    }
}
