/*
 * Lets the user pick, add, copy, delete and edit the job name schemes held in udtScheme, with one
 * generated menu button per scheme on the left. Each button's Tag holds its position in udtScheme;
 * clicking it highlights the button and copies that scheme into the text boxes, recording the
 * position in ActiveConfigIndex, which copy, delete and save then act on. The fields stay disabled
 * until pctEdit turns edit mode on. pctSave writes the text boxes back into the active scheme,
 * calls SaveSchemes and publishes the list to ConfigBase.Schemes. The token buttons and the sample
 * list build the format string in txtNameFormat from the four placeholder constants.
 */
using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
namespace DraviTix.Forms
{
    public partial class JobNameShemes : Form
    {
        public JobNameShemes()
        {
            InitializeComponent();
        }

        // base name format used for all file names
        string cJobName = "%JOBNAME%";
        // base name format used for corresponding sheet number
        string cSheetNumber = "%SHEETNUMBER%";
        // base name format used for corresponding side
        string cSide = "%SIDE%";
        // this file is ignored and it's name have no information
        string cIgnore = "%IGNORE%";
        
        /// <summary>
        /// Scheme last fetched by FillConfigData or SaveChanges; SaveChanges assigns the text box
        /// values to its properties.
        /// </summary>
        private JobNameScheme Scheme;
        JobNameSchemeDB udtScheme = new JobNameSchemeDB();

        /// <summary>
        /// Position in udtScheme of the scheme shown in the fields; -1 until FillConfigData accepts
        /// a valid index, and SaveChanges does nothing while it is negative.
        /// </summary>
        int ActiveConfigIndex = -1;

        /// <summary>
        /// True while edit mode is on; toggled only by pctEdit_Click.
        /// </summary>
        bool enableItems;

        /// <summary>
        /// Selects the first scheme, if any, and starts read-only; with an empty collection no
        /// button exists and nothing is selected.
        /// </summary>
        private void JobNameShemes_Load(object sender, EventArgs e)
        {
            FillScheme(0);
            SetItemsEnable(false);
        }

