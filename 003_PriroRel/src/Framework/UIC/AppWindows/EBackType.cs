namespace UIC.AppWindows
{
    /// <summary>
    /// Where a Back comes from: the menu's buttons and keys, or the OSD over the picture.
    /// </summary>
    public enum EBackType { Normal, eOSD }
}
