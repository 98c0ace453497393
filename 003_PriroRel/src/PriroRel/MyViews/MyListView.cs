using System;
using System.Collections.Generic;
using NoPCL;
using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.UIElementModels;
using UIC.UIElementModels.List;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The program's list: its rows are list item models, flat or in day groups. The selection
    /// and the marked row live in the list state, which the rows' backgrounds follow. A tap
    /// selects a row and raises OnItemClick and OnItemClick2; the keys move the cursor (Up on
    /// the first row goes above the list, Left and Right to UIKeyEvent) and OK clicks.
    /// </summary>
    class MyListView : ListView, BaseListKeyImp.IBaseListKeyImpOwner, IListItemBaseModelClickReceiver
    {
        /// <summary>
        /// A row of the list. Its layout's background follows the row's model; _Caption, when the
        /// row sets one, shows the marked row's caption in the accent colour.
        /// </summary>
        public class ListItemViewCellBase : MyViewCell
        {
            protected Label _Caption;
            bool _bCaptionBound;

            /// <summary>
            /// Called by the row once its layout is built; with isFocusable the layout itself
            /// takes the focus.
            /// </summary>
            protected void AfterConstructor(View layout, bool isFocusable)
            {
                layout.SetBinding(VisualElement.BackgroundColorProperty, nameof(ListItemBaseModel.BackgroundColor));
                layout.IsTabStop = isFocusable;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                if (_Caption != null && !_bCaptionBound)
                {
                    _Caption.SetBinding(Label.TextColorProperty, nameof(ListItemBaseModel.CaptionColor));
                    _bCaptionBound = true;
                }
            }
        }

        /// <summary>
        /// The one row of an empty list, such as "No tasks"; it cannot be selected.
        /// </summary>
        public class EmptyListItemModel : ListItemBaseModel
        {
            public string Caption { get; set; }

            public EmptyListItemModel(MyListView owner) : base(owner.ListStateAndBackground, owner)
            {
            }

            public override string GetTextForWidth()
            {
                return Caption;
            }
        }

        public delegate bool ItemEnabledCheckedHandler(int index);

        public readonly ListStateAndBackground ListStateAndBackground;
        public FormsMyControlHelper _FormsMyControlHelper;

        /// <summary>
        /// Takes Left and Right, and Up on the first row when nothing is above the list.
        /// </summary>
        public IUIKeyEvent UIKeyEvent;

        public event Action<ListItemBaseModel> OnItemClick;
        public event Action<ListItemBaseModel, EClickSource> OnItemClick2;

        /// <summary>
        /// Asked whether the row at an index can be selected; every handler must agree.
        /// </summary>
        public event ItemEnabledCheckedHandler ItemEnabledChecked;

        /// <summary>
        /// Raised by Up on the first row: the focus goes to what stands above the list.
        /// </summary>
        public event SimpleEventHandler OnRequestFocusAbove;

        /// <summary>
        /// A list made without day headers shows the rows of SetGroups flat.
        /// </summary>
        public bool IsDayHeaders = true;

        List<object> _Items = new List<object>();
        List<object> _Groups;
        bool _bEmptyMode;

        public MyListView(ListStateAndBackground listStateOrNull) : base(ListViewCachingStrategy.RetainElement)
        {
            ListStateAndBackground = listStateOrNull ?? new ListStateAndBackground();
            BackgroundColor = MyColors.Transparent;
            SeparatorVisibility = SeparatorVisibility.None;
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent);
            _FormsMyControlHelper.MyKeyPress += OwnKeyPress;
            ItemTapped += OnItemTapped;
        }

        /// <summary>
        /// Shows items flat, with the row at selectedIndex selected (none for -1) and, with
        /// bScrollToSelected, scrolled into view. With bEmptyMode the rows are an empty list's
        /// text and cannot be selected.
        /// </summary>
        public void SetItems(List<object> items, int selectedIndex, bool bEmptyMode = false, bool bScrollToSelected = true)
        {
            _bEmptyMode = bEmptyMode;
            _Groups = null;
            _Items = items;
            IsGroupingEnabled = false;
            ItemsSource = items;
            ShowSelection(selectedIndex, bScrollToSelected);
        }

        /// <summary>
        /// Shows items in groups (each group a list of its rows with a header); the indexes are
        /// those of items.
        /// </summary>
        public void SetGroups(List<object> groups, List<object> items, int selectedIndex)
        {
            if (!IsDayHeaders)
            {
                SetItems(items, selectedIndex);
                return;
            }
            _bEmptyMode = false;
            _Groups = groups;
            _Items = items;
            IsGroupingEnabled = true;
            ItemsSource = groups;
            ShowSelection(selectedIndex, true);
        }

        void ShowSelection(int index, bool scroll)
        {
            if (index >= 0 && index < _Items.Count && IBaseListKeyImpOwner_IsEnabled(index))
            {
                Select(index);
                if (scroll)
                    ScrollToIndex(index, EEnsureVisibleMode.Normal);
            }
            else
            {
                ListStateAndBackground.OnSelect(null, true);
                SelectedItem = null;
            }
        }

        void Select(int index)
        {
            object item = _Items[index];
            ListStateAndBackground.OnSelect(item as ListItemBaseModel, true);
            SelectedItem = item;
        }

        void ScrollToIndex(int index, EEnsureVisibleMode evm)
        {
            object item = _Items[index];
            ScrollToPosition position = evm == EEnsureVisibleMode.Normal ? ScrollToPosition.MakeVisible : ScrollToPosition.Start;
            object group = _Groups?.Find(g => ((System.Collections.IList)g).Contains(item));
            if (group != null)
                ScrollTo(item, group, position, false);
            else
                ScrollTo(item, position, false);
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            int index = _Items.IndexOf(e.Item);
            if (index < 0 || !IBaseListKeyImpOwner_IsEnabled(index))
                return;
            Select(index);
            OnItemClickFromItem((ListItemBaseModel)e.Item, EClickSource.TouchScreen);
        }

        public void OnItemClickFromItem(ListItemBaseModel item, EClickSource source)
        {
            OnItemClick?.Invoke(item);
            OnItemClick2?.Invoke(item, source);
        }

        void OwnKeyPress(object sender, UICKeyEventArgs args, ref bool handled)
        {
            if (MyKeycodes.IsOKKey(args.UpdatedKey))
            {
                if (args.bIsDown && ListStateAndBackground.SelectedItem != null)
                    OnItemClickFromItem(ListStateAndBackground.SelectedItem, EClickSource.KeyPress);
                handled = true;
                return;
            }
            handled = new BaseListKeyImp(this).OnKeyPress(args, UIKeyEvent);
        }

        #region IBaseListKeyImpOwner

        public void IBaseListKeyImpOwner_SelectItem(int index, EEnsureVisibleMode evm)
        {
            if (index < 0 || index >= _Items.Count)
                return;
            Select(index);
            ScrollToIndex(index, evm);
        }

        public bool IBaseListKeyImpOwner_IsEnabled(int index)
        {
            if (_bEmptyMode || !(_Items[index] is ListItemBaseModel))
                return false;
            if (ItemEnabledChecked != null)
                foreach (ItemEnabledCheckedHandler h in ItemEnabledChecked.GetInvocationList())
                    if (!h(index))
                        return false;
            return true;
        }

        public bool IBaseListKeyImpOwner_IsBackButtonEnabled()
        {
            return OnRequestFocusAbove != null;
        }

        public void IBaseListKeyImpOwner_ToBackButton()
        {
            OnRequestFocusAbove?.Invoke();
        }

        public int IBaseListKeyImpOwner_GetItemCount()
        {
            return _Items.Count;
        }

        public int IBaseListKeyImpOwner_GetCurrentItemIndex()
        {
            return ListStateAndBackground.SelectedItem == null ? -1 : _Items.IndexOf(ListStateAndBackground.SelectedItem);
        }

        public int IBaseListKeyImpOwner_GetPageUpDownCount()
        {
            return 10;
        }

        #endregion
    }
}
