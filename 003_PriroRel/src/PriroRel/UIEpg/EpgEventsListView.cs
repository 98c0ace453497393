/*
 * Shows one channel's EPG events as a Xamarin.Forms list grouped by local day, with a colored mark
 * at the right edge for reminders, recordings and archive. RefreshList rebuilds the item models
 * from the channel's event timeline while holding its lock, picks either the event cell or an
 * empty-list cell, and puts the marker on the event airing now. EpgEventItemCell reads two static
 * settings that OnCreate and UpdateShowDescription write, so those must be set before a new
 * DataTemplate creates cells. GotoUtcTime uses FindItemByTime to search the built items by time,
 * and UpdateRecordInterval refreshes the scheduler intervals and makes each item re-read its mark
 * color.
 */
using System.Collections.Generic;
using System;
using Xamarin.Forms;
using MyViews = PriroRel.MyViews;
using UIC;
using NoPCL;
using PriroRel.FtvAppWindows;
using CPC.Loc;

namespace PriroRel.UIEpg
{
    class EpgEventsListView : BaseEpgEventsListView
    {
        /// <summary>
        /// When false, fake day-header events are put into the flat list in place of
        /// EpgEventDayModel groups, so flatList indexes then include header rows as well as events.
        /// </summary>
        static bool USE_GROUPS = true;

        /// <summary>
        /// Binding model for one row. The event text is chosen once, in the constructor, from the
        /// model's language ID, so a language change needs RefreshList to build new models. Caption
        /// and Descritpion are recomputed on each get.
        /// </summary>
        public class EpgEventItemModel : UIC.UIElemetModels.ListItemModelBase
        {
            EPG.Data.EpgEvent _Event;
            EPG.Data.EpgEventText _EventText;
            EpgEventsListView _Owner;

            public override string GetTextForWidth()
            {
                return Caption;
            }

            public void UpdateRightMarkColor()
            {
                OnPropertyChanged(nameof(RightMarkColor));
            }

            public string Caption
            {
                get
                {
                    return GetEventCaptionForList(_Event, _EventText);
                }
            }

            public TextAlignment HorizontalTextAlignment
            {
                get
                {
                    return _Event.IsFakeEventForDayHeader ? TextAlignment.Center : TextAlignment.Start;
                }
            }

            public Color BackgroundColor
            {
                get
                {
                    // Fake day-header rows get the fixed header color; every other row asks the
                    // owning list view for its color.
                    return _Event.IsFakeEventForDayHeader ? ProgSharedRes.MyColors.epg_day_header_back_color : (Color)_OwnerListView.GetColorForItemModel(this);
                }
            }

            protected override void BackgroundColor2Build()
            {
            }

            public EPG.Data.EpgEvent GetEvent()
            {
                return _Event;
            }

            public string Descritpion
            {
                get
                { 
                    return UIC.Epg.EpgFunctions.GetEventDesriptionForList(_Event, _EventText);
                }
            }

            public EpgEventItemModel(IListItemModelBaseOwner own, EPG.Data.EpgEvent ev, EpgEventsListView owner) 
                : base(own)
            {
                _Owner = owner;
                _Event = ev;
                _EventText = ev.GetDefaultEpgText(_Owner._Model.LanguageID);
            }

            /// <summary>
            /// Priority is reminder, then record task, then archive, otherwise transparent. While
            /// _RecordInterval is null the scheduler checks are skipped and only the archive test
            /// remains.
            /// </summary>
            public Color RightMarkColor
            {
                get
                {
                    var interval = _Owner._RecordInterval;
                    if (interval != null)
                    {
                        if (interval.IsReminderTask(_Event))
                        {
                            return ProgSharedRes.MyColors.epg_list_reminder_mark_color;
                        }
                        else if (interval.IsRecordTask(_Event))
                        {
                            return ProgSharedRes.MyColors.epg_list_record_mark_color;
                        }
                    }
                    return _Owner.IsArchive(_Event) ? ProgSharedRes.MyColors.epg_archive_mark_color : ProgSharedRes.MyColors.Transparent;
                }
            }

            /// <summary>
            /// The description is hidden when it is empty and on fake day-header rows.
            /// </summary>
            public bool DescrVisible
            {
                get
                {
                    return ! String.IsNullOrEmpty(Descritpion) && ! _Event.IsFakeEventForDayHeader;
                }
            }
        }

