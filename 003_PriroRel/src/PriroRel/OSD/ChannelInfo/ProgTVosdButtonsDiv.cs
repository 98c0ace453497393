/*
 * Spacer between indicator buttons: an empty Grid added to the parent strip whose width follows
 * the button size mode.
 */
using Xamarin.Forms;
using Dimentions = UIC.Dimentions;
using CPC.PlatformDepended;

namespace PriroRel.OSD.ChannelInfo
{
    class ProgTVosdButtonsDiv : UIC.OSD.ChannelInfo.Indicators.IButtonsDiv
    {
        Grid _Grid = new Grid();
        double _Width;
        public ProgTVosdButtonsDiv(object parent, bool smallButtonMode, bool needDiv)
        {
            OnResize(smallButtonMode, needDiv);
            ((StackLayout)parent).Children.Add(_Grid);
        }

        public override void SetVisible(bool v)
        {
            // Compares first, then posts the change to the UI thread.
            if (_Grid.IsVisible != v)
            {
                CPC.PlatformDepended.Sync.UIRunAsync(() =>
                {
                    _Grid.IsVisible = v;
                });

            }

        }

        public override double GetWidth()
        {
            return _Width;
        }
        public override void OnResize(bool smallButton, bool needDiv)
        {
            // Half the button size, so a size of 40 gives 20; GetWidth reports it even when
            // needDiv leaves the grid at zero width.
            _Width = (smallButton? Dimentions.OsdIndicatorButtonSize : Dimentions.ToolBarButtonSize)/2;
            _Grid.WidthRequest = needDiv ? _Width: 0;
        }
    }
}
