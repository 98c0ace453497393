/*
 * Draws a horizontal zoom indicator: a framed background rectangle, a value bar growing from the
 * left edge to the current zoom level, and a fixed 2-pixel mark at the position of zoom 100. Touch
 * positions are passed straight to TouchChanging subscribers. OsdHelperFunctions supplies the
 * geometry: it turns the surface size into the rectangle and a zoom level into an x position.
 */
using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using UIC.Helpers;
using UIC.OSD;
using Xamarin.Forms;

namespace PriroRel.MyViews.Skia
{
    internal class ZoomCustomView : SKCanvasView, IMouseNeededFlag
    {

        SKColor _BackgroundColor = MySkia.ToSkColor(MyColors.OsdZoomBackgroundColor);
        SKColor _FrameColor = MySkia.ToSkColor(MyColors.OsdZoomFrameColor);
        SKColor _ValueColor = MySkia.ToSkColor(MyColors.OsdZoomValueColor);
        private int _Value = 100;
        public delegate void TouchChangingHandler(float v);

        private float _LineWidth = (float)1;

        /// <summary>
        /// Setting a different value only triggers a repaint. The drawn level comes from
        /// UIC.Actions.Items.ZoomIn.GetZoom(), not from this property.
        /// </summary>
        public int Value
        {
            get => _Value;
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    InvalidateSurface();
                }
            }
        }

        public event TouchChangingHandler TouchChanging;

        public ZoomCustomView()
        {
            PaintSurface += ZoomCustomView_PaintSurface;
            new MySkiaTouchHelper(this, OnMyTouchProcess);
        }

        /// <summary>
        /// The action type is ignored, so every touch action forwards its position without clamping
        /// or filtering.
        /// </summary>
        private void OnMyTouchProcess(float v, SKTouchAction ev)
        {
            TouchChanging?.Invoke(v);
        }

        private void ZoomCustomView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            OsdHelperFunctions.CalcRect(info.Width, info.Height, out float rectX1, out float rectY1,
                out float rectX2, out float rectY2);


            canvas.Clear();


            using (SKPaint paint = new SKPaint()
            {
                Style = SKPaintStyle.StrokeAndFill,
                Color = _BackgroundColor,
                StrokeWidth = _LineWidth
            })

            {
                using (SKPath p1 = new SKPath())
                {
                    p1.AddRect(new SKRect(rectX1, rectY1, rectX2, rectY2), SKPathDirection.Clockwise);

                    canvas.DrawPath(p1, paint);

                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = _FrameColor;
                    canvas.DrawPath(p1, paint);
                }

                paint.Style = SKPaintStyle.StrokeAndFill;
                paint.Color = _ValueColor;

                // The value bar is clamped to end one line width inside the right edge. It is
                // drawn only when it ends right of the inner left edge, so a level at or below
                // that edge shows no bar.
                float v = UIC.Actions.Items.ZoomIn.GetZoom();

                float z = OsdHelperFunctions.CalcPosition(rectX1, rectY1, rectX2, rectY2, v);

                var paddingPixels = 0;

                float x2 = rectX2 - paddingPixels - _LineWidth;
                float x1 = rectX1 + paddingPixels + _LineWidth;
                if (z > x2)
                    z = x2;

                if (z > x1)
                {
                    using (SKPath p1 = new SKPath())
                    {
                        p1.AddRect(new SKRect(x1, rectY1 + paddingPixels,
                            z,
                            rectY2 - paddingPixels), SKPathDirection.Clockwise);

                        canvas.DrawPath(p1, paint);
                    }
                }

                // The 100 mark uses the background colour once zoom exceeds 100, and the frame
                // colour otherwise.
                paint.Color = v > 100 ? _BackgroundColor : _FrameColor;
                paint.Style = SKPaintStyle.StrokeAndFill;
                paint.StrokeWidth = (float)2;
                // The mark position is computed with the rectangle shrunk vertically by the line
                // width, but the line itself is drawn across the full height, from bottom to top.
                z = OsdHelperFunctions.CalcPosition(rectX1, rectY1 + _LineWidth, rectX2, rectY2 - _LineWidth, 100);
                using (SKPath p1 = new SKPath())
                {
                    p1.MoveTo(z, rectY2);
                    p1.LineTo(z, rectY1);
                    canvas.DrawPath(p1, paint);
                }
            }
        }

        public bool IMouseNeededFlag_IsNeed()
        {
            return true;
        }
    }
}