        /// <summary>
        /// Rebuilds the menu from udtScheme and selects position _item; if _item is out of range no
        /// button is clicked, so the fields and ActiveConfigIndex keep their previous values.
        /// </summary>
        void FillScheme(int _item)
        {
            // Old buttons are disposed, which also clears them, so the tags match the current
            // order.
            while (panelMenuButtons.Controls.Count > 0)
                panelMenuButtons.Controls[0].Dispose();
            for (int i = 0; i < udtScheme.Count(); i++)
            {
                // The loop counter becomes the button's Tag, so tags always equal positions in
                // udtScheme right after a rebuild.
                Button btnMenuButton = DrawMenuButton(i, udtScheme.ElementAt(i).id);
                if (i == _item)
                {
                    OnClick_Scheme(btnMenuButton, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Adds a button plus a 20 pixel transparent label as a spacer, both docked to the top of
        /// panelMenuButtons; _id goes into Tag and _name into Name and Text.
        /// </summary>
        Button DrawMenuButton(int _id, string _name)
        {
            Button _curButton = new Button();
            _curButton.Name = _name;
            _curButton.Text = _name;
            _curButton.Tag = _id;
            _curButton.Height = 40;
            _curButton.Dock = DockStyle.Top;
            _curButton.BackColor = Color.White;
            _curButton.FlatStyle = FlatStyle.Flat;
            _curButton.Font = new Font("Arial Unicode MS", 10);
            _curButton.FlatAppearance.BorderColor = Color.LightGray;
            _curButton.Click += new EventHandler(OnClick_Scheme);
            panelMenuButtons.Controls.Add(_curButton);

            Label _curLabel = new Label();
            _curLabel.Name = "lblsep_" + _name;
            _curLabel.BackColor = Color.Transparent;
            _curLabel.Height = 20;
            _curLabel.Dock = DockStyle.Top;
            panelMenuButtons.Controls.Add(_curLabel);
            return _curButton;
        }

        /// <summary>
        /// If the Tag does not parse, TryParse sets _index to 0, not -1, so the first scheme is
        /// shown.
        /// </summary>
        private void OnClick_Scheme(object sender, EventArgs e)
        {
            int _index = -1;
            int.TryParse(((Button)sender).Tag.ToString(), out _index);
            SetColor((Button)sender);
            FillConfigData(_index);
        }

        /// <summary>
        /// Copies the text boxes into the active scheme only when edit mode is off and a scheme is
        /// selected; the return value is always an empty string.
        /// </summary>
        string SaveChanges()
        {
            string _result = "";
            // pctSave_Click turns edit mode off before calling this, which is what lets this guard
            // pass.
            if (!enableItems && ActiveConfigIndex >= 0)
            {
                Scheme = udtScheme.ElementAt(ActiveConfigIndex);
                if (Scheme == null)
                {
                    return "";
                }

                Scheme.id = txtSchemeName.Text;
                Scheme.name_format = txtNameFormat.Text;
                Scheme.sheet_marker = txtSheetMarker.Text;
                Scheme.front_def = txtFront.Text;
                Scheme.back_def = txtBack.Text;
            }
            return _result;
        }

        /// <summary>
        /// Resets every menu button to white on black and highlights the clicked one; the spacer
        /// labels are skipped by the type check.
        /// </summary>
        void SetColor(Button sender)
        {
            foreach (Control _curControl in panelMenuButtons.Controls)
            {
                if (_curControl is Button)
                {
                    _curControl.BackColor = Color.White;
                    _curControl.ForeColor = Color.Black;
                }
            }
            sender.BackColor = Color.DodgerBlue;
            sender.ForeColor = Color.White;
        }

        /// <summary>
        /// An out-of-range or null entry returns early, leaving the fields and ActiveConfigIndex
        /// unchanged.
        /// </summary>
        void FillConfigData(int index)
        {
            if (index < 0 || index >= udtScheme.Count())
            {
                return;
            }

            Scheme = udtScheme.ElementAt(index);
            if (Scheme == null)
            {
                return;
            }

            ActiveConfigIndex = index;
            txtSchemeName.Text = Scheme.id;
            txtNameFormat.Text = Scheme.name_format;
            txtSheetMarker.Text = Scheme.sheet_marker;
            txtFront.Text = Scheme.front_def;
            txtBack.Text = Scheme.back_def;
        }

        /// <summary>
        /// Enables or disables every editing control together; pctSave's visibility is handled by
        /// pctEdit_Click.
        /// </summary>
        void SetItemsEnable(bool _value)
        {
            txtSchemeName.Enabled = _value;
            txtInputPath.Enabled = _value;
            txtNameFormat.Enabled = _value;
            txtSheetMarker.Enabled = _value;
            txtFront.Enabled = _value;
            txtBack.Enabled = _value;
            lstFormatSamples.Enabled = _value;
            chkFront.Enabled = _value;
            chkBack.Enabled = _value;
            btnJobName.Enabled = _value;
            btnSheetNumber.Enabled = _value;
            btnSide.Enabled = _value;
            btnIgnore.Enabled = _value;
            
        }

        /// <summary>
        /// Toggles edit mode; while it is on, the save icon is shown and the edit icon switches to
        /// the back image.
        /// </summary>
        private void pctEdit_Click(object sender, EventArgs e)
        {
            enableItems = !enableItems;
            SetItemsEnable(enableItems);
            pctSave.Visible = enableItems;
            if (!enableItems)
            {
                pctEdit.Image = Properties.Resources.edit2_b;
            }
            else
            {
                pctEdit.Image = Properties.Resources.back;
            }
        }

        /// <summary>
        /// Asks for a name, returns on cancel, and uses the value returned by AddItem as the
        /// position to select after the rebuild, then persists.
        /// </summary>
        private void pctNew_Click(object sender, EventArgs e)
        {
            string _name = string.Empty;
            using (MyInputBox f = new MyInputBox("New configuration name", "Insert the new configuration name!"))
            {
                f.StartPosition = FormStartPosition.CenterParent;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _name = f.Result;
                }
                else
                {
                    return;
                }
            }
            int _id = udtScheme.AddItem(_name);
            FillScheme(_id);
            udtScheme.SaveSchemes();
        }

        /// <summary>
        /// Removes the active scheme, reselects the first one and persists.
        /// </summary>
        private void pctDelete_Click(object sender, EventArgs e)
        {
            udtScheme.RemoveItem(ActiveConfigIndex);
            FillScheme(0);
            udtScheme.SaveSchemes();
        }

        private void pctCopy_Click(object sender, EventArgs e)
        {
            string _name = string.Empty;
            using (MyInputBox f = new MyInputBox("New configuration name", "Insert new configuration name for copy!"))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    _name = f.Result;
                }
                else
                {
                    return;
                }
            }
            // The value returned by CopyItem is used as the position to select in the rebuilt
            // menu.
            FillScheme(udtScheme.CopyItem(ActiveConfigIndex, _name));
            udtScheme.SaveSchemes();
        }

        /// <summary>
        /// Order matters: leaving edit mode first lets SaveChanges write, then the collection is
        /// persisted and published, and finally the active button's caption is refreshed because
        /// the scheme id may have been renamed.
        /// </summary>
        private void pctSave_Click(object sender, EventArgs e)
        {
            pctEdit_Click(pctEdit, EventArgs.Empty);
            SaveChanges();
            //Save to disk
            udtScheme.SaveSchemes();
            //Load in global configuration
            ConfigBase.Schemes = udtScheme.ToList();
            foreach (Button _curButton in panelMenuButtons.Controls.OfType<Button>())
            {
                if (_curButton.Tag.ToInt() == ActiveConfigIndex)
                {
                    _curButton.Text = udtScheme.ElementAt(ActiveConfigIndex)?.id;
                }
            }
        }

        /// <summary>
        /// Returns false for an odd number of '%', then pairs consecutive '%' into tokens and
        /// accepts only the four known placeholders. Example: "%JOBNAME%_%SHEETNUMBER%" yields two
        /// valid tokens and returns true, while "%JOBNAME%%X%" yields "%X%" and returns false.
        /// </summary>
        bool CheckFormat(string _format)
        {
            List<string> _items = new List<string>();
            int _dcount = _format.Count(c => c == '%');
            if (_dcount % 2 != 0)
            {
                return false;
            }
            int _start = -1;
            for (int i = 0; i < _format.Length; i++)
            {
                if (_format[i] == '%')
                {
                    if (_start < 0)
                    {
                        _start = i;
                    }
                    else
                    {
                        // The token includes both '%' signs: start 0 and i 8 give length 9,
                        // "%JOBNAME%".
                        _items.Add(_format.Substring(_start, i - _start + 1));
                        _start = -1;
                    }
                }
            }
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i] != cJobName && _items[i] != cSheetNumber && _items[i] != cSide && _items[i] != cIgnore)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps the two boxes mutually exclusive. Unchecking chkBack fires its handler, but
        /// chkFront is already checked, so that handler clears nothing and the texts set here stay.
        /// Clearing both boxes blanks both texts.
        /// </summary>
        private void chkFront_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFront.Checked)
            {
                chkBack.Checked = false;
                txtFront.Text = "%EVEN%";
                txtBack.Text = "%UNEVEN%";
            }
            else if (!chkBack.Checked)
            {
                txtFront.Text = "";
                txtBack.Text = "";
            }
        }

        /// <summary>
        /// Mirror of chkFront_CheckedChanged with the even and uneven placeholders swapped.
        /// </summary>
        private void chkBack_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBack.Checked)
            {
                chkFront.Checked = false;
                txtFront.Text = "%UNEVEN%";
                txtBack.Text = "%EVEN%";
            }
            else if (!chkFront.Checked)
            {
                txtFront.Text = "";
                txtBack.Text = "";
            }
        }

        /// <summary>
        /// Wired to DoubleClick. The dialog is used to choose a folder: name validation and the
        /// file-exists check are off, and only the directory part of the chosen path is kept.
        /// </summary>
        private void txtInputPath_Click(object sender, EventArgs e)
        {
            OpenFileDialog _ofd = new OpenFileDialog();
            _ofd.ValidateNames = false;
            _ofd.CheckFileExists = false;
            _ofd.CheckPathExists = true;
            _ofd.FileName = "Folder Selection.";
            _ofd.InitialDirectory = txtInputPath.Text;
            if (_ofd.ShowDialog() == DialogResult.OK)
            {
                ((TextBox)sender).Text = Path.GetDirectoryName(_ofd.FileName);
            }
            _ofd.Dispose();
        }

        /// <summary>
        /// Both boxes are cleared first; if chkBack was checked, its handler blanks the Front and
        /// Back texts before the chosen case refills them.
        /// </summary>
        private void lstFormatSamples_SelectedIndexChanged(object sender, EventArgs e)
        {
            int _index = lstFormatSamples.SelectedIndex;
            chkFront.Checked = false;
            chkBack.Checked = false;
            switch (_index)
            {
                case 0:
                    txtNameFormat.Text = "%JOBNAME%_%SHEETNUMBER%_%SIDE%";
                    txtFront.Text = "Front";
                    txtBack.Text = "Back";
                    break;
                case 1:
                    txtNameFormat.Text = "%JOBNAME%_%SHEETNUMBER%%SIDE%";
                    txtFront.Text = "A";
                    txtBack.Text = "B";
                    break;
                case 2:
                case 3:
                    txtNameFormat.Text = "%JOBNAME%_%SHEETNUMBER%";
                    txtFront.Text = "%uneven%";
                    txtBack.Text = "%even%";
                    // Checking chkBack fires its handler, which replaces the lowercase values just
                    // assigned with "%UNEVEN%" for front and "%EVEN%" for back.
                    chkBack.Checked = true;
                    break;
                case 4:
                    txtNameFormat.Text = "%JOBNAME%_%SHEETNUMBER%_%IGNORE%";
                    txtFront.Text = "%uneven%";
                    txtBack.Text = "%even%";
                    chkBack.Checked = true;
                    break;
                case 5:
                    txtNameFormat.Text = "%JOBNAME%_%SHEETNUMBER%_%IGNORE%_%IGNORE%";
                    txtFront.Text = "%uneven%";
                    txtBack.Text = "%even%";
                    chkBack.Checked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends the job name token only if the format does not already contain it, then puts the
        /// caret at the end.
        /// </summary>
        private void btnJobName_Click(object sender, EventArgs e)
        {
            FormatTextChecked(txtNameFormat);
            if (txtNameFormat.Text.IndexOf(cJobName) < 0)
            {
                txtNameFormat.Text += cJobName;
            }

            txtNameFormat.Focus();
            txtNameFormat.SelectionStart = txtNameFormat.Text.Length;
        }

        private void btnSheetNumber_Click(object sender, EventArgs e)
        {
            FormatTextChecked(txtNameFormat);
            if (txtNameFormat.Text.IndexOf(cSheetNumber) < 0)
            {
                txtNameFormat.Text += cSheetNumber;
            }

            txtNameFormat.Focus();
            txtNameFormat.SelectionStart = txtNameFormat.Text.Length;
        }

        /// <summary>
        /// Adds the side token at most once and only when both Front and Back texts are filled;
        /// otherwise it shows a message but still focuses the field.
        /// </summary>
        private void btnSide_Click(object sender, EventArgs e)
        {
            FormatTextChecked(txtNameFormat);
            if (txtNameFormat.Text.IndexOf(cSide) >= 0)
            {
                return;
            }

            if (txtFront.Text == string.Empty || txtBack.Text == string.Empty)
            {
                MessageBox.Show("Invalid Front/Back info!");
            }
            else
            {
                txtNameFormat.Text += cSide;
            }

            txtNameFormat.Focus();
            txtNameFormat.SelectionStart = txtNameFormat.Text.Length;
        }

        /// <summary>
        /// Unlike the other tokens, the ignore token may appear several times, as in the last
        /// sample format.
        /// </summary>
        private void btnIgnore_Click(object sender, EventArgs e)
        {
            FormatTextChecked(txtNameFormat);
            txtNameFormat.Text += cIgnore;
            txtNameFormat.Focus();
            txtNameFormat.SelectionStart = txtNameFormat.Text.Length;
        }

        /// <summary>
        /// Removes spaces and, when the text ends in '%', appends "_" so that the next token is
        /// separated: "%JOBNAME%" becomes "%JOBNAME%_", and adding the sheet number gives
        /// "%JOBNAME%_%SHEETNUMBER%".
        /// </summary>
        void FormatTextChecked(TextBox sender)
        {
            sender.Text = sender.Text.Replace(" ", string.Empty);
            if (sender.Text.Length > 0 && sender.Text[sender.Text.Length - 1] == '%')
            {
                sender.Text += "_";
            }
        }
    }
}
