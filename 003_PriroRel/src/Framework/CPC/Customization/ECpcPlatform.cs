namespace CPC.Customization
{
    /// <summary>
    /// The platforms the program runs on.
    /// </summary>
    [System.Flags]
    public enum ECpcPlatform
    {
        Uwp = 1,
        Win32 = 2,
    }
}