        /// <summary>
        /// Row cell with one star-width column. The 8-wide mark sits at the right edge of the
        /// caption's cell; when descriptions are on, a second row is added and the mark spans both
        /// rows. The layout is fixed at construction from the static fields, so changing them only
        /// affects cells made afterwards.
        /// </summary>
        public class EpgEventItemCell : MyViews.MyListView.ListItemViewCellBase
        {
            /// <summary>
            /// Shared by every cell; written by OnCreate and UpdateShowDescription before templates
            /// are created.
            /// </summary>
            public static bool g_bNeedDescription = true;
            public static int g_MaxDescriptionLines = 2;

            public EpgEventItemCell() 
            {
                var mainGrid = new MyViews.NativeGrid();

                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var mark = new DefaultFrameworkGrid(nameof(mark));
                mark.SetBinding(VisualElement.BackgroundColorProperty, nameof(EpgEventsListView.EpgEventItemModel.RightMarkColor));
                mark.WidthRequest = 8;
                mark.HorizontalOptions = LayoutOptions.End;
                mainGrid.GridAdd(mark, 0, 0);

                var caption = new MyViews.CaptionLabel();

                // Without a description the caption is limited to one line and carries the bottom
                // padding itself.
                if(! g_bNeedDescription)
                {
                    caption.MaxLines = 1;
                }

                caption.SetBinding(Label.TextProperty, nameof(EpgEventsListView.EpgEventItemModel.Caption));
                caption.Padding = new Thickness( Dimentions.LeftRightBorder, 0, Dimentions.LeftRightBorder, g_bNeedDescription ? 0 : Dimentions.VerticalDivForElements);
                caption.SetBinding(Label.HorizontalTextAlignmentProperty, nameof(EpgEventsListView.EpgEventItemModel.HorizontalTextAlignment));
                mainGrid.GridAdd(caption, 0, 0);

                if (g_bNeedDescription)
                {
                    mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    mainGrid.RowSpacing = 0;

                    var descr = new MyViews.DescriptionLabel();
                    descr.SetBinding(Label.TextProperty, nameof(EpgEventsListView.EpgEventItemModel.Descritpion));
                    descr.SetBinding(VisualElement.IsVisibleProperty, nameof(EpgEventsListView.EpgEventItemModel.DescrVisible));
                    descr.VerticalOptions = LayoutOptions.Fill;
                    descr.Margin = new Thickness(0, Dimentions.CaptionAndDescriptionMinusDiv, 0, 0); 
                    descr.MaxLines = g_MaxDescriptionLines;
                    descr.FontSize = Dimentions.Font_Medium;
                    descr.Padding = new Thickness(Dimentions.LeftRightBorder, 0, Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements);
                    mainGrid.GridAdd(descr, 0, 1);

                    Grid.SetRowSpan(mark, 2);
                }

                bool bUwpOrWPF = CPC.Customization.GlobalCPC.IsAnyWindowsCpcPlatform;
                AfterConstructor(mainGrid, bUwpOrWPF);
                View = mainGrid;
            }
        }

        BaseDaysGroupedListView _BaseDaysGroupedListView;

        /// <summary>
        /// The app window given here is used later for the size mode in OnCreate and for focus in
        /// DoRequestFocus.
        /// </summary>
        public EpgEventsListView(UIC.Epg.EpgListModel model, UIC.AppWindows.AppWindow w): base(model)
        {
           _BaseDaysGroupedListView = new BaseDaysGroupedListView(w); 
        }

        public MyViews.MyListView _ListView
        {
            get 
            {
                return _BaseDaysGroupedListView._ListView;
            }
        }

        public override void SetUIKeyEvent(UIC.AppWindows.IUIKeyEvent ev)
        {
            _ListView.UIKeyEvent = ev;
        }

        public override void SetRequestFocusOnToolBar(SimpleEventHandler ev)
        {
            _BaseDaysGroupedListView.OnRequestFocusOnToolBar += ev;
        }

