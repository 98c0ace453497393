using System;
using EPG.Data;
using PriroRel.MyViews.Skia;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using UIC.OSD;
using UIC.OSD.Timeshift;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.Views.Tests
{
    [Collection("Forms")]
    public class TimeShiftTests
    {
        static readonly DateTime T0 = new DateTime(2026, 12, 13, 20, 0, 0, DateTimeKind.Utc);

        static EpgEvent Programme(int fromMin, int toMin) =>
            new EpgEvent { UtcTimeAsDT = T0.AddMinutes(fromMin), UtcEndTimeAsDT = T0.AddMinutes(toMin) };

        [Fact]
        public void Bar_ShowsBufferProgrammesAndCursor_AndDragSeeks()
        {
            Forms.Init();
            UIC.DisplayState.Density = 1;
            var window = TimeShiftTimeWindow._m;
            // 100 minutes buffered, half the buffer full, playing at minute 50.
            window.SetTimes(T0, T0.AddMinutes(100), T0.AddMinutes(50), 0.5);
            var channel = new EpgChannel();
            channel.Events.Events.AddRange(new[] { Programme(-10, 30), Programme(30, 70), Programme(70, 200) });
            EPG.EpgInstance.MainStorage.CurrentEpgChannel = channel;

            var view = new TimeShiftTrackBarView();
            view._Model = new TimeShiftTrackBarModel(view, window);
            view.Layout(new Rectangle(0, 0, 216, 40));
            SKBitmap p = null;
            view.PaintSurface += (s, e) =>
            {
                p = new SKBitmap(e.Info);
                e.Surface.ReadPixels(e.Info, p.GetPixels(), p.RowBytes, 0, 0);
            };
            view.InvalidateSurface();

            // The bar is 8..207 (199 px) by 10..30: the buffered half is filled twice over.
            Assert.True(p.GetPixel(50, 20).Alpha > p.GetPixel(150, 20).Alpha);
            // Programme changes at minutes 30 and 70 lie at 8 + 0.3 and 0.7 of 199.
            SKColor mark = MySkia.ToSkColor(ProgSharedRes.MyColors.SecondColor);
            Assert.Equal(mark, p.GetPixel(67, 20));
            Assert.Equal(mark, p.GetPixel(147, 20));
            // The cursor at minute 50 sits at half the bar width from the bar's start.
            Assert.Equal(MySkia.ToSkColor(ProgSharedRes.MyColors.TsCursorNormalColor), p.GetPixel(99, 20));

            // Dragging shows the dragged time; releasing seeks there (minute 25 at 8 + 0.25 * 199).
            var ctl = (ISKCanvasViewController)view;
            ctl.OnTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(57.75f, 20), true));
            Assert.True(window.IsTrakingMode);
            Assert.Equal(T0.AddMinutes(25), window.GetTimes().UtcCurrentTime, TimeSpan.FromSeconds(1));
            // (The view's release also clears a WPF tooltip, which Mono cannot load: release via the model.)
            view._Model.View_OnMouseUp(57.75, 216, 40);
            Assert.False(window.IsTrakingMode);
            Assert.Equal(T0.AddMinutes(25), window.GetTimes().UtcCurrentTime, TimeSpan.FromSeconds(1));

            // Without a buffer the bar cannot seek.
            window.SetTimes(DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0);
            ctl.OnTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(57.75f, 20), true));
            Assert.False(window.IsTrakingMode);
            EPG.EpgInstance.MainStorage.CurrentEpgChannel = null;
        }
    }
}
