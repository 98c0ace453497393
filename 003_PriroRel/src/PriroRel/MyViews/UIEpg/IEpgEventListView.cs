using UIC.Helpers;
using UIC.UIElementModels;

namespace PriroRel.MyViews.UIEpg
{
    /// <summary>
    /// The native list of an EPG list that a platform renderer makes: it shows the model's items
    /// and moves its cursor for the model's keys.
    /// </summary>
    interface IEpgEventListView : BaseListKeyImp.IBaseListKeyImpOwner
    {
        void RefreshList();
        bool SetSelectedItem(int index, EEnsureVisibleMode evm);
        void RequestFocus();
    }
}
