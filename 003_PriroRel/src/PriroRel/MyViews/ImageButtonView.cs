using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A picture that works as a button: it can take focus and raises its helper's Click on a tap.
    /// </summary>
    public class ImageButtonView : ContentView
    {
        private readonly Image _Image = new Image();
        private string _ResourceId;

        public FormsMyControlHelper _FormsMyControlHelper;

        public ImageSource Source
        {
            get { return _Image.Source; }
            set
            {
                _ResourceId = null;
                _Image.Source = value;
            }
        }

        public ImageButtonView(bool isFocusable)
        {
            Content = _Image;
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent)
            {
                IsFocusable = isFocusable
            };
        }

        /// <summary>
        /// Shows the image of resourceId (a name in ProgResources\Images); the image is loaded only
        /// when the button is to be visible and the id has changed. The caller sets IsVisible.
        /// </summary>
        public void UpdateLogoImage(bool visible, string resourceId)
        {
            if (!visible || resourceId == _ResourceId)
                return;
            _ResourceId = resourceId;
            _Image.Source = string.IsNullOrEmpty(resourceId)
                ? null
                : ImageSource.FromFile(UIImagesManager.UIImagesID2ImageSourceFromFileWithPath(resourceId));
        }

        /// <summary>
        /// Sizes the button as a toolbar button after the sizes of Dimentions changed.
        /// </summary>
        public void AfterScale2()
        {
            WidthRequest = UIC.Dimentions.ToolBarButtonSize;
            HeightRequest = UIC.Dimentions.ToolBarButtonSize;
            Padding = new Thickness(UIC.Dimentions.ToolBarButtonDiv);
        }
    }
}
