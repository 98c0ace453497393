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
            _Background = background;
            view.SetValue(HelperProperty, this);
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

        static readonly BindableProperty HelperProperty = BindableProperty.CreateAttached("FormsMyControlHelper",
            typeof(FormsMyControlHelper), typeof(FormsMyControlHelper), null);

        /// <summary>
        /// The helper that makes the view one of the program's controls; null for other views.
        /// </summary>
        public static FormsMyControlHelper Get(View view)
        {
            return (FormsMyControlHelper)view.GetValue(HelperProperty);
        }

        public delegate void MyKeyPressHandler(object sender, UIC.Helpers.UICKeyEventArgs args, ref bool handled);

        /// <summary>
        /// The keys that come to the view while it has the focus; a handler that sets handled
        /// keeps the key from the others and from the window.
        /// </summary>
        public MyKeyPressHandler MyKeyPress;

        public bool RaiseMyKeyPress(UIC.Helpers.UICKeyEventArgs args)
        {
            bool handled = false;
            MyKeyPress?.Invoke(_View, args, ref handled);
            return handled;
        }

        /// <summary>
        /// Runs Click as a tap would; false when the view has no click.
        /// </summary>
        public bool DoClick()
        {
            if (_Click == null)
                return false;
            _Click();
            return true;
        }

        private readonly Color _Background;
        private bool _bFocused, _bMouseOver, _bPressed;

        /// <summary>
        /// The focus manager marks the view it gave the focus to.
        /// </summary>
        public void SetFocused(bool focused)
        {
            _bFocused = focused;
            UpdateBackground();
        }

        public void OnMouseOverEnter()
        {
            _bMouseOver = true;
            UpdateBackground();
        }

        public void OnMouseOverLeave()
        {
            _bMouseOver = false;
            _bPressed = false;
            UpdateBackground();
        }

        /// <param name="byPointer">Pressed by the pointer, not by a key.</param>
        public void OnPressed(bool byPointer)
        {
            _bPressed = true;
            UpdateBackground();
        }

        public void OnReleased(bool byPointer)
        {
            _bPressed = false;
            UpdateBackground();
        }

        /// <summary>
        /// Pressed shows in the second colour and focused in the focus colour (where the view
        /// shows those effects), the pointer over it in the mouse-over colour; otherwise the
        /// view's own background.
        /// </summary>
        private void UpdateBackground()
        {
            if (_bPressed && IsPressEffect)
                _View.BackgroundColor = ProgSharedRes.MyColors.SecondColor;
            else if (_bFocused && IsFocusEffect)
                _View.BackgroundColor = ProgSharedRes.MyColors.FocusedColor;
            else if (_bMouseOver && IsPressEffect)
                _View.BackgroundColor = ProgSharedRes.MyColors.MouseOverColor;
            else
                _View.BackgroundColor = _Background;
        }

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
