/*
 * WPF layout renderer for NativeRelativeLayout that exposes background control through the
 * stack-layout interface. On attach it registers itself as the view's Renderer2, creates a
 * ViewBackgroundHelper over the native panel, and applies the view's background type with force.
 * Later background-type changes go through the same helper, while MySetBackgroundColor replaces
 * the panel background with a solid brush.
 */
using System.Windows;
using System.Windows.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;
using PriroRel.MyViews;
using PriroRel.WPF.Code;
using PriroRel.WPF.NativeViews.Helpers;

namespace PriroRel.WPF.NativeViews
{
    class NativeRelativeLayoutRenderer : LayoutRenderer, MyViews.NativeStackLayout.INativeStackLayout
    {

        NativeRelativeLayout _View;
        ViewBackgroundHelper _ViewBackgroundHelper;

        //***********************************************
        protected override void OnElementChanged(ElementChangedEventArgs<Layout> e)
        {
            base.OnElementChanged(e);

            var viewOld = e.OldElement;
            var viewNew = e.NewElement;

            if (viewNew != null)
            {
                _View = (NativeRelativeLayout)viewNew;
                _View.Renderer2 = this;

                {
                    // The helper is created only after base.OnElementChanged, since it needs the
                    // native Control.
                    _ViewBackgroundHelper = new ViewBackgroundHelper(Control, false, _View);
                    _ViewBackgroundHelper.UpdateBackgroundType(_View.MyBackgroundType, true);
                }
            }
        }



        //***********************************************
        public void MySetBackgroundColor(Xamarin.Forms.Color color)
        {
            Control.Background = new System.Windows.Media.SolidColorBrush(color.FormsColor2WPF());
        }


        //***********************************************
        public void UpdateBackgroundType(MyViews.NativeGradientBackground.EBackgroundType type, bool force)
        {
            _ViewBackgroundHelper.UpdateBackgroundType(type, force);
        }


        public bool CapturePointer(bool enable)
        {
            // Pointer capture is never taken by this layout; the call always reports false.
            return false;
        }

    }
}
