using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Classes.LicGS;
using DraviTix.Models;
using DraviTix.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraviTix.Forms
{
    /// <summary>
    /// System settings: the log, the work folder, the language, the transparent colours and the
    /// Ghostscript registration.
    /// </summary>
    public partial class Settings : Form
    {
        ConfigDB udtConfig;
        JObject registration;
        bool enableItems;

        public Settings()
        {
            InitializeComponent();

            udtConfig = new ConfigDB();
        }

        /// <summary>
        /// The registration rows by their LicenseGS field.
        /// </summary>
        private Dictionary<string, ItemControl> RegistrationItems => new Dictionary<string, ItemControl>
        {
            { "company", itemtxtCompany }, { "contact", itemtxtContact }, { "address", itemtxtAddress }, { "city", itemtxtCity },
            { "state_province", itemtxtState }, { "zip", itemtxtZip }, { "country", itemtxtCountry }, { "telephone", itemtxtTelephone },
            { "email", itemtxtEmail }
        };

        private void Settings_Load(object sender, EventArgs e)
        {
            itemchkActiveLogs.SetImages(Resources.toggle_on, Resources.toggle_off);
            colType.Items.AddRange(Enum.GetNames(typeof(TransparentColor.enmSearchType)));

            itemtxtMaxLogJobs.ItemValue = udtConfig.MaximLogJobs.ToString();
            itemtxtPathTemps.ItemValue = udtConfig.PathTemps;
            itemtxtLanguage.ItemValue = udtConfig.Language;
            itemchkActiveLogs.Check = udtConfig.ActiveLogs;
            udtConfig.getTransparentColors().ForEach(t => gridColors.Rows.Add(((TransparentColor.enmSearchType)t.type).ToString(), t.text, t.value));

            // The stored registration, or an empty one.
            registration = JObject.Parse(udtConfig.Serialized())["licenseGS"] as JObject ?? JObject.FromObject(new LicenseGS());
            foreach (var item in RegistrationItems)
                item.Value.ItemValue = (string)registration[item.Key];

            SetItemsEnable(false);
        }

        private void SetItemsEnable(bool value)
        {
            foreach (Control c in panelItems.Controls)
            {
                if (c != btnRegistrationPDF)
                    c.Enabled = value;
            }
        }

        private void pctEdit_Click(object sender, EventArgs e)
        {
            // The edit icon doubles as a back icon while fields are editable.
            enableItems = !enableItems;
            SetItemsEnable(enableItems);
            pctSave.Visible = enableItems;
            pctEdit.Image = enableItems ? Resources.back : Resources.edit2_b;
        }

        private void pctSave_Click(object sender, EventArgs e)
        {
            pctEdit_Click(pctEdit, EventArgs.Empty);

            udtConfig.MaximLogJobs = itemtxtMaxLogJobs.ItemValue.ToInt();
            udtConfig.PathTemps = itemtxtPathTemps.ItemValue;
            udtConfig.Language = itemtxtLanguage.ItemValue;
            udtConfig.ActiveLogs = itemchkActiveLogs.Check;
            ConfigBase.MaxLogJobs = udtConfig.MaximLogJobs;
            ConfigBase.PathTemp = udtConfig.PathTemps;
            ConfigBase.LogActive = itemchkActiveLogs.Check;

            List<TransparentColor> rules = gridColors.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => new TransparentColor
            {
                type = (int)Enum.Parse(typeof(TransparentColor.enmSearchType), (string)r.Cells[0].Value ?? "FullName"),
                text = (string)r.Cells[1].Value ?? "",
                value = (string)r.Cells[2].Value ?? ""
            }).ToList();
            udtConfig.SaveTransparentColors(JsonConvert.SerializeObject(rules));

            udtConfig.SaveLicenseGS(ReadRegistration().ToString());
        }

        private JObject ReadRegistration()
        {
            foreach (var item in RegistrationItems)
                registration[item.Key] = item.Value.ItemValue;
            return registration;
        }

        /// <summary>
        /// Writes the registration as shown, with the installation date and dongle number of the
        /// licence check, to a PDF the user picks.
        /// </summary>
        private void btnRegistrationPDF_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog { Filter = "PDF|*.pdf", FileName = "registration.pdf" })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                new CreatePDF(dlg.FileName, ReadRegistration().ToObject<LicenseGS>());
                MessageBox.Show(this, "Registration written to " + dlg.FileName, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
