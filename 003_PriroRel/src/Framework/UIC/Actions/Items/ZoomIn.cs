namespace UIC.Actions.Items
{
    /// <summary>
    /// Zoom of the playing picture in percent (each channel starts at its own); 100 fits it to
    /// the window.
    /// </summary>
    public static class ZoomIn
    {
        public const int ZoomMin = 50;
        public const int ZoomMax = 200;

        static int _Zoom = 100;

        /// <summary>
        /// Raised when the zoom changes: the player zooms its picture.
        /// </summary>
        public static event System.Action OnChanged;

        public static int GetZoom()
        {
            return _Zoom;
        }

        /// <summary>
        /// Values outside ZoomMin..ZoomMax are brought to the nearest end.
        /// </summary>
        public static void SetZoom(int zoom)
        {
            zoom = zoom < ZoomMin ? ZoomMin : zoom > ZoomMax ? ZoomMax : zoom;
            if (zoom == _Zoom)
                return;
            _Zoom = zoom;
            OnChanged?.Invoke();
        }
    }
}
