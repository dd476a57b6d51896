using DraviTix.Classes.Config;
using DraviTix.Properties;
using System;
using System.Windows.Forms;

namespace DraviTix.Forms
{
    /// <summary>
    /// Writes the chosen parts of the database to a zip file, or reads them back.
    /// </summary>
    public partial class BackupRestore : Form
    {
        public BackupRestore()
        {
            InitializeComponent();
        }

        private void BackupRestore_Load(object sender, EventArgs e)
        {
            foreach (ItemControl item in new[] { itemchkConfigs, itemchkSchemes, itemchkJobs })
            {
                item.SetImages(Resources.toggle_on, Resources.toggle_off);
                item.Check = true;
            }
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog { Filter = "Zip|*.zip", FileName = "backup.zip" })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                bool ok = new Classes.BackupRestore().CreateZip(ConfigBase.chromeBrowser, dlg.FileName, itemchkConfigs.Check, itemchkSchemes.Check, itemchkJobs.Check);
                Tell(ok ? "Backup written to " + dlg.FileName : "Backup failed!", ok);
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog { Filter = "Zip|*.zip" })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                bool ok = new Classes.BackupRestore().RestoreZip(ConfigBase.chromeBrowser, dlg.FileName, itemchkConfigs.Check, itemchkSchemes.Check, itemchkJobs.Check);
                // The folder workers find restored schemes through ConfigBase.
                ConfigBase.Schemes = new JobNameSchemeDB().ToList();
                Tell(ok ? "Restored from " + dlg.FileName : "Restore failed!", ok);
            }
        }

        private void Tell(string _text, bool _ok)
        {
            MessageBox.Show(this, _text, "Information", MessageBoxButtons.OK, _ok ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }
    }
}
