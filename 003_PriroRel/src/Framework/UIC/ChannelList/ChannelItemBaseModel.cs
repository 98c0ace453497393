using System;
using CPC.Engines;
using EPG;
using EPG.Data;
using UIC.UIElementModels.List;

namespace UIC.ChannelList
{
    /// <summary>
    /// A row of a channel list: the channel's number and name, and the programme on air (its
    /// name as description, how far it has run as progress) when the layout shows a
    /// description.
    /// </summary>
    public class ChannelItemBaseModel : ListItemBaseModel
    {
        /// <summary>
        /// Row layouts. The portable list uses Channels (logo, name, description, progress and
        /// attribute icons), ChannelListFromMenu (the same, larger), Page (a tile) and the
        /// one-line Extension ones; the native lists the description and logo ones.
        /// </summary>
        public enum EMode
        {
            Empty,
            Channels,
            ChannelListFromMenu,
            Page,
            Extension,
            ExtensionWithAttributeImagesPage,
            WithUsualDescription,
            WithSmallDescription,
            LogoWithCaption,
            LogoOnly,
            ManymColumns,
        }

        public class CreateParams
        {
            public readonly ListStateAndBackground _ListState;
            public readonly IListItemBaseModelClickReceiver _ClickReceiver;
            public readonly ChListLayoutCreatorParams _LayoutParams;
            public readonly EMode _LayoutStyle;

            public CreateParams(ListStateAndBackground state, IListItemBaseModelClickReceiver clickReceiver, ChListLayoutCreatorParams layoutParams, EMode layoutStyle)
            {
                _ListState = state;
                _ClickReceiver = clickReceiver;
                _LayoutParams = layoutParams;
                _LayoutStyle = layoutStyle;
            }
        }

        static EMode g_LayoutMode = EMode.Channels;

        /// <summary>
        /// The layout the list's rows are shown in; in the layouts without a description line
        /// the rows do not look the programme on air up.
        /// </summary>
        public static void SetLayoutMode(EMode mode)
        {
            g_LayoutMode = mode;
        }

        protected readonly ChList.Node _Node;
        protected readonly ChannelAttrImagesHelper _AttrImagesHelper = new ChannelAttrImagesHelper();
        readonly ChListLayoutCreatorParams _LayoutParams;

        protected bool _bGuideProgressPresent;
        string _DescriptionText = "";
        int _ProgressValue;

        public ChannelItemBaseModel(CreateParams p, ChList.Node n) : base(p._ListState, p._ClickReceiver)
        {
            _Node = n;
            _LayoutParams = p._LayoutParams;
            ReadGuide();
        }

        public ChList.Node Node { get { return _Node; } }

        /// <summary>
        /// The channel's number and name, such as "2 Nature One".
        /// </summary>
        public string Caption
        {
            get { return _Node.Channel != null ? _Node.Channel.m_Number + " " + _Node.Name : _Node.Name; }
        }

        /// <summary>
        /// The name of the programme on air; empty when none or not shown.
        /// </summary>
        public string DescriptionText { get { return _DescriptionText; } }

        /// <summary>
        /// How far the programme on air has run, 0 to 100.
        /// </summary>
        public int ProgressValue { get { return _ProgressValue; } }

        protected bool IsNeedChannelLogo { get { return _LayoutParams == null || _LayoutParams.LogoPresent; } }

        public override string GetTextForWidth()
        {
            return Caption;
        }

        /// <summary>
        /// Reads the programme on air again; the row's description and progress follow.
        /// </summary>
        public void UpdateGuide()
        {
            ReadGuide();
            OnPropertyChanged(nameof(DescriptionText));
            OnPropertyChanged(nameof(ProgressValue));
            // The visibility properties of the platform's rows follow these two.
            OnPropertyChanged("IsDescriptionVisible");
            OnPropertyChanged("IsProgressVisible");
        }

        /// <summary>
        /// The row reads its attribute icons again.
        /// </summary>
        public void UpdateAttrs()
        {
            OnPropertyChanged("AttrLogo1");
            OnPropertyChanged("AttrLogo2");
            OnPropertyChanged("AttrLogo3");
        }

        /// <summary>
        /// The row reads its logo again, such as after the logo arrived.
        /// </summary>
        public void UpdateLogo()
        {
            OnPropertyChanged("Logo");
        }

        void ReadGuide()
        {
            _DescriptionText = "";
            _ProgressValue = 0;
            _bGuideProgressPresent = false;
            bool layoutHasDescription = g_LayoutMode != EMode.Page && g_LayoutMode != EMode.Extension && g_LayoutMode != EMode.LogoOnly
                && g_LayoutMode != EMode.LogoWithCaption && g_LayoutMode != EMode.ManymColumns;
            if (_Node.Channel == null || !layoutHasDescription || (_LayoutParams != null && !_LayoutParams.IsDescriptionShown))
                return;
            EpgChannel epg = EpgInstance.MainStorage.GetChannel(_Node.Channel.m_ID);
            if (epg == null)
                return;
            DateTime utcNow = DateTime.UtcNow;
            EpgEvent ev;
            lock (epg.Events.Events)
            {
                int i = epg.Events.FindEventForTime(utcNow);
                ev = i >= 0 ? epg.Events[i] : null;
            }
            if (ev == null)
                return;
            EpgEventText text = ev.GetDefaultEpgText(EpgInstance.MainStorage.MainBaseDefaultLanguage);
            _DescriptionText = text != null && text.Name != null ? text.Name : "";
            double length = (ev.UtcEndTimeAsDT - ev.UtcTimeAsDT).TotalSeconds;
            _ProgressValue = length > 0 ? (int)Math.Min(100, Math.Max(0, (utcNow - ev.UtcTimeAsDT).TotalSeconds * 100 / length)) : 0;
            _bGuideProgressPresent = true;
        }
    }
}
