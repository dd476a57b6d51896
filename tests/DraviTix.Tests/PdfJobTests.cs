using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Classes.Main;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace DraviTix.Tests
{
    public class PdfJobTests
    {
        private static readonly JobNameScheme scheme = new JobNameScheme { id = "scheme", name_format = "%JOBNAME%_%SHEETNUMBER%_%SIDE%", front_def = "Front", back_def = "Back" };

        /// <summary>
        /// A 100 x 75 mm PDF with a black rectangle and one of the spot ink "Pantone 485", made
        /// by Ghostscript through the program's launcher.
        /// </summary>
        private static string MakePdf(string _folder, string _name)
        {
            ConfigFile.Path_GhostScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gsc.exe");
            string ps = Path.Combine(_folder, "page.ps");
            File.WriteAllText(ps, "%!PS\n<< /PageSize [283.46 212.6] >> setpagedevice\n" +
                "[/Separation (Pantone 485) /DeviceCMYK { 0 exch dup 0.9 mul exch 0.9 mul 0 }] setcolorspace\n" +
                "1 setcolor 28.35 28.35 113.4 56.7 rectfill\n0 0 0 1 setcmykcolor 170 113 85 56.7 rectfill\nshowpage\n");
            string pdf = Path.Combine(_folder, _name);
            Tools.ExecuteCommandGhostScript(ConfigFile.Path_GhostScript, $"-q -dBATCH -dNOPAUSE -sDEVICE=pdfwrite -sOutputFile=\"{pdf}\" \"{ps}\"");
            return pdf;
        }

        private static Models.Config NewConfig(string _format)
        {
            var cfg = new Models.Config { id = "pdf", input_format = _format, resolution = "25", id_format_name = "scheme", enabled = true };
            cfg.clients.Add(new Client());
            return cfg;
        }

        [Fact]
        public void APdfIsStoredAsAJobArchivedAndPreviewedOnItsLog()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string folder = TestSetup.NewFolder();
            string pdf = MakePdf(folder, "Leaflet_4_Back.pdf");
            Models.Config cfg = NewConfig("PDF");
            cfg.pdf4preview = true;
            cfg.pdf4preview_path = Path.Combine(folder, "archive");
            var message = new myMessage { id = "Log_2026-01-01T10:00:00.000_Leaflet", config = cfg, scheme = scheme };

            using (new RunPDFFile(pdf, cfg, scheme, message.id, new DateTime(2026, 1, 1), ref message)) { }

            string archived = Path.Combine(cfg.pdf4preview_path, DateTime.Now.ToString("yyyyMMdd"), "Leaflet", "4", "Back", "20260101000000_Leaflet.pdf");
            Assert.True(File.Exists(archived));
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject job = JObject.Parse(couch.Get_Couch_content("Leaflet_4_Back_di_di_20260101000000_pdf"));
                Assert.Equal("PDF", (string)job["InputType"]);
                Assert.Equal(archived, (string)job["Pdf4PreviewPath"]);
                JObject log = JObject.Parse(couch.Get_Couch_content(message.id));
                byte[] png = couch.GetAttachmentRequest(message.id, (string)log["_rev"], "front.png");
                using (var preview = new ImageMagick.MagickImage(png))
                    Assert.Equal(ImageMagick.MagickFormat.Png, preview.Format);
            }

            // A name the database refuses as a document id fails the job.
            Assert.ThrowsAny<Exception>(() => new RunPDFFile(MakePdf(folder, "_Draft_4_Back.pdf"), cfg, scheme, message.id, new DateTime(2026, 1, 1), ref message));
        }

        [Fact]
        public void CoverageOfAPdfGivesOneSeparationPerPlateWithInkWhereItIs()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string pdf = MakePdf(TestSetup.NewFolder(), "Card_1_Front.pdf");
            Models.Config cfg = NewConfig("PDF");
            cfg.calculate_coverage = true;
            var message = new myMessage { id = "Log_2026-01-01T10:00:00.000_Card", config = cfg, scheme = scheme };

            using (new RunPDFFile(pdf, cfg, scheme, message.id, new DateTime(2026, 1, 1), ref message)) { }

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                var separations = TestSetup.Sides(couch, "Card_1_Front_di_di_20260101000000_pdf")["Front"]["separations"]
                    .ToDictionary(s => (string)s["Name"], s => s["Keys"].Select(k => (double)k).ToList());
                Assert.Equal(new[] { "Black", "Cyan", "Magenta", "Pantone 485", "Yellow" }, separations.Keys.OrderBy(n => n));
                // Black covers 60-90 mm and the spot ink 10-50 mm, each a band 20 mm high of 75.
                Assert.InRange(separations["Black"][17], 20, 35);
                Assert.Equal(0, separations["Cyan"][17]);
                Assert.InRange(separations["Pantone 485"][2], 20, 35);
            }
        }

        [Fact]
        public void APdfForPreviewIsStoredWithItsCopy()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string folder = TestSetup.NewFolder();
            string pdf = MakePdf(folder, "Menu_2_Front.pdf");
            Models.Config cfg = NewConfig("PDF for preview");
            cfg.file_move_path = Path.Combine(folder, "copies");

            using (var run = new RunPDFPreviewFile(pdf, cfg, scheme))
                Assert.True(run.success);

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject doc = JObject.Parse(couch.Get_Couch_content("Menu_2_Front_di_di_pdf"));
                Assert.Equal("pdf4preview", (string)doc["TypeDoc"]);
                Assert.Equal(new[] { "Menu", "2", "Front", "127.0.0.1" }, new[] { "JobName", "SheetNumber", "Side", "ClientIP" }.Select(f => (string)doc[f]));
                Assert.True(File.Exists((string)doc["FilePath"]));
            }

            // A name the database refuses as a document id is no success.
            using (var run = new RunPDFPreviewFile(MakePdf(folder, "_Draft_2_Front.pdf"), cfg, scheme))
                Assert.False(run.success);
        }

        [Fact]
        public void APdfForPreviewStillBeingCopiedInWaitsForTheRest()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string folder = TestSetup.NewFolder();
            byte[] pdf = File.ReadAllBytes(MakePdf(TestSetup.NewFolder(), "Menu_3_Front.pdf"));
            Models.Config cfg = NewConfig("PDF for preview");
            cfg.input_folder = folder;
            cfg.file_move_path = Path.Combine(folder, "copies");
            ConfigBase.Configs.Add(cfg);
            ConfigBase.Schemes.Add(scheme);

            var worker = new RunFiles4Config(cfg.id);
            worker.StartSearchingFiles(0);
            try
            {
                string input = Path.Combine(folder, "Menu_3_Front.pdf");
                using (var copying = new FileStream(input, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    copying.Write(pdf, 0, pdf.Length / 2);
                    copying.Flush();
                    Thread.Sleep(2500);
                    Assert.True(File.Exists(input));
                    copying.Write(pdf, pdf.Length / 2, pdf.Length - pdf.Length / 2);
                }
                using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                {
                    string doc = "";
                    for (int i = 0; i < 50 && doc == ""; i++)
                    {
                        Thread.Sleep(200);
                        doc = couch.Get_Couch_content("Menu_3_Front_di_di_pdf");
                    }
                    Assert.Equal(pdf, File.ReadAllBytes((string)JObject.Parse(doc)["FilePath"]));
                }
            }
            finally
            {
                worker.Stop();
            }
        }

        [Fact]
        public void CoveragePdfsAreRefusedWithoutRegistration()
        {
            TestSetup.ResetDatabase();
            TestSetup.ListenToMessages();
            string folder = TestSetup.NewFolder();
            string pdf = MakePdf(TestSetup.NewFolder(), "Poster.pdf");
            Models.Config cfg = NewConfig("PDF");
            cfg.calculate_coverage = true;
            cfg.input_folder = folder;
            ConfigBase.Configs.Add(cfg);
            ConfigBase.Schemes.Add(scheme);
            // No dongle: its creation date is long past 60 days.
            ConfigBase.DongleCreation = DateTime.MinValue;

            var worker = new RunFiles4Config(cfg.id);
            worker.StartSearchingFiles(0);
            File.Move(pdf, Path.Combine(folder, "Poster.pdf"));
            try
            {
                using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                {
                    JToken log = null;
                    for (int i = 0; i < 50 && log == null; i++)
                    {
                        Thread.Sleep(200);
                        log = JObject.Parse(couch.GetJson_ViewDoc("Logs", ""))["rows"].FirstOrDefault()?["value"];
                    }
                    Assert.Equal(new[] { "EndError", "Not registered" }, new[] { (string)log["status"], (string)log["errors"] });
                    Assert.False(File.Exists(Path.Combine(folder, "Poster.pdf")));
                }
            }
            finally
            {
                worker.Stop();
            }
        }
    }
}
