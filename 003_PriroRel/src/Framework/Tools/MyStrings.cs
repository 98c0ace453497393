using System.Globalization;

namespace Tools
{
    public static class MyStrings
    {
        /// <summary>
        /// The whole number the text holds, or 0 when it holds none.
        /// </summary>
        public static int SafeToInt(string s)
        {
            int v;
            return int.TryParse((s ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        /// <summary>
        /// The lines of text, split at "\r\n", "\n" or "\r"; empty lines are kept.
        /// </summary>
        public static string[] SplitLines(string text)
        {
            return text.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
        }
    }
}
