namespace BaseEngine.VideoSurface
{
    /// <summary>
    /// Where the picture goes in the video panel, in pixels: the rectangle it fills (at
    /// LeftPx,TopPx, WidthPx x HeightPx, moved by ShiftX,ShiftY) inside a panel of
    /// VideoPanelWidthPx x VideoPanelHeightPx.
    /// </summary>
    public class VideoSurfaceLayoutParams
    {
        public float LeftPx;
        public float TopPx;
        public float WidthPx;
        public float HeightPx;
        public float ShiftX;
        public float ShiftY;
        public float VideoPanelWidthPx;
        public float VideoPanelHeightPx;
        public BaseTypes.Ratio Ratio = BaseTypes.Ratio.Unknow();
    }
}
