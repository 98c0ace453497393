/*
 * A CaptionLabel toolbar item that OnTimer refreshes: it shows the OSD's ClockTrafficValue with
 * "kbit/s" when that value is zero or more, otherwise the local time. Its width is twice
 * TextBoxShortWidth, and it shows only when the toolbar has that much room left.
 */
using System;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;
using Xamarin.Forms;

namespace PriroRel.UIElements.TopPanel
{
    /// <summary>
    /// The local time (HH:mm) in a toolbar, or, while the OSD's traffic chart is pressed, the
    /// traffic it hands over in kbit/s.
    /// </summary>
    class TopPanelClockView : ITopPanelItem
    {
        readonly AppWindow _Owner;
        readonly CaptionLabel _Label = new CaptionLabel();

        public TopPanelClockView(IGroup group, AppWindow owner)
        {
            _Owner = owner;
            _Label.VerticalOptions = LayoutOptions.Center;
            _Label.HorizontalTextAlignment = TextAlignment.Center;
            ITopPanelItem_UpdateAfterScale();
            OnTimer();
            group.AddChild(_Label);
        }

        public void OnTimer()
        {
            // A missing OSD counts as -1, so both no OSD and a negative value fall back to the
            // clock. Example: 512 gives "512 kbit/s"; -1 gives the time, such as "21:07".
            long traffic = _Owner.OSD != null ? _Owner.OSD.ClockTrafficValue : -1;
            _Label.Text = traffic >= 0 ? traffic + " kbit/s" : DateTime.Now.ToString("HH:mm");
        }

        public bool ITopPanelItem_UpdateWidthPull(ref double w)
        {
            _Label.IsVisible = w >= _Label.WidthRequest;
            if (_Label.IsVisible)
                w -= _Label.WidthRequest;
            return _Label.IsVisible;
        }

        public void ITopPanelItem_UpdateAfterScale()
        {
            // Width is set before the first width pass, which compares against it.
            _Label.WidthRequest = Dimentions.TextBoxShortWidth * 2;
        }

        public bool ITopPanelItem_RequestFocusIfVisible()
        {
            // Display only; it never takes focus.
            return false;
        }

        public void OnDestroy()
        {
        }
    }
}
