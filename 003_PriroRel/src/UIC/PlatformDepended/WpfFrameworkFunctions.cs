/*
 * WPF implementations of framework hooks: native bitmaps become SkiaSharp bitmaps, and tooltips
 * are attached to the native WPF element behind a Xamarin.Forms view.
 */
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System;
using System.Windows.Media.Imaging;
using Xamarin.Forms;
using UIC.AppWindows;
using IVisualElementRenderer = Xamarin.Forms.Platform.WPF.IVisualElementRenderer;
using Xamarin.Forms.Platform.WPF;

namespace UIC.PlatformDepended
{
    public class WpfFrameworkFunctions : IFrameworkFunctions
    {
        public override object ConvertNativeBitmapToPlatform(BaseEngine.BitmapSubtitlesParams p)
        {
            // The native bitmap handle becomes a full-size WPF BitmapSource with no palette, and
            // then an SKBitmap.
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(p.NativeBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()).ToSKBitmap();
        }

        public override ToolTipHelper CreateToolTipHelper()
        {
            return new WPFToolTipHelper();
        }

        public class WPFToolTipHelper : ToolTipHelper
        {
            public override void SetText(object objView, string text)
            {
                // objView must be a Forms View, or the cast throws. Nothing happens until the view
                // has a renderer with a native element. Non-empty text sets the tooltip with zero
                // show delay, and null or empty text removes it.
                View view = (View)objView;
                var renderer = view.GetRenderer();
                if (renderer != null)
                {
                    var element = renderer.GetNativeElement();
                    if (element != null)
                    {
                        if (!string.IsNullOrEmpty(text))
                        {
                            System.Windows.Controls.ToolTipService.SetInitialShowDelay(element, 0);
                            DisplayState.DipToPixels(view.Width);
                            System.Windows.Controls.ToolTipService.SetToolTip(element, text);
                        }
                        else
                        {
                            System.Windows.Controls.ToolTipService.SetToolTip(element, null);
                        }
                    }

                }
            }
        }
    }
}
