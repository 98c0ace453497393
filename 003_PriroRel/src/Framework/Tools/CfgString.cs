namespace Tools
{
    /// <summary>
    /// String rules of the configuration: culture-independent, so keys read the same everywhere.
    /// </summary>
    public static class CfgString
    {
        public static string ToLower(string s)
        {
            return s.ToLowerInvariant();
        }
    }
}
