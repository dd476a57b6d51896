using DraviTix.Classes.Config;
using DraviTix.Forms;
using MyDataBase;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DraviTix.Tests
{
    /// <summary>
    /// The Workflow pages driven through their own handlers, under Xvfb.
    /// </summary>
    public class ScreenTests
    {
        internal static T Field<T>(object _form, string _name)
        {
            return (T)_form.GetType().GetField(_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        internal static void Click(object _form, string _handler)
        {
            _form.GetType().GetMethod(_handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Types the text into the next input box and presses OK.
        /// </summary>
        internal static void AnswerInputBox(string _text)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                MyInputBox box = Application.OpenForms.OfType<MyInputBox>().FirstOrDefault();
                if (box == null)
                    return;
                timer.Stop();
                box.Controls.OfType<TextBox>().First().Text = _text;
                box.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            timer.Start();
        }

        private static JObject StoredDocument(string _id)
        {
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                return JObject.Parse(couch.Get_Couch_content(_id));
        }

        [Fact]
        public void TheSetupPageCreatesEditsAndSavesAConfigurationTheWorkersSee()
        {
            TestSetup.ResetDatabase();
            ConfigBase.Schemes = new JobNameSchemeDB().ToList();
            using (var page = new WorkflowSetup())
            {
                page.Show();
                AnswerInputBox("Plates");
                Click(page, "pctNew_Click");
                Click(page, "pctEdit_Click");
                Field<ItemControl>(page, "itemchkEnable").Check = true;
                Field<ItemControl>(page, "itemlstInputFormat").ItemValue = "Separated TIFF";
                Field<ItemControl>(page, "itemlstRotation").ItemValue = "90";
                Field<ItemControl>(page, "itemtxtInputFolder").ItemValue = "/data/in";
                Field<ItemControl>(page, "itemtxtResolution").ItemValue = "50";
                Field<ItemControl>(page, "itemlstSchemeName").ItemValue = "Default";
                Click(page, "pctSave_Click");
            }

            JToken cfg = StoredDocument("configs")["configs"].Single();
            Assert.Equal(new object[] { "Plates", true, "Separated TIFF", 90, "/data/in", "50", "Default", "127.0.0.1" },
                new object[] { (string)cfg["id"], (bool)cfg["enabled"], (string)cfg["input_format"], (int)cfg["rotation"], (string)cfg["input_folder"],
                    (string)cfg["resolution"], (string)cfg["id_format_name"], (string)cfg["clients"][0]["ip"] });
            Assert.Equal("Separated TIFF", ConfigBase.GetConfig("Plates").input_format);

            using (var page = new WorkflowSetup())
            {
                page.Show();
                // A copy is listed, selected and edited apart from its original.
                AnswerInputBox("Plates_copy");
                Click(page, "pctCopy_Click");
                Assert.Equal(new[] { "Plates", "Plates_copy" }, Field<Panel>(page, "panelMenuButtons").Controls.OfType<Button>().Select(b => b.Text));
                Click(page, "pctEdit_Click");
                Field<ItemControl>(page, "itemlstRotation").ItemValue = "180";
                Click(page, "pctSave_Click");
                Assert.Equal(new[] { 90, 180 }, StoredDocument("configs")["configs"].Select(c => (int)c["rotation"]));

                // With the last one deleted, a save stores no configuration.
                Click(page, "pctDelete_Click");
                Click(page, "pctDelete_Click");
                Click(page, "pctEdit_Click");
                Click(page, "pctSave_Click");
            }
            Assert.Empty(StoredDocument("configs")["configs"]);
        }

        [Fact]
        public void TheNameSchemePageCreatesSavesCopiesAndDeletesSchemes()
        {
            TestSetup.ResetDatabase();
            using (var page = new JobNameShemes())
            {
                page.Show();
                AnswerInputBox("Sheets");
                Click(page, "pctNew_Click");
                Click(page, "pctEdit_Click");
                Field<ListBox>(page, "lstFormatSamples").SelectedIndex = 1;
                Click(page, "btnIgnore_Click");
                Click(page, "pctSave_Click");
                // The copy is deleted, then Default is selected and refuses deletion.
                AnswerInputBox("Sheets_copy");
                Click(page, "pctCopy_Click");
                Click(page, "pctDelete_Click");
                Click(page, "pctDelete_Click");
            }
            using (var page = new JobNameShemes())
            {
                page.Show();
                Assert.Equal(new[] { "Default", "Sheets" }, Field<Panel>(page, "panelMenuButtons").Controls.OfType<Button>().Select(b => b.Text));
            }
            Assert.Equal(new[] { "Default", "Sheets" }, StoredDocument("schemes")["schemes"].Select(s => (string)s["id"]));

            JToken scheme = StoredDocument("schemes")["schemes"].Single(s => (string)s["id"] == "Sheets");
            Assert.Equal(new[] { "%JOBNAME%_%SHEETNUMBER%%SIDE%_%IGNORE%", "A", "B" },
                new[] { (string)scheme["name_format"], (string)scheme["front_def"], (string)scheme["back_def"] });
            Assert.NotNull(ConfigBase.GetScheme("Sheets"));
        }
    }
}
