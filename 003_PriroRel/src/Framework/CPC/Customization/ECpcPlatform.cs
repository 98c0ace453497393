namespace CPC.Customization
{
    /// <summary>
    /// Platforms, as flags: WindowsDesktop marks the Windows desktop, so WPF is UWP_ with
    /// WindowsDesktop.
    /// </summary>
    [System.Flags]
    public enum ECpcPlatform
    {
        Android = 1,
        Android_Phone = 2,
        Android_Box1 = 4,
        Android_Box2 = 8,
        Android_Box3 = 16,
        eAndroidStb = 32,
        iOs = 64,
        MacOs = 128,
        Uwp = 256,
        UWP_ = Uwp,
        Win32 = 512,
        Windows = Win32,
        WinForms = 1024,
        FormsUniversal = 2048,
        WindowsDesktop = 4096,
        Wpf = Uwp | WindowsDesktop,
        WindowsPhone7 = 8192,
    }
}
