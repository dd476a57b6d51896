/*
 * Describes print sheet data. A Side holds one Separation per plate, with its image parameters,
 * ImageMagick preview images, Slices and Keys. Separation_db and Side_db are copies that leave out
 * the preview images; they are built from a Separation or Side and turned back with ToSeparation
 * and ToSide, and Sides_db pairs a front with a back. These copies take the Keys, Slices and
 * ImageMatrix list references rather than cloning them, so disposing either side clears lists the
 * other still holds. PDF4Preview and TifFileDetails are flat records about one file and its job,
 * sheet and side.
 */
using System.Collections.Generic;
using System;
using System.IO.Compression;
using ImageMagick;
using System.Linq;


namespace DraviTix.Models
{
    /// <summary>
    /// A flat record of one preview file; TypeDoc is a plain public field set to "pdf4preview", and
    /// WaitingTime4JobName starts at 12.
    /// </summary>
    public class PDF4Preview
    {
        public string _id { get; set; }
        public string LogID { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string JobName { get; set; }
        public string SheetNumber { get; set; }
        public string Side { get; set; }
        public string Date { get; set; }
        public string ConfigName { get; set; }
        public string SchemeName { get; set; }
        public string SchemeFormat { get; set; }
        public string ClientIP { get; set; }
        public int WaitingTime4JobName { get; set; } = 12;
        public string TypeDoc = "pdf4preview";
    }

    /// <summary>
    /// Owns two MagickImage previews and its Slices; Dispose releases them and sets every list to
    /// null, so the object cannot be used afterwards.
    /// </summary>
    public class Separation : IDisposable
    {
        public enum encodingType
        {
            AsciiHex, Ascii85, Binary
        }
        public string Name { get; set; } = "";
         
        public int BitPerComp { get; set; } = 8;
        public int ImageComponents { get; set; } = 1;
        public int ImageByteAlign { get; set; } = 1;
        public string ImageEncoding { get; set; } = "";
        public string ImageCompression { get; set; } = "";
        public double ImageWidth { get; set; }
        public double ImageHeight { get; set; }
        public List<double> ImageMatrix { get; set; }
        public List<double> Keys { get; set; } = new List<double>();

        public double ImageResolutionWidth { get; set; }
        public double ImageResolutionHeight { get; set; }
        public double ImageResolutionWidthOrg { get; set; }
        public double ImageResolutionHeightOrg { get; set; }

        public double ImageDataSize { get; set; }

        public List<Slice> Slices { get; set; } = new List<Slice>();

        public int SlicePixelWidth { get; set; } = 1;
        public int SlicePixelDivision { get; set; } = 1;

        public MagickImage PreviewImage { get; set; }
        public MagickImage PreviewImageOrg { get; set; }

        /// <summary>
        /// Upper-cases the filter name and strips slashes before matching, so "/ASCIIHexDecode" and
        /// "asciihexdecode" both give AsciiHex; anything else, an empty string included, counts as
        /// Binary.
        /// </summary>
        public encodingType ImageEncodingType
        {
            get
            {
                encodingType myEncodinType = encodingType.Binary;

                string enc = this.ImageEncoding.ToUpper();
                switch (enc.Replace("/", ""))
                {
                    case "ASCIIHEXDECODE":
                        myEncodinType = encodingType.AsciiHex;
                        break;
                    case "ASCII85DECODE":
                        myEncodinType = encodingType.Ascii85;
                        break;
                    default:
                        myEncodinType = encodingType.Binary;
                        break;
                }

                return myEncodinType;
            }
        }
        /// <summary>
        /// Case-insensitive substring test, so a string naming several filters still matches.
        /// </summary>
        public bool IsRLD  => this.ImageCompression.ToUpper().Contains("RunLengthDecode".ToUpper());

        /// <summary>
        /// Prefers the width resolution, falls back to height, and gives 50 when neither is
        /// positive; e.g. width 0 and height 300 gives 300.
        /// </summary>
        public double DPI
        {
            get
            {
                double dpi = 50;
                if (this.ImageResolutionWidth > 0)
                    dpi = this.ImageResolutionWidth;
                else if (this.ImageResolutionHeight > 0)
                    dpi = this.ImageResolutionHeight;
                return dpi;
            }
        }

        /// <summary>
        /// Applies the DPI rule to the Org resolutions.
        /// </summary>
        public double DPIOrg
        {
            get
            {
                double dpi = 50;
                if (this.ImageResolutionWidthOrg > 0)
                    dpi = this.ImageResolutionWidthOrg;
                else if (this.ImageResolutionHeightOrg > 0)
                    dpi = this.ImageResolutionHeightOrg;
                return dpi;
            }
        }

        public Separation() { }

