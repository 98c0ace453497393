/*
 * Manages the two text lines of the channel info view. The first line shows the channel format or
 * an error message, and the second shows the network state or an error hint. The last format and
 * network texts are remembered so they can be redrawn when the line mode changes or an error
 * clears. Error mode blocks format updates. In one-line mode the network state is written into the
 * first line, and the format text appears there only when there is no network state. OnSetChannel
 * resets everything for a new channel.
 */
using System;

namespace PriroRel.OSD.ChannelInfo
{
    internal class Info2LinesManager
    {
        /// <summary>
        /// Starts as Unknow, so the first UpdateLinesMode call always counts as a change and
        /// applies.
        /// </summary>
        private E2LinesMode _2LinesMode;
        private bool bErrorMode;

        private const bool bForceSecondLineForError = false;

        private ChannelInfoViews _Views;
        private ChannelInfoModel _Owner;

        private string _LastChannelFormatText = "";
        private string _LastNetworkStateText = "";

        public Info2LinesManager(ChannelInfoViews views, ChannelInfoModel owner)
        {
            _Views = views;
            _Owner = owner;
        }

        /// <summary>
        /// Clears the remembered texts and error mode so the previous channel's text is never
        /// replayed.
        /// </summary>
        public void OnSetChannel()
        {
            bErrorMode = false;
            _LastChannelFormatText = "";
            _LastNetworkStateText = "";

            _Views._NetworkStateOrHintText.Text = "";
            _Views._ChFormatOrErrorText.Text = "";
            _Views._ChFormatOrErrorText.TextColor = ProgSharedRes.MyColors.MainColor;
        }

        /// <summary>
        /// Returns true only when the line mode changed. On a change it either blanks both lines
        /// (error mode) or replays the remembered texts, then updates the visibility of both lines.
        /// </summary>
        public bool UpdateLinesMode(ChannelInfoModelState.EChannelInfoSizeMode sizeMode, bool epg, bool isRadio, bool isFile)
        {
            bool bTwoLines = (sizeMode == ChannelInfoModelState.EChannelInfoSizeMode.RadioRight || sizeMode == ChannelInfoModelState.EChannelInfoSizeMode.RadioTop2 ||
                            !epg && sizeMode == ChannelInfoModelState.EChannelInfoSizeMode.Normal);
            if (_Owner.bVideoChInfoAndTransponderInfoForMoreThenSmallSize)
                bTwoLines = true;
            if (isFile)
                bTwoLines = false;

            // Radio layouts, Normal size without EPG and the video-info flag take two lines, while
            // file playback always takes one.
            E2LinesMode LinesMode = bTwoLines ? E2LinesMode.TwoLines : E2LinesMode.OneLine;
            if (LinesMode == _2LinesMode)
                return false;
            _2LinesMode = LinesMode;

            if (bErrorMode)
            {
                _Views._ChFormatOrErrorText.Text = "";
                _Views._NetworkStateOrHintText.Text = "";
            }
            else
            {
                // Network text goes first. In one-line mode it lands in the format line, and
                // SetChannelFormatText then overwrites it only if the network text is empty. For
                // example, with network "Connecting" and format "HD", the single line shows
                // "Connecting".
                SetNetworkStateText(_LastNetworkStateText);
                SetChannelFormatText(_LastChannelFormatText);
            }

            UpdateChFormatOrErrorTextVisible(bErrorMode);
            UpdateNetworkStateOrHintTextVisible();
            return true;
        }

        #region Error
        /// <summary>
        /// From here on, SetChannelFormatText is ignored until SetNotErrorNetStatusText or
        /// OnError(false) clears error mode.
        /// </summary>
        public void EnableErrorMode(string s)
        {
            bErrorMode = true;
            _Views._ChFormatOrErrorText.TextColor = ProgSharedRes.MyColors.ErrorColor;
            UpdateChFormatOrErrorTextVisible(true);
            _Views._ChFormatOrErrorText.Text = s;
        }
        #endregion

