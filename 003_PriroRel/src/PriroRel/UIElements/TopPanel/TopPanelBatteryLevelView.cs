/*
 * Wraps a BattaryLevelView as a toolbar item sized half a button wide and one button tall. It
 * reads the level once at construction, and again whenever the owner calls OnTimer. In the width
 * pass it shows only when the room left covers its width, and then takes that width off.
 */
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements.TopPanel
{
    /// <summary>
    /// The device's battery level in a toolbar, read from the platform on each tick.
    /// </summary>
    class TopPanelBatteryLevelView : ITopPanelItem
    {
        readonly BattaryLevelView _View;

        public TopPanelBatteryLevelView(IGroup group, AppWindow owner)
        {
            _View = new BattaryLevelView(owner);
            // Must come before any width pass, which compares against WidthRequest.
            ITopPanelItem_UpdateAfterScale();
            OnTimer();
            group.AddChild(_View);
        }

        public void OnTimer()
        {
            _View.Value = FtvPlatformDepended.BatteryLevel.GetBatteryLevelF();
        }

        public bool ITopPanelItem_UpdateWidthPull(ref double w)
        {
            // Example: with 30 left and a width of 24 the view shows and 6 remains; with 20 left
            // it hides and w stays 20.
            _View.IsVisible = w >= _View.WidthRequest;
            if (_View.IsVisible)
                w -= _View.WidthRequest;
            return _View.IsVisible;
        }

        public void ITopPanelItem_UpdateAfterScale()
        {
            _View.WidthRequest = Dimentions.ToolBarButtonSize / 2;
            _View.HeightRequest = Dimentions.ToolBarButtonSize;
        }

        public bool ITopPanelItem_RequestFocusIfVisible()
        {
            // The level is display only and never takes focus.
            return false;
        }

        public void OnDestroy()
        {
        }
    }
}
