using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;

namespace UIC.UIElementModels
{
    /// <summary>
    /// Moves a list's cursor with the remote control's keys: Up and Down to the next item that
    /// can be selected, Page Up and Page Down by a page; Up on the first item goes to the back
    /// button or above the list; Left and Right go to the key receiver beside the list.
    /// </summary>
    public class BaseListKeyImp
    {
        public interface IBaseListKeyImpOwner
        {
            void IBaseListKeyImpOwner_SelectItem(int index, EEnsureVisibleMode evm);
            bool IBaseListKeyImpOwner_IsEnabled(int index);
            bool IBaseListKeyImpOwner_IsBackButtonEnabled();
            void IBaseListKeyImpOwner_ToBackButton();
            int IBaseListKeyImpOwner_GetItemCount();
            /// <summary>
            /// -1 when no item is selected.
            /// </summary>
            int IBaseListKeyImpOwner_GetCurrentItemIndex();
            int IBaseListKeyImpOwner_GetPageUpDownCount();
        }

        readonly IBaseListKeyImpOwner _Owner;

        public BaseListKeyImp(IBaseListKeyImpOwner owner)
        {
            _Owner = owner;
        }

        /// <summary>
        /// Acts on keys going down; true when the key was used.
        /// </summary>
        public bool OnKeyPress(UICKeyEventArgs args, IUIKeyEvent keyEventsOrNull)
        {
            if (!args.bIsDown)
                return false;
            int count = _Owner.IBaseListKeyImpOwner_GetItemCount();
            int current = _Owner.IBaseListKeyImpOwner_GetCurrentItemIndex();
            switch (args.UpdatedKey)
            {
                case MyKeycode.DPAD_DOWN:
                    return Select(FindEnabled(current + 1, 1, count), count);
                case MyKeycode.PAGE_DOWN:
                    return Select(FindEnabled(System.Math.Min(current + _Owner.IBaseListKeyImpOwner_GetPageUpDownCount(), count - 1), -1, count), count);
                case MyKeycode.PAGE_UP:
                    return Select(FindEnabled(System.Math.Max(current - _Owner.IBaseListKeyImpOwner_GetPageUpDownCount(), 0), 1, count), count);
                case MyKeycode.DPAD_UP:
                    if (Select(FindEnabled(current - 1, -1, count), count))
                        return true;
                    if (_Owner.IBaseListKeyImpOwner_IsBackButtonEnabled())
                    {
                        _Owner.IBaseListKeyImpOwner_ToBackButton();
                        return true;
                    }
                    if (keyEventsOrNull != null)
                    {
                        keyEventsOrNull.IUIKeyEvent_OnFocus();
                        return true;
                    }
                    return false;
                case MyKeycode.DPAD_LEFT:
                    keyEventsOrNull?.IUIKeyEvent_OnLeft();
                    return keyEventsOrNull != null;
                case MyKeycode.DPAD_RIGHT:
                    keyEventsOrNull?.IUIKeyEvent_OnRight();
                    return keyEventsOrNull != null;
            }
            return false;
        }

        /// <summary>
        /// The first item from index on in direction step that can be selected, or -1.
        /// </summary>
        int FindEnabled(int index, int step, int count)
        {
            for (int i = index; i >= 0 && i < count; i += step)
                if (_Owner.IBaseListKeyImpOwner_IsEnabled(i))
                    return i;
            return -1;
        }

        bool Select(int index, int count)
        {
            if (index < 0 || index >= count)
                return false;
            _Owner.IBaseListKeyImpOwner_SelectItem(index, EEnsureVisibleMode.Normal);
            return true;
        }
    }
}
