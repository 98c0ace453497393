/*
 * Draws a volume control as a right-angled triangle rising to the right, filled up to the current
 * level by a smaller similar triangle, and turns touches into volume change requests. Touch
 * positions are snapped near the ends and raised through VolumeManualChanging. SetValume clamps a
 * level supplied from outside and repaints. Colours switch to their mute variants whenever
 * IsDisabledColor reports mute at paint time.
 */
using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;

namespace PriroRel.MyViews.Skia
{
    internal class VolumeView : SKCanvasView, IMouseNeededFlag
    {
        /// <summary>
        /// Volume level, kept in 0..1 when set through SetValume, and drawn as the filled fraction
        /// of the triangle.
        /// </summary>
        public double _CurrentValue;
        SKColor _BackgroundColor = MySkia.ToSkColor(MyColors.VolumeBackground);
        SKColor _FrameColor = MySkia.ToSkColor(MyColors.VolumeFrame);
        SKColor _FrameInMuteColor = MySkia.ToSkColor(MyColors.VolumeFrameInMute);
        SKColor _BackColor = MySkia.ToSkColor(MyColors.VolumeBackground);
        SKColor _BackInMuteColor = MySkia.ToSkColor(MyColors.VolumeBackgroundInMuteState);
        SKColor _ValueColor = MySkia.ToSkColor(MyColors.VolumeValueBackground);
        /// <summary>
        /// up is true only for the touch-release event.
        /// </summary>
        public delegate void VolumeManualChangingHandler(double v, bool up);

        public event VolumeManualChangingHandler VolumeManualChanging;

        public VolumeView()
        {
            PaintSurface += VolumeView_PaintSurface;
            new MySkiaTouchHelper(this, OnTouch);
        }

        /// <summary>
        /// Positions within 5% of either end snap to 0 or 1; for example, 0.97 becomes 1 and 0.03
        /// becomes 0. The event fires when the level moves by more than 0.002, or on release, so a
        /// release always reports the final level. _CurrentValue is stored here without a repaint,
        /// which waits for the next InvalidateSurface.
        /// </summary>
        public void OnTouch(float v, SKTouchAction ev)
        {
            if (v > 0.95)
                v = 1;
            if (v < 0.05)
                v = 0;

            bool checkReleased = ev == SKTouchAction.Released;
            if (Math.Abs(_CurrentValue - v) > 0.002 | checkReleased)
            {
                _CurrentValue = v;
                if (VolumeManualChanging != null)
                    VolumeManualChanging.Invoke(v, checkReleased);
            }
        }

        /// <summary>
        /// Values below 0 or above 1 are clamped before they are stored.
        /// </summary>
        public void SetValume(double v)
        {
            if (v < 0)
                v = 0;

            if (v > 1)
                v = 1;

            _CurrentValue = v;
            InvalidateSurface();
        }

        public void MyInvalidate()
        {
            InvalidateSurface();
        }

        /// <summary>
        /// Virtual, so a subclass can choose what triggers the muted colours; here it follows the
        /// audio engine's mute flag.
        /// </summary>
        public virtual bool IsDisabledColor()
        {
            return CPC.Engines.Audio._m.bMute;
        }

        /// <summary>
        /// The triangle's corners are bottom-left, top-right and bottom-right, inset 1 pixel at the
        /// sides and a tenth of the height at top and bottom. The value triangle shares the
        /// bottom-left corner and ends at fraction v along both axes. For a surface 101 by 50
        /// pixels the big triangle runs from (1,45) to (100,5), and v 0.5 puts the value corner at
        /// (50.5,25).
        /// </summary>
        private void VolumeView_PaintSurface(object sender,
          SKPaintSurfaceEventArgs args)
        {
            var isDisabledColor = IsDisabledColor();
            SKColor frameColor = isDisabledColor ? _FrameInMuteColor : _FrameColor;
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            int width = info.Width;
            int height = info.Height;
            int heightPadding = height / 10;
            int widthPadding = 1;
            float p1x = (float)widthPadding;
            float p1y = (float)heightPadding;
            float p2x = (float)(width - widthPadding);
            float p2y = (float)(height - heightPadding);

            canvas.Clear();

            using (SKPath path = new SKPath())
            {
                path.AddPoly(new SKPoint[]
                   {
                       new SKPoint(p1x, p2y),
                       new SKPoint(p2x, p1y),
                        new SKPoint(p2x, p2y),
                        new SKPoint(p1x, p2y)
                   }, true);

                using (SKPath valuePath = new SKPath())
                {
                    float v = (float)_CurrentValue;
                    float px = (p2x - p1x) * v + p1x;
                    float py = (p2y - p1y) * (1 - v) + p1y;
                    valuePath.AddPoly(new SKPoint[]
                       {
                       new SKPoint(p1x, p2y),
                       new SKPoint(px, py),
                        new SKPoint(px, p2y),
                        new SKPoint(p1x, p2y)
                       }, true);

                    using (SKPaint p = new SKPaint()
                    {
                        Style = SKPaintStyle.Fill,
                        Color = isDisabledColor ? _BackInMuteColor : _BackColor,
                        FilterQuality = SKFilterQuality.High,
                        IsAntialias = true
                    })

                    {
                        canvas.DrawPath(path, p);
                        //draw frame
                        p.Style = SKPaintStyle.Stroke;
                        p.Color = frameColor;
                        canvas.DrawPath(path, p);
                        //draw value
                        p.Style = SKPaintStyle.Fill;

                        // When muted, the value is filled with the background colour, so only its
                        // frame sets it apart from the rest of the triangle.
                        p.Color = isDisabledColor ? _BackInMuteColor : _ValueColor;
                        canvas.DrawPath(valuePath, p);
                        //draw value frame
                        p.Style = SKPaintStyle.Stroke;

                        p.Color = frameColor;
                        canvas.DrawPath(valuePath, p);
                    }
                }
            }
        }

        public bool IMouseNeededFlag_IsNeed()
        {
            return true;
        }
    }
}
