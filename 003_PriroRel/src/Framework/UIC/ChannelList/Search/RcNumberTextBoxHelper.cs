using System.Collections.Generic;
using UIC.Actions;

namespace UIC.ChannelList.Search
{
    /// <summary>
    /// Typing text with the digit keys of a remote control, as on a phone's keypad.
    /// </summary>
    public static class RcNumberTextBoxHelper
    {
        /// <summary>
        /// The letters each digit key types.
        /// </summary>
        public static readonly Dictionary<MyKeycode, string> g_DigitKeyLetters = new Dictionary<MyKeycode, string>
        {
            { MyKeycode.DIGIT_0, " " },
            { MyKeycode.DIGIT_1, ".,?!" },
            { MyKeycode.DIGIT_2, "abc" },
            { MyKeycode.DIGIT_3, "def" },
            { MyKeycode.DIGIT_4, "ghi" },
            { MyKeycode.DIGIT_5, "jkl" },
            { MyKeycode.DIGIT_6, "mno" },
            { MyKeycode.DIGIT_7, "pqrs" },
            { MyKeycode.DIGIT_8, "tuv" },
            { MyKeycode.DIGIT_9, "wxyz" },
        };
    }
}
