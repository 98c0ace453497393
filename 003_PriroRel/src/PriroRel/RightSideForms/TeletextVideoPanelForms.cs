/*
 * Wraps a TeletextVideoPanel in a two-row grid: an auto-height caption with the page number above
 * a star-height TeletextView that takes the remaining room. The view draws from the panel's Api
 * and reports taps on page numbers to its OnTouchNumber. While the view exists, the Api's
 * page-changed event updates the caption and redraws the view on the UI thread.
 * OnBeforeDestroyView removes that handler.
 */
using CPC.Engines;
using CPC.PlatformDepended;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.Teletext;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace PriroRel.RightSideForms
{
    /// <summary>
    /// The teletext of the channel playing over the picture: the page, drawn by the platform's
    /// teletext renderer, and its number ("P100") above it. A touch on a page number on the page
    /// shows that page.
    /// </summary>
    class TeletextVideoPanelForms : BaseRightSideUiFragmentForms
    {
        internal readonly TeletextVideoPanel _Panel;
        internal readonly CaptionLabel _PageNumber = new CaptionLabel();
        internal TeletextView _View;

        public TeletextVideoPanelForms(AppWindow wnd) : base(wnd)
        {
            // The teletext comes from the graph that is current when this fragment is constructed,
            // not when its view is created.
            _Panel = new TeletextVideoPanel(Main.GetCurrentGraph().Teletext);
        }

        public override View CreateView(MyBundle state)
        {
            var root = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            _PageNumber.Margin = new Thickness(Dimentions.LeftRightBorder, 0);
            FrameworkConverter.GridAdd(root, _PageNumber, 0, 0);
            _View = new TeletextView(_Panel.Api, _Panel.OnTouchNumber, OwnerAppWindow);
            FrameworkConverter.GridAdd(root, _View, 0, 1);
            // Shows the page that is already current, so the caption is right before any change
            // event arrives.
            ShowPageNumber(_Panel.Api.CurrentPage);
            _Panel.Api.OnPageChanged += Api_OnPageChanged;
            return root;
        }

        public override void OnBeforeDestroyView()
        {
            _Panel.Api.OnPageChanged -= Api_OnPageChanged;
        }

        void Api_OnPageChanged(int page)
        {
            // The caption update and the redraw run together on the UI thread.
            Sync.UIRunAsync(() =>
            {
                ShowPageNumber(page);
                _View.MyInvalidate();
            });
        }

        void ShowPageNumber(int page)
        {
            // Example: page 100 gives "P100".
            _PageNumber.Text = "P" + page;
        }
    }
}
