/*
 * Draws a time-shift track bar: a framed strip, the part of it the recording buffer fills,
 * vertical marks at programme-guide event boundaries, and a cursor at the current playback time.
 * Each paint recomputes the strip rectangle, writes its vertical padding into the shared model,
 * takes one snapshot of the time window and draws the scale. The cursor is drawn only when a
 * time-shift buffer exists. Touch and mouse positions arrive as a fraction of the width, are
 * scaled to pixels and passed to the model, which converts times to positions and builds tooltip
 * text. _Model must be set before the first paint or touch, because it is used without a null
 * check.
 */
using CPC.PlatformDepended;
using EPG.Data;
using PriroRel.MyViews.Helpers;
using EvviroSharedRes = ProgSharedRes;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Windows.Controls;
using UIC;
using UIC.OSD.Timeshift;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;

namespace PriroRel.MyViews.Skia
{
    internal class TimeShiftTrackBarView : SKCanvasView, UIC.OSD.Timeshift.ITimeShiftTrackBarView, IMouseNeededFlag
    {
        /// <summary>
        /// Shared with the model: paint writes _VertPadding into it and reads padding, enabled
        /// state and time-to-position conversions from it.
        /// </summary>
        internal UIC.OSD.TimeShiftTrackBarModel _Model;
        SKColor _MainColor = MySkia.ToSkColor(EvviroSharedRes.MyColors.MainColor);
        SKColor _SecondColor = MySkia.ToSkColor(EvviroSharedRes.MyColors.SecondColor);
        SKColor _ThirdColor = MySkia.ToSkColor(EvviroSharedRes.MyColors.ThirdColor);
        SKColor _MainColorDisabled = MySkia.ToSkColor(EvviroSharedRes.MyColors.ThirdColor);
        SKColor _FulledBackground = MySkia.ToSkColor(EvviroSharedRes.MyColors.TsScaleBufferFullness);
        public PriroRel.MyViews.Helpers.FormsMyControlHelper _FormsMyControlHelper;
        private SKRect _MainRect;
        private float _LastBufferWidth;
        public TimeShiftTrackBarView()
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this,
              EvviroSharedRes.MyColors.Transparent)
            {
                IsFocusable = false,
                IsPressEffect = false,
                IsFocusEffect = false
            };

            PaintSurface += TimeShiftTrackBarView_PaintSurface;