        /// <summary>
        /// Sets the static cell settings before the list is built, so cells created from the
        /// templates use them. Descriptions follow the argument, with up to 2 lines in Compact size
        /// mode and 4 otherwise. Uneven row heights are enabled only when descriptions are shown.
        /// </summary>
        public override View OnCreate(bool isNeedDayHeaders, bool isNeedDescription)
        {
            EpgEventItemCell.g_bNeedDescription = isNeedDescription;
            EpgEventItemCell.g_MaxDescriptionLines = _BaseDaysGroupedListView.OwnerAppWindow.DisplayState.SizeMode == DisplayState.ESizeMode.Compact ? 2 : 4;

            var res =_BaseDaysGroupedListView.OnCreate(isNeedDayHeaders);
            
            _BaseDaysGroupedListView._ListView.HasUnevenRows = EpgEventItemCell.g_bNeedDescription;
            _BaseDaysGroupedListView._ListView.GroupHeaderTemplate = new DataTemplate(typeof(BaseDaysGroupedListView.EpgEventDayCell));

            // Items that are not event models, such as the empty-list row, reach the handlers with
            // a null event. Plain item clicks always report byKey as false.
            _BaseDaysGroupedListView._ListView.OnItemClick += (item) =>
            {
                EpgEventItemModel eventModel = item as EpgEventItemModel;
                OnEventClick?.Invoke(eventModel?.GetEvent(), false);
            };

            _BaseDaysGroupedListView._ListView.OnRightMouseOrLongClick += (item, byKey) =>
            {
                EpgEventItemModel eventModel = item as EpgEventItemModel;
                OnRightMouseOrLongClick?.Invoke(eventModel?.GetEvent(), byKey);
            };

            return res;
        }

        public override Object GetViewObject()
        {
            return _ListView;
        }

        /// <summary>
        /// In no-events mode the empty cell template is kept, and RefreshList sets the event
        /// template once events appear. Otherwise a fresh template makes new cells pick up the
        /// changed flag.
        /// </summary>
        public override void UpdateShowDescription(bool isNeedDescription)
        {
            EpgEventItemCell.g_bNeedDescription = isNeedDescription;
            _ListView.HasUnevenRows = isNeedDescription;

            if (! _bNoEventsMode)
            {
                _ListView.ItemTemplate = new DataTemplate(typeof(EpgEventItemCell));
            }

            RefreshList();
        }

        /// <summary>
        /// Both updates do nothing after OnAfterDestroyView has set the list to null.
        /// </summary>
        public override void UpdateSchedulerList()
        {  
            if (_ListView != null)
            {
                UpdateRecordInterval();
            }
        }

        public override void UpdateLanguageID()
        {
            if (_ListView != null)
            {
                RefreshList();
            }
        }

        public override void OnBeforeDestroyView()
        {
        }

        public override void OnAfterDestroyView()
        {
            _BaseDaysGroupedListView._ListView = null;
        }

