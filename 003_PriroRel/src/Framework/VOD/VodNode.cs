namespace VOD
{
    /// <summary>
    /// An item of a video-on-demand catalogue.
    /// </summary>
    public class VodNode
    {
    }
}
