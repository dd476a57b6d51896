namespace DraviTix.Forms
{
    partial class BackupRestore
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelItems;
        private DraviTix.ItemControl itemchkConfigs;
        private DraviTix.ItemControl itemchkSchemes;
        private DraviTix.ItemControl itemchkJobs;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Button btnRestore;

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
            this.panelItems = new System.Windows.Forms.Panel();
            this.itemchkConfigs = NewItem("itemchkConfigs", "Configurations");
            this.itemchkSchemes = NewItem("itemchkSchemes", "Name schemes");
            this.itemchkJobs = NewItem("itemchkJobs", "Jobs");
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.panelItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBackup
            // 
            this.btnBackup.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(794, 40);
            this.btnBackup.Text = "Backup ...";
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(794, 40);
            this.btnRestore.Text = "Restore ...";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // panelItems: rows from top to bottom, added in reverse for DockStyle.Top
            // 
            this.panelItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItems.Name = "panelItems";
            this.panelItems.Padding = new System.Windows.Forms.Padding(0, 40, 0, 0);
            this.panelItems.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnRestore, this.btnBackup, this.itemchkJobs, this.itemchkSchemes, this.itemchkConfigs });
            // 
            // BackupRestore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(794, 524);
            this.Controls.Add(this.panelItems);
            this.Name = "BackupRestore";
            this.Text = "Backup";
            this.Load += new System.EventHandler(this.BackupRestore_Load);
            this.panelItems.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One toggle row, in the look of the Workflow page's rows.
        /// </summary>
        private DraviTix.ItemControl NewItem(string _name, string _text)
        {
            return new DraviTix.ItemControl
            {
                BackColor = System.Drawing.SystemColors.ButtonFace,
                Dock = System.Windows.Forms.DockStyle.Top,
                Font = new System.Drawing.Font("Arial Unicode MS", 9.75F),
                ItemText = _text,
                Name = _name,
                Size = new System.Drawing.Size(794, 40),
                Type = DraviTix.ItemControl.Types.Check
            };
        }

        #endregion
    }
}
