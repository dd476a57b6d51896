using ImageMagick;
using DraviTix.Classes.DB;
using DraviTix.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DraviTix.Classes
{
    /// <summary>
    /// Create spot preview and Blister canvas
    /// </summary>
    internal class SpotImageCreator
    {
        /// <summary>
        /// IP DB for spot color
        /// </summary>
        private List<string> ipDB { get; set; }
        /// <summary>
        /// Port DB
        /// </summary>
        private string portDB { get; set; }
        /// <summary>
        /// Get final preview
        /// </summary>
        public MagickImage finalImageWithSpotColor { get; private set; }
        /// <summary>
        /// Get preview resolution for blister
        /// </summary>
        private double resolution { get; set; } = 50; //dpi
        /// <summary>
        /// Get preview negative for blister
        /// </summary>
        private bool negativ { get; set; } = true;
        /// <summary>
        /// Get preview mirror for blister
        /// </summary>
        private bool mirror { get; set; }

        /// <summary>
        /// Spot Image Creator
        /// </summary>
        /// <param name="CMYKImage"></param>
        /// <param name="spotSeparations"></param>
        /// <param name="_ip"></param>
        /// <param name="_port"></param>
        public SpotImageCreator(MagickImage CMYKImage, List<Separation> spotSeparations, int orientationCount, List<string> _ip, string _port, string _resolution, bool _negativ, bool _mirror)
        {
            finalImageWithSpotColor = CMYKImage;
            ipDB = _ip;
            portDB = _port;
            resolution = _resolution.ToDouble();
            negativ = _negativ;
            mirror = _mirror;
            if (resolution <= 0) resolution = 50;
            if (CMYKImage != null)
            {
                MagickImage temppic = FinalSpotImageBuilder(CMYKImage, spotSeparations, orientationCount);
                if (temppic?.Width > 0 && temppic?.Height > 0)
                    this.finalImageWithSpotColor = temppic;
            }
        }

        /// <summary>
        /// Add spot colour to CMYK image and send it to preview client
        /// </summary>
        /// <param name="CMYKPreview"></param>
        /// <param name="SpotSeparations"></param>
        /// <returns></returns>
        private MagickImage FinalSpotImageBuilder(MagickImage CMYKPreview, List<Separation> SpotSeparations, int orientationIndex)
        {
            if (SpotSeparations.Count() == 0)
                return CMYKPreview;

            MagickImage finalSpot = new MagickImage();
            try
            {
                SpotSeparations.ForEach(element =>
                    {
                        Stopwatch stopwatch = new Stopwatch();
                        stopwatch.Start();
                        ColorValues spotDb = new ColorValues(element.Name, ipDB, portDB);
                        var color =  ImageMagick.Colors.ColorRGB.FromMagickColor(MagickColor.FromRgb((byte)spotDb.RGBColor[0].ToInt(), (byte)spotDb.RGBColor[1].ToInt(), (byte)spotDb.RGBColor[2].ToInt()));
                        element.PreviewImageOrg.ConvertGray2Color(color, true);
                        finalSpot = ImageOrientationComposition(CMYKPreview, element.PreviewImageOrg, orientationIndex, CompositeOperator.Over, Channels.All);
                        stopwatch.Stop();
                    });
            }
            catch (Exception error)
            {
                LogFiles.SaveLogFile("Failed create preview spots image! " + error.Message, LogFiles.LOG_FAILED);
                if (!ReferenceEquals(finalSpot, CMYKPreview))
                    finalSpot.Dispose();
                return CMYKPreview; //without spot colors
            }
            return finalSpot;
        }

        /// <summary>
        /// Composition image by orientation
        /// </summary>
        /// <param name="baseImage"></param>
        /// <param name="overImage"></param>
        /// <param name="Orientation"></param>
        /// <param name="operator"></param>
        /// <param name="channels"></param>
        /// <returns></returns>
        private MagickImage ImageOrientationComposition(MagickImage baseImage, MagickImage overImage, int Orientation, CompositeOperator @operator, Channels channels = Channels.All)
        {
            try
            {
                switch (Orientation)
                {
                    case 0: //normal
                        baseImage.Composite(overImage, Gravity.Center, @operator, channels);
                        break;
                    case 1: //upper left
                        baseImage.Composite(overImage, Gravity.Northwest, @operator, channels);
                        break;
                    case 2: //upper
                        baseImage.Composite(overImage, Gravity.North, @operator, channels);
                        break;
                    case 3: //upper right
                        baseImage.Composite(overImage, Gravity.Northeast, @operator, channels);
                        break;
                    case 4: //left
                        baseImage.Composite(overImage, Gravity.West, @operator, channels);
                        break;
                    case 5: //center
                        baseImage.Composite(overImage, Gravity.Center, @operator, channels);
                        break;
                    case 6: //right
                        baseImage.Composite(overImage, Gravity.East, @operator, channels);
                        break;
                    case 7: //bottom left
                        baseImage.Composite(overImage, Gravity.Southwest, @operator, channels);
                        break;
                    case 8: //bottom
                        baseImage.Composite(overImage, Gravity.South, @operator, channels);
                        break;
                    case 9: //bottom right
                        baseImage.Composite(overImage, Gravity.Southeast, @operator, channels);
                        break;
                }
            }
            catch (Exception error)
            {
                LogFiles.SaveLogFile("Image composition: " + error.Message, LogFiles.LOG_INFO);
            }
            return baseImage;
        }
    }
}
