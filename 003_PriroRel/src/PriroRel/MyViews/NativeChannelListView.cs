using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using UIC.ChannelList;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The place in the Forms page of a channel list that the platform's renderer draws as a
    /// native list; the model gets that list when the renderer sets Renderer.
    /// </summary>
    class NativeChannelListView : View
    {
        /// <summary>
        /// The renderer of a native list, which follows the view's focus.
        /// </summary>
        public interface INativeChannelListViewRenderer
        {
            void INativeFocusAPI_OnFocusChanged(bool hasFocus);
        }

        public readonly ChannelListModel _Model;
        public readonly FormsMyControlHelper _FormsMyControlHelper;
        public INativeChannelListViewRenderer NavRenderer;
        IChannelListView _Renderer;

        public NativeChannelListView(ChannelListModel model)
        {
            _Model = model;
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent);
            _FormsMyControlHelper.MyKeyPress += (object sender, UIC.Helpers.UICKeyEventArgs args, ref bool handled) => handled = _Model.OnKeyPress(args);
            Focused += (s, e) => NavRenderer?.INativeFocusAPI_OnFocusChanged(true);
            Unfocused += (s, e) => NavRenderer?.INativeFocusAPI_OnFocusChanged(false);
        }

        /// <summary>
        /// The native list; null while none is attached.
        /// </summary>
        public IChannelListView Renderer
        {
            get { return _Renderer; }
            set
            {
                _Renderer = value;
                _Model.SetView(value);
            }
        }
    }
}
