using System;
using System.Collections.Generic;
using BaseTypes;
using CPC.Engines;
using CPC.Loc;
using CPC.Scheduler;
using EPG;
using EPG.Data;
using NoPCL;
using UIC.AppWindows;
using UIC.Actions;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.RightSide.Scheduler;
using UIC.UIElementModels;
using UIC.UIElementModels.List;

namespace UIC.RightSide.UicEpg
{
    /// <summary>
    /// The programmes of one channel as a list, by local day: each day begins with a header row
    /// (the first day is that of the first programme's end, so a programme from the evening
    /// before that runs into the day comes under it; the next ones by their start), the
    /// programme on air is marked, and a click on a programme shows its description. A search
    /// shows only the programmes whose name or description holds its text. Without programmes
    /// the list holds one row, "No EPG events". The platform's view comes from the factory.
    /// </summary>
    public class EpgListModel : IListItemBaseModelClickReceiver
    {
        /// <summary>
        /// Where the list stands: beside the channel info (it always shows descriptions) or as
        /// the EPG panel of the right side.
        /// </summary>
        public enum EIntegrationMode { ChannelInfo, EpgPanel }

        public enum EEventsMode { Normal, NoEvents }

        public readonly AppWindow OwnerAppWindow;
        public readonly ListStateAndBackground ListStateAndBackground = new ListStateAndBackground();
        public readonly EpgListItemModelsList ItemsList;
        public EEventsMode EventsMode { get; private set; } = EEventsMode.NoEvents;

        /// <summary>
        /// The guide shown; null for none.
        /// </summary>
        public EpgChannel EpgChannel { get; private set; }

        /// <summary>
        /// The text searched for, or null while the list shows every programme.
        /// </summary>
        public string SearchText { get; private set; }

        readonly IEpgListView _View;
        IUIKeyEvent _KeyEvents;

        /// <summary>
        /// The caller places the view (GetViewObject) in group itself.
        /// </summary>
        public EpgListModel(AppWindow wnd, IGroup group, EIntegrationMode mode, EpgChannel epgChannelOrNull)
        {
            OwnerAppWindow = wnd;
            ItemsList = new EpgListItemModelsList(this);
            EpgChannel = epgChannelOrNull;
            _View = UIElementModelsViewCreator.Factory.CreateEpgListView(this, mode == EIntegrationMode.ChannelInfo);
            SchedulerProcessor.OnUpdateSchedulerList += OnUpdateSchedulerList;
            Refresh();
        }

        public object GetViewObject()
        {
            return _View.GetViewObject();
        }

        public void DoRequestFocus()
        {
            _View.DoRequestFocus();
        }

        public void InitToolbar(IUIKeyEvent keyEvents, SimpleEventHandler focusOnToolbar)
        {
            _KeyEvents = keyEvents;
            _View.InitToolbar(keyEvents, focusOnToolbar);
        }

        /// <summary>
        /// Shows the channel's guide: epgChannel, or when null the guide of ch.
        /// </summary>
        public void Update(Channel ch, EpgChannel epgChannel, ChList.Node node)
        {
            EpgChannel = epgChannel ?? (ch != null ? EpgInstance.MainStorage.GetChannel(ch.m_ID) : null);
            Refresh();
        }

        /// <summary>
        /// Shows only the programmes whose name or description holds text (case ignored).
        /// </summary>
        public void Search(string text)
        {
            SearchText = text;
            Refresh();
        }

        /// <summary>
        /// Ends the search: every programme shows again.
        /// </summary>
        public void AfterSearch()
        {
            Search(null);
        }

        /// <summary>
        /// Makes the rows again from the guide and has the view show them.
        /// </summary>
        public void Refresh()
        {
            var rows = new List<EpgEvent>();
            EpgEvent onAir = null;
            if (EpgChannel != null)
            {
                DateTime utcNow = DateTime.UtcNow;
                List<EpgEvent> events = EpgChannel.Events.Events;
                lock (events)
                {
                    DateTime day = DateTime.MinValue;
                    foreach (EpgEvent ev in events)
                    {
                        if (SearchText != null && !Contains(ev, SearchText))
                            continue;
                        DateTime evDay = rows.Count == 0 ? ev.UtcEndTimeAsDT.ToLocalTime().Date : ev.UtcTimeAsDT.ToLocalTime().Date;
                        if (evDay != day)
                        {
                            day = evDay;
                            rows.Add(EpgEvent.CreateFakeEventForDayHeader(day.ToString("ddd, yyyy MMM d")));
                        }
                        rows.Add(ev);
                        if (ev.UtcTimeAsDT <= utcNow && utcNow < ev.UtcEndTimeAsDT)
                            onAir = ev;
                    }
                }
            }

            EventsMode = rows.Count > 0 ? EEventsMode.Normal : EEventsMode.NoEvents;
            if (EventsMode == EEventsMode.NoEvents)
                rows.Add(new EpgEvent { Text = new EpgEventText { Name = g.GetString("No EPG events"), Description = "" } });

            ItemsList.Fill(rows, EpgChannel != null && EpgChannel.OrigenalChannel != null ? new SchedulerTimeIntervals(EpgChannel.OrigenalChannel.m_ID) : null);
            ListStateAndBackground.OnSelect(null, false);
            ListStateAndBackground.OnMarkedItem(onAir != null ? ItemsList[rows.IndexOf(onAir)] : null, false);
            _View?.RefreshList(SearchText != null);
        }

