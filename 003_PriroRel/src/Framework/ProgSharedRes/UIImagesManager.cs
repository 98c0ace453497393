using System.IO;
using CPC.PlatformDepended;
using NoPCL;
using Tools;

namespace ProgSharedRes
{
    /// <summary>
    /// The program's pictures: its own images in ProgResources\Images, and channel logos.
    /// </summary>
    public static class UIImagesManager
    {
        /// <summary>
        /// The channel's own logo ("name.png" in the channel logo folder, the name being the
        /// channel's logo name, or the node's name for a node without a channel) when asked for
        /// and present; otherwise the picture of its kind, "radio" or "tv".
        /// </summary>
        public static MyImageSource GetChannelLogo(ChList.Node node, bool useChannelLogo)
        {
            if (node == null)
                return null;
            string logo = node.Channel != null ? node.Channel.m_LogoName : node.Name;
            if (useChannelLogo && FileSystem._m != null && !string.IsNullOrEmpty(logo))
            {
                PclFolder logos = FileSystem._m.GetDefaultChannelLogoFolder();
                string name = logo + ".png";
                if (logos != null && logos.FileExists(name))
                    return new MyImageSource { FileName = Path.Combine(logos.GetPath(), name) };
            }
            return new MyImageSource { ImageID = node.bRadio ? "radio" : "tv" };
        }

        /// <summary>
        /// The image's file relative to the program's folder.
        /// </summary>
        public static string UIImagesID2ImageSourceFromFile(string id)
        {
            return Path.Combine("ProgResources", "Images", id + ".png");
        }

        public static string UIImagesID2ImageSourceFromFileWithPath(string id)
        {
            return Path.Combine(MyFolders.GetApplicationPath().GetPath(), UIImagesID2ImageSourceFromFile(id));
        }

        /// <summary>
        /// The program's image by its ID; null for none.
        /// </summary>
        public static Xamarin.Forms.ImageSource MyImageFromResource(string id)
        {
            return id == null ? null : Xamarin.Forms.ImageSource.FromFile(UIImagesID2ImageSourceFromFile(id));
        }
    }
}
