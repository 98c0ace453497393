namespace BaseEngine.VideoSurface
{
    /// <summary>
    /// A platform surface that an engine draws into, handed from the surface's renderer to the
    /// engine.
    /// </summary>
    public class VideoSurfaceWrapper
    {
    }
}
