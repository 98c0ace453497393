/*
 * Hosts a NativeChannelListView as a native WpfChannelListView. On attach it builds the list from
 * the view's model, registers the list as the view's Renderer, and makes it the native control. It
 * then wraps list and view in a RendererNavigationHelper, registers itself as the view's
 * NavRenderer, and initializes the list with that helper. Last, it attaches the channel-list
 * context menu. On detach it clears both back-references, resets the helper and destroys the list.
 * Focus changes reach the helper first and then the list.
 */
using Xamarin.Forms.Platform.WPF;
using Xamarin.Forms;
using PriroRel.MyViews;
using PriroRel.WPF.NativeViews.Helpers;
using PriroRel.WPF.Code;
using System.Windows.Controls;

namespace PriroRel.WPF.NativeViews
{
    class NativeChannelListViewRenderer : ViewRenderer<View, System.Windows.Controls.ListView>, MyViews.NativeChannelListView.INativeChannelListViewRenderer
    {
        public Renderers.NativeChannelList.WpfChannelListView _List;
        RendererNavigationHelper _Helper;
        NativeChannelListView _View;

        //***********************************************
        public NativeChannelListViewRenderer()
        {
            
        }

        //***********************************************
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            // Teardown runs before the new element is set up, so a reused renderer never leaves
            // the old view pointing at a destroyed list.
            if (e.OldElement != null)
            {
                if (_View != null)
                {
                    _View.Renderer = null;
                    _View.NavRenderer = null;
                }

                if (_Helper != null)
                {
                    _Helper.ResetControl();
                }

                if (_List != null)
                {
                    _List.OnDestroy();
                    _List = null;
                }
            }

            if (e.NewElement != null)
            {
                _View = (NativeChannelListView)e.NewElement;
                _List = new Renderers.NativeChannelList.WpfChannelListView(_View._Model, _View);
                _View.Renderer = _List;

                // The list must already be the native control when the navigation helper is
                // created from it, and the helper must exist before AfterFormsRendererInit
                // receives it.
                SetNativeControl(_List);

                _Helper = new PriroRel.WPF.NativeViews.Helpers.RendererNavigationHelper(_List, _View, _View._FormsMyControlHelper);

                _View.NavRenderer = this;


                _List.AfterFormsRendererInit(_Helper);


                // The context menu takes the list both as its target and as a second argument,
                // together with the model's owner window.
                PriroRel.Code.FtvPopupMenus.SetChannelListContextMenu(_List, _List, _View._Model.OwnerAppWindow);

            }
        }


        public void INativeFocusAPI_OnFocusChanged(bool hasFocus)
        {
            _Helper.INativeFocusAPI_OnFocusChanged(hasFocus);

            if (_List != null)
            {
                // Keyboard focus is moved into the list only on gaining focus; on losing it the
                // list is just notified.
                if (hasFocus) _List.Focus();
                _List.MyOnFocusChanged(hasFocus);
            }
        }


        public Rectangle IMyFocusable_GetCurrentFocusRect()
        {
            // The focus rectangle is the Forms view's layout bounds, not the native control's.
            return _View.Bounds;
        }



        //**********************************
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}// namespace PriroRel.WPF.NativeViews
