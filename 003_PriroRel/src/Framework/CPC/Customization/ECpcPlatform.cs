namespace CPC.Customization
{
    /// <summary>
    /// The platforms the program runs on.
    /// </summary>
    [System.Flags]
    public enum ECpcPlatform
    {
        Android = 1,
    }
}