        /// <summary>
        /// Rebuilds all items between BatchBegin and BatchCommit. The record interval is refreshed
        /// before the new models are built, so their mark colors read current scheduler data.
        /// </summary>
        protected override void RefreshList()
        {
            if (_ListView != null)
            {
                _ListView.BatchBegin();

                // Stays 0 when no event covers the current time, so the marker then goes on the
                // first item.
                int iMarkerIndex = 0;
                var evListEpg = CurrentEpgChannel?.GetEventsOrArchiveTimeline();

                UpdateRecordInterval();

                List<Object> flatList = new List<Object>();
                List<object> groups = new List<Object>();

                if (evListEpg != null)
                {
                    // The whole build runs under the timeline's lock, so code that takes the same
                    // lock cannot change Events while they are iterated.
                    lock (evListEpg.csEvents)
                    {
                        if (evListEpg.Events.Count > 0)
                        {
                            DateTime utcNow = DateTime.UtcNow;

                            // The first group uses the local date of the first event's end time.
                            // Example: a first event from 23:30 Monday to 00:30 Tuesday gives
                            // startMark Tuesday; its Monday start day is not later than that, so
                            // it is listed under the Tuesday header.
                            DateTime startMark = evListEpg.Events[0].UtcEndTimeAsDT.ToLocalTime().Date;
                            var headEvModel = new BaseDaysGroupedListView.EpgEventDayModel(startMark);
                            groups.Add(headEvModel);

                            if (! USE_GROUPS)
                            {
                                flatList.Add(new EpgEventItemModel(_ListView, EPG.Data.EpgEvent.CreateFakeEventForDayHeader(startMark.ToString("ddd, yyyy MMM d")), this));
                            }
                            
                            foreach (EPG.Data.EpgEvent ev in evListEpg.Events)
                            {
                                // Later events are grouped by their local start day; a later day
                                // opens a new group.
                                DateTime evDay = ev.UtcTimeAsDT.ToLocalTime().Date;

                                if (evDay > startMark)
                                {
                                    startMark = evDay;
                                    if (USE_GROUPS)
                                    {
                                        headEvModel = new BaseDaysGroupedListView.EpgEventDayModel(startMark);
                                        groups.Add(headEvModel);
                                    }
                                    else
                                    {
                                        flatList.Add(new EpgEventItemModel(_ListView, EPG.Data.EpgEvent.CreateFakeEventForDayHeader(startMark.ToString("ddd, yyyy MMM d")), this));
                                    }
                                }

                                EpgEventItemModel item = new EpgEventItemModel(_ListView, ev, this);
                                
                                if (USE_GROUPS)
                                {
                                    headEvModel.Add(item);
                                }
                                flatList.Add(item);

                                // If several events cover now, the last one wins. The index points
                                // into flatList, which with groups holds only events, so it counts
                                // across all day groups.
                                if (utcNow >= ev.UtcTimeAsDT && utcNow < ev.UtcEndTimeAsDT)
                                {
                                    iMarkerIndex = flatList.Count - 1;
                                }
                            }
                        }
                    }
                }

                // With no events, grouping is turned off and a single "No EPG events" row is
                // shown. The empty cell template is set only when entering this mode or when no
                // template exists yet.
                if (flatList.Count == 0)
                {
                    _ListView.IsGroupingEnabled = false;
                    var model = new MyViews.MyListView.EmptyListItemModel(_ListView);
                    model.Caption = g.GetString("No EPG events");

                    List<Object> models = new List<object>();
                    models.Add(model);

                    if (!_bNoEventsMode  || _ListView.ItemTemplate == null)
                    {
                        _ListView.ItemTemplate = new DataTemplate(typeof(BaseDaysGroupedListView.EmptyItemCell));
                    }
                    _ListView.SetItems(models, -1, true, true);

                    _bNoEventsMode = true;
                }
                else
                {
                    // The event template is restored only when leaving no-events mode or when none
                    // exists, so a refresh that still has events keeps the current template.
                    if (_bNoEventsMode || _ListView.ItemTemplate == null)
                    {
                        _ListView.ItemTemplate = new DataTemplate(typeof(EpgEventItemCell));
                    }

                    if (USE_GROUPS)
                    {
                        _ListView.SetGroups(groups, flatList, iMarkerIndex);
                    }
                    else
                    {
                        _ListView.SetItems(flatList, iMarkerIndex, false, true);
                    }


                    // The marker is set after the items, so it refers to a model in the newly
                    // built list.
                    if (iMarkerIndex >= 0 && flatList.Count > iMarkerIndex)
                    {
                        _ListView.SetMarkerItem((EpgEventItemModel)flatList[iMarkerIndex], suppressRefresh:true);
                    }

                    _bNoEventsMode = false;

                }

                _ListView.BatchCommit();
            }
        }

        /// <summary>
        /// Returns the index in _Items together with the model, or -1 and null. Exact mode needs
        /// start &lt;= time &lt; end. Near mode returns the first item if the time is before its
        /// start, the last item if the time is after the last start, and otherwise the first event
        /// whose end is at or after the time. Example: events 10:00-11:00 and 11:30-12:00 with time
        /// 11:15 give -1 in exact mode and index 1 in near mode. Every item is cast to
        /// EpgEventItemModel, so this must not run in no-events mode.
        /// </summary>
        private int FindItemByTime(DateTime utc, out EpgEventItemModel evResult, bool near)
        {
            evResult = null;
            int seconds = EPG.Data.EpgEvent.DataTime2Seconds(utc);

            if (near && _ListView._Items.Count > 0)
            {
                EpgEventItemModel first = (EpgEventItemModel)_ListView._Items[0];
                if (first.GetEvent().UtcTimeAsDT > utc)
                {
                    evResult = first;
                    return 0;
                }

                EpgEventItemModel last = (EpgEventItemModel)_ListView._Items[_ListView._Items.Count - 1];
                if (last.GetEvent().UtcTimeAsDT < utc)
                {
                    evResult = last;
                    return _ListView._Items.Count - 1;
                }

                int index = 0;
                foreach (EpgEventItemModel model in _ListView._Items)
                {
                    EPG.Data.EpgEvent ev = model.GetEvent();
                    if (seconds <= ev.UtcEndTimeSec)
                    {
                        evResult = model;
                        return index;
                    }
                    index++;
                }
            }
            else
            {
                int index = 0;
                foreach (EpgEventItemModel model in _ListView._Items)
                {
                    EPG.Data.EpgEvent ev = model.GetEvent();
                    if (seconds >= ev.UtcTimeSec && seconds < ev.UtcEndTimeSec)
                    {
                        evResult = model;
                        return index;
                    }
                    index++;
                }
            }

            return -1;
        }

