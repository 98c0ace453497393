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
    }
}
