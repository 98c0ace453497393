using PriroRel.MyViews;

namespace PriroRel.OSD
{
    /// <summary>
    /// The small pictures of the OSD that tell the playback's state.
    /// </summary>
    static class OSDTopTVPlaybackInfo
    {
        /// <summary>
        /// An indicator picture of the toolbar's size, showing the image resourceID; a click, if
        /// given, runs onClick.
        /// </summary>
        public static ImageButtonView CreateImgeViewIndicatod(string resourceID, System.Action onClick)
        {
            var res = new ImageButtonView(false);
            res.WidthRequest = res.HeightRequest = UIC.Dimentions.OsdIndicatorButtonSize;
            res.UpdateLogoImage(true, resourceID);
            if (onClick != null)
                res._FormsMyControlHelper.Click += onClick;
            return res;
        }
    }
}
