using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using UIC.Helpers;
using UIC.RightSide.UicEpg;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.MyViews.UIEpg
{
    /// <summary>
    /// The place in the Forms page of an EPG list that the platform's renderer draws as a native
    /// list; the list shows the model's items once the renderer sets Renderer.
    /// </summary>
    class NativeEpgEventsListView : View
    {
        public readonly NativeEpgEventsListView2 _FormsView;
        public readonly FormsMyControlHelper _FormsMyControlHelper;
        public NativeChannelListView.INativeChannelListViewRenderer NavRenderer;
        IEpgEventListView _Renderer;

        public NativeEpgEventsListView(NativeEpgEventsListView2 formsView)
        {
            _FormsView = formsView;
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent);
            _FormsMyControlHelper.MyKeyPress += (object sender, UICKeyEventArgs args, ref bool handled) => handled = Model.OnKeyPress(args);
            Focused += (s, e) => NavRenderer?.INativeFocusAPI_OnFocusChanged(true);
            Unfocused += (s, e) => NavRenderer?.INativeFocusAPI_OnFocusChanged(false);
        }

        public EpgListModel Model { get { return _FormsView._Model; } }

        /// <summary>
        /// The native list; null while none is attached. A new one shows the model's items.
        /// </summary>
        public IEpgEventListView Renderer
        {
            get { return _Renderer; }
            set
            {
                _Renderer = value;
                _Renderer?.RefreshList();
            }
        }
    }
}
