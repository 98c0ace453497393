/*
 * Draws a timeshift track bar on a SkiaSharp canvas and passes pointer input to a
 * TimeShiftTrackBarModel. Each paint computes a padded main rectangle into _MainRect, fills and
 * outlines it, then draws the buffered part, EPG event boundary lines and a cursor for the current
 * time. DrawScale and DrawCusor read that rectangle, so CalcScaleRect must run first in every
 * paint. Pointer positions arrive as fractions of the view width and are scaled to pixels before
 * they reach the model. Moves without a press show a WPF tooltip whose text comes from the model.
 * The model asks for repaints through InvalidateFromModel.
 */
using System;

using UIC.OSD;

using UIC;

using SkiaSharp;
using SkiaSharp.Views.Forms;

using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class BaseTimeShiftTrackBarView : SKCanvasView, UIC.OSD.Timeshift.ITimeShiftTrackBarView, Helpers.IMouseNeededFlag
    {
        /// <summary>
        /// The model keeps the bar's state and maps times to x positions; it is built with this
        /// view and the owner window.
        /// </summary>
        internal TimeShiftTrackBarModel _Model;
        public Helpers.FormsMyControlHelper _FormsMyControlHelper;

        public UIC.AppWindows.AppWindow OwnerAppWindow;

        /// <summary>
        /// Recomputed at the start of every paint; DrawScale and DrawCusor read it afterwards.
        /// </summary>
        private SKRect _MainRect; // главный прямоугольник с вовнутренними отступами

        SKColor _MainColor = Skia.MySkia.ToSkColor(ProgSharedRes.MyColors.MainColor);
        SKColor _SecondColor = Skia.MySkia.ToSkColor(ProgSharedRes.MyColors.SecondColor);
        SKColor _ThirdColor = Skia.MySkia.ToSkColor(ProgSharedRes.MyColors.ThirdColor);
        SKColor _MainColorDisabled = Skia.MySkia.ToSkColor(ProgSharedRes.MyColors.ThirdColor);
        SKColor _FulledBackground = Skia.MySkia.ToSkColor(ProgSharedRes.MyColors.TsScaleBufferFullness);

        /// <summary>
        /// Pixel width of the filled buffer from the last DrawScale, cut to a whole number.
        /// </summary>
        float _LastBufferWidth;

        public BaseTimeShiftTrackBarView(UIC.AppWindows.AppWindow w, bool bChannelInfoMode)
        {
            OwnerAppWindow = w;

            _Model = new TimeShiftTrackBarModel(this, OwnerAppWindow, bChannelInfoMode);

            // Transparent background, with focus, press and focus effects switched off so the bar
            // shows no highlight of its own.
            _FormsMyControlHelper = new Helpers.FormsMyControlHelper(this, ProgSharedRes.MyColors.Transparent, false);
            _FormsMyControlHelper.IsFocusable = false;
            _FormsMyControlHelper.IsPressEffect = false;
            _FormsMyControlHelper.IsFocusEffect = false;
            PaintSurface += TimeShiftTrackBarView_PaintSurface;

            // The helper reports positions and touch actions to OnMyTouchProcess; hover moves go
            // to P_MovingWithoutPress for the tooltip.
            var touch = new Skia.MySkiaTouchHelper(this, OnMyTouchProcess);
            touch.MovingWithoutPress += P_MovingWithoutPress;
        }

        public void InvalidateFromModel()
        {
            // The repaint goes through UIRunAsync instead of calling InvalidateSurface directly.
            CPC.PlatformDepended.Sync.UIRunAsync((Action)InvalidateSurface);
        }

        public void OnDestroy()
        {
            
        }

        /// <summary>
        /// Works only when a WPF renderer and its native element exist; otherwise nothing happens.
        /// With on set, x is v times the width in pixels, e.g. a width that maps to 600 px and v =
        /// 0.25 give x = 150. Empty model text clears the tooltip; any other text is shown with no
        /// initial delay.
        /// </summary>
        private void SetToolTip(float v, bool on)
        {
            Xamarin.Forms.Platform.WPF.IVisualElementRenderer visualElementRenderer = Xamarin.Forms.Platform.WPF.Platform.GetRenderer(this);

            if (visualElementRenderer != null)
            {                    
                System.Windows.FrameworkElement frameworkElement = visualElementRenderer.GetNativeElement();

                if (frameworkElement != null)
                {
                    if (on)
                    {
                        var widhtPixels = UIC.AppWindows.AppWindowsManager.ProgDVBWindow.DisplayState.DipToPixels(Width);

                        var txt = _Model.GetToolTipText(v * widhtPixels, widhtPixels);

                        if (string.IsNullOrEmpty(txt))
                        {
                            System.Windows.Controls.ToolTipService.SetToolTip(frameworkElement, null);
                        }
                        else
                        {
                            System.Windows.Controls.ToolTipService.SetInitialShowDelay(frameworkElement, 0);
                            System.Windows.Controls.ToolTipService.SetToolTip(frameworkElement, txt);
                        }
                    }
                    else
                    {
                        System.Windows.Controls.ToolTipService.SetToolTip(frameworkElement, null);
                    }
                }
            }
        }

        private void P_MovingWithoutPress(float v, SKTouchAction ev)
        {
            SetToolTip(v, true);
        }

        /// <summary>
        /// Press, move and release go to the model with x = v * width in pixels and the width;
        /// release also passes the height in pixels and hides the tooltip. Other actions are
        /// ignored.
        /// </summary>
        private void OnMyTouchProcess(float v, SKTouchAction ev)
        {
            double wdt = UIC.AppWindows.AppWindowsManager.ProgDVBWindow.DisplayState.DipToPixels(Width);

            switch (ev)
            {
                case SKTouchAction.Moved:
                    _Model.View_OnMove(v * wdt, wdt);
                    break;
                case SKTouchAction.Released:
                    _Model.View_OnMouseUp(
                        v * wdt, 
                        wdt,
                        UIC.AppWindows.AppWindowsManager.ProgDVBWindow.DisplayState.DipToPixels(Height));

                    SetToolTip(0, false);
                    break;
                case SKTouchAction.Pressed:
                    _Model.View_OnMouseDown(v * wdt, wdt);
                    break;
            }
        }

        //https://github.com/mono/SkiaSharp/blob/master/samples/Demos.Forms/ClickTheButton/CenterControl.cs
        private void TimeShiftTrackBarView_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            // Draw order: clear, fill the main rectangle with the buffer colour, outline it, then
            // scale and cursor. The cursor is drawn only when DrawScale reports it drew something.
            SKImageInfo ii = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            _MainRect = CalcScaleRect(ii);

            canvas.Clear();

            var times = OwnerAppWindow.OSD.TimeShiftTimeWindow.GetTimes();



            // рисуем буфер полный
            using (var paintMainRectFull = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = _FulledBackground,
            })
            {
                using (var pathMainRectFull = new SKPath())
                {
                    pathMainRectFull.AddRect(_MainRect);
                    canvas.DrawPath(pathMainRectFull, paintMainRectFull);


                    // рисуем главый прямоугольник
                    paintMainRectFull.Style = SKPaintStyle.Stroke;
                    // The same paint and path are reused, switched to stroke, so the frame follows
                    // the filled area exactly.
                    paintMainRectFull.Color = _Model.bEnabled ? _MainColor : _MainColorDisabled;
                    canvas.DrawPath(pathMainRectFull, paintMainRectFull);

                    // A begin time of DateTime.MinValue leaves only the background and frame on
                    // screen.
                    if (times.UtcBeginTime != DateTime.MinValue)
                    {
                        if (this.DrawScale(canvas, times))
                        {
                            DrawCusor(canvas, times);
                        }
                    }                         
                }
            }
        }

        private SKRect CalcScaleRect(SKImageInfo info)
        {
            // The vertical padding is a quarter of the height and is written back to the model;
            // the horizontal padding comes from the model. For a 100 x 40 surface with a
            // horizontal padding of 10 the result is (10, 10, 89, 30), one pixel narrower on the
            // right.
            int height = info.Height;
            int wdt = info.Width;

            // внутренние отступы для главного прямоугольника
            _Model._VertPadding = height / 4f;

            return new SKRect(_Model._HorPadding, _Model._VertPadding, wdt - _Model._HorPadding - 1,
                                            height - _Model._VertPadding);
            
        }

        // true если смогли что то порисовать
        private bool DrawScale(SKCanvas canvas, UIC.OSD.Timeshift.TimeShiftTimeWindow.TimesSpanshot times)
        {
            // рисуем программы
            double widMainRect = _MainRect.Width;

            // The result is true only when the time window has timeshift present and does not
            // depend on EPG data. In that case the buffered part is filled first, then event
            // boundaries are drawn over it.
            int index_begin = -1;
            int index_end = -1;
            EPG.Data.EpgEventList epgEvents = null;


            bool res = false;

            var epgChannel = EPG.EpgInstance.MainStorage.CurrentEpgChannel;

            // With no current EPG channel both indices stay -1, so no boundary lines are drawn.
            if (epgChannel != null)
            {
                epgEvents = epgChannel.Events;
                index_begin = epgEvents.unsafeFindEventForTime(times.UtcBeginTime);
                index_end = epgEvents.unsafeFindEventForTime(times.UtcEndTime);
            }


            // заполнение всего буфера, даже левее 
            if (OwnerAppWindow.OSD.TimeShiftTimeWindow.IsTimeshiftPressent)
            {
                res = true;
            }

            if (res)
            {
                using (var paintBg = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = _FulledBackground,
                })
                {
                    using (SKPath path = new SKPath())
                    {
                        // Buffer width is the main width times BufferLevel, cut to whole pixels;
                        // for example 300 * 0.5 gives 150, drawn from the left edge.
                        _LastBufferWidth = (int)(_MainRect.Width * times.BufferLevel);
                        path.AddRect(new SKRect(
                                  _MainRect.Left, _MainRect.Top,
                                  _MainRect.Left + _LastBufferWidth, _MainRect.Bottom));

                        canvas.DrawPath(path, paintBg);
                    }
                }
            }


            // остальная часть прорисовки
            if (index_begin >= 0 && index_end >= 0)
            {
                // Boundary lines are drawn only when both ends of the time window fall inside some
                // EPG event.
                using (SKPaint paintForLine = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 2,
                    Color = _SecondColor,
                })
                {
                    using (SKPath pathForLines = new SKPath())
                    {

                        // The indices are found again inside the lock, which guards the event list
                        // while boundaries are read, as the list may have changed since.
                        lock (epgEvents.csEvents) // требуется для быстрого для получения списка событий 
                        {
                            index_begin = epgEvents.unsafeFindEventForTime(times.UtcBeginTime);
                            index_end = epgEvents.unsafeFindEventForTime(times.UtcEndTime);
                            // The index_begin >= 0 check stops the loop when the second lookup
                            // finds no event. If the end index is -1, i <= index_end fails at
                            // once.
                            for (int i = index_begin; index_begin >= 0 && i <= index_end; i++)
                            {
                                DateTime dtStart = epgEvents.Events[i].UtcTimeAsDT;
                                DateTime dtEnd = epgEvents.Events[i].UtcEndTimeAsDT;

                                float startshift = _Model.TimeToIntMarker(dtStart, widMainRect);
                                float endshift = _Model.TimeToIntMarker(dtEnd, widMainRect);

                                // A start line left of the rectangle or an end line right of it is
                                // dropped, so events cut by the window edges get only their
                                // visible boundary.
                                if (!double.IsNaN(startshift) && startshift >= _MainRect.Left)
                                {
                                    pathForLines.MoveTo(startshift, _MainRect.Top);
                                    pathForLines.LineTo(startshift, _MainRect.Bottom);
                                }

                                if (!double.IsNaN(endshift) && endshift <= _MainRect.Right)
                                {

                                    pathForLines.MoveTo(endshift, _MainRect.Top);
                                    pathForLines.LineTo(endshift, _MainRect.Bottom);
                                }
                            }
                        }

                        // All boundary lines are collected in one path and drawn in a single call
                        // after the lock is released.
                        canvas.DrawPath(pathForLines, paintForLine);
                    }
                }
            }

            return res;
        }

        private void DrawCusor(SKCanvas canvas, UIC.OSD.Timeshift.TimeShiftTimeWindow.TimesSpanshot times)
        {
            // The model maps the current time to an x position across the main width.
            float _CursorPosition = (float)_Model.TimeToIntCursor(times.UtcCurrentTime, _MainRect.Width);

            var colorCursor = _Model.bEnabled ? _MainColor : _MainColorDisabled;

            using (SKPath pathForCursor = new SKPath())
            {
                int underoffset = 0;

                // обычный курсор
                if (OwnerAppWindow.OSD.TimeShiftTimeWindow.IsTrakingMode == false)
                {
                    // рисуем курсор текущей позиции
                    float dxCur = (float)(Dimentions.TsCursorNormalHeight / 3);
                    pathForCursor.AddRect(new SKRect(_CursorPosition - dxCur,
                          _MainRect.Top - underoffset,
                          _CursorPosition + dxCur,
                          _MainRect.Bottom + underoffset));

                    // фон курсора
                    using (SKPaint paintForCursor = new SKPaint
                    {
                        Style = SKPaintStyle.Fill,
                        Color = Skia.MySkia.ToSkColor(_Model.bEnabled ? ProgSharedRes.MyColors.TsCursorNormalColor
                            : ProgSharedRes.MyColors.TsCursorNormalDisabledColor),
                    })
                    {
                        // рисуем курсор
                        canvas.DrawPath(pathForCursor, paintForCursor);

                        // рамка курсора
                        paintForCursor.Style = SKPaintStyle.Stroke;
                        paintForCursor.Color = Skia.MySkia.ToSkColor(_Model.bEnabled 
                            ? ProgSharedRes.MyColors.TsCursorNormalFrame 
                            : ProgSharedRes.MyColors.TsCursorNormalDisabledFrame);
                        canvas.DrawPath(pathForCursor, paintForCursor);                    
                    }
                }
                else
                {
                    // Tracking mode draws an outline only. With a TsCursorTouchedHeight of 20,
                    // dxCur2 is 5: the box is 20 wide, reaches 5 above and below the rectangle and
                    // has a stroke width of 5.
                    float dxCur2 = (float)(Dimentions.TsCursorTouchedHeight / 4f);


                    using (SKPaint paintForCursor = new SKPaint
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = colorCursor,
                        StrokeWidth = (float)Dimentions.TsCursorTouchedHeight / 4f,
                    })
                    {
                        pathForCursor.AddRect(new SKRect(_CursorPosition - dxCur2 * 2,
                          _MainRect.Top - dxCur2,
                          _CursorPosition + dxCur2 * 2,
                          _MainRect.Bottom + dxCur2));

                        canvas.DrawPath(pathForCursor, paintForCursor);
                    }
                }
            }
        }

        /// <summary>
        /// Always true, so the bar always reports that it needs the mouse.
        /// </summary>
        public bool IMouseNeededFlag_IsNeed()
        {
            return true;
        }
    }
}
