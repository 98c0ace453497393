namespace UIC.Actions.Items
{
    /// <summary>
    /// Zoom of the video picture in percent; 100 shows it at its own size.
    /// </summary>
    public static class ZoomIn
    {
        public const int ZoomMin = 50;
        public const int ZoomMax = 200;

        static int _Zoom = 100;

        public static int GetZoom()
        {
            return _Zoom;
        }

        /// <summary>
        /// Values outside ZoomMin..ZoomMax are brought to the nearest end.
        /// </summary>
        public static void SetZoom(int zoom)
        {
            _Zoom = zoom < ZoomMin ? ZoomMin : zoom > ZoomMax ? ZoomMax : zoom;
        }
    }
}