        static bool Contains(EpgEvent ev, string text)
        {
            EpgEventText t = ev.GetDefaultEpgText(EpgInstance.MainStorage.MainBaseDefaultLanguage);
            return t != null && ((t.Name ?? "").IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
                || (t.Description ?? "").IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        /// <summary>
        /// Marks and selects the programme at utc (or, with nearIsGood, the nearest one: the
        /// first if utc is before it, the last if utc is after its start, otherwise the first
        /// that has not ended); with isFocus the list takes the focus. False when none is found.
        /// </summary>
        public bool GotoUtcTime(DateTime utc, bool isFocus, bool nearIsGood, EEnsureVisibleMode evm)
        {
            if (EventsMode != EEventsMode.Normal)
                return false;
            int index = FindItemByTime(utc, nearIsGood);
            if (index < 0)
                return false;
            if (isFocus)
                _View.DoRequestFocus();
            ListStateAndBackground.OnMarkedItem(ItemsList[index], true);
            return _View.SetSelectedItem(index, evm);
        }

        int FindItemByTime(DateTime utc, bool near)
        {
            int first = -1, last = -1;
            for (int i = 0; i < ItemsList.Count; i++)
            {
                if (ItemsList[i].Event.IsFakeEventForDayHeader)
                    continue;
                if (first < 0)
                    first = i;
                last = i;
                EpgEvent ev = ItemsList[i].Event;
                if (ev.UtcTimeAsDT <= utc && utc < ev.UtcEndTimeAsDT)
                    return i;
            }
            if (!near || first < 0)
                return -1;
            if (ItemsList[first].Event.UtcTimeAsDT > utc)
                return first;
            if (ItemsList[last].Event.UtcTimeAsDT < utc)
                return last;
            for (int i = first; i <= last; i++)
                if (!ItemsList[i].Event.IsFakeEventForDayHeader && utc <= ItemsList[i].Event.UtcEndTimeAsDT)
                    return i;
            return -1;
        }

        /// <summary>
        /// Whether the programme can be played again from the time-shift buffer: it is on the
        /// channel playing, began after the buffer did and has ended.
        /// </summary>
        public bool IsArchive(Channel ch, EpgEvent ev)
        {
            Channel current = CurrentChannelStore.UI_GetCurrent_Channel();
            if (ch == null || current == null || current.m_ID.CompareIDes(ch.m_ID) != 0)
                return false;
            DateTime begin = HybridTimeShift._m.UtcBeginTime;
            return begin != DateTime.MinValue && begin <= ev.UtcTimeAsDT && ev.UtcEndTimeAsDT <= DateTime.UtcNow;
        }

        /// <summary>
        /// A click on a programme shows its name, time and description in a message box; headers
        /// and the empty list's row do nothing.
        /// </summary>
        public void Click(ListItemBaseModel item, EClickSource source)
        {
            var model = item as EpgEventItemModel;
            if (model == null || EventsMode != EEventsMode.Normal || model.Event.IsFakeEventForDayHeader)
                return;
            ListStateAndBackground.OnSelect(model, true);
            EpgEvent ev = model.Event;
            var p = new DlgPanelInitParams
            {
                Caption = model.Caption,
                DialogText = ev.UtcTimeAsDT.ToLocalTime().ToString("g") + " - " + ev.UtcEndTimeAsDT.ToLocalTime().ToString("t") + "\n" + model.Description
            };
            OwnerAppWindow.RaisePopupDlgPanel(ELeftSideMode.PopupMessageBox, p);
        }

        public void OnItemClickFromItem(ListItemBaseModel item, EClickSource source)
        {
            Click(item, source);
        }

        /// <summary>
        /// OK clicks the selected row (the long press is kept by the key going down); the other
        /// keys move through the list.
        /// </summary>
        public bool OnKeyPress(UICKeyEventArgs args)
        {
            if (MyKeycodes.IsOKKey(args.UpdatedKey))
            {
                if (args.bIsDown)
                    Click(ListStateAndBackground.SelectedItem, EClickSource.KeyPress);
                return true;
            }
            var owner = _View.GetBaseListKeyImpOwnerOrNull();
            return owner != null && new BaseListKeyImp(owner).OnKeyPress(args, _KeyEvents);
        }

        void OnUpdateSchedulerList(object sender, EventArgs e)
        {
            CPC.PlatformDepended.Sync.UIRunAsync(() =>
            {
                if (EpgChannel != null && EpgChannel.OrigenalChannel != null)
                    ItemsList.UpdateRecordIntervals(new SchedulerTimeIntervals(EpgChannel.OrigenalChannel.m_ID));
            });
        }

        public void OnDestroy()
        {
            SchedulerProcessor.OnUpdateSchedulerList -= OnUpdateSchedulerList;
            _View.OnBeforeDestroyView();
        }
    }
}
