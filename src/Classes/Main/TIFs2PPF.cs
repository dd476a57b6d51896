/*
 * Reads the TIFF files of one job into a PPF. A file with a separation name becomes a front
 * separation with a scaled preview, and a file without one becomes the front's full preview image.
 * Load is the entry point and must run before ppf or error are read. It stores the resolution and
 * negative flag in fields for the later steps, then builds the PPF through FillPPFInitials,
 * ConvertFiles, FillPPFSide and AddSeparation in that order. Errors in single files are logged and
 * skipped, while a failure of the whole load leaves ppf null and error set.
 */
using ImageMagick;
using DraviTix.Classes.Config;
using DraviTix.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;

namespace DraviTix.Classes.Main
{
    class TIFs2PPF
    {
        /// <summary>
        /// The PPF under construction; it is published through ppf only once loading completes.
        /// </summary>
        PPF myPPF;
        FileDetails fileDetails;

        public PPF ppf { get; private set; }
        public string error { get; private set; }

        /// <summary>
        /// An empty list fails at tifsJob[0], so it ends in the catch with ppf null instead of an
        /// exception for the caller. Job identity and owner data come from the first file only.
        /// </summary>
        public void Load(List<TifFileDetails> tifsJob, int _resolution, bool _negativeSeparation)
        {
            negativeSeparation = _negativeSeparation;
            imgResolution = _resolution;
            try
            {
                error = string.Empty;
                fileDetails = Tools.GetFileInfo(tifsJob[0].filePath);
                fileDetails.JobName = tifsJob[0].FullJobName;
                myPPF = new PPF();
                myPPF.Front = new Side();
                myPPF.Back = new Side();
                myPPF.FileName = tifsJob[0].FullJobName;
                FillPPFInitials();
                FillPPFSide(tifsJob);
                ppf = myPPF;
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("Failed load PPF file! " + ex.Message, LogFiles.LOG_FAILED);
                error = ex.Message;
                ppf = null;
            }
        }

        /// <summary>
        /// Must run before FillPPFSide. It creates the separation name list and curve lists, and
        /// its size fields are provisional: FillPPFSide overwrites them when it meets a file
        /// without a separation name.
        /// </summary>
        void FillPPFInitials()
        {
            myPPF.JobName = fileDetails.JobName;
            myPPF._id = myPPF.JobName;
            myPPF.InputType = "TIFSeparation";
            myPPF.JobCode = "";
            myPPF.Customer = fileDetails.Owner;
            myPPF.Artist = fileDetails.Owner;
            myPPF.Copyright = fileDetails.Owner;
            myPPF.CreationTime = fileDetails.CreationDate.ToString();
            myPPF.SheetLay = "";
            myPPF.PSExtentWidth = 0;
            myPPF.PSExtentHeight = myPPF.Front.PreviewFullImage == null ? 0 : myPPF.Front.PreviewFullImage.Height;
            myPPF.AdmPlateWidth = myPPF.Front.PreviewFullImage == null ? 0 : myPPF.Front.PreviewFullImage.Width;
            myPPF.AdmPlateHeight = myPPF.Front.PreviewFullImage == null ? 0 : myPPF.Front.PreviewFullImage.Height;
            myPPF.SeparationNames = new List<string>();
            myPPF.SheetName = "1";
            myPPF.TransferPlateCurveData = new List<double>();
            myPPF.TransferFilmCurveData = new List<double>();
        }

