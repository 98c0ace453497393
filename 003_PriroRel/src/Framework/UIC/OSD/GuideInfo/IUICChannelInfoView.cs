/*
 * Holds the calls through which the guide-info and channel-info models fill a panel, on a channel
 * change and on each timer tick.
 */
namespace UIC.OSD.GuideInfo
{
    /// <summary>
    /// The views of a channel-info or guide-info panel, as the model fills them.
    /// </summary>
    public interface IUICChannelInfoView
    {
        /// <summary>
        /// UpdateSizeMode treats 0 or less as not laid out yet and keeps the next-programme frame;
        /// a width under 500 hides it.
        /// </summary>
        double GetRootLayoutWidth();
        /// <summary>
        /// bLongCaptionMode is true when the caption is longer than 30 characters.
        /// </summary>
        void SetChannelCaptionText(string caption, bool bLongCaptionMode);
        void SetTransponderInfoText(string txt);
        void SetTransponderInfoVisible(bool visible);
        void SetChFormatOrErrorColor(bool isError);
        void SetChFormatOrErrorText(string txt, string tooltip);
        void SetChFormatOrErrorVisible(bool visible);
        void SetNetworkStateOrHintText(string txt);
        /// <summary>
        /// Gets an empty string when there is no graph status, and the error hint while playback is
        /// in error.
        /// </summary>
        void SetNetworkStateOrHintTextOrHideIfEmpty(string txt);
        void SetNetworkStateOrHintVisible(bool visible);
        void SetRecordInfoVisible(bool v);
        void SetRecordFileNameTextAndHideIfEmpty(string txt);
        void SetRecordedSizeTextAndHideIfEmpty(string txt);
        bool IsCurrentEpgVisible();
        void SetCurrentEpgCaptionTextAndHideIfEmpty(string s, string tooltip);
        void SetCurrentEpgDescriptionTextAndHideIfEmpty(string s, string tooltip);
        void SetCurrentEpgDescriptionMaxLines(int maxLines, bool bForceHide);
        void SetEpgDurationFrameVisible(bool v);
        void SetEpgDurationOrHide(string durationStr, int durationPercent);
        void SetEpgNextTextsOrHide(string next, string nextToolTip, string nextAfterNext, string nextAfterNextToolTip);
        void SetEpgNextMaxLines(int maxLines);
        void SetVisibleGraphChart(bool b);
        void RefreshGraphChart();
    }
}