        /// <summary>
        /// Copies only the name, the size and the current resolutions, and builds a new MagickImage
        /// from the source preview; encoding, Keys, Slices, the Org values and PreviewImageOrg keep
        /// their defaults.
        /// </summary>
        public Separation(Separation _copy)
        {
            this.Name = _copy.Name;
            this.ImageWidth = _copy.ImageWidth;
            this.ImageHeight = _copy.ImageHeight;
            this.ImageResolutionHeight = _copy.ImageResolutionHeight;
            this.ImageResolutionWidth = _copy.ImageResolutionWidth;
            this.PreviewImage = new MagickImage(_copy.PreviewImage);
        }

        /// <summary>
        /// Overall coverage of the plate: the mean of its slices, 0 when none were calculated.
        /// </summary>
        public double GetFullCoverage()
        {
            // E.g. Keys 10, 20 and 30 give 20.
            return (this.Keys?.Count > 0) ? this.Keys.Average() : 0;
        }
        public void Dispose()
        {
            this.PreviewImage?.Dispose();
            this.PreviewImage = null;

            this.PreviewImageOrg?.Dispose();
            this.PreviewImageOrg = null;

            this.ImageMatrix?.Clear();
            this.ImageMatrix = null;
            this.Keys?.Clear();
            this.Keys = null;
            // Disposing twice is a no-op: Slices is null by then.
            this.Slices?.ForEach(s => s.Dispose());
            this.Slices?.Clear();
            this.Slices = null;
        }

    }

    /// <summary>
    /// Carries the same image parameters as Separation but no preview images and no Org
    /// resolutions. A null separation leaves every default in place.
    /// </summary>
    internal class Separation_db : IDisposable
    {

        public string Name { get; set; } = "";

        public int BitPerComp { get; set; } = 8;
        public int ImageComponents { get; set; } = 1;
        public int ImageByteAlign { get; set; } = 1;
        public string ImageEncoding { get; set; } = "";
        public string ImageCompression { get; set; } = "";
        public double ImageWidth { get; set; }
        public double ImageHeight { get; set; }
        public List<double> ImageMatrix { get; set; }
        public List<double> Keys { get; set; } = new List<double>();

        public double ImageResolutionWidth { get; set; }
        public double ImageResolutionHeight { get; set; }

        public double ImageDataSize { get; set; }

        public List<Slice> Slices { get; set; } = new List<Slice>();

        public int SlicePixelWidth { get; set; } = 1;
        public int SlicePixelDivision { get; set; } = 1;

        /// <summary>
        /// A case-insensitive substring test, whereas Separation strips slashes and needs an exact
        /// match.
        /// </summary>
        public bool IsASCIIHexDecode => this.ImageEncoding.ToUpper().Contains("ASCIIHexDecode".ToUpper());
        public bool IsRLD => this.ImageCompression.ToUpper().Contains("RunLengthDecode".ToUpper());

        public double DPI
        {
            get
            {
                double dpi = 50;
                if (this.ImageResolutionWidth > 0)
                    dpi = this.ImageResolutionWidth;
                else if (this.ImageResolutionHeight > 0)
                    dpi = this.ImageResolutionHeight;
                return dpi;
            }
        }

        public Separation_db(Separation separation)
        {
            if (separation == null)
                return;
            this.Name = separation.Name;
            this.ImageWidth = separation.ImageWidth;
            this.ImageHeight = separation.ImageHeight;
            this.BitPerComp = separation.BitPerComp;
            this.ImageComponents = separation.ImageComponents;
            this.ImageByteAlign = separation.ImageByteAlign;
            this.ImageMatrix = separation.ImageMatrix;
            this.ImageResolutionWidth = separation.ImageResolutionWidth;
            this.ImageResolutionHeight = separation.ImageResolutionHeight;
            this.ImageEncoding = separation.ImageEncoding;
            this.ImageCompression = separation.ImageCompression;
            this.ImageDataSize = separation.ImageDataSize;
            this.Keys = separation.Keys;
            this.Slices = separation.Slices;
            this.SlicePixelWidth = separation.SlicePixelWidth;
            this.SlicePixelDivision = separation.SlicePixelDivision;
        }

        /// <summary>
        /// The result has no previews and its Org resolutions are 0, so its DPIOrg is 50; Keys,
        /// Slices and ImageMatrix are the same lists as in this object.
        /// </summary>
        public Separation ToSeparation()
        {
            Separation separation = new Separation();
            separation.Name = this.Name;
            separation.ImageWidth = this.ImageWidth;
            separation.ImageHeight = this.ImageHeight;
            separation.BitPerComp = this.BitPerComp;
            separation.ImageComponents = this.ImageComponents;
            separation.ImageByteAlign = this.ImageByteAlign;
            separation.ImageMatrix = this.ImageMatrix;
            separation.ImageResolutionWidth = this.ImageResolutionWidth;
            separation.ImageResolutionHeight = this.ImageResolutionHeight;
            separation.ImageEncoding = this.ImageEncoding;
            separation.ImageCompression = this.ImageCompression;
            separation.ImageDataSize = this.ImageDataSize;
            separation.Keys = this.Keys;
            separation.Slices = this.Slices;
            separation.SlicePixelWidth = this.SlicePixelWidth;
            separation.SlicePixelDivision = this.SlicePixelDivision;

            return separation;
        }
        /// <summary>
        /// The cleared lists may be shared with a Separation this object was built from or turned
        /// into.
        /// </summary>
        public void Dispose()
        {
            this.ImageMatrix?.Clear();
            this.ImageMatrix = null;
            this.Keys?.Clear();
            this.Keys = null;
            this.Slices?.ForEach(s => s.Dispose());
            this.Slices?.Clear();
            this.Slices = null;
        }
    }