        void FillPPFSide(List<TifFileDetails> tifsJob)
        {
            myPPF.SeparationNames.Clear();
            // Each file's color map lookup decides its role: a non-empty name adds a separation
            // and an empty one sets the full preview. If several files lack a name, the last one
            // processed wins.
            List<gsImage> allImages = ConvertFiles(tifsJob, imgResolution);

            Stopwatch sw = new Stopwatch();
            sw.Start();
            allImages.ForEach(img =>
            {
                MagickImage magickimage = new MagickImage();
                Stopwatch sw2 = new Stopwatch();
                try
                {
                    sw2.Start();
                    // If Magick.NET cannot read the file, System.Drawing makes a thumbnail with a
                    // long side of about 1200 px (a smaller image keeps its size) and loads that
                    // at 25.4 density. If both loaders fail, the empty image from the start is
                    // used.
                    magickimage = new MagickImage(img.path);
                    sw2.Stop(); sw2.Reset();
                }
                catch (Exception ex)
                {
                    LogFiles.SaveLogFile("tiff load im- " + ex.Message, LogFiles.LOG_FAILED);
                    try
                    {
                        using (System.Drawing.Image orgImage = System.Drawing.Image.FromFile(img.path))
                        {
                            // Integer division, at least 1: an image whose long side is under
                            // 1200 px keeps its size.
                            int s = Math.Max(1, Math.Max(orgImage.Width, orgImage.Height) / 1200);
                            // Example: a 5000 × 3000 image gives s = 4 and a 1250 × 750 thumbnail,
                            // written next to the source with .jpg appended and deleted after
                            // loading.
                            using (System.Drawing.Image thumbnail = orgImage.GetThumbnailImage(orgImage.Width / s, orgImage.Height / s, null, IntPtr.Zero))
                                thumbnail.Save(img.path + ".jpg");
                        }
                        magickimage = new MagickImage(img.path + ".jpg");
                        magickimage.Density = new Density(25.4);
                        File.Delete(img.path + ".jpg");
                    }
                    catch (Exception ex2)
                    {
                        LogFiles.SaveLogFile("tiff load bm- " + ex2.Message, LogFiles.LOG_FAILED);
                    }
                }
                try
                {
                    // Negation happens before the image is sorted by role, so both separations and
                    // the full preview are inverted when the flag is set.
                    if (negativeSeparation)
                        magickimage.Negate();
                    sw2.Start();
                    // A null separation name throws here and is logged like any other failure,
                    // which drops that file.
                    if (img.separation.Length > 0)
                    {
                        AddSeparation(img.separation, magickimage);
                    }
                    else
                    {
                        myPPF.Front.PreviewFullImage = magickimage;
                        myPPF.PSExtentWidth = magickimage.Width;
                        myPPF.PSExtentHeight = magickimage.Height;
                        myPPF.AdmPlateWidth = magickimage.Width;
                        myPPF.AdmPlateHeight = magickimage.Height;
                    }
                    sw2.Stop();
                }
                catch (Exception ex)
                {
                    LogFiles.SaveLogFile("tiff sep " + ex.Message, LogFiles.LOG_FAILED);
                }
            });
            sw.Stop();
        }

        /// <summary>
        /// Redraws the encoded image at newWidth × newHeight with bicubic interpolation and returns
        /// it as TIFF bytes. SourceCopy makes the drawn pixels replace those of the blank bitmap
        /// instead of blending with them.
        /// </summary>
        private byte[] ReduceImage(byte[] bytes, int width, int height, int newWidth, int newHeight)
        {
            var sourceBitmap = new Bitmap(new MemoryStream(bytes));
            var destinationBitmap = new Bitmap(newWidth, newHeight);
            var g = Graphics.FromImage(destinationBitmap);

            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            g.DrawImage(sourceBitmap, 0, 0, newWidth, newHeight);

            var tiffMemoryStream = new MemoryStream();
            destinationBitmap.Save(tiffMemoryStream, ImageFormat.Tiff);
            return tiffMemoryStream.ToArray();
        }

        /// <summary>
        /// For each list entry, builds a thumbnail of the first image only and reads it back
        /// through a TIFF stream into a MagickImage that is not kept. The thumbnail width is the
        /// pixel width passed through PixelToMm at the bitmap's horizontal resolution, and the
        /// height is kept in proportion.
        /// </summary>
        void testwithbyte(List<gsImage> allImages)
        {
            //load image
            Bitmap res1 = new Bitmap(allImages[0].path);
            int width = res1.Width;

            width = ((double)width).PixelToMm(res1.HorizontalResolution);

            for (int ind = 0; ind < allImages.Count; ind++)
            {
                System.Drawing.Image res = res1.GetThumbnailImage(width, (width * res1.Height) / res1.Width, null, IntPtr.Zero);
                MemoryStream convertImageStream = new MemoryStream();
                res.Save(convertImageStream, ImageFormat.Tiff);

                convertImageStream.Position = 0;
                MagickImage tmpImage = new MagickImage(convertImageStream);
                convertImageStream.Dispose();
            }
        }

