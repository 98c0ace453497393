using System;
using PriroRel.OSD;
using UIC;
using UIC.AppWindows;
using UIC.UIElementModels.TopButtons;
using Xamarin.Forms;

namespace PriroRel.UIElements.TopPanel
{
    /// <summary>
    /// The volume control of a toolbar (mute button, slider, percent). It claims its smallest
    /// width among the items, and ApplyWidth then gives it what the toolbar has left, up to
    /// ToolBarVolumeMaxWidth. In the second line it spans the toolbar's width instead.
    /// </summary>
    class TopPanelVolumeView : ITopPanelItem
    {
        /// <summary>
        /// A platform whose device has volume keys turns the toolbar's volume off.
        /// </summary>
        public static bool IsNeedVisibleVolume = true;

        public readonly Grid Root = new DefaultFrameworkGrid("TopPanelVolumeView");
        readonly VolumeControlHelper _Helper;

        /// <summary>
        /// Cleared, the volume stays hidden whatever room it has.
        /// </summary>
        public bool bEnabledVisible = true;
        bool _bSecondLine;

        public TopPanelVolumeView(AppWindow owner)
        {
            _Helper = new VolumeControlHelper(owner, Root);
            Root.HorizontalOptions = LayoutOptions.Start;
            ITopPanelItem_UpdateAfterScale();
        }

        static double MinWidth
        {
            get { return Dimentions.ToolBarButtonSize * 3 + Dimentions.TextBoxShortWidth + Dimentions.ToolBarButtonDiv * 2; }
        }

        public void AfterCreate()
        {
            Root.IsVisible = bEnabledVisible;
        }

        public void SetSecondLineMode(bool secondLine)
        {
            _bSecondLine = secondLine;
            Root.HorizontalOptions = secondLine ? LayoutOptions.Fill : LayoutOptions.Start;
            if (secondLine)
                Root.WidthRequest = -1;
        }

        public void ApplyWidth(double leftOver)
        {
            if (!_bSecondLine && Root.IsVisible)
                Root.WidthRequest = Math.Min(MinWidth + Math.Max(leftOver, 0), Math.Max(MinWidth, Dimentions.ToolBarVolumeMaxWidth));
        }

        public bool ITopPanelItem_UpdateWidthPull(ref double w)
        {
            Root.IsVisible = bEnabledVisible && w >= MinWidth;
            if (Root.IsVisible)
            {
                w -= MinWidth;
                Root.WidthRequest = MinWidth;
            }
            return Root.IsVisible;
        }

        public void ITopPanelItem_UpdateAfterScale()
        {
            Root.HeightRequest = Dimentions.ToolBarButtonSize;
        }

        public bool ITopPanelItem_RequestFocusIfVisible()
        {
            return false;
        }

        public void OnDestroy()
        {
            _Helper.OnDestroy();
        }
    }
}
