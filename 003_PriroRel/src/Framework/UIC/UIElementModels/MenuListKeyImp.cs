using System.Collections.Generic;
using UIC.Actions;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.Helpers;
using Xamarin.Forms;

namespace UIC.UIElementModels
{
    /// <summary>
    /// The keys on a page of the menu: the arrows move the selection over the page's visible
    /// elements and then its buttons, Enter taps the selected one, and Left goes back where the
    /// page wants it.
    /// </summary>
    public class MenuListKeyImp
    {
        private IGroup _Items;
        private View _Buttons;
        private readonly bool _bCyclic;
        private readonly bool _bHorizontal;
        private readonly bool _bLeftToBack;
        private readonly AppWindow _Wnd;

        /// <summary>
        /// -1 while nothing is selected.
        /// </summary>
        public int SelectedIndex { get; private set; } = -1;

        /// <summary>
        /// bCyclic: moving past the last element selects the first and back. bHorizontal: the
        /// elements go from left to right, so Left and Right move instead of Up and Down.
        /// </summary>
        public MenuListKeyImp(IGroup items, bool bCyclic, bool bHorizontal, View buttons, bool leftKeyGoesBack, AppWindow wnd)
        {
            _Items = items;
            _bCyclic = bCyclic;
            _bHorizontal = bHorizontal;
            _Buttons = buttons;
            _bLeftToBack = leftKeyGoesBack;
            _Wnd = wnd;
        }

        private List<View> GetItems()
        {
            var res = new List<View>();
            if (_Items != null)
                for (int i = 0; i < _Items.GetChildCount(); i++)
                {
                    var v = _Items.IGroup_GetChild(i) as View;
                    if (v != null && v.IsVisible && v != _Buttons)
                        res.Add(v);
                }
            var buttons = _Buttons as Layout<View>;
            if (buttons != null)
                foreach (var v in buttons.Children)
                    if (v.IsVisible)
                        res.Add(v);
            return res;
        }

        public int IBaseListKeyImpOwner_GetItemCount()
        {
            return GetItems().Count;
        }

        public void IBaseListKeyImpOwner_SelectItem(int index, EEnsureVisibleMode mode)
        {
            var items = GetItems();
            if (index < 0 || index >= items.Count)
                return;
            SelectedIndex = index;
            items[index].Focus();
        }

        public void GotoLastItem()
        {
            IBaseListKeyImpOwner_SelectItem(IBaseListKeyImpOwner_GetItemCount() - 1, EEnsureVisibleMode.Normal);
        }

        /// <summary>
        /// The page's elements or buttons changed.
        /// </summary>
        public void Update(IGroup items, View buttons)
        {
            _Items = items;
            _Buttons = buttons;
            if (SelectedIndex >= IBaseListKeyImpOwner_GetItemCount())
                SelectedIndex = -1;
        }

        /// <summary>
        /// True when the key was used.
        /// </summary>
        public bool OnKeyDown(MyKeycode key)
        {
            MyKeycode next = _bHorizontal ? MyKeycode.DPAD_RIGHT : MyKeycode.DPAD_DOWN;
            MyKeycode prev = _bHorizontal ? MyKeycode.DPAD_LEFT : MyKeycode.DPAD_UP;
            int count = IBaseListKeyImpOwner_GetItemCount();
            if (key == next || key == prev)
            {
                if (count == 0)
                    return false;
                int i = SelectedIndex + (key == next ? 1 : -1);
                if (SelectedIndex < 0)
                    i = key == next ? 0 : count - 1;
                if (i < 0 || i >= count)
                {
                    if (!_bCyclic)
                        return false;
                    i = (i + count) % count;
                }
                IBaseListKeyImpOwner_SelectItem(i, EEnsureVisibleMode.Normal);
                return true;
            }
            if (key == MyKeycode.DPAD_LEFT && _bLeftToBack)
            {
                _Wnd.IUIMainApi_Back(EBackType.Normal, ELeftSideDialogButton.Back);
                return true;
            }
            if (key == MyKeycode.ENTER && SelectedIndex >= 0 && SelectedIndex < count)
            {
                View v = GetItems()[SelectedIndex];
                foreach (var g in v.GestureRecognizers)
                    (g as TapGestureRecognizer)?.SendTapped(v);
                return true;
            }
            return false;
        }

        public void OnDestroy()
        {
            _Items = null;
            _Buttons = null;
            SelectedIndex = -1;
        }
    }
}
