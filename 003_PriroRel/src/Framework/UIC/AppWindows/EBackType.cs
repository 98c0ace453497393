namespace UIC.AppWindows
{
    /// <summary>
    /// Where a Back comes from: the user's Back key or button, or the OSD closing its panel.
    /// </summary>
    public enum EBackType { Normal, eOSD }
}