    [Serializable()]
    public class Side
    {
        /// <summary>
        /// One entry per plate on this side of the sheet.
        /// </summary>
        public List<Separation> separations;

        public MagickImage PreviewFullImage { get; set; }

        public Side()
        {
            this.separations = new List<Separation>();
        }
        /// <summary>
        /// Looks only at the first separation: it gives that separation's original preview width,
        /// or 0 when the list is empty or that preview is null.
        /// </summary>
        public int FirstSepPreviewOrgWidth
        {
            get
            {
                int w = 0;
                foreach(Separation s in this.separations)
                {
                    if (s.PreviewImageOrg == null)
                        return w;
                    return (int)s.PreviewImageOrg.Width;
                }
                return w;
            }
        }

        /// <summary>
        /// Applies the first-separation rule of FirstSepPreviewOrgWidth to the height.
        /// </summary>
        public int FirstSepPreviewOrgHeight
        {
            get
            {
                int w = 0;
                foreach (Separation s in this.separations)
                {
                    if (s.PreviewImageOrg == null)
                        return w;
                    return (int)s.PreviewImageOrg.Height;
                }
                return w;
            }
        }

        /// <summary>
        /// Applies the first-separation rule to the current preview width.
        /// </summary>
        public int FirstSepPreviewWidth
        {
            get
            {
                int w = 0;
                foreach (Separation s in this.separations)
                {
                    if (s.PreviewImage == null)
                        return w;
                    return (int)s.PreviewImage.Width;
                }
                return w;
            }
        }

        /// <summary>
        /// Applies the first-separation rule to the current preview height.
        /// </summary>
        public int FirstSepPreviewHeight
        {
            get
            {
                int h = 0;
                foreach (Separation s in this.separations)
                {
                    if (s.PreviewImage == null)
                        return h;
                    return (int)s.PreviewImage.Height;
                }
                return h;
            }
        }

        /// <summary>
        /// Disposes the combined preview and every separation; any exception is swallowed, and
        /// separations ends up null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.PreviewFullImage?.Dispose();
                this.PreviewFullImage = null;

                this.separations?.ForEach(s => s.Dispose());
                this.separations?.Clear();
                this.separations = null;
            }
            catch
            {
            }
        }
    }

    internal class Side_db
    {
        public List<Separation_db> separations;

        public Side_db(Side side)
        {
            // A null side gives a null list, which ToSide passes on unchanged.
            this.separations = side != null ? side.separations.Select(sep => new Separation_db(sep)).ToList() : null;
        }

        public Side ToSide()
        {
            Side side = new Side();
            side.separations = this.separations?.Select(x => x.ToSeparation()).ToList();
            return side;
        }
        /// <summary>
        /// Starts with an empty list, unlike the constructor given a null side.
        /// </summary>
        public Side_db()
        {
            this.separations = new List<Separation_db>();
        }
        /// <summary>
        /// A null list makes ForEach throw, and the catch swallows it along with any other
        /// exception.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.separations.ForEach(s => s.Dispose());
                this.separations?.Clear();
                this.separations = null;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Pairs the front and back copies; either one may be null.
    /// </summary>
    internal class Sides_db
    {
        public Side_db Front { get; set; }
        public Side_db Back { get; set; }
        public Sides_db(Side_db _front, Side_db _back)
        {
            this.Front = _front;
            this.Back = _back;
        }
    }


    /// <summary>
    /// A start point, an end point and a coverage list; Dispose clears the list and sets it to
    /// null.
    /// </summary>
    public class Slice : IDisposable
    {
        public double startPoint { get; set; }
        public double endPoint { get; set; }
        public List<double> coverage { get; set; }

        public void Dispose()
        {
            this.coverage?.Clear();
            this.coverage = null;
        }
    }

    /// <summary>
    /// Plain fields for one file's path and name and the job, sheet, side and separation it belongs
    /// to.
    /// </summary>
    internal class TifFileDetails
    {
        public string filePath;
        public string fileName;
        public string jobName;
        public string FullJobName;
        public string sheetNumber;
        public string side;
        public string separation;
    }
}
