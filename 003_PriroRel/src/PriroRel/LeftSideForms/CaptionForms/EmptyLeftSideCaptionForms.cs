/*
 * A caption layout that shows nothing: its constructor uses only the owner, its width and padding
 * are zero, and calls to destroy it, show it or update its state are ignored.
 */
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.LeftSide.Caption;
using UIC.RightSide;
using UIC.UIElementModels.TopButtons;
using Xamarin.Forms;

namespace PriroRel.LeftSideForms.CaptionForms
{
    class EmptyLeftSideCaptionForms : UIC.LeftSide.Caption.LeftSideCaptionLayout
    {
        public EmptyLeftSideCaptionForms(
            ILeftSideCaptionPanelOwner own,
            bool smallheader,
            UIC.UIElementModels.TopButtons.IEpgPanelCommands epgOwner ,
            Xamarin.Forms.StackLayout mainLayout,
            AppWindow wnd
            ) : base(own)
        {
        }

        public override void OnDestroy()
        {
        }

        protected override double GetWidth(out double horizontalPadding)
        {
            horizontalPadding = 0;
            return 0;
        }

        public override void SetVisible(bool visible)
        {
        }

        public override void UpdateState2(
            ELeftSideMode p,
            ERightSideMode vmp
            )
        {
        }
    }
}
