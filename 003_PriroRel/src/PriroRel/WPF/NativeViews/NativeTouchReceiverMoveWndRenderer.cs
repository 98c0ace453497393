using System.Windows;
using System.Windows.Controls;
using Xamarin.Forms.Platform.WPF;
using PriroRel.MyViews;

namespace PriroRel.WPF.NativeViews
{
    /// <summary>
    /// A drag area of the window: a left-button press on it moves the window. Its brush is all but
    /// transparent, as a window with a transparent user interface lets presses on fully
    /// transparent pixels through.
    /// </summary>
    class NativeTouchReceiverMoveWndRenderer : ViewRenderer<NativeTouchReceiverMoveWnd, Border>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<NativeTouchReceiverMoveWnd> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(new Border { Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(1, 0, 0, 0)) });
                Control.MouseLeftButtonDown += (s, a) => Window.GetWindow(Control).DragMove();
            }
        }
    }
}