        #region ChannelFormat
        public void SetChannelFormatText(string s)
        {
            if (!bErrorMode)
            {
                _Views._ChFormatOrErrorText.TextColor = ProgSharedRes.MyColors.MainColor;
                UpdateChFormatOrErrorTextVisible(false);
                // The format text is written only in two-line mode or when no network state
                // occupies the shared line.
                if (string.IsNullOrEmpty(_LastNetworkStateText) || _2LinesMode == E2LinesMode.TwoLines)
                    _Views._ChFormatOrErrorText.Text = s;
            }
        }

        private void UpdateChFormatOrErrorTextVisible(bool isError)
        {
            // Visible when the owner's video info flag is set or an error is shown.
            _Views._ChFormatOrErrorText.IsVisible = _Owner.bVideoChInfoAndTransponderInfoForMoreThenSmallSize || isError;
        }

        #endregion

        #region NetworkState
        public void SetNetworkStateText(string s)
        {
            // In two-line mode an empty value becomes a single space before being passed to
            // SetTextAndHideIfEmpty.
            if (_2LinesMode == E2LinesMode.TwoLines)
                _Views._NetworkStateOrHintText.SetTextAndHideIfEmpty((string.IsNullOrEmpty(s) && _2LinesMode == E2LinesMode.TwoLines) ? " " : s);
            else
                _Views._ChFormatOrErrorText.Text = s;
        }

        /// <summary>
        /// Applies only in error mode and only in two-line mode. In one-line mode the hint is
        /// dropped.
        /// </summary>
        public void SetErrorHintText(string s)
        {
            if (!bErrorMode)
                return;

            if (_2LinesMode == E2LinesMode.TwoLines)
                _Views._NetworkStateOrHintText.SetTextAndHideIfEmpty((string.IsNullOrEmpty(s) && _2LinesMode == E2LinesMode.TwoLines) ? " " : s);
        }

        private void UpdateNetworkStateOrHintTextVisible()
        {
            _Views._NetworkStateOrHintText.IsVisible = _2LinesMode == E2LinesMode.TwoLines;
        }

        /// <summary>
        /// Leaves error mode and stores the state for later redraws. In one-line mode an empty
        /// state hands the shared line back to the remembered format text.
        /// </summary>
        public void SetNotErrorNetStatusText(string netState)
        {
            bErrorMode = false;
            _LastNetworkStateText = netState;
            SetNetworkStateText(netState);

            if (!bErrorMode && string.IsNullOrEmpty(netState) && _2LinesMode == E2LinesMode.OneLine)
                SetChannelFormatText(_LastChannelFormatText);
        }
        #endregion

        /// <summary>
        /// OnError(true) shows the error hint and leaves the first line's text as it is.
        /// OnError(false) redraws only the remembered network state.
        /// </summary>
        public void OnError(bool errorState)
        {
            bErrorMode = errorState;
            if (errorState)
            {
                SetErrorHintText(UIC.OSD.ChannelInfo.ChannelInfoFunctions.GetErrorHintStr());
                return;
            }

            SetNetworkStateText(_LastNetworkStateText);
        }

        public void ApplyMediaProperties(BaseTypes.Channel channel, BaseEngine.MediaProperties emi)
        {
            string text = "";
            try
            {
                text = _Owner.MediaPropertiesState.GetInfoText(channel, emi, _Owner.IsFileMode, false);
                // An empty result is stored as a single space.
                if (text == "")
                    text = " ";

                _LastChannelFormatText = text;
                // The text is stored even in error mode so a later redraw can show it. The UI
                // update is posted and skipped once the owner stops working.
                if (!bErrorMode)
                    CPC.PlatformDepended.Sync.UIRunAsync(() => { if (_Owner._bWorking) SetChannelFormatText(text); });
            }
            catch (Exception ex)
            {
                // On an exception the remembered format text keeps its previous value.
                CPC.UILog.Log("Exception in UpdateFormatInfo " + ex.Message);
            }
        }

        private enum E2LinesMode { Unknow, OneLine, TwoLines }
    }
}
