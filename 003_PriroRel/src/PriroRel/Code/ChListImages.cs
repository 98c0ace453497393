using ChList;
using System;
using System.IO;
using Tools;
using Xamarin.Forms;

namespace PriroRel.Code
{
    public class ChListImages
    {
        /// <summary>
        /// Returns null when the manager finds no logo for the node; otherwise the result comes
        /// from Convert2.
        /// </summary>
        public static ImageSource GetNodeLogoImageOrTypeLogoFromResource(ChList.Node node, bool useChannelLogo)
        {
			MyImageSource s = ProgSharedRes.UIImagesManager.GetChannelLogo(node, useChannelLogo);
            if (s == null) { return null; }
            return Convert2(s, out var p);
        }

		public static Stream GetLogoImageStream(ChList.Node node, bool useChannelLogo)
		{
			MyImageSource s = ProgSharedRes.UIImagesManager.GetChannelLogo(node, useChannelLogo);
            if (s == null) { return null; }
            // The source's own stream is handed back before Dispose is reached, so the caller gets
            // that stream object.
            if (s.Stream != null) { return s.Stream; }
            string fn = s.FileName;
            if (s.ImageID != null)
            {
                // The ID is resolved to a full path here, while Convert2 resolves IDs with
                // UIImagesID2ImageSourceFromFile instead.
                fn = ProgSharedRes.UIImagesManager.UIImagesID2ImageSourceFromFileWithPath(s.ImageID);
            }
            s.Dispose();
            if (fn != null)
            {
                // FileShare.ReadWrite allows the open while another handle is writing the file;
                // any open failure falls through to the null return.
                try { return new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); } catch { }
            }
			return null;
		}

		/// <summary>
		/// p receives the source only when its stream is wrapped, so the caller can dispose it
		/// later; the ID, file-name and null cases all leave p null.
		/// </summary>
		public static Xamarin.Forms.ImageSource Convert2(MyImageSource s, out IDisposable p)
		{
			p = null;
            if (s==null) { return null; }
			ImageSource imageSource = null;
			try
			{
                if (s.Stream != null)
                {
                    // The factory delegate hands back the same stream object each time the
                    // ImageSource asks for it.
                    imageSource = ImageSource.FromStream(() => s.Stream); p = s;
                }
                else
                {
                    if (s.ImageID!=null)
                    {  return ImageSource.FromFile(ProgSharedRes.UIImagesManager.UIImagesID2ImageSourceFromFile(s.ImageID)); }

                    if (s.FileName != null)
                    {
                        if (s.FileName.StartsWith("content://", StringComparison.Ordinal))
                        {
                            imageSource = ImageSource.FromStream(() => { return CPC.PlatformDepended.FileSystem.OpenStreamForReadFromContentFile(s.FileName); });
                        }
                        else { imageSource = ImageSource.FromFile(s.FileName); }
                    }
                    else { imageSource = null; }

                }
            }
			catch {  }
			return imageSource;
		}
    }
}
