using System;
using System.Windows;

namespace PriroRel.WPF.Code
{
    /// <summary>
    /// The screens of the desktop.
    /// </summary>
    static class Monitors
    {
        /// <summary>
        /// Part of a window's area that must lie on the screens, in dip, so the user can reach it.
        /// </summary>
        const double MinVisible = 32;

        /// <summary>
        /// True when a window with these bounds (dip) has a size and at least MinVisible by
        /// MinVisible of it lies on the desktop's screens.
        /// </summary>
        public static bool Check(double x, double y, double w, double h)
        {
            if (w <= 0 || h <= 0)
                return false;
            double left = Math.Max(x, SystemParameters.VirtualScreenLeft);
            double top = Math.Max(y, SystemParameters.VirtualScreenTop);
            double right = Math.Min(x + w, SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth);
            double bottom = Math.Min(y + h, SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight);
            return right - left >= MinVisible && bottom - top >= MinVisible;
        }
    }
}
