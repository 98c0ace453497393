using EPG;
using EPG.Data;
using ProgSharedRes;
using UIC.UIElementModels.List;
using Xamarin.Forms;

namespace UIC.RightSide.UicEpg
{
    /// <summary>
    /// A row of an EPG list: a programme, a day's header, or the text of an empty list.
    /// </summary>
    public class EpgEventItemModel : ListItemBaseModel
    {
        public class EpgEventItemModelParams
        {
            public readonly EpgListModel ListModel;

            public EpgEventItemModelParams(EpgListModel listModel)
            {
                ListModel = listModel;
            }
        }

        /// <summary>
        /// Read by each row view as it is built: whether it has a description line, and how many
        /// lines the description may take.
        /// </summary>
        public static bool g_bNeedDescription = true;
        public static int g_MaxDescriptionLines = 2;

        protected EpgListModel _ListModel;
        protected EpgEvent _Event;
        protected EpgEventText _EventText;

        public EpgEventItemModel(EpgEventItemModelParams p, EpgEvent ev) : base(p.ListModel.ListStateAndBackground, p.ListModel)
        {
            _ListModel = p.ListModel;
            _Event = ev;
            _EventText = ev.GetDefaultEpgText(EpgInstance.MainStorage.MainBaseDefaultLanguage);
        }

        public EpgEvent Event { get { return _Event; } }

        /// <summary>
        /// The guide of the list's channel.
        /// </summary>
        public EpgChannel EpgChannel { get { return _ListModel.EpgChannel; } }

        bool IsProgramme { get { return !_Event.IsFakeEventForDayHeader && _ListModel.EventsMode == EpgListModel.EEventsMode.Normal; } }

        /// <summary>
        /// A programme's local start time and name, such as "07:30 World Report"; a header's or
        /// an empty list's text alone.
        /// </summary>
        public string Caption
        {
            get
            {
                string name = _EventText != null ? _EventText.Name : "";
                return IsProgramme ? _Event.UtcTimeAsDT.ToLocalTime().ToString("HH:mm") + " " + name : name;
            }
        }

        public string Description
        {
            get { return _EventText != null && _EventText.Description != null ? _EventText.Description : ""; }
        }

        public bool DescrVisible
        {
            get { return !string.IsNullOrEmpty(Description) && !_Event.IsFakeEventForDayHeader; }
        }

        public TextAlignment HorizontalTextAlignment
        {
            get { return _Event.IsFakeEventForDayHeader ? TextAlignment.Center : TextAlignment.Start; }
        }

        public override Color BackgroundColor
        {
            get { return _Event.IsFakeEventForDayHeader ? MyColors.epg_day_header_back_color : base.BackgroundColor; }
        }

        /// <summary>
        /// The mark at the row's right: a reminder wins over a recording, and both over the
        /// archive; none is transparent.
        /// </summary>
        public Color RightMarkColor
        {
            get
            {
                if (!IsProgramme)
                    return MyColors.Transparent;
                var intervals = _ListModel.ItemsList.RecordIntervals;
                if (intervals != null)
                {
                    if (intervals.IsReminderTask(_Event))
                        return MyColors.epg_list_reminder_mark_color;
                    if (intervals.IsRecordTask(_Event))
                        return MyColors.epg_list_record_mark_color;
                }
                return _ListModel.IsArchive(EpgChannel != null ? EpgChannel.OrigenalChannel : null, _Event) ? MyColors.epg_archive_mark_color : MyColors.Transparent;
            }
        }

        /// <summary>
        /// The list calls this after the scheduler's tasks changed, so the mark is read again.
        /// </summary>
        public virtual void UpdateRightMarkColor()
        {
            OnPropertyChanged(nameof(RightMarkColor));
        }
    }
}
