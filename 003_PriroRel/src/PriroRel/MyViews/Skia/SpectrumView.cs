/*
 * Draws an audio-spectrum bar graph on a Skia canvas, with a slowly falling peak marker above each
 * bar. A caller polls UpdateValuesAndCheck. It fetches one integer per bar from the engine, lets
 * UpdateSpectrumValues fill the scaled array, decays the peaks, and asks for a repaint only when
 * something changed. MyPaintSurface then reads _SpectrValues and _MaximumLevels, which are kept at
 * the same length. It adds every bar and peak marker to one path and fills it with one colour.
 */
using CPC.PlatformDepended;
using ProgSharedRes;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Timers;
using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.MyViews.Skia
{
    internal class SpectrumView : SKCanvasView
    {
        private SKColor _Color;
        internal double[] _SpectrValues = new double[20];
        private int[] _LastValues;
        private double[] _LastScaledValues;
        internal double[] _MaximumLevels = new double[20];
        private int _MaxLevelBarHeight;
        private double _SpectrumRectsHeight;

        public SpectrumView()
        {
            _MaxLevelBarHeight = UIC.DisplayState.DipToPixels(4);
            _SpectrumRectsHeight = UIC.DisplayState.DipToPixels(10);
            _Color = MySkia.ToSkColor(MyColors.SecondColor);
            PaintSurface += MyPaintSurface;
        }



        /// <summary>
        /// Bars are spaced evenly across the pixel width; each takes 70% of its slot and is centred
        /// in it. Values are used directly as pixel heights above the bottom edge. Example: 300
        /// pixels wide with 30 values gives a step of 10 and bars 7 wide, so bar i spans x = 10i +
        /// 1.5 to 10i + 8.5.
        /// </summary>
        private void MyPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            if (Width <= 0)
                return;

            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            float horizontalMargin = 0;
            float bottomMargin = 0;
            float w = (float)UIC.DisplayState.DipToPixels(Width) - 1;
            float h = (float)UIC.DisplayState.DipToPixels(Height) - 1;
            canvas.Clear();
            using (SKPaint paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = _Color
            })
            using (SKPath path = new SKPath())
            {
                // Any exception while the path is built is swallowed. If it happens before
                // DrawPath, the canvas stays cleared for this frame.
                try
                {
                    // The field is read once into a local, so every value read in the loop comes
                    // from one array reference even if UpdateValuesAndCheck replaces the field
                    // meanwhile.
                    double[] values = _SpectrValues;
                    if (values != null && values.Length != 0)
                    {
                        float y = h - bottomMargin;
                        float step = (w - horizontalMargin) / values.Length;
                        float vw = step * (float)0.7;
                        for (int i = _SpectrValues.Length - 1; i >= 0; --i)
                        {
                            float x = step * i + (step - vw) / 2;
                            float v = (float)values[i];
                            float x1 = x + vw;
                            if (v > 0)
                                path.AddRect(new SKRect(x, y - v, x1, y), SKPathDirection.Clockwise);
                            // A peak marker is drawn only above level 1, as a bar
                            // _MaxLevelBarHeight tall resting on the peak height.
                            if (_MaximumLevels[i] > 1)
                            {
                                float my = y - (float)_MaximumLevels[i];
                                path.AddRect(new SKRect(x, my - _MaxLevelBarHeight, x1, my), SKPathDirection.Clockwise);
                            }
                        }
                    }
                    canvas.DrawPath(path, paint);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Returns false when the engine is not loaded, Width is NaN or the engine returns no
        /// values, and true otherwise. That includes the case where the returned count differs from
        /// the requested bar count, when nothing is updated.
        /// </summary>
        public bool UpdateValuesAndCheck()
        {
            if (!EnginesCreator.IsProgEngineLoaded())
                return false;

            if (Double.IsNaN(Width))
                return false;

            // One bar per 10 units of width, clamped to 1..50. Width 300 gives 30 bars, Width 800
            // gives 50 and Width 5 gives 1.
            int numbars = (int)Math.Max(1, Math.Min(Width / 10, 50));
            int maxlevel = (int)Height;
            int[] values = null;

            values = BaseEngine.Graph.ApSpecterGetValues(numbars, maxlevel);

            if (values == null || values.Length == 0)
            {
                return false;
            }

            if (values.Length == numbars)
            {
                // When the bar count changes, all four arrays are reallocated at the new size so
                // their lengths match, and peaks and previous values restart from zero.
                if (_LastValues == null || _LastValues.Length != numbars)
                {
                    _LastValues = new int[numbars];
                    _LastScaledValues = new double[numbars];
                    _MaximumLevels = new double[numbars];
                    _SpectrValues = new double[numbars];
                    Array.Clear(_MaximumLevels, 0, _MaximumLevels.Length);
                    Array.Clear(_LastValues, 0, _LastValues.Length);
                }
                // UpdateSpectrumValues reports whether the scaled values changed. Only then does
                // the view draw from _LastScaledValues, after which both fields refer to the same
                // array.
                if (UIC.Helpers.ShortFunctions.UpdateSpectrumValues(_LastValues, _LastScaledValues, values, maxlevel))
                {
                    _SpectrValues = _LastScaledValues;
                    UpdateMamimumValues();

                    MyInvalidate();
                }
                else if (UpdateMamimumValues())
                    MyInvalidate();
            }
            return true;
        }

        /// <summary>
        /// Each peak falls by Height/30 per call, but not below the current bar value. With Height
        /// 300, a peak of 120 becomes 110 over a value of 50, and 115 over a value of 115. Returns
        /// true if any peak moved, so a repaint is requested even when the bars stayed the same.
        /// </summary>
        private bool UpdateMamimumValues()
        {
            double px = Height / 30;
            bool isNeedReinvalidte = false;
            for (int i = 0; i < _MaximumLevels.Length; i++)
            {
                double p = _MaximumLevels[i];
                double m = Math.Max(_SpectrValues[i], p - px);
                _MaximumLevels[i] = m;
                isNeedReinvalidte = isNeedReinvalidte || p != m;
            }
            return isNeedReinvalidte;
        }
        public void MyInvalidate()
        {
            InvalidateSurface();
        }


    }
}
