/*
 * Turns one PDF into a PPF object by rendering it with Ghostscript's tiffsep device into a
 * composite TIFF plus one TIFF per colour separation. Load resets the state and fills the job
 * fields from the file's details. FillPPFSide then calls ConvertFile, which runs Ghostscript and
 * lists the TIFFs it wrote, each paired with a separation name parsed from its file name. Each
 * TIFF is opened with Magick.NET: the one without a separation name becomes the front preview and
 * sets the plate sizes, and the others go through AddSeparation, which rescales them to one pixel
 * per millimetre. Temp TIFFs are deleted as they are read, and the result is exposed through ppf
 * and error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraviTix.Classes.Config;
using ImageMagick;

namespace DraviTix.Classes.Main
{
    internal class PDF2PPF
    {
        /// <summary>
        /// Rendering resolution passed to Ghostscript's -r option, and also the resolution used
        /// when the configured slice width and division are converted from millimetres to pixels.
        /// </summary>
        private int imgResolution = 100;
        /// <summary>
        /// Object built up during Load; it is published through ppf only after every step has
        /// succeeded.
        /// </summary>
        private PPF myPPF;
        private Models.FileDetails fileDetails;
        /// <summary>
        /// Holds the finished PPF after a successful Load and null after a failed one, so callers
        /// read it together with error.
        /// </summary>
        public PPF ppf { get; private set; }
        public string error { get; private set; }

        /// <summary>
        /// Any exception from reading the file details, filling the fields or rendering is logged,
        /// stored in error, and leaves ppf null. error is emptied at the start of each call, so a
        /// reused instance does not keep an old message.
        /// </summary>
        public void Load(string filePath, int _resolution)
        {
            imgResolution = _resolution;
            try
            {
                error = String.Empty;
                fileDetails = Tools.GetFileInfo(filePath);
                myPPF = new PPF();
                myPPF.Front = new Models.Side();
                myPPF.Back = new Models.Side();
                myPPF.FileName = ExtendedMethods.ReplaceSpecialCharacters(Path.GetFileNameWithoutExtension(filePath));
                // FillPPFInitials must run first because it creates SeparationNames, which
                // FillPPFSide clears, and sets sizes that FillPPFSide overwrites once a composite
                // image is found.
                FillPPFInitials();
                FillPPFSide(filePath);
                ppf = myPPF;
            }
            catch (Exception exc)
            {
                LogFiles.SaveLogFile(("Failed load PPF file! " + exc.Message), LogFiles.LOG_FAILED);
                error = exc.Message;
                ppf = null;
            }
        }

        /// <summary>
        /// Data ppf from pdf document
        /// </summary>
        private void FillPPFInitials()
        {
            myPPF.JobName = fileDetails.Name;
            myPPF._id = myPPF.JobName;
            myPPF.InputType = "PPF";
            myPPF.JobCode = "";
            myPPF.Customer = fileDetails.Owner;
            myPPF.Artist = fileDetails.Owner;
            myPPF.Copyright = fileDetails.Owner;
            myPPF.CreationTime = fileDetails.CreationDate.ToString();
            myPPF.SheetLay = "";
            myPPF.PSExtentWidth = 0;
            // These sizes fall back to 0 when no preview image exists yet; FillPPFSide replaces
            // them with the composite image's size.
            myPPF.PSExtentHeight = myPPF.Front.PreviewFullImage == null ? 0 : myPPF.Front.PreviewFullImage.Height;
            myPPF.AdmPlateWidth = myPPF.Front.PreviewFullImage == null ? 0 : myPPF.Front.PreviewFullImage.Width;
            myPPF.AdmPlateHeight = myPPF.Front.PreviewFullImage == null ? 0 : myPPF.Front.PreviewFullImage.Height;
            myPPF.SeparationNames = new List<string>();
            myPPF.SheetName = "1";
            myPPF.TransferPlateCurveData = new List<double>();
            myPPF.TransferFilmCurveData = new List<double>();
        }

        /// <summary>
        /// load single pdf page and separations on fornt side
        /// </summary>
        /// <param name="_filePath"></param>
        private void FillPPFSide(string _filePath)
        {
            myPPF.SeparationNames.Clear();

            //has color separations
            List<gsImage> sepFiles = ConvertFile(_filePath, imgResolution);

            // Each TIFF is handled on its own. A file that Magick.NET cannot open is deleted and
            // skipped, so one bad separation does not stop the others.
            for (int i = 0; i < sepFiles.Count; i++)
            {
                try
                {
                    MagickImage picSep = new MagickImage(sepFiles[i].path);
                    // An empty separation name marks Ghostscript's composite output, which becomes
                    // the front preview.
                    if (sepFiles[i].separation.Length > 0)
                    {
                        AddSeparation(sepFiles[i].separation, picSep);
                    }
                    else
                    {
                        myPPF.Front.PreviewFullImage = picSep;
                        myPPF.PSExtentWidth = picSep.Width;
                        myPPF.PSExtentHeight = picSep.Height;
                        myPPF.AdmPlateWidth = picSep.Width;
                        myPPF.AdmPlateHeight = picSep.Height;
                    }
                    // The temp TIFF is removed once the image is loaded, or when loading throws.
                    Tools.FileDelete(sepFiles[i].path);
                }
                catch { Tools.FileDelete(sepFiles[i].path); }
            }
        }

        /// <summary>
        /// create new separation and add to list of separation
        /// </summary>
        /// <param name="_sepName"></param>
        /// <param name="sepImage"></param>
        private void AddSeparation(string _sepName, MagickImage sepImage)
        {
            // Any failure while reading or scaling leaves this separation out of the list, and no
            // error is reported.
            try
            {
                Models.Separation ss = new Models.Separation();
                ss.Name = _sepName;
                ss.ImageWidth = sepImage.Width;
                ss.ImageHeight = sepImage.Height;
                ss.BitPerComp = (int)sepImage.Depth;
                ss.ImageComponents = 1;
                ss.ImageByteAlign = 1;
                ss.ImageMatrix = new List<double>() { ss.ImageWidth, 0, 0, ss.ImageHeight, 0, 0 };
                ss.ImageResolutionWidth = sepImage.Density.ChangeUnits(DensityUnit.PixelsPerInch).X;
                ss.ImageResolutionHeight = sepImage.Density.ChangeUnits(DensityUnit.PixelsPerInch).Y;
                ss.ImageEncoding = "";
                ss.ImageCompression = sepImage.Compression.ToString();
                ss.ImageDataSize = 0;

                // The separation is scaled so its pixel width equals the millimetre width that
                // PixelToMm computes from its pixel width and ss.DPI. A height of 0 lets
                // Magick.NET keep the aspect ratio.
                int scaleMm = ExtendedMethods.PixelToMm(ss.ImageWidth, ss.DPI, 1);
                sepImage?.Resize((uint)scaleMm, 0);
                ss.PreviewImage = sepImage;
                // PreviewImageOrg gets its own MagickImage built from the scaled image, separate
                // from PreviewImage.
                ss.PreviewImageOrg = new MagickImage(sepImage);
                ss.ImageWidth = scaleMm;
                ss.ImageHeight = sepImage.Height;
                // 25.4 pixels per inch equals one pixel per millimetre, which matches the rescale
                // above.
                ss.ImageResolutionWidth = 25.4;//mm
                ss.ImageResolutionHeight = 25.4;//mm
                ss.SlicePixelWidth = ExtendedMethods.MmToPixel(Config.ConfigBase.SliceWidth, imgResolution, 1);
                ss.SlicePixelDivision = ExtendedMethods.MmToPixel(Config.ConfigBase.SliceDivision, imgResolution, 1);
                myPPF.Front.separations.Add(ss);
            }
            catch { }
        }

        #region convert pdf to tif files -using Ghostscript command line tool

        /// <summary>
        /// Pairs a TIFF written by Ghostscript with the separation name parsed from its file name;
        /// the name is empty for the composite image.
        /// </summary>
        struct gsImage
        {
            public string path;
            public string separation;
        }

        /// <summary>
        /// saparete pdf to tiff files - each sepeation image in single tif file
        /// on default mono color
        /// </summary>
        /// <param name="_filePath">path to input pdf file</param>
        /// <returns></returns>
        private List<gsImage> ConvertFile(string _filePath, int _resolution)
        {
            List<gsImage> gsFiles = new List<gsImage>();
            try
            {
                string appGS = ConfigFile.Path_GhostScript;
                // If the configured Ghostscript executable is missing, an empty list is returned
                // and the PPF gets no images.
                if (!File.Exists(appGS)) { return gsFiles; }

                //nazwa bez rozszerzenia
                string filenameTmp = Path.GetFileNameWithoutExtension(_filePath);

                //kazda nazwa moze byc wielkosci md5, dlatego przycinamy jej dlugosc
                if (filenameTmp.Length > 5) { filenameTmp = filenameTmp.Substring(0, 5); }
                // At most five characters of the input name are kept, followed by a GUID, so the
                // output of another conversion cannot match this one's file pattern. For example,
                // "invoice.pdf" gives "invoi_" and then the GUID.
                string filenameGuid = string.Format("{0}_{1}", filenameTmp, Guid.NewGuid().ToString());

                string PathTemp = ConfigBase.PathTemp;

                //full next name to tif file
                string tifFile = Path.Combine(PathTemp, filenameGuid + ".tif");

                // tiffsep writes the composite to tifFile and writes each separation beside it,
                // with the separation name in parentheses added to the base name. -dBATCH and
                // -dNOPAUSE stop Ghostscript from waiting for input.
                string args = string.Format("-q -dQUIET -dBATCH -dNOPAUSE -sDEVICE=tiffsep -sOutputFile=\"{0}\" -r{1} \"{2}\" -c quit",
                            tifFile, _resolution, _filePath);

                Tools.ExecuteCommandGhostScript(appGS, args);

                string[] tifList = Directory.GetFiles(PathTemp, string.Format("{0}*.tif", filenameGuid));

                LogFiles.SaveLogFile(string.Format("separations {0}", tifList.Length), LogFiles.LOG_INFO); // Debug
                // If no file has appeared yet, the folder is polled up to three more times, five
                // seconds apart. That is at most 15 seconds more before an empty list is returned.
                int wait = 3;
                while (tifList.Length == 0 && wait > 0)
                {
                    System.Threading.Thread.Sleep(5000);
                    tifList = Directory.GetFiles(PathTemp, string.Format("{0}*.tif", filenameGuid));
                    LogFiles.SaveLogFile(string.Format("separations {0}", tifList.Length), LogFiles.LOG_INFO); // Debug
                    wait--;
                }

                foreach (string file in tifList)
                {
                    gsImage myOut = new gsImage();
                    //set image file
                    myOut.path = file;
                    //read and clean separation name
                    string tmpSep = Path.GetFileNameWithoutExtension(file).Substring(filenameGuid.Length);
                    myOut.separation = tmpSep;
                    int sepLength = myOut.separation.Length;
                    if (sepLength > 0)
                    {
                        // sepLength is reduced after the "(" is dropped, so the index checked for
                        // ")" is still the last character of the shortened string.
                        if (myOut.separation[0] == '(') { myOut.separation = myOut.separation.Substring(1); sepLength--; }
                        if (myOut.separation[sepLength - 1] == ')') { myOut.separation = myOut.separation.Substring(0, sepLength - 1); }
                    }
                    gsFiles.Add(myOut);
                }

            }
            catch (Exception ex) { LogFiles.SaveLogFile("convert files sep: " + ex.Message, LogFiles.LOG_FAILED); }
            return gsFiles;
        }

        #endregion

    }
}
