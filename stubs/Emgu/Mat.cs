// Stand-in for Emgu.CV's Mat (OpenCV for .NET), which no package registry here serves.
// It holds the pixels handed over and writes them as a TIFF through Magick.NET.
using ImageMagick;
using System;
using System.Runtime.InteropServices;

namespace Emgu.CV.CvEnum
{
    public enum DepthType
    {
        Cv8U
    }
}

namespace Emgu.CV
{
    /// <summary>
    /// An 8-bit image of rows x cols pixels with 1 (grey), 3 (BGR) or 4 (BGRA) channels; the
    /// rows start step bytes apart in the data given.
    /// </summary>
    public class Mat : IDisposable
    {
        private readonly int rows;
        private readonly int cols;
        private readonly int channels;
        private byte[] data;

        public Mat(int rows, int cols, CvEnum.DepthType type, int channels, IntPtr data, int step)
        {
            this.rows = rows;
            this.cols = cols;
            this.channels = channels;
            this.data = new byte[rows * cols * channels];
            for (int r = 0; r < rows; r++)
                Marshal.Copy(data + r * step, this.data, r * cols * channels, cols * channels);
        }

        /// <summary>
        /// A copy of the pixels, row after row.
        /// </summary>
        public Array GetData(bool jagged = true)
        {
            return (byte[])data?.Clone();
        }

        public void Save(string fileName)
        {
            string mapping = channels == 1 ? "R" : (channels == 3 ? "BGR" : "BGRA");
            var settings = new PixelReadSettings((uint)cols, (uint)rows, StorageType.Char, mapping);
            using (var image = new MagickImage())
            {
                image.ReadPixels(data, settings);
                if (channels == 1)
                    image.ColorType = ColorType.Grayscale;
                image.Write(fileName, MagickFormat.Tiff);
            }
        }

        public void Dispose()
        {
            data = null;
        }
    }
}
