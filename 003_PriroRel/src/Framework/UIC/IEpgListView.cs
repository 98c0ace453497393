using NoPCL;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.UIElementModels;

namespace UIC
{
    /// <summary>
    /// The platform's view of an EPG list model: it shows the model's items and passes the
    /// user's selection, clicks and keys back to it.
    /// </summary>
    public interface IEpgListView
    {
        object GetViewObject();
        void DoRequestFocus();
        /// <summary>
        /// The list the model's keys move on; null while the view has no list yet.
        /// </summary>
        BaseListKeyImp.IBaseListKeyImpOwner GetBaseListKeyImpOwnerOrNull();
        /// <summary>
        /// False for a negative index, when nothing is selected.
        /// </summary>
        bool SetSelectedItem(int index, EEnsureVisibleMode evm);
        void InitToolbar(IUIKeyEvent keyEvents, SimpleEventHandler focusOnToolbar);
        /// <summary>
        /// Shows the model's items again; isSearch when they are a search's results.
        /// </summary>
        void RefreshList(bool isSearch);
        void OnBeforeDestroyView();
    }
}
