/*
 * Hosts a NativeEpgEventsListView as a native WpfEpgEventsListView with the same life cycle as the
 * channel-list renderer. On attach it creates the list, makes it the view's Renderer and the
 * native control, and builds a RendererNavigationHelper. It then registers itself as NavRenderer
 * and hands the helper to AfterFormsRendererInit. Detach clears the back-references, resets the
 * helper and destroys the list. No context menu is attached here.
 */
using Xamarin.Forms.Platform.WPF;
using Xamarin.Forms;
using PriroRel.MyViews.UIEpg;
using PriroRel.MyViews;
using PriroRel.WPF.NativeViews.Helpers;
using PriroRel.WPF.Code;
using System.Windows.Controls;


namespace PriroRel.WPF.NativeViews
{
    class NativeEpgEventsListViewRenderer : ViewRenderer<View, System.Windows.Controls.ListView>, MyViews.NativeChannelListView.INativeChannelListViewRenderer
    {
        public Renderers.NativeEpg.WpfEpgEventsListView _List;
        RendererNavigationHelper _Helper;
        NativeEpgEventsListView _View;

        //***********************************************
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            // The old element's links are cut and its list destroyed before the new element's list
            // is built.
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
                _View = (NativeEpgEventsListView)e.NewElement;
            
                _List = new Renderers.NativeEpg.WpfEpgEventsListView(_View);
            
                // Stretching vertically lets the event list fill the full height the Forms layout
                // gives it.
                _List.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                _View.Renderer = _List;
                
                SetNativeControl(_List);

                // The helper wraps the list after SetNativeControl and before
                // AfterFormsRendererInit, which needs it.
                _Helper = new PriroRel.WPF.NativeViews.Helpers.RendererNavigationHelper(_List, _View, _View._FormsMyControlHelper);

                _View.NavRenderer = this;


                _List.AfterFormsRendererInit(_Helper);
            }
        }


        public void INativeFocusAPI_OnFocusChanged(bool hasFocus)
        {
            _Helper.INativeFocusAPI_OnFocusChanged(hasFocus);

            if (_List != null)
            {
                // Focus is pushed into the list only when gained; a loss is only reported to the
                // list.
                if (hasFocus) _List.Focus();
                _List.MyOnFocusChanged(hasFocus);
            }
        }



        public Rectangle IMyFocusable_GetCurrentFocusRect()
        {
            return _View.Bounds;
        }
    }
}// namespace PriroRel.WPF.NativeViews
