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
        /// The keys that come to the view while it has the focus; a handler sets handled when it
        /// used the key. A field, so that an owner may replace the handlers another set.
        /// </summary>
        public MyKeyPressHandler MyKeyPress;

        private Action<UIC.UIElementModels.List.EClickSource> _CallContextMenu;
        private ClickGestureRecognizer _SecondaryClick;

        /// <summary>
        /// Raised by a click of the right mouse button on the view, which asks for its menu. Added
        /// like Click, with the first handler.
        /// </summary>
        public event Action<UIC.UIElementModels.List.EClickSource> CallContextMenu
        {
            add
            {
                if (_SecondaryClick == null)
                {
                    _SecondaryClick = new ClickGestureRecognizer { Buttons = ButtonsMask.Secondary };
                    _SecondaryClick.Clicked += (s, e) => _CallContextMenu?.Invoke(UIC.UIElementModels.List.EClickSource.RightMouseButton);
                    _View.GestureRecognizers.Add(_SecondaryClick);
                }
                _CallContextMenu += value;
            }
            remove { _CallContextMenu -= value; }
        }
    }
}
