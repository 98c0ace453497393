using System.Threading;
using CPC.Engines;
using CPC.PlatformDepended;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements
{
    /// <summary>
    /// Shows while the engine records; a tap opens the recording's info on the left side.
    /// </summary>
    class TopButtonRecordInd : TopButtonBase
    {
        readonly Timer _Timer;
        bool _bRecording;

        /// <param name="checkMs">How often the indicator looks at the engine.</param>
        public TopButtonRecordInd(IGroup group, TopButtonsParams p, int checkMs) : base(group, p, "toolbar_record")
        {
            _bRecording = IsRecording();
            OnUpdateVisible(ELeftSideMode.None, ERightSideMode.None);
            _Timer = new Timer(s => OnTimer(), null, checkMs, checkMs);
        }

        static bool IsRecording()
        {
            return Main.GetCurrentGraph().IsAnyRecordingInGraph() != null;
        }

        void OnTimer()
        {
            if (IsRecording() == _bRecording)
                return;
            _bRecording = !_bRecording;
            Sync.UIRunAsync(() => OnUpdateVisible(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode));
        }

        protected override bool IsNeedVisible(ELeftSideMode left, ERightSideMode right)
        {
            return _bRecording;
        }

        protected override void OnClick()
        {
            OwnerAppWindow.RaisePopupDlgPanel(ELeftSideMode.RecordInfo, null);
        }

        public override void OnDestroy()
        {
            _Timer.Dispose();
            base.OnDestroy();
        }
    }
}
