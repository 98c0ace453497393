using PriroRel.Code;
using PriroRel.FtvAppWindows;
using PriroRel.FtvAppWindows.AppHeaderTopMenu;
using PriroRel.MyViews;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.MenuModels;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// A context menu: a row per item. Choosing an item closes the menu (with the menus it was
    /// opened from) and runs the item's command; an item with a sub-menu opens it beside the row.
    /// Opened from a top menu bar item, the Left and Right keys open the bar's neighbouring menus.
    /// </summary>
    public class PopupMyContextMenu : PopupBaseDialog
    {
        readonly MyTopMenuBarItem _TopMenuItem;
        readonly double _BottomLimit;
        PopupMyContextMenu _ParentMenu;

        /// <summary>
        /// topMenuItem is the top menu bar item the menu belongs to, or null; the menu's top never
        /// goes above bottomLimit.
        /// </summary>
        public PopupMyContextMenu(AppWindow wnd, MyTopMenuBarItem topMenuItem, double bottomLimit)
            : base(wnd)
        {
            _TopMenuItem = topMenuItem;
            _BottomLimit = bottomLimit;
        }

        /// <summary>
        /// Opens the menu with its top left corner at x, y from the top left of v (of the window
        /// for a null v). An empty or null list shows nothing.
        /// </summary>
        public void Show(UicMenuItemList list, double x, double y, View v)
        {
            if (list == null || list.Count == 0)
                return;
            if (v != null)
            {
                Point p = (OwnerAppWindow as AppWindowForms).GetWindowPositionOrView(v);
                x += p.X;
                y += p.Y;
            }

            var rows = new StackLayout { Spacing = 0 };
            View first = null;
            foreach (UicMenuItem item in list)
            {
                UicMenuItem it = item;
                FocusableGrid row = null;
                row = CreateRow(it.Text, FtvPopupMenus.GetImageIDForMenuItem(it), false, it.IsSubMenu, () => OnItem(it, row));
                row._FormsMyControlHelper.MyKeyPress += (object sender, UICKeyEventArgs args, ref bool handled) => OnRowKey(it, row, args, ref handled);
                rows.Children.Add(row);
                if (first == null)
                    first = row;
            }

            var scroll = new ScrollView
            {
                Content = rows,
                HeightRequest = System.Math.Min(list.Count * UIC.Dimentions.ToolBarButtonSize, MaxListHeight)
            };
            if (ShowPopup(scroll, new Point(x, y), _BottomLimit))
                RequestFocus(first);
        }

        void OnItem(UicMenuItem item, View row)
        {
            if (bDisappearing)
                return;
            if (item.IsSubMenu)
            {
                OpenSubMenu(item, row);
                return;
            }
            // The whole chain of menus closes before the command runs, so a command that opens a
            // dialog opens it over the window, not over the menu.
            PopupDialogsManager.CloseAllOverThis(this);
            for (PopupMyContextMenu m = this; m != null; m = m._ParentMenu)
                m.Close();
            item.DoClick();
        }

        /// <summary>
        /// The sub-menu opens right of this menu at the row's height; one open before closes.
        /// </summary>
        void OpenSubMenu(UicMenuItem item, View row)
        {
            PopupDialogsManager.CloseAllOverThis(this);
            Rectangle frame = FrameBounds;
            Point p = (OwnerAppWindow as AppWindowForms).GetWindowPositionOrView(row);
            var sub = new PopupMyContextMenu(OwnerAppWindow, _TopMenuItem, 0) { _ParentMenu = this };
            sub.Show(item.DoOpeningEvent(), frame.Right, p.Y, null);
        }

        /// <summary>
        /// Right opens a row's sub-menu, else the top menu bar's next menu; Left closes a
        /// sub-menu, else opens the bar's previous menu.
        /// </summary>
        void OnRowKey(UicMenuItem item, View row, UICKeyEventArgs args, ref bool handled)
        {
            if (!args.bIsDown)
                return;
            if (args.UpdatedKey == MyKeycode.RIGHT)
            {
                if (item.IsSubMenu)
                {
                    OpenSubMenu(item, row);
                    handled = true;
                }
                else if (_TopMenuItem != null)
                    handled = _TopMenuItem.DoRight(true);
            }
            else if (args.UpdatedKey == MyKeycode.LEFT)
            {
                if (_ParentMenu != null)
                {
                    Close();
                    handled = true;
                }
                else if (_TopMenuItem != null)
                    handled = _TopMenuItem.DoLeft(true);
            }
        }
    }
}
