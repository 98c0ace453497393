using System.Collections.Generic;
using System.Threading;
using BaseEngine;
using BaseTypes;
using CPC.Engines;
using CPC.PlatformDepended;
using CPC.Scheduler;
using Tools.ChLogos;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.MenuModels;
using UIC.UIElementModels;
using UIC.UIElementModels.List;

namespace UIC.ChannelList
{
    /// <summary>
    /// The list of the TV engine's channels: a tap (or OK) plays the channel, a long press or
    /// the right button opens the channel menu; the channel playing is marked and its row's
    /// attributes follow its recording; the rows read their programme on air again every
    /// GuideRefreshSeconds. The platform's view comes from the factory.
    /// </summary>
    public class ChannelListModel : IListItemBaseModelClickReceiver
    {
        public static int GuideRefreshSeconds = 30;

        public readonly AppWindow OwnerAppWindow;
        public readonly ListStateAndBackground ListStateAndBackground = new ListStateAndBackground();
        public readonly ChListLayoutCreatorParams ChListLayoutCreatorParams = new ChListLayoutCreatorParams();

        /// <summary>
        /// Columns of the list; with more than one the channels show as logos in a grid.
        /// </summary>
        public int _ColumnMode = 1;

        readonly object _ViewObject;
        IChannelListView _View;
        List<ChList.Node> _Nodes = new List<ChList.Node>();
        readonly Timer _GuideTimer;

        public ChannelListModel(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
            CurrentChannelStore.CurrentChannelChanged += OnCurrentChannelChanged;
            StaticEngineEvents.UpdateRecordState += OnUpdateRecordState;
            ExchangeHub.LogosDownloader.OnUpdateChLogoEvent += OnUpdateChLogo;
            _GuideTimer = new Timer(s => Sync.UIRunAsync(() => _View?.RefreshGuideTimer()), null, GuideRefreshSeconds * 1000, GuideRefreshSeconds * 1000);
            _ViewObject = UIElementModelsViewCreator.Factory.CreateChannelListView(this);
        }

        public object GetViewObject()
        {
            return _ViewObject;
        }

        /// <summary>
        /// The platform's list, once it has one: it gets the engine's channels, with the one
        /// playing marked and under the cursor.
        /// </summary>
        public void SetView(IChannelListView view)
        {
            _View = view;
            if (view == null)
                return;
            _Nodes = new List<ChList.Node>(Main.Nodes);
            view.SetNodes2(new ChannelListViewSetNodesParams
            {
                LogoStyle = ETreeLayoutStyle.MarkPlaying,
                LogoPresent = ChListLayoutCreatorParams.LogoPresent,
                IsDescrPresent = ChListLayoutCreatorParams.DescrPresent,
                Focusable = false
            });
            int current = FindCurrent();
            view.SetSpecialItemMark(current);
            if (current >= 0)
            {
                view.MarkFocusedIndexValue(current);
                view.ScrollToPosition2(current, false, EEnsureVisibleMode.Normal);
            }
        }

        public int GetItemCount()
        {
            return _Nodes.Count;
        }

        public ChList.Node GetNode(int n)
        {
            return _Nodes[n];
        }

        /// <summary>
        /// The index of the channel's row, or -1.
        /// </summary>
        public int Find(ChannelID id)
        {
            return _Nodes.FindIndex(n => n.Channel != null && n.Channel.m_ID.CompareIDes(id) == 0);
        }

        int FindCurrent()
        {
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            return ch == null ? -1 : Find(ch.m_ID);
        }

        public void Click(ListItemBaseModel item, EClickSource source)
        {
            var model = item as ChannelItemBaseModel;
            if (model == null || model.Node.Channel == null)
                return;
            ListStateAndBackground.OnSelect(model, true);
            if (source == EClickSource.LongTouch || source == EClickSource.LongKeyPress || source == EClickSource.RightMouseButton)
                OwnerAppWindow.LeftSideManager.MenuMode = EMenuMode.eTvChannelsPanelMenu;
            else
                Main.PlayChannel(model.Node.Channel);
        }

        public void OnItemClickFromItem(ListItemBaseModel item, EClickSource source)
        {
            Click(item, source);
        }

        /// <summary>
        /// OK plays the channel under the cursor (held long, it opens the menu when it goes up);
        /// Up, Down, Page Up and Page Down move the cursor.
        /// </summary>
        public bool OnKeyPress(UICKeyEventArgs args)
        {
            if (_View == null)
                return false;
            if (MyKeycodes.IsOKKey(args.UpdatedKey))
            {
                if (args.bIsDown)
                    Click(ListStateAndBackground.SelectedItem, EClickSource.KeyPress);
                else if (args.bIsLongPress)
                    Click(ListStateAndBackground.SelectedItem, EClickSource.LongKeyPress);
                return true;
            }
            if (!args.bIsDown)
                return false;
            int step;
            switch (args.UpdatedKey)
            {
                case MyKeycode.DPAD_DOWN: step = 1; break;
                case MyKeycode.DPAD_UP: step = -1; break;
                case MyKeycode.PAGE_DOWN: step = _View.GetPageUpDownCount(); break;
                case MyKeycode.PAGE_UP: step = -_View.GetPageUpDownCount(); break;
                default: return false;
            }
            int count = GetItemCount();
            if (count == 0)
                return false;
            int index = System.Math.Min(count - 1, System.Math.Max(0, _View.GetFocusedIndex() + step));
            _View.MarkFocusedIndexValue(index);
            _View.ScrollToPosition2(index, true, EEnsureVisibleMode.Normal);
            return true;
        }

        void OnCurrentChannelChanged(SetChannelParams p)
        {
            Sync.UIRunAsync(() => _View?.SetSpecialItemMark(FindCurrent()));
        }

        void OnUpdateRecordState(RecordProcessID recID, ERecordUpdateType state, string fname, ESchedulerCommand finishComand)
        {
            Sync.UIRunAsync(() => _View?.UpdateChannelAttrs(null));
        }

        void OnUpdateChLogo(ChannelID id, object tag, string fnameOrNull)
        {
            Sync.UIRunAsync(() => _View?.UpdateChannelLogo(id));
        }

        public void OnDestroy()
        {
            _GuideTimer.Dispose();
            CurrentChannelStore.CurrentChannelChanged -= OnCurrentChannelChanged;
            StaticEngineEvents.UpdateRecordState -= OnUpdateRecordState;
            ExchangeHub.LogosDownloader.OnUpdateChLogoEvent -= OnUpdateChLogo;
            _View?.OnDestroy();
            _View = null;
        }
    }
}