        /// <summary>
        /// First records the source pixel size, depth and resolution. The image is then scaled in
        /// place to the preview width, and the width, height and resolution fields are rewritten to
        /// match, so only ImageMatrix keeps the source size. Any error is logged at info level and
        /// the file is left out of the PPF.
        /// </summary>
        void AddSeparation(string _sepName, MagickImage sepImage)
        {
            try
            {
                Separation mySep = new Separation();
                mySep.Name = _sepName;
                mySep.ImageWidth = sepImage.Width;
                mySep.ImageHeight = sepImage.Height;
                mySep.BitPerComp = (int)sepImage.Depth;
                mySep.ImageComponents = 1;
                mySep.ImageByteAlign = 1;
                mySep.ImageMatrix = new List<double>() { mySep.ImageWidth, 0, 0, mySep.ImageHeight, 0, 0 };
                mySep.ImageResolutionWidth = sepImage.Density.ChangeUnits(DensityUnit.PixelsPerInch).X;
                mySep.ImageResolutionHeight = sepImage.Density.ChangeUnits(DensityUnit.PixelsPerInch).Y;
                mySep.ImageEncoding = "";
                mySep.ImageCompression = sepImage.Compression.ToString();
                mySep.ImageDataSize = 0;

                // The preview width is the pixel width passed through PixelToMm at the
                // separation's DPI. Scale gets 0 as height, which Magick.NET reads as keeping the
                // aspect ratio, so the height follows from the width.
                int previewWidth = mySep.ImageWidth.PixelToMm(mySep.DPI);
                int previewHeight = (mySep.ImageHeight * previewWidth / mySep.ImageWidth).ToInt();

                Stopwatch sw = new Stopwatch();
                sw.Start();
                // The light version ignores the computed width and always scales to 1280 pixels
                // wide.
                if (ConfigBase.light_version) previewWidth = 1280;
                sepImage?.Scale((uint)previewWidth, 0);
                sw.Stop();

                mySep.PreviewImage = sepImage;
                // PreviewImageOrg is a separate copy of the image after scaling, so later changes
                // to PreviewImage do not reach it.
                mySep.PreviewImageOrg = new MagickImage(sepImage);
                mySep.ImageWidth = previewWidth;
                mySep.ImageHeight = sepImage.Height;
                mySep.ImageResolutionWidth = 25.4;//protocol of convertion 1 mm
                mySep.ImageResolutionHeight = 25.4;//protocol of convertion 1 mm
                // Slice width and division are configured in millimetres and converted to pixels
                // at the job resolution passed to Load.
                mySep.SlicePixelWidth = ConfigBase.SliceWidth.MmToPixel(imgResolution);
                mySep.SlicePixelDivision = ConfigBase.SliceDivision.MmToPixel(imgResolution);
                // Separations are always added to the front side; nothing here fills the back.
                myPPF.Front.separations.Add(mySep);
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("Add separation: " + ex.Message, LogFiles.LOG_INFO);
            }
        }

        /// <summary>
        /// Default only; Load overwrites it on every call.
        /// </summary>
        private int imgResolution = 100;
        /// <summary>
        /// Pairs each file path with the color name that the color map gives for its separation
        /// code. An exception stops the pass and returns whatever was added before it, so the
        /// remaining files drop out without a log entry.
        /// </summary>
        List<gsImage> ConvertFiles(List<TifFileDetails> tifsJob, int _resolution)
        {
            List<gsImage> resList = new List<gsImage>();

            try
            {
                tifsJob.ForEach(tif =>
                {
                    gsImage gsI;
                    gsI.path = tif.filePath;
                    gsI.separation = ConfigBase.colorMap.GetColorName(tif.separation);
                    resList.Add(gsI);
                });
            }
            catch
            {
            }
            return resList;
        }

        /// <summary>
        /// Path and resolved separation name of one input file.
        /// </summary>
        struct gsImage
        {
            public string path;
            public string separation;
        }

        /// <summary>
        /// Set by Load; when true, FillPPFSide negates every loaded image.
        /// </summary>
        bool negativeSeparation;
    }
}
