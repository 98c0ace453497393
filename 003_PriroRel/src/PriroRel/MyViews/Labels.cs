using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The program's text label: it can hide itself while it has no text.
    /// </summary>
    public class MyLabel : Label
    {
        private bool _bForceHide;

        /// <summary>
        /// Kept for the platform to show; nothing here displays it.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// Keeps the label hidden whatever its text; cleared, the label shows again if it has text.
        /// </summary>
        public bool bForceHide
        {
            get { return _bForceHide; }
            set
            {
                _bForceHide = value;
                UpdateVisible();
            }
        }

        public MyLabel()
        {
            TextColor = MyColors.MainColor;
        }

        /// <summary>
        /// Null or "" hides the label; any other text, even " ", shows it (unless bForceHide).
        /// </summary>
        public void SetTextAndHideIfEmpty(string text)
        {
            Text = text;
            UpdateVisible();
        }

        public void SetTextAndToolTipAndHideIfEmpty(string text, string toolTip)
        {
            ToolTip = toolTip;
            SetTextAndHideIfEmpty(text);
        }

        private void UpdateVisible()
        {
            IsVisible = !_bForceHide && !string.IsNullOrEmpty(Text);
        }
    }

    public class CaptionLabel : MyLabel
    {
        public CaptionLabel()
        {
            FontSize = UIC.Dimentions.Font_Large;
        }
    }

    public class DescriptionLabel : MyLabel
    {
        public DescriptionLabel()
        {
            FontSize = UIC.Dimentions.Font_Medium;
        }
    }

    /// <summary>
    /// A caption that can take focus and clicks; focus and its effects are off until the owner
    /// turns them on.
    /// </summary>
    public class FocusableCaptionLabel : CaptionLabel
    {
        public FormsMyControlHelper _FormsMyControlHelper;

        public FocusableCaptionLabel()
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent)
            {
                IsFocusable = false,
                IsFocusEffect = false,
                IsPressEffect = false
            };
        }
    }
}
