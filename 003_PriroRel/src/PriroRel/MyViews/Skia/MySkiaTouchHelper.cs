using System;
using SkiaSharp.Views.Forms;

namespace PriroRel.MyViews.Skia
{
    /// <summary>
    /// Turns the touches of a canvas view into positions from 0 (left edge) to 1 (right edge).
    /// A move without contact, as a mouse hovering, goes to MovingWithoutPress instead.
    /// </summary>
    class MySkiaTouchHelper
    {
        public delegate void TouchHandler(float v, SKTouchAction ev);

        public event TouchHandler MovingWithoutPress;

        private readonly SKCanvasView _View;
        private readonly TouchHandler _OnTouch;

        public MySkiaTouchHelper(SKCanvasView view, TouchHandler onTouch)
        {
            _View = view;
            _OnTouch = onTouch;
            view.EnableTouchEvents = true;
            view.Touch += View_Touch;
        }

        private void View_Touch(object sender, SKTouchEventArgs e)
        {
            float w = _View.CanvasSize.Width;
            float v = w > 0 ? Math.Max(0, Math.Min(1, e.Location.X / w)) : 0;

            if (e.ActionType == SKTouchAction.Moved && !e.InContact)
                MovingWithoutPress?.Invoke(v, e.ActionType);
            else
                _OnTouch(v, e.ActionType);
            e.Handled = true;
        }
    }
}
