/*
 * Reads a CIP3 PPF file and turns each separation's embedded preview image into a rescaled
 * MagickImage, grouped by front and back side. Load is the entry point and reads the file twice.
 * One read keeps the raw bytes plus a one-char-per-byte ASCII copy, used to locate markers and
 * slice binary image data. The other decodes the text in a detected charset, used for header
 * values. FillPPFInitials must run before FillPPFSide, because sides name their separations from
 * the header list. Each preview is decoded, padded, turned into an OpenCV Mat over unmanaged
 * memory and converted to a MagickImage through a temporary TIFF. Failures come back as a return
 * string rather than an exception.
 */
using Ude;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using DraviTix.Models;
using DraviTix.Classes;
using DraviTix.Classes.Coding;
using DraviTix.Classes.Config;
using DraviTix.Models.Enums;
using Emgu.CV;
using Emgu.CV.CvEnum;
using static DraviTix.Classes.Config.ConfigBase;
using ImageMagick;

namespace DraviTix
{
    /// <summary>
    /// Holds one converted PPF plus the raw file buffers that the per-side parsing slices between
    /// calls inside Load.
    /// </summary>
    class Convert2PPF : IDisposable
    {
        /// <summary>
        /// Set to null by Dispose and by a general load failure; the memory-related failure paths
        /// leave it as Load had built it so far.
        /// </summary>
        public PPF ppf { get; private set; }
        /// <summary>
        /// Load clears this on entry and sets it only in the general exception path; the
        /// memory-related paths return "MemoryFailed" and leave it empty.
        /// </summary>
        public string error{ get;private set; }

        /// <summary>
        /// ASCII decoding maps every byte to exactly one char, so a char index in this string is
        /// also a byte offset in bFile; FillPPFSide relies on this to cut both with the same
        /// offsets.
        /// </summary>
        private string sFile;
        private byte[] bFile;
        /// <summary>
        /// Used as the image density and to convert configured slice sizes from mm to pixels.
        /// </summary>
        int iConfigResolution = 50;
        public Convert2PPF(int _configResolution)
        {          
            // Values below 5 are ignored, so a request of 3 keeps the default of 50.
            if (_configResolution >= 5)
            {
                iConfigResolution = _configResolution;
            }       
        }

        /// <summary>
        /// The null check makes repeated calls harmless.
        /// </summary>
        public void Dispose()
        {
            if (ppf != null)
            {
                ppf.Dispose();
                ppf = null;
            }
            sFile = null;
        }

