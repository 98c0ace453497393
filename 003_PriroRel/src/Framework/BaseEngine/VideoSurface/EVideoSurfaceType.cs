namespace BaseEngine.VideoSurface
{
    /// <summary>
    /// Where a player draws its picture: WPF into the WPF TV window, seen through the
    /// transparent video panel; Forms_CustomLibVLC into a Forms view holding LibVLC's player.
    /// </summary>
    public enum EVideoSurfaceType { WPF, Forms_CustomLibVLC }
}
