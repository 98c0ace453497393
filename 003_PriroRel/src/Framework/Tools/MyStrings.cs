namespace Tools
{
    public static class MyStrings
    {
        /// <summary>
        /// The lines of text, split at "\r\n", "\n" or "\r"; empty lines are kept.
        /// </summary>
        public static string[] SplitLines(string text)
        {
            return text.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
        }
    }
}
