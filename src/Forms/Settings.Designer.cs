using DraviTix.Properties;

namespace DraviTix.Forms
{
    partial class Settings
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.PictureBox pctEdit;
        private System.Windows.Forms.PictureBox pctSave;
        private System.Windows.Forms.Panel panelItems;
        private DraviTix.ItemControl itemtxtMaxLogJobs;
        private DraviTix.ItemControl itemtxtPathTemps;
        private DraviTix.ItemControl itemtxtLanguage;
        private DraviTix.ItemControl itemchkActiveLogs;
        private System.Windows.Forms.Label lblTransparent;
        private System.Windows.Forms.DataGridView gridColors;
        private System.Windows.Forms.DataGridViewComboBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colText;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.Label lblRegistration;
        private DraviTix.ItemControl itemtxtCompany;
        private DraviTix.ItemControl itemtxtContact;
        private DraviTix.ItemControl itemtxtAddress;
        private DraviTix.ItemControl itemtxtCity;
        private DraviTix.ItemControl itemtxtState;
        private DraviTix.ItemControl itemtxtZip;
        private DraviTix.ItemControl itemtxtCountry;
        private DraviTix.ItemControl itemtxtTelephone;
        private DraviTix.ItemControl itemtxtEmail;
        private System.Windows.Forms.Button btnRegistrationPDF;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.pctEdit = new System.Windows.Forms.PictureBox();
            this.pctSave = new System.Windows.Forms.PictureBox();
            this.panelItems = new System.Windows.Forms.Panel();
            this.itemtxtMaxLogJobs = NewItem("itemtxtMaxLogJobs", "Maximum jobs in the log", DraviTix.ItemControl.Types.Text);
            this.itemtxtPathTemps = NewItem("itemtxtPathTemps", "Temporary folder", DraviTix.ItemControl.Types.Text);
            this.itemtxtLanguage = NewItem("itemtxtLanguage", "Language", DraviTix.ItemControl.Types.Text);
            this.itemchkActiveLogs = NewItem("itemchkActiveLogs", "Text log active", DraviTix.ItemControl.Types.Check);
            this.lblTransparent = new System.Windows.Forms.Label();
            this.gridColors = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblRegistration = new System.Windows.Forms.Label();
            this.itemtxtCompany = NewItem("itemtxtCompany", "Company", DraviTix.ItemControl.Types.Text);
            this.itemtxtContact = NewItem("itemtxtContact", "Contact name", DraviTix.ItemControl.Types.Text);
            this.itemtxtAddress = NewItem("itemtxtAddress", "Address", DraviTix.ItemControl.Types.Text);
            this.itemtxtCity = NewItem("itemtxtCity", "City", DraviTix.ItemControl.Types.Text);
            this.itemtxtState = NewItem("itemtxtState", "State/Province", DraviTix.ItemControl.Types.Text);
            this.itemtxtZip = NewItem("itemtxtZip", "Zip/Postal code", DraviTix.ItemControl.Types.Text);
            this.itemtxtCountry = NewItem("itemtxtCountry", "Country", DraviTix.ItemControl.Types.Text);
            this.itemtxtTelephone = NewItem("itemtxtTelephone", "Telephone", DraviTix.ItemControl.Types.Text);
            this.itemtxtEmail = NewItem("itemtxtEmail", "EMail", DraviTix.ItemControl.Types.Text);
            this.btnRegistrationPDF = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pctEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridColors)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.pctSave);
            this.panelTop.Controls.Add(this.pctEdit);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(794, 40);
            // 
            // pctEdit
            // 
            this.pctEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctEdit.Image = Resources.edit2_b;
            this.pctEdit.Name = "pctEdit";
            this.pctEdit.Size = new System.Drawing.Size(39, 40);
            this.pctEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctEdit.Click += new System.EventHandler(this.pctEdit_Click);
            // 
            // pctSave
            // 
            this.pctSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctSave.Image = Resources.ok_green;
            this.pctSave.Name = "pctSave";
            this.pctSave.Size = new System.Drawing.Size(100, 40);
            this.pctSave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctSave.Visible = false;
            this.pctSave.Click += new System.EventHandler(this.pctSave_Click);
            // 
            // lblTransparent
            // 
            this.lblTransparent.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTransparent.Name = "lblTransparent";
            this.lblTransparent.Size = new System.Drawing.Size(794, 30);
            this.lblTransparent.Text = "Transparent colours (left out of the preview)";
            this.lblTransparent.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // gridColors
            // 
            this.colType.HeaderText = "Rule";
            this.colType.Name = "colType";
            this.colType.Width = 150;
            this.colText.HeaderText = "Text";
            this.colText.Name = "colText";
            this.colText.Width = 250;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Width = 150;
            this.gridColors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colType, this.colText, this.colValue });
            this.gridColors.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridColors.Name = "gridColors";
            this.gridColors.Size = new System.Drawing.Size(794, 120);
            // 
            // lblRegistration
            // 
            this.lblRegistration.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblRegistration.Name = "lblRegistration";
            this.lblRegistration.Size = new System.Drawing.Size(794, 30);
            this.lblRegistration.Text = "Ghostscript registration";
            this.lblRegistration.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnRegistrationPDF
            // 
            this.btnRegistrationPDF.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRegistrationPDF.Name = "btnRegistrationPDF";
            this.btnRegistrationPDF.Size = new System.Drawing.Size(794, 30);
            this.btnRegistrationPDF.Text = "Registration PDF ...";
            this.btnRegistrationPDF.Click += new System.EventHandler(this.btnRegistrationPDF_Click);
            // 
            // panelItems: rows from top to bottom, added in reverse for DockStyle.Top
            // 
            this.panelItems.AutoScroll = true;
            this.panelItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItems.Name = "panelItems";
            this.panelItems.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnRegistrationPDF, this.itemtxtEmail, this.itemtxtTelephone, this.itemtxtCountry, this.itemtxtZip, this.itemtxtState,
                this.itemtxtCity, this.itemtxtAddress, this.itemtxtContact, this.itemtxtCompany, this.lblRegistration, this.gridColors,
                this.lblTransparent, this.itemchkActiveLogs, this.itemtxtLanguage, this.itemtxtPathTemps, this.itemtxtMaxLogJobs });
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(794, 524);
            this.Controls.Add(this.panelItems);
            this.Controls.Add(this.panelTop);
            this.Name = "Settings";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.Settings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pctEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridColors)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelItems.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One row of the page, in the look of the Workflow page's rows.
        /// </summary>
        private DraviTix.ItemControl NewItem(string _name, string _text, DraviTix.ItemControl.Types _type)
        {
            return new DraviTix.ItemControl
            {
                BackColor = System.Drawing.SystemColors.ButtonFace,
                Dock = System.Windows.Forms.DockStyle.Top,
                Font = new System.Drawing.Font("Arial Unicode MS", 9.75F),
                ItemForeColor = System.Drawing.Color.Black,
                ItemText = _text,
                Name = _name,
                Size = new System.Drawing.Size(794, 40),
                Type = _type
            };
        }

        #endregion
    }
}
