using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// A short message near the bottom of the window, centred. It lets touches through to the
    /// window and stays until closed.
    /// </summary>
    public class PopupToolTipTextMessage : PopupBaseDialog
    {
        public PopupToolTipTextMessage(AppWindow wnd)
            : base(wnd)
        {
            InputTransparent = true;
        }

        /// <summary>
        /// False for an empty text, or when it could not be shown; then there is nothing to close.
        /// </summary>
        public bool Show(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            var label = new DescriptionLabel
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements)
            };
            return ShowPopup(label, null);
        }

        /// <summary>
        /// Centred, VerticalGroupsDiv above the window's bottom.
        /// </summary>
        protected override Rectangle PlaceFrame(double w, double h, double fw, double fh)
        {
            return new Rectangle((w - fw) / 2, System.Math.Max(0, h - fh - Dimentions.VerticalGroupsDiv), fw, fh);
        }
    }
}
