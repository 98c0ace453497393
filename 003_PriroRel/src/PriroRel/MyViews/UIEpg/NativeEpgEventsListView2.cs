using NoPCL;
using UIC;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.RightSide.UicEpg;
using UIC.UIElementModels;

namespace PriroRel.MyViews.UIEpg
{
    /// <summary>
    /// The view of an EPG list model drawn by a native list (NativeEpgEventsListView and its
    /// renderer): what the model asks goes to the native list while one is attached.
    /// </summary>
    class NativeEpgEventsListView2 : IEpgListView
    {
        public readonly EpgListModel _Model;
        readonly NativeEpgEventsListView _View;

        public NativeEpgEventsListView2(EpgListModel model)
        {
            _Model = model;
            _View = new NativeEpgEventsListView(this);
        }

        public object GetViewObject()
        {
            return _View;
        }

        public void DoRequestFocus()
        {
            _View.Renderer?.RequestFocus();
        }

        public BaseListKeyImp.IBaseListKeyImpOwner GetBaseListKeyImpOwnerOrNull()
        {
            return _View.Renderer;
        }

        public bool SetSelectedItem(int index, EEnsureVisibleMode evm)
        {
            return _View.Renderer != null && _View.Renderer.SetSelectedItem(index, evm);
        }

        /// <summary>
        /// The model keeps keyEvents for the keys it moves the list with; Up on the native list's
        /// first row stays the list's own, so nothing goes to the toolbar from here.
        /// </summary>
        public void InitToolbar(IUIKeyEvent keyEvents, SimpleEventHandler focusOnToolbar)
        {
        }

        public void RefreshList(bool isSearch)
        {
            _View.Renderer?.RefreshList();
        }

        public void OnBeforeDestroyView()
        {
            _View.Renderer = null;
        }
    }
}
