using System;
using Xamarin.Forms;

namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// Makes a Forms view one of the program's controls: its background, whether it takes focus,
    /// whether pressing or focusing it shows, and its click.
    /// </summary>
    public class FormsMyControlHelper
    {
        private readonly View _View;
        private Action _Click;
        private TapGestureRecognizer _Tap;

        public bool IsPressEffect = true;
        public bool IsFocusEffect = true;

        public FormsMyControlHelper(View view, Color background)
        {
            _View = view;
            view.BackgroundColor = background;
        }

        public bool IsFocusable
        {
            get { return _View.IsTabStop; }
            set { _View.IsTabStop = value; }
        }

        /// <summary>
        /// Raised by a tap on the view. The tap recogniser is added to the view with the first
        /// handler, so a view nobody clicks keeps its touches to itself.
        /// </summary>
        public event Action Click
        {
            add
            {
                if (_Tap == null)
                {
                    _Tap = new TapGestureRecognizer();
                    _Tap.Tapped += (s, e) => _Click?.Invoke();
                    _View.GestureRecognizers.Add(_Tap);
                }
                _Click += value;
            }
            remove { _Click -= value; }
        }

        public delegate void MyKeyPressHandler(object sender, UIC.Helpers.UICKeyEventArgs args, ref bool handled);

        /// <summary>
        /// Gets the keys that reach the view while it has the focus; a handler that acts on the
        /// key sets handled.
        /// </summary>
        public MyKeyPressHandler MyKeyPress;
    }
}
