using System;
using System.IO;

namespace DraviTix.Classes.Coding
{
    /// <summary>
    /// PostScript's ASCII85Decode.
    /// </summary>
    internal class Ascii85
    {
        /// <summary>
        /// Decodes the text between "<~" and "~>" (or its end); "z" stands for four zero bytes and
        /// a short last group gives one byte less than its characters.
        /// </summary>
        public byte[] Decode(string _text)
        {
            int start = _text.StartsWith("<~") ? 2 : 0;
            int end = _text.IndexOf("~>", start, StringComparison.Ordinal);
            if (end < 0)
                end = _text.Length;

            MemoryStream result = new MemoryStream();
            uint value = 0;
            int count = 0;
            for (int i = start; i < end; i++)
            {
                char c = _text[i];
                if (char.IsWhiteSpace(c))
                    continue;
                if (c == 'z' && count == 0)
                {
                    result.Write(new byte[4], 0, 4);
                    continue;
                }
                if (c < '!' || c > 'u')
                    throw new FormatException("Invalid ASCII85 character: " + c);
                value = value * 85 + (uint)(c - '!');
                if (++count == 5)
                {
                    WriteGroup(result, value, 4);
                    value = 0;
                    count = 0;
                }
            }
            if (count > 1)
            {
                // The missing characters count as 'u', the highest digit.
                for (int i = count; i < 5; i++)
                    value = value * 85 + 84;
                WriteGroup(result, value, count - 1);
            }
            return result.ToArray();
        }

        private static void WriteGroup(MemoryStream _stream, uint _value, int _bytes)
        {
            for (int i = 0; i < _bytes; i++)
                _stream.WriteByte((byte)(_value >> (24 - 8 * i)));
        }
    }
}