        /// <summary>
        /// Feeds the whole file to the Ude detector and returns the charset name it reports. It
        /// returns "ascii" when nothing is detected or when opening or reading throws.
        /// </summary>
        public string GetEncoding(string filename)
        {
            try
            {
                using (FileStream fs = File.OpenRead(filename))
                {
                    CharsetDetector cdet = new CharsetDetector();
                    cdet.Feed(fs);
                    cdet.DataEnd();

                    if (cdet.Charset == null)
                    {
                        return "ascii";
                    }
                    else
                    {
                        return cdet.Charset;
                    }
                }
            }
            catch
            {

            }
            return "ascii";

        }
        public string Load(string filePath)
        {
            try
            {
                error = string.Empty;
                bFile = System.IO.File.ReadAllBytes(filePath);
                sFile = Encoding.ASCII.GetString(bFile);  //file to convert               

                // If Encoding.GetEncoding does not know the detected name it throws, and the
                // general catch below turns that into the returned error text.
                string sEncoding = GetEncoding(filePath);
                string sFileContent = File.ReadAllText(filePath, Encoding.GetEncoding(sEncoding));

                // Both sides exist before parsing so FillPPFSide can append to them even when a
                // side has no marker in the file.
                ppf = new PPF();
                ppf.Front = new Side();
                ppf.Back = new Side();
                ppf.FileName = Path.GetFileNameWithoutExtension(filePath).ReplaceSpecialCharacters();

                // Order matters: the header pass fills SeparationNames, which FillPPFSide indexes
                // by position, and it throws when the "/CIP3" marker is absent.
                FillPPFInitials(sFileContent);
                FillPPFSide(Sides.Front);
                FillPPFSide(Sides.Back);

            }
            catch (System.InsufficientMemoryException ex_ime)
            {
                LogFiles.SaveLogFile("Failed load PPF file ime! " + ex_ime.Message, LogFiles.LOG_FAILED);
                return "MemoryFailed";
            }
            catch (System.MissingMemberException ex_mme)
            {
                LogFiles.SaveLogFile("Failed load PPF file mme! " + ex_mme.Message, LogFiles.LOG_FAILED);
                return "MemoryFailed";
            }
            catch (System.OutOfMemoryException ex_ome)
            {
                LogFiles.SaveLogFile("Failed load PPF file ome! " + ex_ome.Message, LogFiles.LOG_FAILED);
                return "MemoryFailed";
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("Failed load PPF file ! " + ex.Message, LogFiles.LOG_FAILED);
                error = ex.Message;
                ppf = null;
                return error;
            }
            // A null result means success; any failure returns a non-null string.
            return null;
        }
        /// <summary>
        /// Pulls job-level values from the decoded text; each value is read into a shared out
        /// variable and copied to the PPF right away.
        /// </summary>
        void FillPPFInitials(string sInitial)
        {
            if (sInitial.IndexOf("/CIP3") < 0)
            {
                //error occured return
                throw new Exception("No separation found");
            }

            string s;
            Tools.GetFileValue(sInitial, ("/CIP3AdmJobName"), 0, "def", out s);
            ppf.JobName = s.FormatBrakets().ReplaceSpecialCharacters();
            ppf._id = ppf.JobName;
            ppf.InputType = "PPF";
            Tools.GetFileValue(sInitial, ("/CIP3AdmJobCode"), 0, "def", out s);
            ppf.JobCode = s;
            Tools.GetFileValue(sInitial, ("/CIP3AdmCustomer"), 0, "def", out s);
            ppf.Customer = s;
            Tools.GetFileValue(sInitial, ("/CIP3AdmArtist"), 0, "def", out s);
            ppf.Artist = s;
            Tools.GetFileValue(sInitial, ("/CIP3AdmCopyright"), 0, "def", out s);
            ppf.Copyright = s;
            Tools.GetFileValue(sInitial, ("/CIP3AdmCreationTime"), 0, "def", out s);
            ppf.CreationTime = s;
            Tools.GetFileValue(sInitial, ("/CIP3AdmSheetLay"), 0, "def", out s);
            ppf.SheetLay = s;

            List<double> data;
            Tools.GetFileValue(sInitial, ("/CIP3AdmPSExtent"), 0, "def", out data);
            // The Count guards default missing numbers to 0; for example, a single value 595 gives
            // width 595 and height 0.
            ppf.PSExtentWidth = data.Count > 0 ? data[0] : 0;
            ppf.PSExtentHeight = data.Count > 1 ? data[1] : 0;

            Tools.GetFileValue(sInitial, ("/CIP3AdmPlateExtent"), 0, "def", out data);
            ppf.AdmPlateWidth = data.Count > 0 ? data[0] : 0;
            ppf.AdmPlateHeight = data.Count > 1 ? data[1] : 0;

            List<string> names;
            Tools.GetFileValue(sInitial, ("/CIP3AdmSeparationNames"), 0, "def", out names);
            ppf.SeparationNames = names;

            Tools.GetFileValue(sInitial, ("/CIP3AdmSheetName"), 0, "def", out s);
            ppf.SheetName = s;
            Tools.GetFileValue(sInitial, ("/CIP3TransferPlateCurveData"), 0, "def", out data);
            ppf.TransferPlateCurveData = data;
            Tools.GetFileValue(sInitial, ("/CIP3TransferFilmCurveData"), 0, "def", out data);
            ppf.TransferFilmCurveData = data;

        }
        /// <summary>
        /// Get one side and fill its separations
        /// </summary>
        /// <param name="side">side to read</param>
        void FillPPFSide(Sides side)
        {
            // An enum formats as its member name, so Sides.Front yields the markers
            // "CIP3BeginFront" and "CIP3EndFront".
            string sBegin = string.Format("CIP3Begin{0}", side);
            string sEnd = string.Format("CIP3End{0}", side);

            int iStart = sFile.IndexOf(sBegin);
            int iEnd = sFile.IndexOf(sEnd);
            // A side missing either marker is skipped silently, with no exception.
            if (iStart < 0 || iEnd < 0)
            {
                return;
            }
            // The slice runs from the begin marker up to but excluding the end marker. The same
            // offsets are valid in bFile because of the one-byte-per-char mapping.
            string sPartSide = sFile.Substring(iStart, iEnd - iStart);
            byte[] bPartSide = bFile.SubArray(iStart, iEnd - iStart);

            //get separation number and seperations array
            List<int> separationsStart = AllIndexesOf(sPartSide, "CIP3BeginSeparation");
            List<int> separationsEnd = AllIndexesOf(sPartSide, "CIP3EndSeparation");
            // Begin and end markers are paired by position. When their counts differ, the whole
            // side is skipped without error.
            if (separationsStart.Count == separationsEnd.Count)
            {
                for (int iIter = 0; iIter < separationsStart.Count; iIter++)
                {
                    // Offsets are relative to sPartSide; for example, a begin at 120 and end at
                    // 5000 yields 4880 chars starting at the begin marker.
                    string sSeparation = sPartSide.Substring(separationsStart[iIter], separationsEnd[iIter] - separationsStart[iIter]);
                    byte[] bSeparation = bPartSide.SubArray(separationsStart[iIter], separationsEnd[iIter] - separationsStart[iIter]);

                    Separation separation = new Separation();
                    // The i-th separation block on each side takes the i-th name from the header
                    // list.
                    separation.Name = ppf.SeparationNames[iIter].ReplaceSpecialCharacters();

                    // Reading the side text first means a key found only at side level still
                    // applies. FillSeparation then re-reads from the separation block, and only
                    // keys found there overwrite it.
                    FillSeparationInitials(sPartSide, ref separation);
                    FillSeparation(sSeparation, bSeparation, separationsStart[iIter], separationsEnd[iIter], ref separation);

                    sSeparation = null;

                    if (side == Sides.Back)
                    {
                        ppf.Back.separations.Add(separation);
                    }
                    else
                    {
                        ppf.Front.separations.Add(separation);
                    }
                }

                // Reached only when the counts match, so a side with markers but no separations
                // throws, and Load reports that as an error.
                if (separationsStart.Count == 0)
                {
                    //error
                    throw new Exception("No separation found");
                }
            }

            sPartSide = null;
        }

