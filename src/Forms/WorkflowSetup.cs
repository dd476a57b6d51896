/*
 * Edits a collection of workflow configurations held by a ConfigDB, shown as a left menu with one
 * button per configuration and a column of item controls for the selected one's fields. FillConfig
 * rebuilds the menu and selects a button by position. The button's Tag leads through
 * OnClick_Config to FillConfigData, which copies the configuration into the controls and records
 * ActiveConfigIndex. The edit icon toggles enableItems and unlocks the controls. Save leaves edit
 * mode, then SaveChanges copies the control values back into the active Config; new, copy, delete
 * and save all persist through SaveConfigs.
 */
using DraviTix;
using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Models;
using DraviTix.Models.Enums;
using DraviTix.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static DraviTix.ItemControl;

namespace DraviTix.Forms
{
    public partial class WorkflowSetup : Form
    {
        Button b1 = new Button();
        /// <summary>
        /// Configurations are addressed by their position in enumeration order, which must match
        /// the Tag values FillConfig gives the menu buttons.
        /// </summary>
        ConfigDB udtConfig;
        Config cfg;
        /// <summary>
        /// Position of the configuration shown in the controls, or -1 when none is; SaveChanges,
        /// copy and delete act on this position.
        /// </summary>
        int ActiveConfigIndex = -1;
        /// <summary>
        /// True while the item controls are unlocked for editing; only pctEdit_Click changes it.
        /// </summary>
        bool enableItems;

        public WorkflowSetup()
        {
            InitializeComponent();

            udtConfig = new ConfigDB();
        }

        private void WorkflowSetup_Load(object sender, EventArgs e)
        {
            // The list choices are filled and the first configuration is selected before the
            // panels, hidden in the designer, are shown; the controls stay locked until the edit
            // icon is clicked.
            InitItems();
            FillConfig(0);
            SetItemsEnable(false);

            tablePanelMenu.Visible = true;
            tablePanelItems.Visible = true;
            panelTop.Visible = true;
        }

        private void InitItems()
        {
            itemchkEnable.SetImages(Resources.toggle_on, Resources.toggle_off);
            itemchkEnable.Check = false;

            itemchkPositive.SetImages(Resources.toggle_on, Resources.toggle_off);
            itemchkPositive.Check = true;

            itemlstFileAction.Items.Clear();
            itemlstFileAction.Items.AddRange(Enum.GetNames(typeof(FileActions)));

            itemlstInputFormat.Items.Clear();
            // Underscores in the enum names become spaces for display, so a name such as A_B is
            // listed as A B.
            itemlstInputFormat.Items.AddRange(Enum.GetNames(typeof(InputFormat)).Select(n => n.Replace('_', ' ')).ToArray());

            itemlstRotation.Items.Clear();
            itemlstRotation.Items.AddRange(new string[] { "0", "90", "180", "270" });

            // This default uses the same "ip : port" form that SaveChanges splits on the colon.
            itemtxtDatabase.ItemValue = "127.0.0.1 : 5984";

            itemtxtDestination.ItemValue = string.Empty;
            itemtxtInputFolder.ItemValue = string.Empty;
            itemtxtResolution.ItemValue = string.Empty;

            itemlstSchemeName.Items.Clear();
            var schemes = ConfigBase.Schemes;
            // With no schemes the scheme list is left empty.
            if (schemes != null)
                itemlstSchemeName.Items.AddRange(schemes?.Select(x => x.id).ToArray());
        }

        private void FillConfig(int _item)
        {
            // The old buttons and labels are disposed, which also takes them out of the panel.
            while (panelMenuButtons.Controls.Count > 0)
                panelMenuButtons.Controls[0].Dispose();

            int i = 0;
            // The counter follows enumeration order and becomes each button's Tag. Only the button
            // whose position equals _item is clicked, so a position past the end, such as 0 with
            // no configurations, selects nothing and leaves the controls as they were.
            foreach (Config cfg in udtConfig)
            {
                Button b = DrawMenuButton(i, cfg.id);
                if (i == _item)
                    OnClick_Config(b, EventArgs.Empty);
                i++;
            }
        }

