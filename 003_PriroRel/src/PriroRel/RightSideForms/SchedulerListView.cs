/*
 * Shows scheduler tasks as a list grouped by the local day of their start, or a single placeholder
 * row when there are none. Each task is wrapped in a SchedulerItemModel, and SchedulerItemCell
 * binds its Time, Duration and Caption properties. OnUpdateList handles scheduler list changes: it
 * moves to the UI thread, rebuilds the list under a lock on this instance and reports whether any
 * tasks exist. OnBeforeDestoryView clears the list view under the same lock, so a refresh that
 * arrives after teardown does nothing. Clicking a task opens a popup dialog whose mode depends on
 * the task type.
 */
using CPC.Loc;
using CPC.Scheduler;
using System;
using System.Collections.Generic;
using Tools;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.UIElementModels.List;
using Xamarin.Forms;
using PriroRel.MyViews.UIEpg;
using UIC.RightSide;
using static PriroRel.MyViews.UIEpg.BaseDaysGroupedListView;
using static PriroRel.MyViews.MyListView;

namespace PriroRel.RightSideForms
{
    /// <summary>
    /// Uses the day-grouped list base and its _ListView, which OnCreate builds.
    /// </summary>
    class SchedulerListView : BaseDaysGroupedListView
    {

        private List<SchedulerItem> _Items = new List<SchedulerItem>();

        public SchedulerListView(AppWindow w) : base(w)
        {
        }
        /// <summary>
        /// Row model for one task; _Item is the scheduler item it displays.
        /// </summary>
        public class SchedulerItemModel : FTVListItemModelBase
        {
            public SchedulerItem _Item;

            public string Time
            {
                get
                {
                    // The start is stored in UTC; it is converted to local time and only the time
                    // of day is shown, because the day appears in the group header.
                    return Tools.TimeFormat.LongTimeStringLocal(_Item.m_UtcStartTime.ToLocalTime().TimeOfDay);
                }
            }
            public string Duration
            {
                get
                {
                    return Tools.TimeFormat.LongTimeStringLocal(_Item.m_Duration);
                }
            }
            /// <summary>
            /// Channel caption, or the localized "Unknown" when the channel is not found, then the
            /// provider caption in brackets if a provider matches the device ID, then the localized
            /// error suffix when the last execution result is negative: channel X, provider P and
            /// result -1 give "X [P] - ..." with the error text.
            /// </summary>
            public string Caption
            {
                get
                {
                    BaseTypes.Channel0 ch = ChList.ChannelList._m.FindChannel(_Item.m_ChannelID);
                    string s = "";
                    if (_Item.m_LastExecuteResult < 0)
                        s = " - " + g.GetString("Task execution error");
                    string caption = ch == null ? g.GetString("Unknown") : ch.m_Caption;
                    Providers.Provider p = Providers.ProvidersManager._m.FindProviderForDeviceID(_Item.m_ChannelID.m_DevID);
                    if (p != null)
                    {
                        caption += String.Format(" [{0}]", p.GetCaption());
                    }
                    return caption + s;
                }
            }

            public override string GetTextForWidth()
            {
                return Caption;
            }

            public SchedulerItemModel(ListStateAndBackground own, IListItemBaseModelClickReceiver cr, SchedulerItem it) : base(own, cr)
            {
                _Item = it;
            }
            /// <summary>
            /// Identity comparison, so two models for the same task count as different and each
            /// refresh yields new items.
            /// </summary>
            public override bool IsSame(ListItemBaseModel p)
            {
                return (p == this);
            }

        }
        /// <summary>
        /// Horizontal row with time, duration and caption labels bound by property name to
        /// SchedulerItemModel.
        /// </summary>
        public class SchedulerItemCell : ListItemViewCellBase
        {
            StackLayout _Mark = new StackLayout();
            public SchedulerItemCell()
            {
                FocusableStackLayout layout = new FocusableStackLayout(true) { Orientation = StackOrientation.Horizontal };
                CaptionLabel timeLabel = new CaptionLabel();

                timeLabel.MinimumWidthRequest = Dimentions.TextBoxShortWidth;
                timeLabel.Margin = new Thickness(Dimentions.LeftRightBorder, 0, Dimentions.LeftRightBorder, 0);

                layout.Children.Add(timeLabel);

                CaptionLabel durationLabel = new CaptionLabel();
                durationLabel.MinimumWidthRequest = Dimentions.TextBoxShortWidth;
                durationLabel.Margin = new Thickness(0, 0, Dimentions.LabelLeft, 0);




                layout.Children.Add(durationLabel);

                CaptionLabel captionLabel = new CaptionLabel();
                layout.Children.Add(captionLabel);


                timeLabel.SetBinding(Label.TextProperty, new Binding(nameof(SchedulerItemModel.Time)));
                durationLabel.SetBinding(Label.TextProperty, new Binding(nameof(SchedulerItemModel.Duration)));
                captionLabel.SetBinding(Label.TextProperty, new Binding(nameof(SchedulerItemModel.Caption)));

                AfterConstructor(layout, false);

                View = layout;
            }

        }
        /// <summary>
        /// The click handler is attached after the base call, because that call creates _ListView.
        /// </summary>
        public override View OnCreate(bool isNeedDayHeaders, ListStateAndBackground listStateOrNull)
        {
            View view = base.OnCreate(isNeedDayHeaders, listStateOrNull);
            _ListView.OnItemClick += OnClick;
            return view;
        }

