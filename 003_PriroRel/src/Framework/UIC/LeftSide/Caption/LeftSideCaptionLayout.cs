using UIC.RightSide;

namespace UIC.LeftSide.Caption
{
    /// <summary>
    /// The caption over the left menu of a panel; the platform's subclass makes its views, tells
    /// its width and follows the modes of both sides.
    /// </summary>
    public abstract class LeftSideCaptionLayout
    {
        protected readonly ILeftSideCaptionPanelOwner _Owner;

        protected LeftSideCaptionLayout(ILeftSideCaptionPanelOwner owner)
        {
            _Owner = owner;
        }

        public abstract void OnDestroy();

        /// <summary>
        /// The width the caption can use, less horizontalPadding at its border.
        /// </summary>
        protected abstract double GetWidth(out double horizontalPadding);

        public abstract void SetVisible(bool visible);

        public abstract void UpdateState2(ELeftSideMode p, ERightSideMode vmp);
    }
}
