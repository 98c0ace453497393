using System;
using System.IO;
using BaseTypes;
using CPC.Customization;
using CPC.Engines;
using UIC.AppWindows;
using UIC.OSD.GuideInfo;

namespace UIC.OSD.ChannelInfo
{
    /// <summary>
    /// The channel-info panel over the picture: the guide info of the current channel, plus the
    /// engine's state: the format or the error of the playback with a hint, the signal, the
    /// recording with its file and size, the traffic chart and the indicators.
    /// </summary>
    public class UICChannelInfoModel : UICChannelGuideInfoModel
    {
        protected UICIndicatorsManager _IndicatorsManager;
        protected bool bLastErrorState;

        /// <summary>
        /// Raised when the playback turns to an error or back; the time-shift bar hides on error.
        /// </summary>
        public event Action<bool> UpdateTimeshiftVisibleAfterErrorChange;

        public UICChannelInfoModel(IUICChannelInfoView v, AppWindow w) : base(v, w)
        {
        }

        public override void OnSetChannel()
        {
            base.OnSetChannel();
            UpdateEngineState();
        }

        public override void OnTimer()
        {
            if (IsTimeShiftControlNoTrackingMode())
                base.OnTimer();
            UpdateEngineState();
            if (_IndicatorsManager != null)
                _IndicatorsManager.UpdateVisible();
        }

        public override void UpdateSizeMode()
        {
            base.UpdateSizeMode();
            UpdateTimeShiftSize();
        }

        /// <summary>
        /// A tap on the recording's size switches between size and duration.
        /// </summary>
        public void RecordSize_Click()
        {
            Options.bRecordSizeinBytes = !Options.bRecordSizeinBytes;
            UpdateEngineState();
        }

        void UpdateEngineState()
        {
            Channel ch = Channel;
            GraphStatus gs = GraphStatus.g_CurrentStatus;
            bool error = gs != null && gs.IsError;
            _Views.SetChFormatOrErrorColor(error);
            _Views.SetChFormatOrErrorText(error ? gs.ErrorText : ChannelInfoFunctions.GetFormatStr(ch), null);
            _Views.SetNetworkStateOrHintTextOrHideIfEmpty(error ? ChannelInfoFunctions.GetErrorHintStr(gs.ErrorText) : gs == null ? "" : gs.GetNetworkConnectionStatusAsText(false));
            _Views.SetTransponderInfoVisible(ch != null && !error);
            if (ch != null)
                _Views.SetTransponderInfoText(string.Format(CPC.Loc.g.GetString("Signal_Signal {0}%, quality {1}%"), ch.m_SignalLevel, ch.m_SignalQuality));
            if (error != bLastErrorState)
            {
                bLastErrorState = error;
                UiUpdateViewsOnErrorState(error);
                UpdateTimeshiftVisibleAfterErrorChange?.Invoke(error);
            }

            BaseEngine.RecordProcessID rec = Main.GetCurrentGraph().IsAnyRecordingInGraph();
            _Views.SetRecordInfoVisible(rec != null);
            if (rec != null)
            {
                _Views.SetRecordFileNameTextAndHideIfEmpty(Path.GetFileName(rec.FileName));
                _Views.SetRecordedSizeTextAndHideIfEmpty(ChannelInfoFunctions.GetRecordDurationOrSizeStr(rec));
            }

            bool chart = !Manager.Current.IsHide(BaseCustom.EHideFlags.TrafficChart) && !error && ch != null;
            _Views.SetVisibleGraphChart(chart);
            if (chart)
                _Views.RefreshGraphChart();
        }

        /// <summary>
        /// On a phone held upright the indicators take a row of their own under the panel.
        /// </summary>
        public static bool IsPhoneIndicatorMode(AppWindow w)
        {
            return w.DisplayState.IsMobilePortraitMode;
        }

        protected virtual bool IsTimeShiftControlNoTrackingMode()
        {
            return true;
        }

        protected virtual void UpdateTimeShiftSize()
        {
        }

        protected virtual void UiUpdateViewsOnErrorState(bool errorState)
        {
        }
    }
}