        /// <summary>
        /// Each field is assigned only when GetFileValue reports the key as found, so values set by
        /// an earlier pass survive a missing key.
        /// </summary>
        void FillSeparationInitials(string sSep, ref Separation separation)
        {
            string s = string.Empty;
            double d = 0;

            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageWidth"), 0, "def", out d))
            {
                separation.ImageWidth = d;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageHeight"), 0, "def", out d))
            {
                separation.ImageHeight = d;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageBitsPerComp"), 0, "def", out d))
            {
                separation.BitPerComp = (int)d;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageComponents"), 0, "def", out d))
            {
                separation.ImageComponents = (int)d;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageByteAlign"), 0, "def", out d))
            {
                separation.ImageByteAlign = (int)d;
            }

            List<double> data;
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageMatrix"), 0, "def", out data))
            {
                separation.ImageMatrix = data;
                // In a PostScript-style matrix [a b c d tx ty], a = 0 with b ≠ 0 is a quarter
                // turn, so width and height are swapped. For example, a 400x300 preview with
                // matrix [0 1 -1 0 …] is treated as 300x400.
                if ((separation.ImageMatrix.Count > 1) && (separation.ImageMatrix[0] == 0) && (separation.ImageMatrix[1] != 0))
                {
                    double tmpW = separation.ImageWidth;
                    separation.ImageWidth = separation.ImageHeight;
                    separation.ImageHeight = tmpW;
                }
            }

            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageResolution"), 0, "def", out data))
            {
                separation.ImageResolutionWidth = data.Count > 0 ? data[0] : 0;
                separation.ImageResolutionHeight = data.Count > 1 ? data[1] : 0;

                // The Org copies keep the file's own resolution, because the working values are
                // overwritten with 25.4 after resizing.
                separation.ImageResolutionWidthOrg = data.Count > 0 ? data[0] : 0;
                separation.ImageResolutionHeightOrg = data.Count > 1 ? data[1] : 0;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageEncoding"), 0, "def", out s))
            {
                separation.ImageEncoding = s;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageCompression"), 0, "def", out s))
            {
                separation.ImageCompression = s;
            }
            if (Tools.GetFileValue(sSep, ("/CIP3PreviewImageDataSize"), 0, "def", out d))
            {
                separation.ImageDataSize = d;
            }
        }
        /// <summary>
        /// Works like FillSeparation, except the image data stops at "CIP3EndPreviewImage" when
        /// that marker follows the data start.
        /// </summary>
        void FillOneImage(string sSep, byte[] bSep, int start, int end, ref Separation separation)
        {
            FillSeparationInitials(sSep, ref separation);

            string sImage = ("CIP3PreviewImage");

            // The image bytes are taken to begin immediately after the matched marker text.
            int iPreviewStart = sSep.FindLastIndexOf(sImage);
            iPreviewStart += sImage.Length;

            string sEnd = ("CIP3EndPreviewImage");
            int iPreviewEnd = sSep.IndexOf(sEnd, iPreviewStart);
            // IndexOf returns -1 when the end marker is absent, and then the data runs to the end
            // of the block.
            if (iPreviewEnd <= 0)
            {
                iPreviewEnd = sSep.Length;
            }

            byte[] bImage = bSep.SubArray(iPreviewStart, iPreviewEnd - iPreviewStart);
            bImage = ExtractImageData(bImage, separation.ImageEncodingType);
            // The row width adds ImageByteAlign - 1, so a 1001-pixel row becomes 1001 with
            // alignment 1 and 1002 with alignment 2.
            separation.PreviewImage = BuildMatPicture(
                bImage,
                (int)separation.ImageWidth + (separation.ImageByteAlign - 1),
                (int)separation.ImageHeight,
                separation.IsRLD,
                separation.ImageComponents);

            // The copy is taken before resizing, so PreviewImageOrg keeps the full decoded size.
            separation.PreviewImageOrg = new MagickImage(separation.PreviewImage);
            separation.PreviewImage.Density = new ImageMagick.Density(iConfigResolution);
            separation.PreviewImageOrg.Density = new ImageMagick.Density(iConfigResolution);

            bImage = null;

            //Resize on import:

            int iPPFWidthMM = separation.ImageWidth.PixelToMm(separation.DPI);
            // For example, a 2000x1000 preview whose width converts to 200 mm has ratio 2, giving
            // a height of 100.
            double dPPFAspectRatio = separation.ImageWidth / separation.ImageHeight;
            int iPPFNewHeigth = (iPPFWidthMM / dPPFAspectRatio).ToInt();

            // A zero height tells Magick.NET to keep the aspect ratio, so the result is one pixel
            // per millimetre of plate width. That is why the resolution below becomes 25.4 pixels
            // per inch.
            separation.PreviewImage?.Resize((uint)iPPFWidthMM, 0);
            separation.ImageWidth = iPPFWidthMM;
            separation.ImageHeight = iPPFNewHeigth;
            separation.ImageResolutionWidth = 25.4;
            separation.ImageResolutionHeight = 25.4;

            // Slice sizes come from configured millimetres at the configured resolution, not at
            // the preview's own DPI.
            separation.SlicePixelWidth = ExtendedMethods.MmToPixel(ConfigBase.SliceWidth, iConfigResolution);
            separation.SlicePixelDivision = ExtendedMethods.MmToPixel(ConfigBase.SliceDivision, iConfigResolution);

        }
        /// <summary>
        /// The preview data runs to the end of the separation text, which already stops before
        /// "CIP3EndSeparation".
        /// </summary>
        void FillSeparation(string sSep, byte[] bSep, int start, int end, ref Separation separation)
        {
            FillSeparationInitials(sSep, ref separation);


            string sImage = ("CIP3PreviewImage");
            int iPreviewStart = sSep.FindLastIndexOf(sImage);
            iPreviewStart += sImage.Length;
            int iPreviewEnd = sSep.Length;

            byte[] bImage = bSep.SubArray(iPreviewStart, iPreviewEnd - iPreviewStart);
            bImage = ExtractImageData(bImage, separation.ImageEncodingType);
            separation.PreviewImage = BuildMatPicture(
                bImage,
                (int)separation.ImageWidth + (separation.ImageByteAlign - 1),
                (int)separation.ImageHeight,
                separation.IsRLD,
                separation.ImageComponents);

            separation.PreviewImageOrg = new MagickImage(separation.PreviewImage);
            separation.PreviewImage.Density = new ImageMagick.Density(iConfigResolution);
            separation.PreviewImageOrg.Density = new ImageMagick.Density(iConfigResolution);

            bImage = null;

            //Resize on import:

            int iPPFWidthMM = separation.ImageWidth.PixelToMm(separation.DPI);
            double dPPFAspectRatio = separation.ImageWidth / separation.ImageHeight;
            int iPPFNewHeigth = (iPPFWidthMM / dPPFAspectRatio).ToInt();

            separation.PreviewImage?.Resize((uint)iPPFWidthMM, 0);

            separation.ImageWidth = iPPFWidthMM;
            separation.ImageHeight = iPPFNewHeigth;
            separation.ImageResolutionWidth = 25.4;
            separation.ImageResolutionHeight = 25.4;

            separation.SlicePixelWidth = ExtendedMethods.MmToPixel(ConfigBase.SliceWidth, iConfigResolution);
            separation.SlicePixelDivision = ExtendedMethods.MmToPixel(ConfigBase.SliceDivision, iConfigResolution);

        }


        /// <summary>
        /// On .NET Framework this attribute lets the method catch AccessViolationException, which
        /// is otherwise not catchable.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        MagickImage BuildMatPicture(byte[] tmpArr, int width, int height, bool rle, int channels = 1)
        {

            if (width <= 0 || height <= 0 || channels < 1 || channels > 4)
            {
                throw new ArgumentOutOfRangeException("width", "Invalid preview image dimensions");
            }
            // The product is computed as long so oversized headers are caught here rather than
            // wrapping. For example, 50000 x 3 x 20000 is 3e9, which exceeds int.MaxValue.
            long requiredLength = (long)width * channels * height;
            if (requiredLength > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("width", "Preview image is too large");
            }

            System.Collections.Generic.List<Byte> l = new System.Collections.Generic.List<byte>();
            l.AddRange(tmpArr);
            // This first padding compares against the single-channel size width*height and fills
            // the shortfall with 0xFF.
            if (tmpArr.Length < (width * height))
            {
                l.AddRange(Enumerable.Repeat((byte)0xFF, (width * height) - tmpArr.Length));
                tmpArr = l.ToArray();
            }

            IntPtr imagePtr;
            if (rle)
            {
                tmpArr = tmpArr.RLEDecompressor();
            }
            // After any RLE decompression the buffer is padded with 0xFF to the full
            // width*channels*height. This keeps the Mat from reading past its data.
            if (tmpArr.Length < requiredLength)
            {
                int oldLength = tmpArr.Length;
                Array.Resize(ref tmpArr, (int)requiredLength);
                for (int i = oldLength; i < tmpArr.Length; i++)
                {
                    tmpArr[i] = 0xFF;
                }
            }
            // The pointer is released with FreeHGlobal on every exit path below, so this method
            // owns it.
            imagePtr = tmpArr.GetIntPtr();

            // The Mat wraps the buffer in place, with a row step of width*channels bytes, so the
            // buffer must stay allocated while the Mat is in use.
            Mat matPic = new Mat(height, width, DepthType.Cv8U, channels, imagePtr, width * channels);

            try
            {
                if (matPic == null || matPic.GetData(true) == null)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(imagePtr);
                    return new MagickImage(ImageMagick.MagickColors.Transparent, (uint)width, (uint)height);
                }
            }
            catch (AccessViolationException ex)
            {
                LogFiles.SaveLogFile("build mat: " + ex.Message, LogFiles.LOG_INFO);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(imagePtr);
                return new MagickImage(ImageMagick.MagickColors.Transparent, (uint)width, (uint)height);
            }

            // The finally block disposes the Mat before freeing the memory it points to, and runs
            // even when conversion throws.
            MagickImage newData;
            try
            {
                newData = ConvertMatToMagickImage(matPic);
            }
            finally
            {
                matPic.Dispose();
                System.Runtime.InteropServices.Marshal.FreeHGlobal(imagePtr);
            }

            return newData;
        }
        /// <summary>
        /// Saves the Mat as a TIFF under a GUID name in the temp directory, so concurrent
        /// conversions do not collide. It then loads the file into a MagickImage and deletes the
        /// file.
        /// </summary>
        private MagickImage ConvertMatToMagickImage(Mat input)
        {
            string tmpPath = Path.Combine(ConfigBase.PathTemp, Guid.NewGuid().ToString() + ".tif");

            input.Save(tmpPath);

            MagickImage tmpP = new MagickImage(tmpPath);
            Tools.FileDelete(tmpPath);

            return tmpP;
        }
        /// <summary>
        /// Turns the raw preview bytes into pixel bytes according to the separation's encoding: hex
        /// text, Ascii85 text, or binary as stored.
        /// </summary>
        byte[] ExtractImageData(byte[] byteArr, Separation.encodingType encodingType)
        {
            string s = string.Empty;
            switch (encodingType)
            {
                case Models.Separation.encodingType.AsciiHex:
                    s = Encoding.ASCII.GetString(byteArr);
                    // Whitespace is stripped before decoding, and everything from the first ">"
                    // terminator onward is discarded.
                    s = s.Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).ToUpper();
                    int pos = s.IndexOf(">");
                    s = s.Substring(0, pos);

                    return s.StringToByteArray();

                case Models.Separation.encodingType.Ascii85:

                    Classes.Coding.Ascii85 ascii85 = new Classes.Coding.Ascii85();
                    // Each pass removes at most one whitespace byte from each end, so up to ten
                    // leading and ten trailing CR, LF or space bytes are trimmed.
                    int loop = 10;
                    for (int iter = loop; iter > 0; iter--)
                    {
                        if (byteArr[0] == 0x0A || byteArr[0] == 0x0D || byteArr[0] == 0x20)
                        {
                            byteArr = byteArr.Skip(1).ToArray();
                        }
                        if (byteArr[byteArr.Length - 1] == 0x0A || byteArr[byteArr.Length - 1] == 0x0D || byteArr[byteArr.Length - 1] == 0x20)
                        {
                            byteArr = byteArr.Take(byteArr.Length - 1).ToArray();
                        }
                    }
                    s = Encoding.ASCII.GetString(byteArr);
                    // The "<~" opening delimiter is added when missing before handing the text to
                    // the Ascii85 decoder.
                    if (!s.StartsWith("<~"))
                    {
                        s = s.Insert(0, "<~");
                    }

                    byteArr = ascii85.Decode(s);
                    return byteArr;

                default:
                    // Binary data is trimmed through its hex form. Each byte is two hex chars, so
                    // stepping by 2 keeps byte alignment.
                    s = Tools.ByteArrayToHexString(byteArr);
                    s = s.Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).ToUpper();

                    int iStart = 0, iEnd = s.Length;
                    // Skips leading space, LF and CR bytes; for example, bytes 0A 41 42 20 give
                    // hex "0A414220" and iStart 2.
                    for (int iCur = 0; iCur < s.Length - 1; iCur += 2)
                    {
                        if (s.Substring(iCur, 2) == "20" || s.Substring(iCur, 2) == "0A" || s.Substring(iCur, 2) == "0D")
                        {
                            iStart += 2;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    s = s.Substring(iStart);

                    // Scans back from the last byte pair; in the same example iEnd becomes 6,
                    // leaving "4142", which converts back to bytes 41 42.
                    for (int iCur = s.Length - 2; iCur >= 0; iCur -= 2)
                    {
                        if (s.Substring(iCur, 2) == "20" || s.Substring(iCur, 2) == "0A" || s.Substring(iCur, 2) == "0D")
                        {
                            iEnd = iCur;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    s = s.Substring(0, iEnd);

                    return s.StringToByteArray();
            }
        }
        /// <summary>
        /// Returns the start offsets of non-overlapping matches in order, advancing past each
        /// match, so "aaaa" searched for "aa" gives 0 and 2. The empty-value check prevents an
        /// endless loop at the same index.
        /// </summary>
        private List<int> AllIndexesOf(string str, string value)
        {
            if (String.IsNullOrEmpty(value))
                throw new ArgumentException("the string to find may not be empty", "value");
            List<int> indexes = new List<int>();
            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index);
                if (index == -1)
                    return indexes;
                indexes.Add(index);
            }
        }
    }
}
