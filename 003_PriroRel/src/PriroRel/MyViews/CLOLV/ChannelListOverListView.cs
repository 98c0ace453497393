using System.Collections.Generic;
using BaseTypes;
using CPC.Loc;
using PriroRel.FtvAppWindows;
using UIC.ChannelList;
using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.MyViews.CLOLV
{
    /// <summary>
    /// The portable channel list: a list of ChannelCellView rows over ChannelItemModel items,
    /// one per node of the model, which gets the list's taps and keys.
    /// </summary>
    class ChannelListOverListView : MyListView, IChannelListView
    {
        /// <summary>
        /// The layout of the rows being made; each MyChannelLayout reads it as it is built.
        /// </summary>
        public static ChannelItemBaseModel.EMode _CreatingMode = ChannelItemBaseModel.EMode.Channels;

        /// <summary>
        /// Rows of one height, with one-line captions and descriptions; off, a row takes the
        /// lines its texts need.
        /// </summary>
        public static bool FIXED_ROW_HIEGHT = false;

        readonly ChannelListModel _Model;
        readonly List<ChannelItemModel> _Rows = new List<ChannelItemModel>();

        public ChannelListOverListView(ChannelListModel model) : base(model.ListStateAndBackground)
        {
            _Model = model;
            HasUnevenRows = !FIXED_ROW_HIEGHT;
            OnItemClick2 += (item, source) => _Model.Click(item, source);
            _FormsMyControlHelper.MyKeyPress = null;
            _FormsMyControlHelper.MyKeyPress += (object sender, UICKeyEventArgs args, ref bool handled) => handled = _Model.OnKeyPress(args);
            model.SetView(this);
        }

        #region IChannelListView

        /// <summary>
        /// With a description the rows are Channels rows (logo, name, programme on air and its
        /// progress, attribute icons); without, one-line Extension rows. No channel gives the
        /// "No channels" row.
        /// </summary>
        public void SetNodes2(ChannelListViewSetNodesParams p)
        {
            _Model.ChListLayoutCreatorParams.OnChangeLauout(p.LogoPresent, p.IsDescrPresent);
            _CreatingMode = p.IsDescrPresent ? ChannelItemBaseModel.EMode.Channels : ChannelItemBaseModel.EMode.Extension;
            ChannelItemBaseModel.SetLayoutMode(_CreatingMode);
            var cp = new ChannelItemBaseModel.CreateParams(_Model.ListStateAndBackground, _Model, _Model.ChListLayoutCreatorParams, _CreatingMode);

            _Rows.Clear();
            var items = new List<object>();
            for (int n = 0; n < _Model.GetItemCount(); n++)
            {
                var row = new ChannelItemModel(cp, _Model.GetNode(n));
                _Rows.Add(row);
                items.Add(row);
            }
            _Model.ListStateAndBackground.OnMarkedItem(null, false);
            if (items.Count == 0)
            {
                ItemTemplate = new DataTemplate(typeof(EmptyItemCell));
                items.Add(new EmptyListItemModel(this) { Caption = g.GetString("No channels") });
                SetItems(items, -1, true);
            }
            else
            {
                ItemTemplate = new DataTemplate(typeof(ChannelCellView));
                SetItems(items, -1);
            }
            if (p.Focusable)
                RequestFocus();
        }

        public int GetFocusedIndex()
        {
            return IBaseListKeyImpOwner_GetCurrentItemIndex();
        }

        public void MarkFocusedIndexValue(int index)
        {
            if (index >= 0 && index < _Rows.Count)
            {
                _Model.ListStateAndBackground.OnSelect(_Rows[index], true);
                SelectedItem = _Rows[index];
            }
            else
            {
                _Model.ListStateAndBackground.OnSelect(null, true);
                SelectedItem = null;
            }
        }

        public void ScrollToPosition2(int index, bool smooth, EEnsureVisibleMode evm)
        {
            if (index >= 0 && index < _Rows.Count)
                ScrollTo(_Rows[index], evm == EEnsureVisibleMode.Normal ? ScrollToPosition.MakeVisible : ScrollToPosition.Start, smooth);
        }

        public int GetPageUpDownCount()
        {
            return IBaseListKeyImpOwner_GetPageUpDownCount();
        }

        public void SetSpecialItemMark(int index)
        {
            _Model.ListStateAndBackground.OnMarkedItem(index >= 0 && index < _Rows.Count ? _Rows[index] : null, true);
        }

        public void RefreshGuideTimer()
        {
            foreach (ChannelItemModel row in _Rows)
                row.UpdateGuide();
        }

        public void UpdateChannelAttrs(ChList.Node node)
        {
            foreach (ChannelItemModel row in _Rows)
                if (node == null || row.Node == node)
                    row.UpdateAttrs();
        }

        public void UpdateChannelLogo(ChannelID id)
        {
            int index = _Model.Find(id);
            if (index >= 0 && index < _Rows.Count)
                _Rows[index].UpdateLogo();
        }

        public void RequestFocus()
        {
            (_Model.OwnerAppWindow as AppWindowForms).FocusManager.DoRequestFocus(this);
        }

        public void OnDestroy()
        {
            _Rows.Clear();
        }

        #endregion
    }
}
