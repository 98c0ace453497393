using System;
using Xamarin.Forms;

namespace PriroRel
{
    /// <summary>
    /// Helpers on Forms views; in namespace PriroRel so that every view of the program reaches
    /// them without a using.
    /// </summary>
    internal static class FrameworkConverter
    {
        /// <summary>
        /// Column first, then row.
        /// </summary>
        public static void GridAdd(this Grid grid, View view, int column, int row)
        {
            grid.Children.Add(view, column, row);
        }

        /// <summary>
        /// Runs onSizeChanged after each size change of the view; the update is always
        /// deferred that way here, so it returns true.
        /// </summary>
        public static bool SetDelayedSizeChangedIfNeed(this VisualElement view, Action onSizeChanged)
        {
            view.SizeChanged += (s, e) => onSizeChanged();
            return true;
        }

        /// <summary>
        /// Lays the layout's children out again now.
        /// </summary>
        public static void ForceLayout(Layout layout)
        {
            layout.ForceLayout();
        }

        /// <summary>
        /// A frame without shadow or padding, with rounded corners on request.
        /// </summary>
        public class FrameBorder : Frame
        {
            public FrameBorder()
            {
                HasShadow = false;
                Padding = new Thickness(0);
            }

            public void SetCornerRadius(float radius)
            {
                CornerRadius = radius;
            }
        }
    }
}
