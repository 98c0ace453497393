/*
 * Renders a spectrum view as a WPF Image by drawing bars into a DrawingGroup and setting it as the
 * image source. OnElementChanged turns the engine's spectrum feed on or off as views attach and
 * detach, hands the view this renderer, and redraws on each size change. MyInvalidate draws one
 * bar and one peak marker per entry.
 */
using CPC.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xamarin.Forms.Platform.WPF;
using XamarinForms = Xamarin.Forms;
using WPF = System.Windows;

namespace PriroRel.WPF.NativeViews
{
    class NativeSpectrumViewRenderer : ViewRenderer<XamarinForms.View, Image>, MyViews.NativeSpectrumView.INativeSpectrumView
    {
        Color _Color;
        Color _MaxColor;
        MyViews.NativeSpectrumView _View;

        int _MaxLevelBarHeight;
        double _SpectrumRectsHeight;

        public NativeSpectrumViewRenderer ()
        {
            // Converted once: the pixel height of the peak marker drawn above each bar.
            _MaxLevelBarHeight = (int)DisplayState.DipToPixels (4);
            _SpectrumRectsHeight = DisplayState.DipToPixels (10);
            _Color = _MaxColor = Code.WpfFunctions.FormsColor2WPF (ProgSharedRes.MyColors.SecondColor);           
        }

        protected override void OnElementChanged(ElementChangedEventArgs<XamarinForms.View> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // Unsubscribing the old view stops it from triggering redraws after it is
                // detached.
                _View.SizeChanged -= P_SizeChanged;
                BaseEngine.Graph.ApSpecterEnable(false);
            }
            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new Image());
                    // Fill stretches the drawing to the control, which is why MyInvalidate fixes
                    // the drawing's bounds.
                    Control.Stretch = Stretch.Fill;
                }

                BaseEngine.Graph.ApSpecterEnable(true);

                _View = (MyViews.NativeSpectrumView)e.NewElement;

                _View.Renderer = this;

                _View.SizeChanged += P_SizeChanged;

            }
        }

        void P_SizeChanged (object sender, EventArgs e)
        {
            MyInvalidate();
        }

        public void MyInvalidate()
        {
            // Nothing is drawn until the view has a positive width, as before first layout.
            if (_View.Width <= 0)
            {
                return;
            }

            double left = 0;
            double top = 0;
            double right = _View.Width - 1;
            double bottom = _View.Height - 1;

            DrawingGroup dg = new DrawingGroup();
            using (DrawingContext dc = dg.Open())
            {
                try
                {
                    // This transparent outline covers the whole area, so the drawing's bounds stay
                    // the full view instead of shrinking to the bars, which Fill would then
                    // stretch.
                    dc.DrawRectangle(null, new Pen(Brushes.Transparent, 1), new Rect(0, 0, right, bottom));

                    var barPen = new Pen(new SolidColorBrush(_Color), 1);

                    var spectrVLocal = _View._SpectrValues;

                    if (spectrVLocal != null && spectrVLocal.Length > 0)
                    {
                        double bottom0 = bottom - top + top;  // к нижнему краю

                        // Each value gets an equal slot with a centred bar 70% wide: width 101 and
                        // 10 values give right 100, slot 10, bar 7, x0 = 10x + 1.5.
                        double rectWdith = (right - left) / spectrVLocal.Length;
                        double rectW = rectWdith * 0.7f;

                        for (int x = _View._SpectrValues.Length - 1; x >= 0; x--)
                        {
                            double x0 = (rectWdith * x) + ((rectWdith - rectW) / 2);

                            double i = spectrVLocal[x];
                            if (i > 0)
                            {
                                // Values are heights measured up from the bottom edge; zero or
                                // negative draws nothing.
                                dc.DrawRectangle(barPen.Brush, barPen, new Rect(x0, bottom0 - i, rectW, i));
                            }

                            // The marker sits just above the stored maximum; maxima of 1 or less
                            // are skipped.
                            if (_View._MaximumLevels[x] > 1)
                            {
                                double maxy = bottom0 - _View._MaximumLevels[x];
                                dc.DrawRectangle(barPen.Brush, barPen, new Rect(x0, maxy - _MaxLevelBarHeight, rectW, _MaxLevelBarHeight));
                            }
                        }

                    }

                }
                catch
                {

                }

                // Drawing errors are swallowed and whatever was drawn is still shown.
                this.Control.Source = new DrawingImage(dg);
            }
        }
    }
}
