/*
 * Checks where channel logos come from. A channel's own picture is read from ChLogos beside the
 * test assembly, and otherwise the picture of its kind (radio or TV) comes from
 * ProgResources/Images. The test creates those files next to the assembly and registers the
 * Windows file system before querying. It also checks that converting an image held in a stream
 * returns the source that owns the stream.
 */
using System.IO;
using PriroRel.Code;
using Xamarin.Forms;
using Xunit;

namespace PriroRel.Views.Tests
{
    /// <summary>
    /// Shares the Forms collection with the other view tests, so xUnit runs them one after another.
    /// </summary>
    [Collection("Forms")]
    public class ChListImagesTests
    {
        [Fact]
        public void Logos_ComeFromTheLogoFolderElseFromTheChannelKind()
        {
            Forms.Init();
            string bin = Path.GetDirectoryName(typeof(ChListImages).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(bin, "ChLogos"));
            File.WriteAllBytes(Path.Combine(bin, "ChLogos", "Arte.png"), new byte[] { 1, 2, 3 });
            Directory.CreateDirectory(Path.Combine(bin, "ProgResources", "Images"));
            File.WriteAllBytes(Path.Combine(bin, "ProgResources", "Images", "radio.png"), new byte[] { 9 });
            // The logo lookups resolve ChLogos through the registered file system.
            CPC.PlatformDepended.FileSystem._m = new AlneTia.Win32FileSystem();

            var arte = new ChList.Node { Name = "Arte" };
            using (Stream s = ChListImages.GetLogoImageStream(arte, true))
                Assert.Equal(3, s.Length);
            Assert.Equal(Path.Combine(bin, "ChLogos", "Arte.png"),
                ((FileImageSource)ChListImages.GetNodeLogoImageOrTypeLogoFromResource(arte, true)).File);

            // Without its own logo (or not asked for it) a channel shows the picture of its kind.
            var radio = new ChList.Node { Name = "Nova", bRadio = true };
            // Nova has no logo file, so its stream is the one-byte radio.png.
            using (Stream s = ChListImages.GetLogoImageStream(radio, true))
                Assert.Equal(1, s.Length);
            // Passing false ignores Arte's own logo and falls back to the TV picture, given as a
            // relative resource path.
            Assert.Equal(Path.Combine("ProgResources", "Images", "tv.png"),
                ((FileImageSource)ChListImages.GetNodeLogoImageOrTypeLogoFromResource(arte, false)).File);

            // A picture held in a stream is handed over with the source that owns the stream.
            var held = new Tools.MyImageSource { Stream = new MemoryStream(new byte[] { 7 }) };
            Assert.IsType<StreamImageSource>(ChListImages.Convert2(held, out var owner));
            // The owner returned is the original source object itself, which holds the stream.
            Assert.Same(held, owner);
        }
    }
}
