using System;
using BaseTypes;

namespace CPC.Engines
{
    /// <summary>
    /// What a player is asked to play: a channel's source, from FileStartPosition on, asking an
    /// HTTP server as UserAgent when set.
    /// </summary>
    public class PlayParams
    {
        public readonly Channel Channel;
        public readonly string Url;
        public TimeSpan FileStartPosition;
        public string UserAgent;

        public PlayParams(Channel ch)
        {
            Channel = ch;
            Url = ch.m_Source;
        }

        /// <summary>
        /// The source without surrounding spaces; a file: URL as the local path it names.
        /// </summary>
        public string GetFixedUrl()
        {
            string url = (Url ?? "").Trim();
            Uri uri;
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
                return uri.LocalPath;
            return url;
        }
    }
}