        public override void DoRequestFocus()
        {
            (_BaseDaysGroupedListView.OwnerAppWindow as AppWindowForms).FocusManager.DoRequestFocus(_ListView);
        }

        public override EPG.Data.EpgEvent GetCurrentEvent()
        {
            var item = _ListView.SelectedItem as EpgEventItemModel;
            return item?.GetEvent();
        }

        /// <summary>
        /// DateTime.MinValue means there is no marked item.
        /// </summary>
        public override DateTime GetMarkerUtcTimeOrMin()
        {
            var markedModel = _ListView.MarkedItem;
            return markedModel != null ? ((EpgEventItemModel)markedModel).GetEvent().UtcTimeAsDT : DateTime.MinValue;
        }

        /// <summary>
        /// Returns false in no-events mode, when there is no channel timeline or list, or when no
        /// item matches. With isFocus the list is focused and the row selected. Otherwise the
        /// marker moves to the row, the row is selected, the event template is recreated, the
        /// marker is set again without a refresh, and the row is scrolled into view.
        /// </summary>
        public override bool GotoUtcTime(DateTime utc, bool isFocus, bool nearIsGood)
        {
            if (_bNoEventsMode)
            {
                return false;
            }

            EPG.Data.EpgChannel epgChannel = this.CurrentEpgChannel;
            if (epgChannel == null || epgChannel.GetEventsOrArchiveTimeline() == null || _ListView == null)
            {
                return false;
            }

            EpgEventItemModel evModel;

            int index = FindItemByTime(utc, out evModel, nearIsGood);

            if (isFocus)
            {
                DoRequestFocus();
            }

            if (index >= 0)
            {
                if (isFocus)
                {
                    _ListView.IBaseListKeyImpOwner_SelectItem(index);
                }
                else
                {
                    _ListView.SetMarkerItem(evModel, suppressRefresh:false);
                    _ListView.IBaseListKeyImpOwner_SelectItem(index);
                    _ListView.ItemTemplate = new DataTemplate(typeof(EpgEventItemCell));
                    _ListView.SetMarkerItem(evModel, suppressRefresh:true);
                    _ListView.EnsureVisible(index, true, false);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A missing channel clears _RecordInterval. Otherwise an existing interval is updated for
        /// this channel's ID only; no interval is created here. OrigenalChannel is cast directly to
        /// Channel0. _ListView is read without a null check, so callers must ensure it is set.
        /// </summary>
        void UpdateRecordInterval()
        {
            EPG.Data.EpgChannel epgChannel = CurrentEpgChannel;

            if (epgChannel == null)
            {
                _RecordInterval = null;
                return;
            }

            List<BaseTypes.ChannelID> serviceIDs = new List<BaseTypes.ChannelID>();
            serviceIDs.Add(((BaseTypes.Channel0)epgChannel.OrigenalChannel).m_ID);

            if (_RecordInterval != null)
            {
                _RecordInterval.UpdateRecordIntervals(serviceIDs);
            }

            // Обновление маркеров
            if (_ListView._Items != null)
            {
                foreach (var item in _ListView._Items)
                {
                    EpgEventItemModel itemModel = item as EpgEventItemModel;

                    if (itemModel != null)
                    {
                        itemModel.UpdateRightMarkColor();
                    }
                }
            }


        }
    }
}
