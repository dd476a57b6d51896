using DraviTix.Models;
using ImageMagick;
using System;
using System.Collections.Generic;

namespace DraviTix.Classes.Conversions
{
    /// <summary>
    /// Ink coverage of a plate in vertical slices from left to right; ink is dark on a positive
    /// plate. Coverage is in percent, slice positions in mm.
    /// </summary>
    internal class CoverageCalculator
    {
        /// <summary>
        /// Coverage of each slice.
        /// </summary>
        public List<double> KeyValues { get; } = new List<double>();

        /// <summary>
        /// Start and end of each slice with the coverage of each of its divisions.
        /// </summary>
        public List<Slice> SliceList { get; } = new List<Slice>();

        public CoverageCalculator(MagickImage _image, double _dpi, int _slicePixelWidth, int _slicePixelDivision)
        {
            if (_image == null || _image.Width == 0 || _image.Height == 0)
                return;
            int width = (int)_image.Width;
            int height = (int)_image.Height;
            int sliceWidth = Math.Max(1, _slicePixelWidth);
            int division = Math.Max(1, Math.Min(_slicePixelDivision, sliceWidth));

            // Ink of each column: 0 for white, 255 for full ink.
            double[] columnInk = new double[width];
            using (MagickImage gray = (MagickImage)_image.Clone())
            {
                gray.BackgroundColor = MagickColors.White;
                gray.Alpha(AlphaOption.Remove);
                gray.Grayscale();
                byte[] pixels = gray.GetPixels().ToByteArray("R");
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        columnInk[x] += 255 - pixels[y * width + x];
            }

            for (int start = 0; start < width; start += sliceWidth)
            {
                int end = Math.Min(width, start + sliceWidth);
                Slice slice = new Slice
                {
                    startPoint = start * 25.4 / _dpi,
                    endPoint = end * 25.4 / _dpi,
                    coverage = new List<double>()
                };
                for (int d = start; d < end; d += division)
                    slice.coverage.Add(Coverage(columnInk, d, Math.Min(end, d + division), height));
                KeyValues.Add(Coverage(columnInk, start, end, height));
                SliceList.Add(slice);
            }
        }

        private static double Coverage(double[] _columnInk, int _from, int _to, int _height)
        {
            double ink = 0;
            for (int x = _from; x < _to; x++)
                ink += _columnInk[x];
            return Math.Round(ink * 100 / (255.0 * _height * (_to - _from)), 2);
        }
    }
}
