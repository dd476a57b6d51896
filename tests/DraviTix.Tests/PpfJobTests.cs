using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Classes.Conversions;
using DraviTix.Classes.Main;
using DraviTix.Models;
using ImageMagick;
using MyDataBase;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DraviTix.Tests
{
    public class PpfJobTests
    {
        private static Models.Config NewConfig(params int[] _plateWidths)
        {
            var cfg = new Models.Config { id = "cfg", resolution = "25", id_format_name = "scheme", enabled = true };
            foreach (int width in _plateWidths)
                cfg.clients.Add(new Client { name = "press" + width, plate_width = width });
            return cfg;
        }

        private static JobNameScheme Scheme => new JobNameScheme { id = "scheme", name_format = "%JOBNAME%_%SHEETNUMBER%_%SIDE%", front_def = "Front", back_def = "Back" };

        [Fact]
        public void APpfBecomesAJobDocumentWithImagesAndALog()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string path = PpfMaker.Write(TestSetup.NewFolder(), "Brochure_2_Back.ppf", false, ("Cyan", 0, 0, 20, 30), ("Black", 20, 0, 40, 15));

            using (new RunPPFFile(path, NewConfig(-1), Scheme)) { }

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject job = JObject.Parse(couch.Get_Couch_content("Brochure_2_Back_di_di_cfg"));
                Assert.Equal("Brochure", (string)job["JobName"]);
                Assert.Equal("2", (string)job["SheetNumber"]);
                Assert.Equal("Back", (string)job["Side"]);
                var attachments = ((JObject)job["_attachments"]).Properties().Select(p => p.Name).ToList();
                Assert.Contains("2_Front_Cyan.png", attachments);
                Assert.Contains("2_Front_ALL.PNG", attachments);

                JToken cyan = TestSetup.Sides(couch, (string)job["_id"])["Front"]["separations"][0];
                // 5 mm slices at 25 dpi: the cyan ink covers the first two fully (the demo mark
                // starts at 10 mm).
                Assert.Equal(new[] { 100.0, 100 }, cyan["Keys"].Take(2).Select(k => (double)k));
                Assert.Equal(10.0, (double)cyan["Slices"][2]["startPoint"]);

                JObject log = JObject.Parse(couch.Get_Couch_content((string)job["LogID"]));
                Assert.Equal("EndServer", (string)log["status"]);
                Assert.NotNull(log["_attachments"]["front.png"]);
                Assert.Equal(new[] { "BLACK", "0", "0", "0" }, log["rgb_colors"]["front"][0].Select(v => (string)v));

                // A name the database refuses as a document id fails the job.
                using (new RunPPFFile(PpfMaker.Write(TestSetup.NewFolder(), "_Draft_2_Back.ppf", false, ("Cyan", 0, 0, 20, 30)), NewConfig(-1), Scheme)) { }
                JToken draft = JObject.Parse(couch.GetJson_ViewDoc("Logs", ""))["rows"].Single(r => (string)r["value"]["job_name"] == "_Draft_2_Back")["value"];
                Assert.Equal("EndError", (string)draft["status"]);
            }
        }

        [Fact]
        public void CoverageOfAPlateHalfInkedIsFullOnTheLeftAndNoneOnTheRight()
        {
            using (var plate = new MagickImage(MagickColors.White, 20, 10))
            {
                plate.Draw(new ImageMagick.Drawing.DrawableFillColor(MagickColors.Black), new ImageMagick.Drawing.DrawableRectangle(0, 0, 9, 9));
                var coverage = new CoverageCalculator(plate, 25.4, 5, 1);
                Assert.Equal(new[] { 100.0, 100, 0, 0 }, coverage.KeyValues);
                Assert.Equal(4, coverage.SliceList.Count);
                Assert.Equal(new[] { 100.0, 100, 100, 100, 100 }, coverage.SliceList[1].coverage);
                Assert.Equal(15.0, coverage.SliceList[3].startPoint);
            }
        }

        /// <summary>
        /// Preview pixel of the composed side at (x, y) mm, as the press clients see it.
        /// </summary>
        private static IPixel<byte> Composed(PPF _ppf, int _x, int _y)
        {
            return _ppf.Front.PreviewFullImage.GetPixels().GetPixel(_x, _y);
        }

        [Fact]
        public void EachProcessInkLandsInItsOwnChannelWhenOthersAreMissing()
        {
            TestSetup.ResetDatabase();
            string path = PpfMaker.Write(TestSetup.NewFolder(), "Job.ppf", false, ("Black", 2, 2, 8, 6), ("Yellow", 30, 20, 38, 28));
            using (var convert = new Convert2PPF(25))
            {
                convert.Load(path);
                using (var modify = new ModifyPPFBySettings(convert.ppf, NewConfig(-1), Scheme, true))
                {
                    Assert.Equal(new byte[] { 0, 0, 0 }, Composed(modify.ppf, 4, 4).ToArray().Take(3));
                    Assert.Equal(new byte[] { 255, 255, 0 }, Composed(modify.ppf, 34, 24).ToArray().Take(3));
                    Assert.Equal(new byte[] { 255, 255, 255 }, Composed(modify.ppf, 34, 4).ToArray().Take(3));
                }
            }
        }

        [Fact]
        public void AHalfTurnKeepsThePlateSize()
        {
            TestSetup.ResetDatabase();
            string path = PpfMaker.Write(TestSetup.NewFolder(), "Job.ppf", false, ("Black", 2, 2, 8, 6));
            Models.Config cfg = NewConfig(-1);
            cfg.rotation = 180;
            using (var convert = new Convert2PPF(25))
            {
                convert.Load(path);
                using (var modify = new ModifyPPFBySettings(convert.ppf, cfg, Scheme, true))
                {
                    Separation black = modify.ppf.Front.separations[0];
                    Assert.Equal(new[] { 40.0, 30 }, new[] { black.ImageWidth, black.ImageHeight });
                    Assert.Equal(new uint[] { 40, 30 }, new[] { modify.ppf.Front.PreviewFullImage.Width, modify.ppf.Front.PreviewFullImage.Height });
                }
            }
        }

        [Fact]
        public void ATransparentInkIsKeptOutOfTheSpotLayers()
        {
            TestSetup.ResetDatabase();
            ConfigBase.TransparentColors = new List<TransparentColor> { new TransparentColor { type = (int)TransparentColor.enmSearchType.NameStarts, text = "Varnish", value = "1" } };
            string path = PpfMaker.Write(TestSetup.NewFolder(), "Job.ppf", false, ("Varnish 1", 2, 2, 8, 6), ("Pantone 485", 30, 20, 38, 28));
            using (var convert = new Convert2PPF(25))
            {
                convert.Load(path);
                using (var modify = new ModifyPPFBySettings(convert.ppf, NewConfig(-1), Scheme, true))
                {
                    Assert.Equal(new byte[] { 255, 255, 255 }, Composed(modify.ppf, 4, 4).ToArray().Take(3));
                    Assert.Equal(new byte[] { 128, 128, 128 }, Composed(modify.ppf, 34, 24).ToArray().Take(3));
                }
            }
        }

        [Fact]
        public void OnlyClientsWhosePlateWidthFitsGetTheJob()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string path = PpfMaker.Write(TestSetup.NewFolder(), "Flyer_1_Front.ppf", false, ("Black", 0, 0, 10, 10));

            // The plate is 40 mm wide: a 42 mm press and one without a width get it, a 300 mm one not.
            using (new RunPPFFile(path, NewConfig(42, 300, -1), Scheme)) { }

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject jobs = JObject.Parse(couch.GetJson_ViewDoc("Jobs", ""));
                Assert.Equal(new[] { "Flyer_1_Front_di_di_cfg", "Flyer_1_Front_di_di_cfg1" }, jobs["rows"].Select(r => (string)r["id"]).OrderBy(i => i));
                var clients = jobs["rows"].Select(r => (string)JObject.Parse(couch.Get_Couch_content((string)r["value"]["LogID"]))["client_name"]);
                Assert.Equal(new[] { "press-1", "press42" }, clients.OrderBy(c => c));
            }
        }

        [Fact]
        public void NewLogsCreatesOneLogDocumentAndThenUpdatesIt()
        {
            TestSetup.ResetDatabase();
            var logs = new LogsDocDB();
            var message = new myMessage { id = "Log_2026-01-01T10:00:00.000_Job", job_name = "Job", config = NewConfig(-1), scheme = Scheme, actionType = myMessage.ActionType.Start };
            logs.NewLogs(message);
            message.actionType = myMessage.ActionType.EndServer;
            logs.NewLogs(message);

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject view = JObject.Parse(couch.GetJson_ViewDoc("Logs", "descending=true"));
                Assert.Single(view["rows"]);
                Assert.Equal("EndServer", (string)view["rows"][0]["value"]["status"]);
                Assert.Equal("cfg###scheme", (string)view["rows"][0]["value"]["info"]);
            }
        }
    }
}
