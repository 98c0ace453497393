/*
 * Adapts the EPG events list to the IEpgListView interface by wrapping a NativeEpgEventsListView2
 * built from the same EpgListModel. The constructor creates the inner view, subscribes to its two
 * click events and calls DoNow. After that, almost every member forwards straight to the inner
 * view. Clicks flow back the other way: both click handlers call the model's OnEpgEventClick, and
 * the second argument tells the model whether the click came through the right-mouse or long-click
 * path.
 */
using System;
using UIC;
using UIC.AppWindows;
using UIC.Epg;
using UIC.UIElemetModels;
using NoPCL;
using UiEpgEventsListView = PriroRel.UIEpg.BaseEpgEventsListView;

using Xamarin.Forms;
using EPG.Data;

namespace PriroRel.UIElements
{
    class EpgListView: IEpgListView
    {
        UiEpgEventsListView _EpgEventsListView;

        EpgListModel _Model;

        public EpgListView(EpgListModel model, IGroup group, bool forceShowDescription)
        {
            _Model = model;
	   
            // Day headers are always requested. Descriptions are shown when the global EPG grid
            // ShowDescription option or forceShowDescription is set.
            _EpgEventsListView = new PriroRel.MyViews.UIEPG.NativeEpgEventsListView2(model);
            _EpgEventsListView.OnCreate(true, OptionsElements.EpgGridSettings.ShowDescription || forceShowDescription);
            _EpgEventsListView.OnEventClick += new UiEpgEventsListView.ItemClickEventHandler(OnEpgEventClick);
            _EpgEventsListView.OnRightMouseOrLongClick += new UiEpgEventsListView.ItemClickEventHandler(OnEpgEventRightOrLongClick);

            _EpgEventsListView.DoNow();
        }

        public Object GetViewObject()
        {
            return _EpgEventsListView.GetViewObject();
        }

        public void InitToolbar(IUIKeyEvent keyEvents, SimpleEventHandler focusOnToolbar)
        {
            _EpgEventsListView.SetUIKeyEvent(keyEvents);
            _EpgEventsListView.SetRequestFocusOnToolBar(focusOnToolbar);
        }

        /// <summary>
        /// byKey is not forwarded; a plain click reaches the model with false, while the right or
        /// long click handler below passes true.
        /// </summary>
        public void OnEpgEventClick(EPG.Data.EpgEvent item, bool byKey)
        {
            _Model.OnEpgEventClick(item, false);
        }

        public void OnEpgEventRightOrLongClick(EPG.Data.EpgEvent item, bool byKey)
        {
            _Model.OnEpgEventClick(item, true);
        }

        public void OnBeforeDestroy()
        {
            _EpgEventsListView.OnBeforeDestroyView();
        }

        public void SetEventsList(EpgChannel epgChannel, bool isSearch)
        {
            _EpgEventsListView.SetEventsList(epgChannel, isSearch);
        }

        public bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return _EpgEventsListView.SendSimpleCommand(cmd);
        }

        public DateTime GetMarkerUtcTimeOrMin()
        {
            return _EpgEventsListView.GetMarkerUtcTimeOrMin();
        }

        public bool GotoUtcTime(DateTime utc, bool isFocus, bool nearIsGood)
        {
            return _EpgEventsListView.GotoUtcTime(utc, isFocus, nearIsGood);
        }

        /// <summary>
        /// Reads the inner view's _RecordInterval field directly instead of calling a method, so
        /// the caller gets whatever interval object that view currently holds.
        /// </summary>
        public SchedulerTimeIntervals GetRecordInterval()
        {
            return _EpgEventsListView._RecordInterval;
        }

        public bool IsArchive(EpgEvent ev)
        {
            return _EpgEventsListView.IsArchive(ev);
        }

        public EpgEvent GetCurrentEvent()
        {
            return _EpgEventsListView.GetCurrentEvent();
        }
    }
}
