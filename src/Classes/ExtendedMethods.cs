using ImageMagick;
using ImageMagick.Colors;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace DraviTix.Classes
{
    /// <summary>
    /// Conversions of text, numbers, bytes and images used throughout the program.
    /// </summary>
    internal static class ExtendedMethods
    {
        #region Numbers
        /// <summary>
        /// Rounded integer of a number, numeric text or boxed value; 0 when it is none.
        /// </summary>
        public static int ToInt(this object _value)
        {
            if (_value == null)
                return 0;
            if (_value is int i)
                return i;
            if (_value is double d)
                return (int)Math.Round(d);
            return (int)Math.Round(_value.ToString().ToDouble());
        }

        /// <summary>
        /// Number of a text with a point or a comma as decimal separator; 0 when it is none.
        /// </summary>
        public static double ToDouble(this string _value)
        {
            double.TryParse((_value ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
            return d;
        }

        /// <summary>
        /// Pixels at dpi to mm, times _pixelsPerMm, rounded.
        /// </summary>
        public static int PixelToMm(this double _pixel, double _dpi, int _pixelsPerMm = 1)
        {
            return (_pixel / _dpi * 25.4 * _pixelsPerMm).ToInt();
        }

        /// <summary>
        /// Mm to pixels at dpi, rounded and at least _minimum.
        /// </summary>
        public static int MmToPixel(this double _mm, int _dpi, int _minimum = 0)
        {
            return Math.Max(_minimum, (_mm / 25.4 * _dpi).ToInt());
        }
        #endregion

        #region Text
        /// <summary>
        /// Characters a file name or a document id cannot hold become "_".
        /// </summary>
        public static string ReplaceSpecialCharacters(this string _text)
        {
            char[] special = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            return new string(_text.Select(c => special.Contains(c) || char.IsControl(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// Resolves the escapes of a PostScript string: \( \) \\ \n \r \t \b \f and octal \ddd.
        /// </summary>
        public static string FormatBrakets(this string _text)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < _text.Length; i++)
            {
                if (_text[i] != '\\' || i == _text.Length - 1)
                {
                    sb.Append(_text[i]);
                    continue;
                }
                char c = _text[++i];
                int octal = 0, digits = 0;
                while (digits < 3 && i < _text.Length && _text[i] >= '0' && _text[i] <= '7')
                {
                    octal = octal * 8 + (_text[i++] - '0');
                    digits++;
                }
                if (digits > 0)
                {
                    sb.Append((char)octal);
                    i--;
                    continue;
                }
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case '\r':
                    case '\n': break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        public static string RemoveStartEnd(string _text, char[] _chars)
        {
            return _text.Trim(_chars);
        }

        /// <summary>
        /// Removes _end when the text ends with it.
        /// </summary>
        public static string RemoveExtraEndFromLastPosition(string _text, string _end, bool _caseSensitive)
        {
            if (string.IsNullOrEmpty(_end))
                return _text;
            if (_text.EndsWith(_end, _caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                return _text.Substring(0, _text.Length - _end.Length);
            return _text;
        }

        /// <summary>
        /// The job name without the separators and markers left at its ends.
        /// </summary>
        public static string RemoveCharFromJobName(string _jobName)
        {
            int start = 0, end = _jobName.Length;
            while (start < end && !char.IsLetterOrDigit(_jobName[start]))
                start++;
            while (end > start && !char.IsLetterOrDigit(_jobName[end - 1]))
                end--;
            return _jobName.Substring(start, end - start);
        }

        public static int FindLastIndexOf(this string _text, string _value)
        {
            return _text.LastIndexOf(_value, StringComparison.Ordinal);
        }
        #endregion

        #region Bytes
        /// <summary>
        /// A copy of length bytes from start, cut at the end of the array.
        /// </summary>
        public static byte[] SubArray(this byte[] _data, int _start, int _length)
        {
            _length = Math.Max(0, Math.Min(_length, _data.Length - _start));
            byte[] result = new byte[_length];
            Array.Copy(_data, _start, result, 0, _length);
            return result;
        }

        /// <summary>
        /// Bytes of a hexadecimal text; other characters are skipped and an odd last digit counts
        /// as followed by 0.
        /// </summary>
        public static byte[] StringToByteArray(this string _hex)
        {
            List<byte> result = new List<byte>(_hex.Length / 2);
            int high = -1;
            foreach (char c in _hex)
            {
                int v = Uri.IsHexDigit(c) ? Convert.ToInt32(c.ToString(), 16) : -1;
                if (v < 0)
                    continue;
                if (high < 0)
                    high = v;
                else
                {
                    result.Add((byte)(high * 16 + v));
                    high = -1;
                }
            }
            if (high >= 0)
                result.Add((byte)(high * 16));
            return result.ToArray();
        }

        /// <summary>
        /// PostScript RunLengthDecode: a length byte 0-127 copies the next length+1 bytes, 129-255
        /// repeats the next byte 257-length times, 128 ends the data.
        /// </summary>
        public static byte[] RLEDecompressor(this byte[] _data)
        {
            List<byte> result = new List<byte>(_data.Length * 2);
            int i = 0;
            while (i < _data.Length)
            {
                int length = _data[i++];
                if (length == 128)
                    break;
                if (length < 128)
                {
                    int count = Math.Min(length + 1, _data.Length - i);
                    for (int j = 0; j < count; j++)
                        result.Add(_data[i + j]);
                    i += count;
                }
                else if (i < _data.Length)
                {
                    result.AddRange(Enumerable.Repeat(_data[i++], 257 - length));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// A copy in unmanaged memory; the caller frees it with Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr GetIntPtr(this byte[] _data)
        {
            IntPtr ptr = Marshal.AllocHGlobal(_data.Length);
            Marshal.Copy(_data, 0, ptr, _data.Length);
            return ptr;
        }
        #endregion

        #region Files and lists
        /// <summary>
        /// True when no one else holds the file open.
        /// </summary>
        public static bool FileNotUse(this string _path)
        {
            try
            {
                using (new FileStream(_path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void ForEach<T>(this IEnumerable<T> _items, Action<T> _action)
        {
            foreach (T item in _items)
                _action(item);
        }
        #endregion

        #region Images
        /// <summary>
        /// Makes the image a PNG in place, a CMYK image turned into RGB, and returns it.
        /// </summary>
        public static MagickImage ConvertTIFFtoPNG(this MagickImage _image)
        {
            if (_image.ColorSpace == ColorSpace.CMYK)
                _image.ColorSpace = ColorSpace.sRGB;
            _image.Format = MagickFormat.Png;
            return _image;
        }

        /// <summary>
        /// Turns a grey plate, in place, into the ink's colour with the ink amount as opacity, so no
        /// ink is transparent; _inkIsDark for a positive plate.
        /// </summary>
        public static MagickImage ConvertGray2Color(this MagickImage _image, ColorRGB _color, bool _inkIsDark)
        {
            using (MagickImage mask = (MagickImage)_image.Clone())
            {
                mask.Alpha(AlphaOption.Off);
                mask.Grayscale();
                if (_inkIsDark)
                    mask.Negate();
                _image.Alpha(AlphaOption.Off);
                _image.ColorSpace = ColorSpace.sRGB;
                _image.ColorType = ColorType.TrueColor;
                _image.Evaluate(Channels.Red, EvaluateOperator.Set, _color.R);
                _image.Evaluate(Channels.Green, EvaluateOperator.Set, _color.G);
                _image.Evaluate(Channels.Blue, EvaluateOperator.Set, _color.B);
                _image.Composite(mask, CompositeOperator.CopyAlpha);
            }
            return _image;
        }
        #endregion
    }
}
