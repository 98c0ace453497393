/*
 * WPF renderer for a Forms ScrollView that switches the native ScrollViewer to content
 * (item-based) scrolling, setting CanContentScroll each time a new element is attached and a
 * native control exists.
 */
using System.Windows;
using System.Windows.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;
using PriroRel.MyViews;

namespace PriroRel.WPF.NativeViews
{
    class CommonViewRenderer : ScrollViewRenderer
    {

        //***********************************************
        protected override void OnElementChanged(ElementChangedEventArgs<ScrollView> e)
        {
            base.OnElementChanged(e);

            var viewOld = e.OldElement;
            var view = e.NewElement;

            if (view != null && Control != null)
            {
                Control.CanContentScroll = true;
            }
        }
    }
}