        private Button DrawMenuButton(int _id, string _name)
        {
            Button b = new Button();
            b.Name = _name;
            b.Text = _name;
            // The position index is kept as the Tag, and OnClick_Config parses it back.
            b.Tag = _id;
            b.Height = 40;
            b.Dock = DockStyle.Top;
            b.BackColor = Color.White;
            b.FlatStyle = FlatStyle.Flat;
            b.Font = new System.Drawing.Font("Arial Unicode MS", 10);
            b.FlatAppearance.BorderColor = Color.LightGray;
            b.Click += OnClick_Config;

            panelMenuButtons.Controls.Add(b);

            // A 20-pixel empty label after each button acts as a spacer; SetColor skips these
            // labels because they are not buttons.
            Label l = new Label();
            l.Name = "lblsep_" + _name;
            l.BackColor = Color.Transparent;
            l.Height = 20;
            l.Dock = DockStyle.Top;
            panelMenuButtons.Controls.Add(l);

            return b;
        }

        private void OnClick_Config(object sender, EventArgs e)
        {
            int index = -1;
            // The Tag text is parsed back to the configuration position before the button is
            // highlighted and its data loaded.
            int.TryParse(((Button)sender).Tag.ToString(), out index);

            SetColor((Button)sender);
            FillConfigData(index);
        }

        private string SaveChanges()
        {
            string s = "";

            // Values are written back only after edit mode has been left and when a configuration
            // is active; otherwise the empty string is returned, meaning no error.
            if (!enableItems && ActiveConfigIndex >= 0)
            {

                cfg = udtConfig.ElementAt(ActiveConfigIndex);
                if (cfg == null)
                    return "";

                cfg.enabled = itemchkEnable.Check;
                cfg.negativ = !itemchkPositive.Check;
                cfg.file_after_precessing = itemlstFileAction.ItemValue;
                cfg.input_format = itemlstInputFormat.ItemValue;
                cfg.rotation = itemlstRotation.ItemValue.ToInt();


                var ipPort = itemtxtDatabase.ItemValue.Split(':');

                if (ipPort.Length != 2)
                    return "Invalid 'IP : port' format!";

                // Only the first client's ip is taken from the field; a client is added when the
                // list is empty.
                if (cfg.clients.Count > 0)
                    cfg.clients[0].ip = ipPort[0].Trim();
                else
                    cfg.clients.Add(new Client { ip = ipPort[0].Trim() });
                cfg.port_db = ipPort[1].Trim().ToInt();

                // The fields above are already stored in cfg when this check or the format check
                // returns, so an error leaves the configuration partly updated.
                if (cfg.port_db == 0)
                    return "Invalid port number in 'IP : port' format!";

                cfg.file_move_path = itemtxtDestination.ItemValue;
                cfg.input_folder = itemtxtInputFolder.ItemValue;
                cfg.resolution = itemtxtResolution.ItemValue;
                cfg.id_format_name = itemlstSchemeName.ItemValue;
            }
            return s;
        }

        private void SetColor(Button sender)
        {
            // Every menu button is reset to white on black before the sender alone is highlighted.
            foreach (Control c in panelMenuButtons.Controls)
            {
                if (c is Button)
                {
                    c.BackColor = Color.White;
                    c.ForeColor = Color.Black;
                }
            }
            sender.BackColor = Color.DodgerBlue;
            sender.ForeColor = Color.White;
        }

        private void FillConfigData(int index)
        {
            // An out-of-range position or a null entry returns early and leaves ActiveConfigIndex
            // unchanged.
            if (index < 0 || index >= udtConfig.Count())
                return;

            cfg = udtConfig.ElementAt(index);
            if (cfg == null)
                return;

            ActiveConfigIndex = index;

            itemchkEnable.Check = cfg.enabled;
            itemchkPositive.Check = !cfg.negativ;

            itemlstFileAction.ItemValue = cfg.file_after_precessing;
            itemlstInputFormat.ItemValue = cfg.input_format;
            itemlstRotation.ItemValue = cfg.rotation.ToString();

            // The database field is built as "ip : port" from the first client, the form
            // SaveChanges expects.
            itemtxtDatabase.ItemValue = $"{cfg.clients[0].ip} : {cfg.port_db}";
            itemtxtDestination.ItemValue = cfg.file_move_path;
            itemtxtInputFolder.ItemValue = cfg.input_folder;
            itemtxtResolution.ItemValue = cfg.resolution;
            itemlstSchemeName.ItemValue = cfg.id_format_name;
        }