            // The touch helper reports positions as a fraction of the view width. Movement without
            // a press shows the tooltip for the hovered position.
            MySkiaTouchHelper touch = new MySkiaTouchHelper(this, OnMyTouchProcess);
            touch.MovingWithoutPress += P_MovingWithoutPress;
        }

        public void InvalidateFromModel()
        {
            InvalidateSurface();
        }

        public void OnDestroy()
        { }

        /// <summary>
        /// Acts only through the WPF platform renderer. It finds the native element and sets a
        /// tooltip with no initial delay, whose text the model builds from the pixel position and
        /// pixel width. Passing on = false removes the tooltip; nothing happens while there is no
        /// renderer or native element.
        /// </summary>
        private void SetToolTip(float v, bool on)
        {
            var r = Xamarin.Forms.Platform.WPF.Platform.GetRenderer(this);
            if (r != null)
            {
                var e = r.GetNativeElement();
                if (e != null)
                {
                    if (on)
                    {
                        ToolTipService.SetInitialShowDelay(e, 0);
                        double w = DisplayState.DipToPixels(Width);
                        ToolTipService.SetToolTip(e, _Model.GetToolTipText(v * w, w));
                    }
                    else
                    {
                        ToolTipService.SetToolTip(e, null);
                    }
                }
            }
        }

        private void P_MovingWithoutPress(float v, SKTouchAction ev)
        {
            SetToolTip(v, true);
        }

        /// <summary>
        /// Each action turns the width fraction into pixels; for example, v 0.25 on a 400-pixel
        /// view gives 100. Release also passes the pixel height to the model and clears the hover
        /// tooltip.
        /// </summary>
        private void OnMyTouchProcess(float v, SKTouchAction ev)
        {
            double w = DisplayState.DipToPixels(Width);
            switch (ev)
            {
                case SKTouchAction.Moved:
                    _Model.View_OnMove(v * w, w);

                    break;
                case SKTouchAction.Released:
                    _Model.View_OnMouseUp(v * w, w, DisplayState.DipToPixels(Height));
                    SetToolTip(0f, false);
                    break;

                case SKTouchAction.Pressed:
                    _Model.View_OnMouseDown(v * w, w);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Order matters: the whole strip is first filled with the buffer-fullness colour and
        /// framed, then the buffer area, event marks and cursor are painted over it. Only the frame
        /// is drawn while the snapshot's begin time is still DateTime.MinValue.
        /// </summary>
        private void TimeShiftTrackBarView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Also updates _Model._VertPadding, so the model's padding follows the latest surface
            // size.
            _MainRect = CalcScaleRect(info);

            canvas.Clear();

            TimeShiftTimeWindow.TimesSpanshot times = TimeShiftTimeWindow._m.GetTimes();

            using (SKPaint paint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = _FulledBackground
            })
            using (SKPath path = new SKPath())
            {
                path.AddRect(_MainRect, SKPathDirection.Clockwise);
                canvas.DrawPath(path, paint);

                paint.Style = SKPaintStyle.Stroke;
                paint.Color = _Model.bEnabled ? _MainColor : _MainColorDisabled;
                canvas.DrawPath(path, paint);

                if (times.UtcBeginTime != DateTime.MinValue)
                {
                    if (DrawScale(canvas, times))
                    {
                        DrawCusor(canvas, times);
                    }
                }
            }
        }

        /// <summary>
        /// The strip takes the middle half of the height and spans the width minus the model's
        /// horizontal padding on each side. For a surface 400 pixels wide and 40 high with
        /// horizontal padding 8, the rect runs from 8,10 to 391,30.
        /// </summary>
        private SKRect CalcScaleRect(SKImageInfo info)
        {
            int height = info.Height;
            int width = info.Width;


            _Model._VertPadding = height / 4f;

            return new SKRect(
                _Model._HorPadding,
                _Model._VertPadding,
                width - _Model._HorPadding - 1,
                height - _Model._VertPadding);



        }

        /// <summary>
        /// Returns whether a time-shift buffer is present, which the caller uses to decide whether
        /// to draw the cursor. Event boundary marks are drawn either way.
        /// </summary>
        private bool DrawScale
            (SKCanvas canvas, TimeShiftTimeWindow.TimesSpanshot times)
        {
            double w = _MainRect.Width;
            int currentEventIndex = -1;
            int currentLastEventIndex = -1;

            EpgEventList ev = null;

            bool drawScaleUp = false;
            // Without a current guide channel, both indices stay -1 and no event marks are drawn.
            EpgChannel pd = EPG.EpgInstance.MainStorage.CurrentEpgChannel;
            if (pd != null)
            {
                ev = pd.Events;
                currentEventIndex = ev.FindEventForTime(times.UtcBeginTime);
                currentLastEventIndex = ev.FindEventForTime(times.UtcEndTime);
            }
            if (TimeShiftTimeWindow._m.IsTimeshiftPressent)
            {
                drawScaleUp = true;
                using (SKPaint fulledPaint = new SKPaint()
                {
                    Style = SKPaintStyle.Fill,
                    Color = _FulledBackground
                })
                using (SKPath filledArea = new SKPath())
                {
                    // The filled width is truncated to whole pixels: a 400-pixel strip at buffer
                    // level 0.375 fills 150 pixels from the left edge.
                    _LastBufferWidth = (int)(_MainRect.Width * times.BufferLevel);
                    filledArea.AddRect(new SKRect(_MainRect.Left,
                       _MainRect.Top,
                        _MainRect.Left + _LastBufferWidth,
                        _MainRect.Bottom), SKPathDirection.Clockwise);
                    canvas.DrawPath(filledArea, fulledPaint);
                }
            }

            // Marks are drawn only when both the window's begin and end times fall inside some
            // guide event.
            if (currentEventIndex >= 0 && currentLastEventIndex >= 0)
            {
                using (SKPaint scalePaint = new SKPaint()
                {
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 2,
                    Color = _SecondColor
                })
                using (SKPath scalePath = new SKPath())
                lock (ev.Events)
                {
                    // Found again under the list's lock: the guide may have changed since.
                    currentEventIndex = ev.FindEventForTime(times.UtcBeginTime);
                    currentLastEventIndex = ev.FindEventForTime(times.UtcEndTime);
                    // The loop re-checks currentEventIndex because the second lookup can return
                    // -1. Every event from the one covering the begin time to the one covering the
                    // end time adds its start and end lines.
                    for (int i = currentEventIndex; currentEventIndex >= 0 && i <= currentLastEventIndex; i++)
                    {
                        float ts = _Model.TimeToIntMarker(ev[i].UtcTimeAsDT, w);
                        float te = _Model.TimeToIntMarker(ev[i].UtcEndTimeAsDT, w);
                        // A NaN position is skipped. Start lines left of the strip and end lines
                        // right of it are dropped, so marks stay inside the frame.
                        if (!Double.IsNaN(ts))
                        {
                            if (ts >= _MainRect.Left)
                            {
                                scalePath.MoveTo(ts, _MainRect.Top);
                                scalePath.LineTo(ts, _MainRect.Bottom);
                            }
                        }

                        if (!Double.IsNaN(te))
                        {
                            if (te <= _MainRect.Right)
                            {
                                scalePath.MoveTo(te, _MainRect.Top);
                                scalePath.LineTo(te, _MainRect.Bottom);
                            }
                        }
                    }

                    canvas.DrawPath(scalePath, scalePaint);



                }
            }


            return drawScaleUp;
        }

        /// <summary>
        /// In normal mode the cursor is a filled, framed bar two thirds of TsCursorNormalHeight
        /// wide, centred on the current-time position and as tall as the strip. In tracking mode it
        /// is an outlined box with stroke width TsCursorTouchedHeight/4. It reaches that far above
        /// and below the strip and twice that far on each side. With TsCursorTouchedHeight 20 it
        /// spans t-10 to t+10 and extends 5 pixels past the top and bottom.
        /// </summary>
        private void DrawCusor(SKCanvas canvas, TimeShiftTimeWindow.TimesSpanshot times)
        {
            float t = (float)_Model.TimeToIntCursor(times.UtcCurrentTime, _MainRect.Width);

            SKColor onColor = _Model.bEnabled ? _MainColor : _MainColorDisabled;
            using (SKPath cursorPath = new SKPath())
            {
                // more is 0, so the normal cursor spans exactly the strip height.
                int more = 0;
                if (!TimeShiftTimeWindow._m.IsTrakingMode)
                {
                    float w = (float)(Dimentions.TsCursorNormalHeight / 3.0);
                    cursorPath.AddRect(new SKRect(
                       t - w,
                      _MainRect.Top - more,
                       t + w,
                      _MainRect.Bottom + more), SKPathDirection.Clockwise);

                    using (SKPaint cursorPaint = new SKPaint()
                    {
                        Style = SKPaintStyle.Fill,
                        Color = MySkia.ToSkColor(_Model.bEnabled ? EvviroSharedRes.MyColors.TsCursorNormalColor : EvviroSharedRes.MyColors.TsCursorNormalDisabledColor),
                    })

                    {
                        canvas.DrawPath(cursorPath, cursorPaint);

                        cursorPaint.Style = SKPaintStyle.Stroke;
                        cursorPaint.Color = MySkia.ToSkColor(_Model.bEnabled ? EvviroSharedRes.MyColors.TsCursorNormalFrame : EvviroSharedRes.MyColors.TsCursorNormalDisabledFrame);
                        canvas.DrawPath(cursorPath, cursorPaint);
                    }
                }
                else
                {
                    float h2 = (float)(Dimentions.TsCursorTouchedHeight / 4.0);
                    using (SKPaint cursorPaint = new SKPaint()
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = onColor,
                        StrokeWidth = (float)(Dimentions.TsCursorTouchedHeight / 4.0)
                    })
                    {
                        cursorPath.AddRect(new SKRect(
                            t - h2 * 2,
                            _MainRect.Top - h2,
                            t + h2 * 2,
                            _MainRect.Bottom + h2), SKPathDirection.Clockwise);


                        canvas.DrawPath(cursorPath, cursorPaint);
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
