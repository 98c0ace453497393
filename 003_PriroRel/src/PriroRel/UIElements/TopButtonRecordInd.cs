using CPC.Engines;
using UIC.LeftSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements
{
    /// <summary>
    /// Shows while the engine records; a tap opens the recording's info on the left side.
    /// </summary>
    class TopButtonRecordInd : TopButtonStateInd
    {
        /// <param name="checkMs">How often the indicator looks at the engine.</param>
        public TopButtonRecordInd(IGroup group, TopButtonsParams p, int checkMs) : base(group, p, "toolbar_record", checkMs)
        {
        }

        protected override bool IsStateOn()
        {
            return Main.GetCurrentGraph().IsAnyRecordingInGraph() != null;
        }

        protected override void OnClick()
        {
            OwnerAppWindow.RaisePopupDlgPanel(ELeftSideMode.RecordInfo, null);
        }
    }
}
