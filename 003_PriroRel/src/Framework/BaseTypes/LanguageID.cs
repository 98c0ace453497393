using System.Globalization;

namespace BaseTypes
{
    /// <summary>
    /// A language by its three-letter ISO 639-2 code, as EPG data carries it.
    /// </summary>
    public class LanguageID
    {
        public readonly string Code;

        public LanguageID(string code)
        {
            Code = code;
        }

        /// <summary>
        /// The language of the user interface culture.
        /// </summary>
        public static LanguageID Default()
        {
            return new LanguageID(CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName);
        }
    }
}
