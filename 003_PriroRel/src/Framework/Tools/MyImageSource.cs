using System;
using System.IO;

namespace Tools
{
    /// <summary>
    /// Where a picture comes from: an open stream, a file, or an image of the program by its ID.
    /// Disposing it closes the stream.
    /// </summary>
    public class MyImageSource : IDisposable
    {
        public Stream Stream;
        public string FileName;
        public string ImageID;

        public void Dispose()
        {
            if (Stream != null)
            {
                Stream.Dispose();
                Stream = null;
            }
        }
    }
}
