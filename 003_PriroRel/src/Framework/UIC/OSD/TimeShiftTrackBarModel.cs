using System;
using UIC.OSD.Timeshift;

namespace UIC.OSD
{
    /// <summary>
    /// Between the time-shift bar and the time window: maps times to x on the bar and back, and
    /// turns a drag on the bar into a seek. x and widths are in pixels of the whole view; the bar
    /// itself lies _HorPadding inside both ends.
    /// </summary>
    public class TimeShiftTrackBarModel
    {
        private readonly ITimeShiftTrackBarView _View;
        private readonly TimeShiftTimeWindow _Window;

        /// <summary>
        /// Room for half the tracking cursor at each end of the bar.
        /// </summary>
        public float _HorPadding = (float)(Dimentions.TsCursorTouchedHeight / 2);
        public float _VertPadding;

        public TimeShiftTrackBarModel(ITimeShiftTrackBarView view, TimeShiftTimeWindow window)
        {
            _View = view;
            _Window = window;
        }

        /// <summary>
        /// The bar can seek only while a time-shift buffer exists.
        /// </summary>
        public bool bEnabled => _Window.IsTimeshiftPressent;

        private static double Fraction(TimeShiftTimeWindow.TimesSpanshot t, DateTime time)
        {
            double len = (t.UtcEndTime - t.UtcBeginTime).TotalSeconds;
            return len > 0 ? (time - t.UtcBeginTime).TotalSeconds / len : double.NaN;
        }

        /// <summary>
        /// X of a programme boundary on a bar barWidth wide; outside the window it lies off the
        /// bar, and it is NaN while the window is empty.
        /// </summary>
        public float TimeToIntMarker(DateTime utcTime, double barWidth)
        {
            return (float)(_HorPadding + Fraction(_Window.GetTimes(), utcTime) * barWidth);
        }

        /// <summary>
        /// X of the cursor from the start of the bar, kept within 0..barWidth.
        /// </summary>
        public double TimeToIntCursor(DateTime utcTime, double barWidth)
        {
            double f = Fraction(_Window.GetTimes(), utcTime);
            return double.IsNaN(f) ? 0 : Math.Max(0, Math.Min(1, f)) * barWidth;
        }

        private DateTime XToTime(TimeShiftTimeWindow.TimesSpanshot t, double x, double width)
        {
            double bar = width - 2 * _HorPadding - 1;
            double f = bar > 0 ? Math.Max(0, Math.Min(1, (x - _HorPadding) / bar)) : 0;
            return t.UtcBeginTime + TimeSpan.FromSeconds((t.UtcEndTime - t.UtcBeginTime).TotalSeconds * f);
        }

        public void View_OnMouseDown(double x, double width)
        {
            if (!bEnabled)
                return;
            _Window.Track(XToTime(_Window.GetTimes(), x, width));
            _View.InvalidateFromModel();
        }

        public void View_OnMove(double x, double width)
        {
            if (!_Window.IsTrakingMode)
                return;
            _Window.Track(XToTime(_Window.GetTimes(), x, width));
            _View.InvalidateFromModel();
        }

        public void View_OnMouseUp(double x, double width, double height)
        {
            if (!_Window.IsTrakingMode)
                return;
            _Window.SeekTo(XToTime(_Window.GetTimes(), x, width));
            _View.InvalidateFromModel();
        }

        /// <summary>
        /// The local time at x, or null while there is no buffer.
        /// </summary>
        public string GetToolTipText(double x, double width)
        {
            if (!bEnabled)
                return null;
            return XToTime(_Window.GetTimes(), x, width).ToLocalTime().ToString("HH:mm:ss");
        }
    }
}
