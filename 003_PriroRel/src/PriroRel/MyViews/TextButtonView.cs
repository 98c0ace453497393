using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A text that works as a button: centred, it can take focus and raises its helper's Click on
    /// a tap.
    /// </summary>
    public class TextButtonView : Label
    {
        public FormsMyControlHelper _FormsMyControlHelper;

        public TextButtonView()
        {
            HorizontalTextAlignment = TextAlignment.Center;
            VerticalTextAlignment = TextAlignment.Center;
            TextColor = MyColors.MainColor;
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent);
        }
    }
}
