using PriroRel.PlatformDependedCode;

namespace PriroRel.WPF.Code
{
    /// <summary>
    /// The display of the WPF program. A desktop window has no safe area, rounded corners or OS
    /// bars around its page, so those keep their defaults (none); the sizes follow the settings
    /// as FtvDisplayPlatformApi sets them.
    /// </summary>
    class WpfDisplayPlatformApi : FtvDisplayPlatformApi
    {
    }
}
