using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Classes.LicGS;
using DraviTix.Classes.Main;
using DraviTix.Forms;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DraviTix.Tests
{
    public class SystemPagesTests
    {
        [Fact]
        public void ABackupOfConfigurationsSchemesAndJobsComesBackIntoAnEmptyDatabase()
        {
            TestSetup.ResetDatabase();
            var configDB = new ConfigDB();
            configDB.AddItem("Plates");
            configDB.SaveConfigs();
            var schemeDB = new JobNameSchemeDB();
            schemeDB.AddItem("Sheets");
            schemeDB.SaveSchemes();
            TestSetup.ListenToMessages();
            Models.Config cfg = configDB.ToList()[0];
            using (new RunPPFFile(PpfMaker.Write(TestSetup.NewFolder(), "Job.ppf", false, ("Black", 0, 0, 10, 10)), cfg, schemeDB.ElementAt(0))) { }
            string zip = Path.Combine(TestSetup.NewFolder(), "backup.zip");
            byte[] image;
            string logId;
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject job = JObject.Parse(couch.Get_Couch_content("Job_di_di_Plates"));
                image = couch.GetAttachmentRequest("Job_di_di_Plates", (string)job["_rev"], "1_Front_Black.png");
                logId = (string)job["LogID"];
            }

            Assert.True(new Classes.BackupRestore().CreateZip(null, zip, true, true, true));
            TestSetup.ResetDatabase();
            Assert.True(new Classes.BackupRestore().RestoreZip(null, zip, true, true, true));

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                Assert.Equal("Plates", (string)JObject.Parse(couch.Get_Couch_content("configs"))["configs"][0]["id"]);
                Assert.Contains("Sheets", JObject.Parse(couch.Get_Couch_content("schemes"))["schemes"].Select(s => (string)s["id"]));
                JObject job = JObject.Parse(couch.Get_Couch_content("Job_di_di_Plates"));
                Assert.Equal(image, couch.GetAttachmentRequest("Job_di_di_Plates", (string)job["_rev"], "1_Front_Black.png"));
                Assert.Equal(logId, (string)job["LogID"]);
                JObject log = JObject.Parse(couch.Get_Couch_content(logId));
                Assert.Equal("EndServer", (string)log["status"]);
                Assert.NotNull(log["_attachments"]["front.png"]);
            }
        }

        [Fact]
        public void ABackupOrRestoreThatMissesAJobReportsFailure()
        {
            TestSetup.ResetDatabase();
            string folder = TestSetup.NewFolder();
            // A job whose log document was removed.
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                couch.PUT_Couch("{ \"InputType\": \"PPF\", \"LogID\": \"Log_removed\" }", "Job_di_di_Plates");
            Assert.False(new Classes.BackupRestore().CreateZip(null, Path.Combine(folder, "backup.zip"), false, false, true));

            // An archive whose log record lost its images list.
            string zip = Path.Combine(folder, "damaged.zip");
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("jobs").Open()))
                writer.Write("[ { \"jobData\": \"{ \\\"_id\\\": \\\"Log_1\\\", \\\"type\\\": \\\"ppfLog\\\" }\" } ]");
            Assert.False(new Classes.BackupRestore().RestoreZip(null, zip, false, false, true));
        }

        [Fact]
        public void ImportedLogsKeepTheirNamesAndLeaveStoredOnesAsTheyAre()
        {
            TestSetup.ResetDatabase();
            new LogsDocDB().NewLogs(new myMessage { id = "Log_2026-01-01T10:00:00.000_Job", job_name = "Job", config = new Models.Config { id = "Plates" },
                scheme = new JobNameScheme { id = "Sheets" }, actionType = myMessage.ActionType.EndServer });
            string exported = new LogsDocDB().Serialized();
            TestSetup.ResetDatabase();

            var logs = new LogsDocDB();
            logs.InportLogs(exported, false);
            logs.InportLogs(exported.Replace("EndServer", "EndError"), false);

            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                JObject log = JObject.Parse(couch.Get_Couch_content("Log_2026-01-01T10:00:00.000_Job"));
                Assert.Equal(new[] { "Plates", "Sheets", "EndServer" }, new[] { (string)log["config_name"], (string)log["scheme_name"], (string)log["status"] });
            }
        }

        [Fact]
        public void TheSettingsPageSavesItsFieldsIntoTheConfigsDocument()
        {
            TestSetup.ResetDatabase();
            new ConfigDB().SaveConfigs();
            string temps = TestSetup.NewFolder();
            using (var page = new Settings())
            {
                page.Show();
                ScreenTests.Click(page, "pctEdit_Click");
                ScreenTests.Field<ItemControl>(page, "itemtxtMaxLogJobs").ItemValue = "50";
                ScreenTests.Field<ItemControl>(page, "itemtxtPathTemps").ItemValue = temps;
                ScreenTests.Field<ItemControl>(page, "itemchkActiveLogs").Check = true;
                ScreenTests.Field<DataGridView>(page, "gridColors").Rows.Add("NameStarts", "Varnish", "1");
                ScreenTests.Field<ItemControl>(page, "itemtxtCompany").ItemValue = "Print Shop";
                ScreenTests.Click(page, "pctSave_Click");
            }

            JObject configs;
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                configs = JObject.Parse(couch.Get_Couch_content("configs"));
            Assert.Equal(new object[] { 50, temps, true, "Print Shop" },
                new object[] { (int)configs["max_log_jobs"], (string)configs["path_temps"], (bool)configs["active_logs"], (string)configs["licenseGS"]["company"] });
            JToken rule = configs["transparent_colors"].Single();
            Assert.Equal(new object[] { (int)TransparentColor.enmSearchType.NameStarts, "Varnish" }, new object[] { (int)rule["type"], (string)rule["text"] });
            Assert.True(ConfigBase.LogActive);
            Assert.Equal(temps, ConfigBase.PathTemp);
        }

        [Fact]
        public void TheRegistrationPdfHoldsTheFieldsEntered()
        {
            string folder = TestSetup.NewFolder();
            string pdf = Path.Combine(folder, "registration.pdf");
            new CreatePDF(pdf, new LicenseGS { company = "Print Shop", city = "Springfield", email = "office@example.org" });

            string text = Path.Combine(folder, "registration.txt");
            Tools.ExecuteCommandGhostScript(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gsc.exe"), $"-q -dBATCH -dNOPAUSE -sDEVICE=txtwrite -sOutputFile=\"{text}\" \"{pdf}\"");
            string content = File.ReadAllText(text);
            Assert.Contains("Company: ", content);
            Assert.Contains("Print Shop", content);
            Assert.Contains("Springfield", content);
            Assert.Contains("office@example.org", content);
        }
    }
}
