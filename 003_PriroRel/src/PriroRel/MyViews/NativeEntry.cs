using UIC.AppWindows;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The program's one-line text box.
    /// </summary>
    class NativeEntry : Entry
    {
        public readonly AppWindow OwnerAppWindow;

        public NativeEntry(AppWindow owner)
        {
            OwnerAppWindow = owner;
            TextColor = ProgSharedRes.MyColors.MainColor;
            FontSize = UIC.Dimentions.Font_Medium;
        }

        /// <summary>
        /// Whether the box takes the focus as the keys move it.
        /// </summary>
        public bool Focusable
        {
            get { return IsTabStop; }
            set { IsTabStop = value; }
        }
    }
}
