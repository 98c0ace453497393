namespace UIC.Teletext
{
    /// <summary>
    /// What a platform's teletext renderer draws the pages with.
    /// </summary>
    public abstract class TeletextRenderBase
    {
    }
}
