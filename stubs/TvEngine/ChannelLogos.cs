// Stand-in for the TV engine (a host that can't be had here): channel logos. Logos are files in
// the channel logo folder; nothing downloads them here.
using BaseTypes;
using ProgSharedRes;

namespace Tools.ChLogos
{
    public class ChannelLogosManager
    {
        public static ChannelLogosManager _m = new ChannelLogosManager();

        /// <summary>
        /// The channel's logo file, or the picture of its kind; null for no channel.
        /// </summary>
        public MyImageSource GetImage(Channel channel)
        {
            return channel == null ? null : UIImagesManager.GetChannelLogo(CPC.Engines.Main.GetNode(channel), true);
        }
    }

    public static class ExchangeHub
    {
        public static class LogosDownloader
        {
            public delegate void UpdateChLogoHandler(ChannelID id, object tag, string fnameOrNull);

            /// <summary>
            /// A logo arrived for the channel. Never raised here: there is no downloader.
            /// </summary>
#pragma warning disable CS0067
            public static event UpdateChLogoHandler OnUpdateChLogoEvent;
#pragma warning restore CS0067
        }
    }
}
