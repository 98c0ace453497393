using System.Windows;
using System.Windows.Input;
using PriroRel.MyViews.Helpers;
using PriroRel.WPF.Code;
using UIC.Helpers;

namespace PriroRel.WPF.NativeViews.Helpers
{
    /// <summary>
    /// Joins a native WPF control to the Forms view it draws: the focus goes both ways, and the
    /// keys the control leaves go to the view's key handlers.
    /// </summary>
    class RendererNavigationHelper
    {
        FrameworkElement _Control;
        readonly Xamarin.Forms.View _View;
        readonly FormsMyControlHelper _Helper;

        public RendererNavigationHelper(FrameworkElement control, Xamarin.Forms.View view, FormsMyControlHelper helper)
        {
            _Control = control;
            _View = view;
            _Helper = helper;
            _Control.PreviewKeyDown += OnKeyDown;
            _Control.PreviewKeyUp += OnKeyUp;
            _Control.GotKeyboardFocus += OnGotKeyboardFocus;
        }

        /// <summary>
        /// Detaches from the control, which is about to be destroyed.
        /// </summary>
        public void ResetControl()
        {
            if (_Control == null)
                return;
            _Control.PreviewKeyDown -= OnKeyDown;
            _Control.PreviewKeyUp -= OnKeyUp;
            _Control.GotKeyboardFocus -= OnGotKeyboardFocus;
            _Control = null;
        }

        /// <summary>
        /// The Forms view took the focus: so does the control.
        /// </summary>
        public void INativeFocusAPI_OnFocusChanged(bool hasFocus)
        {
            if (hasFocus && _Control != null && !_Control.IsKeyboardFocusWithin)
                _Control.Focus();
        }

        void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!_View.IsFocused)
                _View.Focus();
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            Pass(e, false);
        }

        void OnKeyUp(object sender, KeyEventArgs e)
        {
            Pass(e, true);
        }

        void Pass(KeyEventArgs e, bool isUp)
        {
            if (e.Handled || _Helper.MyKeyPress == null)
                return;
            bool handled = false;
            _Helper.MyKeyPress(_View, new UICKeyEventArgs(KeyConvertor.ToCPC(e), e.IsRepeat ? 1 : 0, isUp), ref handled);
            e.Handled = handled;
        }
    }
}
