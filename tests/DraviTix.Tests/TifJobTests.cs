using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Classes.Main;
using DraviTix.Models;
using ImageMagick;
using MyDataBase;
using MyJobNameFormat;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DraviTix.Tests
{
    public class TifJobTests
    {
        [Fact]
        public void FourPlatesBecomeOneJobWithTheirProcessInks()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            var scheme = new JobNameScheme { id = "scheme", name_format = "%JOBNAME%_%SHEETNUMBER%_%SIDE%", front_def = "Front", back_def = "Back" };
            var cfg = new Models.Config { id = "tif", input_format = "Separated TIFF", resolution = "25", id_format_name = "scheme" };
            cfg.clients.Add(new Client());

            // Plates of 100 x 50 mm at 25.4 dpi, each inked in its own 20 mm wide column.
            string folder = TestSetup.NewFolder();
            var plates = new List<TifFileDetails>();
            string[] letters = { "C", "M", "Y", "K" };
            for (int i = 0; i < 4; i++)
            {
                var tf = new TifFileDetails { fileName = $"Brochure_1_Front_{letters[i]}", filePath = Path.Combine(folder, $"Brochure_1_Front_{letters[i]}.tif") };
                using (var plate = new MagickImage(MagickColors.White, 100, 50))
                {
                    plate.Draw(new ImageMagick.Drawing.DrawableFillColor(MagickColors.Black), new ImageMagick.Drawing.DrawableRectangle(i * 20, 0, i * 20 + 19, 49));
                    plate.Density = new Density(25.4, DensityUnit.PixelsPerInch);
                    plate.Write(tf.filePath, MagickFormat.Tiff);
                }
                JobNameFormat.GetJobNameSheetSide(tf.fileName, scheme.name_format, scheme.front_def, scheme.back_def, scheme.sheet_marker, scheme.color_marker,
                    out tf.jobName, out tf.sheetNumber, out tf.side, out tf.separation);
                tf.FullJobName = ExtendedMethods.RemoveCharFromJobName(ExtendedMethods.RemoveExtraEndFromLastPosition(tf.fileName, tf.separation, false));
                plates.Add(tf);
            }
            var message = new myMessage { id = "Log_2026-01-01T10:00:00.000_Brochure_1_Front", config = cfg, scheme = scheme };

            using (new RunTifSeparationFiles(plates, cfg, scheme, message.id, new DateTime(2026, 1, 1), ref message)) { }

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject job = JObject.Parse(couch.Get_Couch_content("Brochure_1_Front_di_di_20260101000000_tif"));
                Assert.Equal("TIFSeparation", (string)job["InputType"]);
                Assert.Equal(new[] { "Brochure", "1", "Front" }, new[] { (string)job["JobName"], (string)job["SheetNumber"], (string)job["Side"] });
                var attachments = ((JObject)job["_attachments"]).Properties().Select(p => p.Name);
                Assert.Equal(new[] { "1_Front_ALL.PNG", "1_Front_Black.png", "1_Front_Cyan.png", "1_Front_Magenta.png", "1_Front_Yellow.png", "sides.zip" }, attachments.OrderBy(a => a));
                Assert.Equal("EndServer", (string)JObject.Parse(couch.Get_Couch_content(message.id))["status"]);
            }
        }

        public static IEnumerable<object[]> Names => new[]
        {
            // file name, format, front, back, sheet marker, colour marker: job, sheet, side, separation, fits
            new object[] { "Brochure_2_Back", "%JOBNAME%_%SHEETNUMBER%_%SIDE%", "Front", "Back", "", "", "Brochure", "2", "Back", "", true },
            new object[] { "Flyer_3B", "%JOBNAME%_%SHEETNUMBER%%SIDE%", "A", "B", "", "", "Flyer", "3", "Back", "", true },
            new object[] { "Cat_4", "%JOBNAME%_%SHEETNUMBER%", "%UNEVEN%", "%EVEN%", "", "", "Cat", "4", "Back", "", true },
            new object[] { "Cat_001_proof_v2", "%JOBNAME%_%SHEETNUMBER%_%IGNORE%", "%UNEVEN%", "%EVEN%", "", "", "Cat", "001", "Front", "", true },
            new object[] { "Box_S7_Front_Black", "%JOBNAME%_%SHEETNUMBER%_%SIDE%", "Front", "Back", "S", "", "Box", "7", "Front", "Black", true },
            new object[] { "Box_2_Front#Pantone 485", "%JOBNAME%_%SHEETNUMBER%_%SIDE%", "Front", "Back", "", "#", "Box", "2", "Front", "Pantone 485", true },
            new object[] { "Leaflet", "%JOBNAME%_%SHEETNUMBER%_%SIDE%", "Front", "Back", "", "", "Leaflet", "1", "Front", "", false },
        };

        [Theory]
        [MemberData(nameof(Names))]
        public void JobNameSheetAndSideComeFromTheSchemeFormat(string _file, string _format, string _front, string _back, string _sheetMarker, string _colorMarker,
            string _job, string _sheet, string _side, string _separation, bool _fits)
        {
            ConfigBase.colorMap = new ColorMap();
            bool fits = JobNameFormat.GetJobNameSheetSide(_file, _format, _front, _back, _sheetMarker, _colorMarker,
                out string job, out string sheet, out string side, out string separation);
            Assert.Equal(new object[] { _job, _sheet, _side, _separation, _fits }, new object[] { job, sheet, side, separation, fits });
        }
    }
}