        /// <summary>
        /// Clicks on other items, such as the empty placeholder, are ignored; change-channel tasks
        /// open the channel item dialog and all other types open the process command dialog, with
        /// the task as the object parameter.
        /// </summary>
        void OnClick(ListItemBaseModel item)
        {
            if (!(item is SchedulerItemModel si))
                return;
            DlgPanelInitParams pr = new DlgPanelInitParams();
            pr.ObjectParam = si._Item;
            pr.BoolParam = false;
            AppWindowsManager.DefaultDialogWindow.RaisePopupDlgPanel(si._Item.m_Type == EType.eChangeChannel ? ELeftSideMode.eSchedulerChannelItem : ELeftSideMode.eSchedulerProcessCmdItem, pr);

        }

        /// <summary>
        /// Takes the same lock as OnUpdateList so that the list view cannot be cleared in the
        /// middle of a refresh.
        /// </summary>
        public void OnBeforeDestoryView()
        {
            lock (this)
            {
                _ListView = null;
            }
        }
        /// <summary>
        /// Can be raised from any thread; the work runs later on the UI thread, so the null check
        /// inside covers a teardown that happens between the event and its execution.
        /// </summary>
        public void OnUpdateList(object sender, EventArgs args)
        {
            CPC.PlatformDepended.Sync.UIRunAsync(() =>
            {
                lock (this)
                {
                    if( (_ListView != null))
                    {
                        int count = RefreshList();
                        // eHasTask is sent when at least one task exists, otherwise
                        // eNeedDisableBind.
                        OwnerAppWindow.IUIMainApi_SendSimpleCommand( count>0 ? EUICSimpleCommands.eHasTask : EUICSimpleCommands.eNeedDisableBind) ;
                    }
                }
            });
        }
        /// <summary>
        /// Returns the scheduler's task count. A new day group starts each time a task's local date
        /// differs from the previous task's date; tasks on day A, day A, day B give two groups
        /// holding 2 and 1 items.
        /// </summary>
        int RefreshList()
        {
            int count = 0;

            if (_ListView != null)
            {

                int current = 0;
                var sc = CPCScheduler._m.GetList();
                count = sc.Count;
                // grouped holds the day header models, each with its tasks added, and items is the
                // flat list of all task models.
                List<object> grouped = new List<object>();
                List<object> items = new List<object>();
                if ((sc != null) && (sc.Count > 0))
                {
                    var current_day = sc[0].m_UtcStartTime.ToLocalTime().Date;
                    EpgEventDayModel dayEpg = new EpgEventDayModel(current_day);
                    grouped.Add(dayEpg);

                    foreach (var task in sc)
                    {
                        DateTime newday = task.m_UtcStartTime.ToLocalTime().Date;
                        if (newday != current_day)
                        {
                            current_day = newday;
                            dayEpg = new EpgEventDayModel(current_day);
                            grouped.Add(dayEpg);
                        }

                        SchedulerItemModel itemModel = new SchedulerItemModel(_ListView.ListStateAndBackground, _ListView, task);
                        dayEpg.Add(itemModel);
                        items.Add(itemModel);
                    }
                }
                // No tasks: grouping is turned off, the template switches to the empty cell and
                // one placeholder is shown with no selected index.
                if (items.Count == 0)
                {
                    _ListView.IsGroupingEnabled = false;
                    EmptyListItemModel empty = new EmptyListItemModel(_ListView) { Caption = g.GetString("No tasks") };
                    List<object> items1 = new List<object>();
                    items1.Add(empty);

                    _ListView.ItemTemplate = new DataTemplate(typeof(MyViews.EmptyItemCell));
                    _ListView.SetItems(items1, -1);
                }

                else
                {
                    // Templates are set on every refresh because the empty branch may have
                    // replaced them.
                    _ListView.IsGroupingEnabled = true;
                    _ListView.ItemTemplate = new DataTemplate(typeof(SchedulerItemCell));
                    _ListView.GroupHeaderTemplate = new DataTemplate(typeof(MyViews.UIEpg.BaseDaysGroupedListView.EpgEventDayCell));
                    _ListView.SetGroups(grouped, items, current);
                }
                // current is still 0 at this point, so the first row is selected, with the list
                // preferring to scroll it to the top.
                if(current >= 0)
                {
                    _ListView.IBaseListKeyImpOwner_SelectItem(current, EEnsureVisibleMode.ePreferablyTopStrategy);
                }
            }
            return count;
        }
    }
}
