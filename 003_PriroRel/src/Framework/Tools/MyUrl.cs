using System;

namespace Tools
{
    public static class MyUrl
    {
        /// <summary>
        /// Whether the source is a file on this machine: an absolute local path or file: URL,
        /// not a network share.
        /// </summary>
        public static bool IsLocalStrict(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile && !uri.IsUnc;
        }
    }
}
