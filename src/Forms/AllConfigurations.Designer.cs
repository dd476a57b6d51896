namespace DraviTix.Forms {
    partial class AllConfigurations {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tblPanelSettingMenu1 = new System.Windows.Forms.TableLayoutPanel();
            lblSetInput = new System.Windows.Forms.Label();
            lblSetOutput = new System.Windows.Forms.Label();
            tblPanelSettingMenu2 = new System.Windows.Forms.TableLayoutPanel();
            lblSet21 = new System.Windows.Forms.Label();
            lblSet22 = new System.Windows.Forms.Label();
            panelSettingPage = new System.Windows.Forms.Panel();
            tblPanelSettingMenu1.SuspendLayout();
            tblPanelSettingMenu2.SuspendLayout();
            SuspendLayout();
            // 
            // tblPanelSettingMenu1
            // 
            tblPanelSettingMenu1.ColumnCount = 2;
            tblPanelSettingMenu1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblPanelSettingMenu1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblPanelSettingMenu1.Controls.Add(lblSetInput, 0, 0);
            tblPanelSettingMenu1.Controls.Add(lblSetOutput, 1, 0);
            tblPanelSettingMenu1.Dock = System.Windows.Forms.DockStyle.Top;
            tblPanelSettingMenu1.Location = new System.Drawing.Point(0, 0);
            tblPanelSettingMenu1.Margin = new System.Windows.Forms.Padding(0);
            tblPanelSettingMenu1.Name = "tblPanelSettingMenu1";
            tblPanelSettingMenu1.RowCount = 1;
            tblPanelSettingMenu1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblPanelSettingMenu1.Size = new System.Drawing.Size(1109, 75);
            tblPanelSettingMenu1.TabIndex = 1;
            // 
            // lblSetInput
            // 
            lblSetInput.AutoSize = true;
            lblSetInput.BackColor = System.Drawing.Color.DodgerBlue;
            lblSetInput.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSetInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSetInput.ForeColor = System.Drawing.SystemColors.Window;
            lblSetInput.Location = new System.Drawing.Point(0, 0);
            lblSetInput.Margin = new System.Windows.Forms.Padding(0);
            lblSetInput.Name = "lblSetInput";
            lblSetInput.Size = new System.Drawing.Size(554, 75);
            lblSetInput.TabIndex = 0;
            lblSetInput.Text = "Input";
            lblSetInput.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblSetInput.Click += lblSetInput_Click;
            // 
            // lblSetOutput
            // 
            lblSetOutput.AutoSize = true;
            lblSetOutput.BackColor = System.Drawing.SystemColors.MenuText;
            lblSetOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSetOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSetOutput.ForeColor = System.Drawing.SystemColors.Window;
            lblSetOutput.Location = new System.Drawing.Point(554, 0);
            lblSetOutput.Margin = new System.Windows.Forms.Padding(0);
            lblSetOutput.Name = "lblSetOutput";
            lblSetOutput.Size = new System.Drawing.Size(555, 75);
            lblSetOutput.TabIndex = 1;
            lblSetOutput.Text = "Output";
            lblSetOutput.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblSetOutput.Click += lblSetOutput_Click;
            // 
            // tblPanelSettingMenu2
            // 
            tblPanelSettingMenu2.ColumnCount = 2;
            tblPanelSettingMenu2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblPanelSettingMenu2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblPanelSettingMenu2.Controls.Add(lblSet21, 0, 0);
            tblPanelSettingMenu2.Controls.Add(lblSet22, 1, 0);
            tblPanelSettingMenu2.Dock = System.Windows.Forms.DockStyle.Top;
            tblPanelSettingMenu2.Location = new System.Drawing.Point(0, 75);
            tblPanelSettingMenu2.Name = "tblPanelSettingMenu2";
            tblPanelSettingMenu2.RowCount = 1;
            tblPanelSettingMenu2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblPanelSettingMenu2.Size = new System.Drawing.Size(1109, 45);
            tblPanelSettingMenu2.TabIndex = 2;
            // 
            // lblSet21
            // 
            lblSet21.AutoSize = true;
            lblSet21.BackColor = System.Drawing.Color.DodgerBlue;
            lblSet21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lblSet21.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSet21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSet21.ForeColor = System.Drawing.SystemColors.Window;
            lblSet21.Location = new System.Drawing.Point(0, 3);
            lblSet21.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            lblSet21.Name = "lblSet21";
            lblSet21.Size = new System.Drawing.Size(554, 42);
            lblSet21.TabIndex = 0;
            lblSet21.Text = "Path";
            lblSet21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblSet21.Click += lblSet21_Click;
            // 
            // lblSet22
            // 
            lblSet22.AutoSize = true;
            lblSet22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lblSet22.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSet22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSet22.ForeColor = System.Drawing.Color.DodgerBlue;
            lblSet22.Location = new System.Drawing.Point(554, 3);
            lblSet22.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            lblSet22.Name = "lblSet22";
            lblSet22.Size = new System.Drawing.Size(555, 42);
            lblSet22.TabIndex = 1;
            lblSet22.Text = "Name Format";
            lblSet22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblSet22.Click += lblSet22_Click;
            // 
            // panelSettingPage
            // 
            panelSettingPage.Dock = System.Windows.Forms.DockStyle.Fill;
            panelSettingPage.Location = new System.Drawing.Point(0, 120);
            panelSettingPage.Name = "panelSettingPage";
            panelSettingPage.Size = new System.Drawing.Size(1109, 425);
            panelSettingPage.TabIndex = 3;
            // 
            // AllConfigurations
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            ClientSize = new System.Drawing.Size(1109, 545);
            Controls.Add(panelSettingPage);
            Controls.Add(tblPanelSettingMenu2);
            Controls.Add(tblPanelSettingMenu1);
            Name = "AllConfigurations";
            Text = "AllConfigurations";
            Load += AllConfigurations_Load;
            tblPanelSettingMenu1.ResumeLayout(false);
            tblPanelSettingMenu1.PerformLayout();
            tblPanelSettingMenu2.ResumeLayout(false);
            tblPanelSettingMenu2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tblPanelSettingMenu1;
        private System.Windows.Forms.Label lblSetInput;
        private System.Windows.Forms.Label lblSetOutput;
        private System.Windows.Forms.TableLayoutPanel tblPanelSettingMenu2;
        private System.Windows.Forms.Label lblSet21;
        private System.Windows.Forms.Label lblSet22;
        private System.Windows.Forms.Panel panelSettingPage;
    }
}
