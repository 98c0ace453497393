namespace UIC.LeftSide.Caption
{
    /// <summary>
    /// The caption above the left side's page. The user resizes the menu under it: a caption
    /// that lays its items out by the menu's width does so again when the drag ends.
    /// </summary>
    public abstract class LeftSideCaptionLayout
    {
        public virtual void OnResizeBegin(bool fromTouch)
        {
        }

        public virtual void OnResizeEnd()
        {
        }
    }
}
