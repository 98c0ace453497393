using System;
using BaseTypes;
using CPC.Engines;
using EPG;
using EPG.Data;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.OSD.ChannelInfo;
using UIC.RightSide;

namespace UIC.OSD.GuideInfo
{
    /// <summary>
    /// Fills a guide-info panel: the channel's number, name and logo, and its programmes from the
    /// guide: the one running (caption, description, time left and progress) and the next two.
    /// The channel is the one handed in, else the current one.
    /// </summary>
    public class UICChannelGuideInfoModel
    {
        /// <summary>
        /// Captions longer than this take a row of their own.
        /// </summary>
        public const int LongCaptionLength = 30;

        /// <summary>
        /// Below this width of the panel the next programmes are not shown beside the current one.
        /// </summary>
        public const double MinWidthForNextEpgFrame = 500;

        protected readonly IUICChannelInfoView _Views;
        public readonly AppWindow OwnerAppWindow;
        protected readonly EpgFieldsModel _EpgFields;
        public EpgFieldsModel EpgFields { get { return _EpgFields; } }

        /// <summary>
        /// Cleared when the panel is destroyed; updates that come later do nothing.
        /// </summary>
        public volatile bool __bWorking = true;
        public bool _bWorking { get { return __bWorking; } }

        ChList.Node _Node;

        public UICChannelGuideInfoModel(IUICChannelInfoView v, AppWindow w)
        {
            _Views = v;
            OwnerAppWindow = w;
            _EpgFields = new EpgFieldsModel(this);
        }

        public Channel Channel
        {
            get { return _Node != null && _Node.Channel != null ? _Node.Channel : CurrentChannelStore.UI_GetCurrent_Channel(); }
        }

        public virtual void AfterInit()
        {
            UpdateSizeMode();
            OnSetChannel();
        }

        public void OnSetChannel(ChList.Node node)
        {
            _Node = node;
            OnSetChannel();
        }

        public virtual void OnSetChannel()
        {
            Channel ch = Channel;
            string caption = ChannelInfoFunctions.PrepareChannelCaption(ch);
            _Views.SetChannelCaptionText(caption, caption.Length > LongCaptionLength);
            LogoModel_OnSetChannel(ch);
            _Views.SetChFormatOrErrorColor(false);
            _Views.SetChFormatOrErrorText(ChannelInfoFunctions.GetFormatStr(ch), null);
            _Views.SetTransponderInfoVisible(false);
            _EpgFields.Update(DateTime.UtcNow);
        }

        public virtual void OnTimer()
        {
            _EpgFields.Update(DateTime.UtcNow);
        }

        public virtual void UpdateSizeMode()
        {
            double w = _Views.GetRootLayoutWidth();
            SetNextEpgFrameVisible(_EpgFields.bNeedNextEpgFrame && (w <= 0 || w >= MinWidthForNextEpgFrame));
        }

        public void RootViewSizeChanged2(object sender, EventArgs e)
        {
            UpdateSizeMode();
        }

        public virtual void OnDestroy()
        {
            __bWorking = false;
        }

        protected virtual void LogoModel_OnSetChannel(Channel channel)
        {
        }

        public virtual void SetNextEpgFrameVisible(bool v)
        {
        }

        /// <summary>
        /// The guide's part of the panel.
        /// </summary>
        public class EpgFieldsModel
        {
            readonly UICChannelGuideInfoModel _Owner;
            EpgEvent _TimeshiftEvent;

            /// <summary>
            /// Set while the channel has a programme after the current one.
            /// </summary>
            public bool bNeedNextEpgFrame;

            public EpgFieldsModel(UICChannelGuideInfoModel owner)
            {
                _Owner = owner;
            }

            /// <summary>
            /// Opens the guide of the channel.
            /// </summary>
            public void ShowEpgClick()
            {
                _Owner.OwnerAppWindow.IUIMainApi_SwitchMode(ELeftSideMode.Epg, ERightSideMode.Epg, new DlgPanelInitParams { ObjectParam = _Owner.Channel });
            }

            /// <summary>
            /// While time shift plays an earlier moment, the programme of that moment is shown as
            /// the current one; null goes back to the live one.
            /// </summary>
            public void OnChangedCurrentEpgEventByTimeshift(EpgEvent e)
            {
                _TimeshiftEvent = e;
                Update(DateTime.UtcNow);
            }

            public void Update(DateTime utcNow)
            {
                IUICChannelInfoView v = _Owner._Views;
                Channel ch = _Owner.Channel;
                EpgChannel epg = ch == null ? null : EpgInstance.MainStorage.GetChannel(ch.m_ID);
                EpgEventList events = epg == null ? null : epg.Events;
                int i = events == null ? -1 : events.FindEventForTime(utcNow);
                EpgEvent cur = _TimeshiftEvent ?? (i >= 0 ? events[i] : null);
                if (_TimeshiftEvent != null && events != null)
                    i = events.FindEventForTime(_TimeshiftEvent.UtcTimeAsDT);

                v.SetCurrentEpgCaptionTextAndHideIfEmpty(cur == null ? "" : cur.Text.Name, cur == null ? null : cur.Text.Name);
                v.SetCurrentEpgDescriptionTextAndHideIfEmpty(cur == null ? "" : cur.Text.Description, null);
                v.SetEpgDurationFrameVisible(cur != null);
                if (cur != null)
                    v.SetEpgDurationOrHide(ChannelInfoFunctions.GetTimeLeftStr(cur, utcNow), ChannelInfoFunctions.GetProgressPercent(cur, utcNow));

                EpgEvent next = i >= 0 && i + 1 < events.Count ? events[i + 1] : null;
                EpgEvent afterNext = i >= 0 && i + 2 < events.Count ? events[i + 2] : null;
                v.SetEpgNextTextsOrHide(ChannelInfoFunctions.GetStartAndNameStr(next), next == null ? null : next.Text.Description,
                    ChannelInfoFunctions.GetStartAndNameStr(afterNext), afterNext == null ? null : afterNext.Text.Description);
                bNeedNextEpgFrame = next != null;
            }
        }
    }
}
