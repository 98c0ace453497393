using BaseTypes;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// Localization texts and language of the platform.
    /// </summary>
    public interface ILocalization
    {
        string ReadLocalizationText(string name);
        LanguageID GetLocDefaultLanguageID();
        string Get2CharsIDOfLocalization();
        string GetLocalRegion();
    }
}