        private void SetItemsEnable(bool value)
        {
            itemchkEnable.Enabled = value;
            itemchkPositive.Enabled = value;
            itemlstFileAction.Enabled = value;
            itemlstInputFormat.Enabled = value;
            itemlstRotation.Enabled = value;
            itemtxtDatabase.Enabled = value;
            itemtxtDestination.Enabled = value;
            itemtxtInputFolder.Enabled = value;
            itemtxtResolution.Enabled = value;
            itemlstSchemeName.Enabled = value;
        }

        private void pctEdit_Click(object sender, EventArgs e)
        {
            // The save icon is visible only while editing. The edit icon shows the edit image when
            // the controls are locked and the back image when they are unlocked.
            enableItems = !enableItems;
            SetItemsEnable(enableItems);
            pctSave.Visible = enableItems;

            if (enableItems == false)
                pctEdit.Image = bmpEdit;
            else
                pctEdit.Image = bmpBack;
        }

        private void pctNew_Click(object sender, EventArgs e)
        {
            string s = string.Empty;
            using (var dlg = new MyInputBox("New configuration name", "Insert the new configuration name!"))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                if (dlg.ShowDialog() == DialogResult.OK)
                    s = dlg.Result;
                else
                    return;
            }

            // A name that ConfigBase already knows is refused before anything is added.
            if (ConfigBase.GetConfig(s) != null)
            {
                MessageBox.Show(this, "Name already exists! Please try a different name!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // AddItem returns the new configuration's position, so FillConfig selects it after
            // rebuilding the menu.
            int i = udtConfig.AddItem(s);
            FillConfig(i);
            udtConfig.SaveConfigs();
        }

        private void pctCopy_Click(object sender, EventArgs e)
        {
            string s = string.Empty;
            using (var dlg = new MyInputBox("New configuration name", "Insert new configuration name for copy!"))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    s = dlg.Result;
                else
                    return;
            }

            // The copy is made from the active configuration, and the position CopyItem returns
            // becomes the selected button.
            FillConfig(udtConfig.CopyItem(ActiveConfigIndex, s));
            udtConfig.SaveConfigs();
        }

        private void pctDelete_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from index 0, so the first remaining configuration becomes
            // active; with none left, none is.
            udtConfig.RemoveItem(ActiveConfigIndex);
            ActiveConfigIndex = -1;
            FillConfig(0);
            udtConfig.SaveConfigs();
        }

        private void pctSave_Click(object sender, EventArgs e)
        {
            // Calling the edit handler first turns editing off, which sets enableItems to false as
            // SaveChanges requires and locks the controls again.
            pctEdit_Click(pctEdit, EventArgs.Empty);
            string err = SaveChanges();
            // Configurations are saved even when SaveChanges reports an error, so any fields it
            // had already written are persisted.
            udtConfig.SaveConfigs();

            // Only the button whose Tag matches the active position has its caption refreshed from
            // the configuration's id.
            foreach (Button b in panelMenuButtons.Controls.OfType<Button>())
                if (b.Tag.ToInt() == ActiveConfigIndex)
                    b.Text = udtConfig.ElementAt(ActiveConfigIndex)?.id;

            if (!string.IsNullOrEmpty(err))
                MessageBox.Show(this, err, "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void SelectFolder_ItemTextClick(object sender, EventArgs e)
        {
            // Create OpenFileDialog 
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "DraviTix input folder";

            // The file dialog is used to pick a folder: names are not validated, the placeholder
            // file need not exist, and only the directory part of the chosen path is kept.
            dlg.ValidateNames = false;
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = true;
            dlg.FileName = "DraviTix Folder Selection.";

            // Call the ShowDialog method to show the dialog box.
            if (dlg.ShowDialog() == DialogResult.OK)
                ((ItemControl)sender).ItemValue = System.IO.Path.GetDirectoryName(dlg.FileName);
            dlg.Dispose();
        }

        private void itemlstFileAction_ItemCheckChanged()
        {
            // The destination field is shown only while the chosen action's text equals the name
            // of FileActions.Move.
            itemtxtDestination.Visible = itemlstFileAction.ItemValue == FileActions.Move.ToString();
        }
    }
}
