using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DraviTix.Tests
{
    /// <summary>
    /// Writes small CIP3 PPF files: plates of 40 x 30 pixels at 25.4 dpi (40 x 30 mm), white with
    /// one black rectangle per ink, as ASCIIHex with RunLengthDecode.
    /// </summary>
    internal static class PpfMaker
    {
        public const int Width = 40, Height = 30;

        /// <summary>
        /// inks: name and its rectangle x0, y0, x1, y1 in mm; the back has the same inks.
        /// </summary>
        public static string Write(string _folder, string _fileName, bool _back, params (string name, int x0, int y0, int x1, int y1)[] _inks)
        {
            StringBuilder ppf = new StringBuilder();
            ppf.Append("%!PS-Adobe-3.0\n%%CIP3-File Version 3.0\nCIP3BeginSheet\n/CIP3AdmJobName (Test \\(job\\)) def\n");
            ppf.Append("/CIP3AdmSheetName (Sheet1) def\n");
            ppf.Append($"/CIP3AdmSeparationNames [{string.Join(" ", _inks.Select(i => $"({i.name})"))}] def\n");
            foreach (string side in _back ? new[] { "Front", "Back" } : new[] { "Front" })
            {
                ppf.Append($"CIP3Begin{side}\n/CIP3PreviewImageWidth {Width} def\n/CIP3PreviewImageHeight {Height} def\n");
                ppf.Append("/CIP3PreviewImageBitsPerComp 8 def\n/CIP3PreviewImageComponents 1 def\n");
                ppf.Append($"/CIP3PreviewImageMatrix [{Width} 0 0 -{Height} 0 {Height}] def\n/CIP3PreviewImageResolution [25.4 25.4] def\n");
                ppf.Append("/CIP3PreviewImageEncoding /ASCIIHexDecode def\n/CIP3PreviewImageCompression /RunLengthDecode def\n");
                foreach (var ink in _inks)
                {
                    ppf.Append("CIP3BeginSeparation\nCIP3PreviewImage\n");
                    for (int y = 0; y < Height; y++)
                    {
                        // One run per row: white, black, white, each as a repeat run.
                        bool inRows = y >= ink.y0 && y < ink.y1;
                        int[] runs = inRows ? new[] { ink.x0, ink.x1 - ink.x0, Width - ink.x1 } : new[] { Width, 0, 0 };
                        for (int r = 0; r < 3; r++)
                        {
                            if (runs[r] > 0)
                                ppf.Append($"{257 - runs[r]:X2}{(r == 1 ? "00" : "FF")}");
                        }
                        ppf.Append('\n');
                    }
                    ppf.Append("80>\nCIP3EndSeparation\n");
                }
                ppf.Append($"CIP3End{side}\n");
            }
            ppf.Append("CIP3EndSheet\n");
            string path = Path.Combine(_folder, _fileName);
            File.WriteAllText(path, ppf.ToString());
            return path;
        }
    }
}
