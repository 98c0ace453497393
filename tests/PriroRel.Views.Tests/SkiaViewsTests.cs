using System;
using PriroRel.MyViews.Skia;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.Views.Tests
{
    /// <summary>
    /// The Skia views paint what their values say and turn touches into values.
    /// </summary>
    [Collection("Forms")]
    public class SkiaViewsTests
    {
        public SkiaViewsTests()
        {
            Forms.Init();
            UIC.DisplayState.Density = 1;
        }

        /// <summary>
        /// Lays the view out, repaints it through the given action and returns what it drew.
        /// </summary>
        static SKBitmap Paint(SKCanvasView view, double width, double height, Action repaint)
        {
            view.Layout(new Rectangle(0, 0, width, height));
            SKBitmap picture = null;
            EventHandler<SKPaintSurfaceEventArgs> grab = (s, e) =>
            {
                picture = new SKBitmap(e.Info);
                e.Surface.ReadPixels(e.Info, picture.GetPixels(), picture.RowBytes, 0, 0);
            };
            view.PaintSurface += grab;
            repaint();
            view.PaintSurface -= grab;
            return picture;
        }

        static void Touch(SKCanvasView view, SKTouchAction action, float x, bool inContact = true)
        {
            ((ISKCanvasViewController)view).OnTouch(new SKTouchEventArgs(1, action, new SKPoint(x, 5), inContact));
        }

        static SKColor Sk(Color c) => MySkia.ToSkColor(c);

        [Fact]
        public void Spectrum_DrawsTheEngineLevelsAndLetsPeaksFall()
        {
            var view = new SpectrumView();
            CPC.PlatformDepended.EnginesCreator.bProgEngineLoaded = false;
            Assert.False(view.UpdateValuesAndCheck());

            CPC.PlatformDepended.EnginesCreator.bProgEngineLoaded = true;
            // 200 wide gives 20 bars of 10 px (bar 7 px at 1.5..8.5); 60 high is the top level.
            var bands = new float[20];
            bands[0] = 1f;
            bands[2] = 0.5f;
            BaseEngine.Graph.ApSpecterBands = bands;
            SKBitmap p = Paint(view, 200, 60, () => Assert.True(view.UpdateValuesAndCheck()));
            SKColor bar = Sk(ProgSharedRes.MyColors.SecondColor);
            Assert.Equal(bar, p.GetPixel(5, 30));        // full bar
            Assert.Equal(bar, p.GetPixel(25, 45));       // half bar, lower part
            Assert.Equal(0, p.GetPixel(25, 20).Alpha);   // above the half bar
            Assert.Equal(0, p.GetPixel(15, 50).Alpha);   // silent band

            // Silence: the bars go, the peaks fall by Height/30 = 2 per update and stay drawn.
            BaseEngine.Graph.ApSpecterBands = new float[20];
            p = Paint(view, 200, 60, () => view.UpdateValuesAndCheck());
            Assert.Equal(58, view._MaximumLevels[0]);
            Assert.Equal(28, view._MaximumLevels[2]);
            Assert.Equal(0, p.GetPixel(5, 50).Alpha);
            Assert.Equal(bar, p.GetPixel(5, 0));   // peak mark: 4 px above y = 59 - 58
            CPC.PlatformDepended.EnginesCreator.bProgEngineLoaded = false;
            BaseEngine.Graph.ApSpecterBands = null;
        }

        [Fact]
        public void Volume_FillsUpToItsValueAndGreysWhenMuted()
        {
            var view = new VolumeView();
            // 100 x 50: the triangle runs from (1,45) to (99,5); value 0.5 fills up to x = 50.
            SKBitmap p = Paint(view, 100, 50, () => view.SetValume(0.5));
            Assert.Equal(Sk(ProgSharedRes.MyColors.VolumeValueBackground), p.GetPixel(40, 42));
            Assert.Equal(0x40, p.GetPixel(80, 42).Alpha);   // background part
            Assert.Equal(0, p.GetPixel(20, 10).Alpha);      // above the triangle

            CPC.Engines.Audio._m.bMute = true;
            p = Paint(view, 100, 50, () => view.SetValume(0.5));
            CPC.Engines.Audio._m.bMute = false;
            // Muted, the value part takes the grey of the background: only its frame shows the level.
            Assert.Equal(Sk(ProgSharedRes.MyColors.VolumeBackgroundInMuteState).WithAlpha(255), p.GetPixel(40, 42).WithAlpha(255));
        }

        [Fact]
        public void Volume_TouchSetsTheValueWithSnapAtTheEnds()
        {
            var view = new VolumeView();
            view.Layout(new Rectangle(0, 0, 100, 50));
            var got = new System.Collections.Generic.List<string>();
            view.VolumeManualChanging += (v, up) => got.Add(v.ToString("0.00") + (up ? " up" : ""));

            Touch(view, SKTouchAction.Pressed, 30);
            Touch(view, SKTouchAction.Moved, 30.1f);     // under 0.002: dropped
            Touch(view, SKTouchAction.Moved, 60, inContact: false); // hover: no change
            Touch(view, SKTouchAction.Moved, 97);        // within 5% of the end: 1
            Touch(view, SKTouchAction.Released, 97);     // release always reports
            Assert.Equal(new[] { "0.30", "1.00", "1.00 up" }, got);
            Assert.Equal(1, view._CurrentValue);
        }

        [Fact]
        public void Zoom_FillsUpToTheZoomAndReportsTouches()
        {
            var view = new ZoomCustomView();
            float touched = -1;
            view.TouchChanging += v => touched = v;
            // 200 x 40: bar 1..199 x 10..30; zoom 50..200, so 125 reaches x = 100.
            UIC.Actions.Items.ZoomIn.SetZoom(125);
            SKBitmap p = Paint(view, 200, 40, () => view.Value = 125);
            Assert.Equal(Sk(ProgSharedRes.MyColors.OsdZoomValueColor), p.GetPixel(90, 20));
            Assert.Equal(Sk(ProgSharedRes.MyColors.OsdZoomBackgroundColor).Alpha, p.GetPixel(150, 20).Alpha);
            Assert.Equal(0, p.GetPixel(90, 5).Alpha);

            Touch(view, SKTouchAction.Pressed, 50);
            Assert.Equal(0.25f, touched);
            UIC.Actions.Items.ZoomIn.SetZoom(100);
        }
    }
}
