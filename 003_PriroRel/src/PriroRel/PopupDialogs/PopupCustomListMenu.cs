using System.Collections.Generic;
using PriroRel.MyViews;
using UIC.AppWindows;
using UIC.PlatformDepended;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// A list of texts to choose one from, centred over the window, with the current one marked
    /// and focused. Choosing closes the list and reports the index.
    /// </summary>
    public class PopupCustomListMenu : PopupBaseDialog
    {
        public PopupCustomListMenu(AppWindow wnd)
            : base(wnd)
        {
        }

        /// <summary>
        /// current is the index marked (-1 for none); id names the list among the window's
        /// views (its AutomationId). With notReturnFocusAfterSelect a choice leaves the focus
        /// where it is instead of giving it back to the view that had it.
        /// </summary>
        public void Show(List<string> list, int current, string caption, string id, SelectItemEventHandler onSelect, bool notReturnFocusAfterSelect)
        {
            AutomationId = id;
            var rows = new StackLayout { Spacing = 0 };
            View focus = null;
            for (int i = 0; i < list.Count; i++)
            {
                int index = i;
                FocusableGrid row = CreateRow(list[i], null, i == current, false, () =>
                {
                    if (bDisappearing)
                        return;
                    if (notReturnFocusAfterSelect)
                        CloseWithoutReturningFocus();
                    else
                        Close();
                    onSelect?.Invoke(index);
                });
                rows.Children.Add(row);
                if (i == current || focus == null)
                    focus = row;
            }
            if (ShowPopup(CreateList(caption, rows, list.Count, ListWidth), null) && focus != null)
                RequestFocus(focus);
        }
    }
}
