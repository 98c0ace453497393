/*
 * Maps a WPF key event to the program's own key code, treating top-row and numeric-pad digits
 * alike and folding several keys into one back key.
 */
using System.Windows.Input;
using UIC.Actions;

namespace PriroRel.WPF.Code
{
    static class KeyConvertor
    {
        /// <summary>
        /// The program's key for a WPF key; None for a key the program does not use.
        /// </summary>
        public static MyKeycode ToCPC(KeyEventArgs e)
        {
            // While Alt is held, or for F10, WPF reports Key.System and puts the real key in
            // SystemKey.
            Key k = e.Key == Key.System ? e.SystemKey : e.Key;
            // Digits go by offset from their first key, so D7 and NumPad7 both give DIGIT_0 + 7.
            if (k >= Key.D0 && k <= Key.D9)
                return MyKeycode.DIGIT_0 + (k - Key.D0);
            if (k >= Key.NumPad0 && k <= Key.NumPad9)
                return MyKeycode.DIGIT_0 + (k - Key.NumPad0);
            switch (k)
            {
                case Key.Up: return MyKeycode.DPAD_UP;
                case Key.Down: return MyKeycode.DPAD_DOWN;
                case Key.Left: return MyKeycode.DPAD_LEFT;
                case Key.Right: return MyKeycode.DPAD_RIGHT;
                case Key.Enter: return MyKeycode.ENTER;
                case Key.Escape:
                case Key.Back:
                case Key.BrowserBack: return MyKeycode.BACK;
                case Key.PageUp: return MyKeycode.PAGE_UP;
                case Key.PageDown: return MyKeycode.PAGE_DOWN;
            }
            return MyKeycode.None;
        }
    }
}
