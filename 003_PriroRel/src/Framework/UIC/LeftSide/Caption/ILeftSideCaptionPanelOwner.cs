namespace UIC.LeftSide.Caption
{
    /// <summary>
    /// The panel a left caption layout belongs to.
    /// </summary>
    public interface ILeftSideCaptionPanelOwner
    {
    }
}
