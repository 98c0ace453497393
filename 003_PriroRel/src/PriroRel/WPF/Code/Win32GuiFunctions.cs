using System.Windows;

namespace PriroRel.WPF.Code
{
    static class Win32GuiFunctions
    {
        /// <summary>
        /// Places the window; the values are device independent units, as WPF's own.
        /// </summary>
        public static void MoveWindowDip(Window w, double left, double top, double width, double height)
        {
            w.Left = left;
            w.Top = top;
            w.Width = width;
            w.Height = height;
        }
    }
}
