using UIC.Actions;

namespace UIC
{
    /// <summary>
    /// Key codes as numbers, for counting through a row of keys.
    /// </summary>
    public static class KeyCodesForSers
    {
        /// <summary>
        /// The digit keys follow it: Digit0 + 5 is the 5 key.
        /// </summary>
        public const int Digit0 = (int)MyKeycode.DIGIT_0;
    }
}
