using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace PriroRel.WPF.NativeViews.Helpers
{
    /// <summary>
    /// Tells a tap from a long press of the left mouse button (or a touch) on a WPF element:
    /// held for the long press time it raises OnLongClick at once, released before it raises
    /// OnTouch. Both give the point of the press in the element.
    /// </summary>
    public class MyLongPressDetector
    {
        public const int DefaultLongPressMs = 500;

        public event Action<double, double> OnLongClick;
        public event Action<double, double> OnTouch;

        readonly UIElement _Element;
        readonly DispatcherTimer _Timer = new DispatcherTimer();
        Point _Down;
        bool _bPressed;

        /// <summary>
        /// longPressMs is how long a press lasts to be long; 0 takes DefaultLongPressMs.
        /// </summary>
        public MyLongPressDetector(UIElement element, int longPressMs)
        {
            _Element = element;
            _Timer.Interval = TimeSpan.FromMilliseconds(longPressMs > 0 ? longPressMs : DefaultLongPressMs);
            _Timer.Tick += Timer_Tick;
            _Element.MouseLeftButtonDown += Element_MouseLeftButtonDown;
            _Element.MouseLeftButtonUp += Element_MouseLeftButtonUp;
            _Element.MouseLeave += Element_MouseLeave;
        }

        /// <summary>
        /// Stops listening to the element; the detector raises nothing more.
        /// </summary>
        public void DoneEvents()
        {
            _Timer.Stop();
            _bPressed = false;
            _Timer.Tick -= Timer_Tick;
            _Element.MouseLeftButtonDown -= Element_MouseLeftButtonDown;
            _Element.MouseLeftButtonUp -= Element_MouseLeftButtonUp;
            _Element.MouseLeave -= Element_MouseLeave;
        }

        void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _Down = e.GetPosition(_Element);
            _bPressed = true;
            _Timer.Start();
        }

        void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_bPressed)
                return;
            _bPressed = false;
            _Timer.Stop();
            OnTouch?.Invoke(_Down.X, _Down.Y);
        }

        void Element_MouseLeave(object sender, MouseEventArgs e)
        {
            _bPressed = false;
            _Timer.Stop();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            _Timer.Stop();
            if (!_bPressed)
                return;
            _bPressed = false;
            OnLongClick?.Invoke(_Down.X, _Down.Y);
        }
    }
}
