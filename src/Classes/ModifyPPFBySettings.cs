/*
 * Prepares a print job's separation previews for display and ink measurement. The steps run in a
 * fixed order: job name conversion, rotation, mirroring, and optional demo labels on each
 * separation. Next comes a CMYK composite per side, built from the PreviewImageOrg images, which
 * are rotated and mirrored but never labelled; SpotImageCreator then lays the spot inks over it.
 * After that full image is resized and labelled, the code looks up display RGB values for each
 * side's ink names and, outside the light version, measures ink coverage per key and slice. Every
 * step reads and replaces parts of the shared ppf, and config supplies rotation, mirroring, client
 * addresses and the database port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviTix.Classes.Config;
using DraviTix.Classes.DB;
using DraviTix.Models;
using ImageMagick;

namespace DraviTix.Classes
{
    /// <summary>
    /// Runs the whole preparation pipeline in the constructor; callers check memoryException
    /// afterwards, since every failure is logged and swallowed here rather than rethrown. Any
    /// other failure leaves ppf null.
    /// </summary>
    class ModifyPPFBySettings : IDisposable
    {
        /// <summary>
        /// Supplies rotation, the mirror flag, client addresses and the database port to the steps;
        /// Dispose clears it.
        /// </summary>
        DraviTix.Models.Config config = null;
        /// <summary>
        /// Only dropped again in Dispose; the constructor hands its argument straight to
        /// ConvertJobName.
        /// </summary>
        JobNameScheme udtScheme;
        public PPF ppf;
        /// <summary>
        /// Display colours for the front inks, one string array per ink in the order FillRGB4Colors
        /// sorts the names; null until that step runs.
        /// </summary>
        public List<string[]> rgb_front;
        public List<string[]> rgb_back;
        public bool memoryException = false;
        /// <summary>
        /// When true, CreateFinalComposedImageCMYK4Side negates each process-ink copy before
        /// combining.
        /// </summary>
        bool negativSeparation;
        public ModifyPPFBySettings(PPF _ppf, DraviTix.Models.Config _config, JobNameScheme _scheme, bool _negativeSeparation)
        {
            try
            {
                negativSeparation = _negativeSeparation;
                config = _config;
                udtScheme = _scheme;
                ppf = _ppf;
                if (ppf == null)
                    return;
                
                // ppf goes by ref, so this call may replace the instance that every later step
                // works on.
                Tools.ConvertJobName(_scheme, _config, ref ppf);

                // Rotation comes before mirroring, so the left-right flip applies to the already
                // turned picture.
                RotateImage();
                NegateSeparations();
                MirrorImage();

                // Only PreviewImage is labelled here; PreviewImageOrg stays clean, so the
                // composite built from it gets its own label further down.
                if (ConfigBase.ValidDongle <= 0)
                {
                    ppf.Front?.separations?.ForEach(sep => sep.PreviewImage = InsertLicensedText(sep.PreviewImage, sep.Name));
                    ppf.Back?.separations?.ForEach(sep => sep.PreviewImage = InsertLicensedText(sep.PreviewImage, sep.Name));
                }


                // The CMYK step must come first, because the spot step takes the side's
                // PreviewFullImage as its base and replaces it.
                CreateFinalComposedImageCMYK(_config.resolution);
                CreateFinalComposedImageSpots(_config.resolution);

                if (!ConfigBase.light_version)
                {
                    // Scales to the side's FirstSepPreviewWidth; height 0 makes Magick.NET keep
                    // the aspect ratio.
                    ppf.Front?.PreviewFullImage?.Resize((uint)ppf.Front.FirstSepPreviewWidth, 0);
                    ppf.Back?.PreviewFullImage?.Resize((uint)ppf.Back.FirstSepPreviewWidth, 0);
                }
                if (ConfigBase.ValidDongle <= 0)
                {
                    ppf.Front.PreviewFullImage = InsertLicensedText(ppf.Front.PreviewFullImage, "full");
                    ppf.Back.PreviewFullImage = InsertLicensedText(ppf.Back.PreviewFullImage, "full");
                }
                FillRGB4Colors();

                if (!ConfigBase.light_version)
                {
                    // Fills each separation's Keys and Slices, which PPF.Keys later reads.
                    CalculateCoveragePerSlice();
                }


                if (ppf == null)
                    LogFiles.SaveLogFile("modify null", LogFiles.LOG_FAILED);
            }
            catch (InsufficientMemoryException ime)
            {
                // Memory failures leave ppf as it stood when the exception hit rather than nulling
                // it, and only raise the flag.
                LogFiles.SaveLogFile("ModifyBySetting ime! " + ime.Message, LogFiles.LOG_FAILED);
                memoryException = true;
            }
            catch (MissingMemberException mme)
            {
                LogFiles.SaveLogFile("ModifyBySetting mme! " + mme.Message, LogFiles.LOG_FAILED);
                memoryException = true;
            }
            catch (OutOfMemoryException ome)
            {
                LogFiles.SaveLogFile("ModifyBySetting ome! " + ome.Message, LogFiles.LOG_FAILED);
                memoryException = true;
            }
            catch (Exception e)
            {
                LogFiles.SaveLogFile("ModifyBySetting: " + e.Source + "::" + e.Message, LogFiles.LOG_FAILED);
                // A partly prepared job is no result.
                ppf = null;
            }
        }
        /// <summary>
        /// Upper-cases each side's ink names and sorts them so the process inks come first as
        /// BLACK, CYAN, MAGENTA, YELLOW, while every other name gets rank 100 and keeps its
        /// original order, since OrderBy is stable. Example: Yellow, Orange, Cyan becomes CYAN,
        /// YELLOW, ORANGE.
        /// </summary>
        void FillRGB4Colors()
        {
            List<string> ordColors = new List<string>() { "BLACK", "CYAN", "MAGENTA", "YELLOW" };

            rgb_front = FillRGB4ColorsSide(ppf.Front.separations.Select(s => s.Name.ToUpper()).ToList().OrderBy(name => ordColors.IndexOf(name) >= 0 ? ordColors.IndexOf(name) : 100).ToArray());
            rgb_back = FillRGB4ColorsSide(ppf.Back.separations.Select(s => s.Name.ToUpper()).ToList().OrderBy(name => ordColors.IndexOf(name) >= 0 ? ordColors.IndexOf(name) : 100).ToArray());
        }

        List<string[]> FillRGB4ColorsSide(string[] _colorNames)
        {
            // ColorValues gets the names plus every client's IP and the database port, and its
            // RGBColors list is returned as is.
            return new ColorValues(_colorNames, config.clients.Select(c => c.ip).ToList(), config.port_db.ToString()).RGBColors;
        }
        /// <summary>
        /// Stamps a demo label on the image in place and returns the same instance, or null for a
        /// null image. The label area is half the image's width and height and is placed at a
        /// quarter of each, so it sits centred: for 800 by 600 that is a 400 by 300 box at (200,
        /// 150), with the text in its lower right corner.
        /// </summary>
        MagickImage InsertLicensedText(MagickImage image, string name)
        {

            if (image == null)
                return null;
            var readSettings = new MagickReadSettings()
            {
                FillColor = MagickColors.White,
                FontPointsize = 20,
                BackgroundColor = MagickColors.DarkGray,
                TextGravity = Gravity.Southeast,
                Width = image.Width / 2,
                Height = image.Height / 2
            };

            image.Alpha(AlphaOption.Opaque);
            using (var text = new MagickImage($"label:demo", readSettings))
            {
                // The nullable sizes fall back to 0, which would put the label at the top left
                // corner.
                image.Composite(text, (int)(readSettings.Width / 2 ?? 0), (int)(readSettings.Height / 2 ?? 0), CompositeOperator.Over);
            }
            return image;
        }
        MagickImage ColorGreySeparation2Opaque(MagickImage _image, string colorName)
        {
            ColorValues cV = new ColorValues(colorName, config.clients.Select(c => c.ip).ToList(), config.port_db.ToString());
            MagickColor color = MagickColor.FromRgb((byte)cV.RGBColor[0].ToInt(), (byte)cV.RGBColor[1].ToInt(), (byte)cV.RGBColor[2].ToInt());

            _image.ColorSpace = ImageMagick.ColorSpace.RGB;
            _image.ColorFuzz = new Percentage(20);
            _image.Opaque(MagickColor.FromRgb(0, 0, 0), color);
            _image.Opaque(MagickColor.FromRgb(255, 255, 255), MagickColors.Transparent);


            return _image;
        }


        /// <summary>
        /// Disposes the PPF and drops the references, so ppf is null afterwards and a second call
        /// leaves it alone.
        /// </summary>
        public void Dispose()
        {
            if (ppf != null)
            {
                ppf.Dispose();
                ppf = null;
            }
            config = null;
            udtScheme = null;
        }

        /// <summary>
        /// Turns both previews of every separation together, so the composite built from
        /// PreviewImageOrg and the coverage read from PreviewImage share one orientation.
        /// </summary>
        void RotateImage()
        {
            double tmpW = 0.0;

            // Only angles strictly between 0 and 360 rotate; the stored width and height are
            // swapped only for a quarter turn, as at 180 the picture keeps its shape.
            bool swapSize = config.rotation % 180 == 90;
            // Example: 270 gives 270 % 180 = 90, so the picture turns and width and height swap;
            // 180 turns it without a swap.
            if (((config.rotation > 0) && (config.rotation < 360)))
            {
                for (int i = 0; i < ppf.Front.separations.Count; i = i + 1)
                {
                    ppf.Front.separations[i].PreviewImage.Rotate(config.rotation);
                    ppf.Front.separations[i].PreviewImageOrg.Rotate(config.rotation);


                    if (!swapSize)
                        continue;
                    tmpW = ppf.Front.separations[i].ImageWidth;
                    ppf.Front.separations[i].ImageWidth = ppf.Front.separations[i].ImageHeight;
                    ppf.Front.separations[i].ImageHeight = tmpW;
                }
                for (int i = 0; i < ppf.Back.separations.Count; i = i + 1)
                {
                    ppf.Back.separations[i].PreviewImage.Rotate(config.rotation);
                    ppf.Back.separations[i].PreviewImageOrg.Rotate(config.rotation);

                    if (!swapSize)
                        continue;
                    tmpW = ppf.Back.separations[i].ImageWidth;
                    ppf.Back.separations[i].ImageWidth = ppf.Back.separations[i].ImageHeight;
                    ppf.Back.separations[i].ImageHeight = tmpW;
                }
            }
        }

        /// <summary>
        /// Flop reverses both previews of every separation left to right, on both sides, when
        /// config.mirror is set.
        /// </summary>
        void MirrorImage()
        {
            if (config.mirror)
            {
                for (int i = 0; i < ppf.Front.separations.Count; i = i + 1)
                {
                    ppf.Front.separations[i].PreviewImage.Flop();
                    ppf.Front.separations[i].PreviewImageOrg.Flop();
                }
                for (int i = 0; i < ppf.Back.separations.Count; i = i + 1)
                {
                    ppf.Back.separations[i].PreviewImage.Flop();
                    ppf.Back.separations[i].PreviewImageOrg.Flop();
                }
            }
        }
        void NegateSeparations()
        {
        }

        /// <summary>
        /// Replaces every separation on both sides with one whose Keys and Slices come from its
        /// PreviewImage, as modified by the earlier steps.
        /// </summary>
        void CalculateCoveragePerSlice()
        {
            for (int i = 0; i < ppf.Front.separations.Count; i++)
            {
                ppf.Front.separations[i] = CalculateCoveragePerKeys4Separation(ppf.Front.separations[i]);
            }
            for (int i = 0; i < ppf.Back.separations.Count; i++)
            {
                ppf.Back.separations[i] = CalculateCoveragePerKeys4Separation(ppf.Back.separations[i]);
            }
        }
        /// <summary>
        /// Works in place: the same Separation object is updated and returned.
        /// </summary>
        Separation CalculateCoveragePerKeys4Separation(Separation separation)
        {
            var coverageCalculator = new Conversions.CoverageCalculator(separation.PreviewImage, separation.DPI, separation.SlicePixelWidth, separation.SlicePixelDivision);
            separation.Keys = coverageCalculator.KeyValues;
            separation.Slices = coverageCalculator.SliceList;
            return separation;
        }

        void CreateFinalComposedImageCMYK(string _resolution)
        {
            ppf.Front = CreateFinalComposedImageCMYK4Side(ppf.Front, _resolution);
            ppf.Back = CreateFinalComposedImageCMYK4Side(ppf.Back, _resolution);

        }
        void CreateFinalComposedImageSpots(string _resolution)
        {
            ppf.Front = CreateFinaleComposedImageSpots4Side(ppf.Front, _resolution);
            ppf.Back = CreateFinaleComposedImageSpots4Side(ppf.Back, _resolution);

        }

        /// <summary>
        /// Collects copies of the Cyan, Magenta, Yellow and Black PreviewImageOrg images, matched
        /// by exact, case-sensitive name, and merges them as the four channels of one CMYK image.
        /// Width and height come from the last of those inks found.
        /// </summary>
        Side CreateFinalComposedImageCMYK4Side(Models.Side side, string _resolution)
        {
            double _previewWidth = 0;
            double _previewHeight = 0;
            List<MagickImage> imagesCMYK = new List<MagickImage>();


            List<string> ordColors = new List<string>() { "Cyan", "Magenta", "Yellow", "Black" };

            for (int i = 0; i < 4; i++)
            {
                Separation sep = side.separations.Find(el => el.Name == ordColors[i]);
                if (sep != null)
                {
                    // The copy keeps negation and the later disposal away from the separation's
                    // own PreviewImageOrg.
                    imagesCMYK.Add(new MagickImage(sep.PreviewImageOrg));
                    _previewWidth = sep.PreviewImageOrg.Width;
                    _previewHeight = sep.PreviewImageOrg.Height;
                }
                else
                {
                    // A missing ink keeps its place, so each ink lands in its own channel.
                    imagesCMYK.Add(null);
                }

            }

            MagickImage _imageOut = null;
            using (var collection = new MagickImageCollection())
            {
                // If no process ink was found, the width stays 0, the loop adds nothing and no
                // combine happens. Example: with only Cyan and Black present, the collection holds
                // the cyan copy, two blank black images, then the black copy.
                for (int i = 0; i < imagesCMYK.Count && _previewWidth > 0; i++)
                {
                    if (negativSeparation)
                        imagesCMYK[i]?.Negate();
                    // A black channel adds no ink.
                    collection.Add(imagesCMYK[i] ?? new MagickImage(MagickColors.Black, (uint)_previewWidth, (uint)_previewHeight));
                }

                if (collection.Count > 0)
                {
                    // Combine takes the channels in collection order: cyan, magenta, yellow, black.
                    _imageOut = (MagickImage)collection.Combine(ColorSpace.CMYK);
                    _imageOut.ConvertTIFFtoPNG();
                }
            }

            // Without process inks, the side's first-separation original size is used instead, so
            // a side with only spot inks still gets a white CMYK base; if that size is also 0,
            // PreviewFullImage becomes null.
            if (_previewWidth <= 0)
                _previewWidth = side.FirstSepPreviewOrgWidth;
            if (_previewHeight <= 0)
                _previewHeight = side.FirstSepPreviewOrgHeight;

            if (_imageOut == null && _previewWidth > 0 && _previewHeight > 0)
            {
                _imageOut = new MagickImage(MagickColors.White, (uint)_previewWidth.ToInt(), (uint)_previewHeight.ToInt());
                _imageOut.ColorSpace = ColorSpace.CMYK;
                _imageOut.ConvertTIFFtoPNG();
            }

            side.PreviewFullImage = _imageOut;


            // The copies are released once the composite exists.
            imagesCMYK.ForEach(im => im?.Dispose());

            return side;
        }
        /// <summary>
        /// Lays the side's spot inks over its CMYK composite through SpotImageCreator and keeps the
        /// result as PreviewFullImage.
        /// </summary>
        Side CreateFinaleComposedImageSpots4Side(Models.Side side, string _resolution)
        {
            List<Separation> spotSeparations = new List<Separation>();
            // Spot inks are the separations for which both Tools.IsSolid and
            // Tools.IsTransparentColor return false.
            spotSeparations = side.separations.FindAll(s => !Tools.IsSolid(s.Name) && !Tools.IsTransparentColor(s.Name));
            // Negation and mirroring here follow config.negativ and config.mirror, not the
            // negativSeparation field used for the process inks.
            var imageCreator = new SpotImageCreator(side.PreviewFullImage, spotSeparations, 0, config.clients.Select(c => c.ip).ToList(), config.port_db.ToString(), _resolution, config.negativ, config.mirror);
            side.PreviewFullImage = imageCreator.finalImageWithSpotColor;

            if (!ConfigBase.light_version)
            {
                // Height 0 keeps the aspect ratio, and RotateImage swapped ImageWidth on quarter
                // turns, so the width follows the rotation. An empty separation list throws here,
                // and the constructor's general catch then nulls ppf.
                side.PreviewFullImage?.Resize((uint)side.separations[0].ImageWidth.ToInt(), 0);
            }

            return side;
        }
    }
}
