namespace DraviTix
{
    partial class ItemControl
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblItemText = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.cmbValue = new System.Windows.Forms.ComboBox();
            this.pctValue = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblItemText
            // 
            this.lblItemText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblItemText.Location = new System.Drawing.Point(0, 0);
            this.lblItemText.Name = "lblItemText";
            this.lblItemText.Size = new System.Drawing.Size(35, 52);
            this.lblItemText.TabIndex = 0;
            this.lblItemText.Text = "label1";
            this.lblItemText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblItemText.Click += new System.EventHandler(this.lblItemText_Click);
            this.lblItemText.DoubleClick += new System.EventHandler(this.lblItemText_DoubleClick);
            // 
            // txtValue
            // 
            this.txtValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtValue.Location = new System.Drawing.Point(161, 0);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(100, 13);
            this.txtValue.TabIndex = 1;
            this.txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtValue.Click += new System.EventHandler(this.lblItemText_Click);
            this.txtValue.DoubleClick += new System.EventHandler(this.lblItemText_DoubleClick);
            this.txtValue.Resize += new System.EventHandler(this.txtValue_Resize);
            // 
            // cmbValue
            // 
            this.cmbValue.BackColor = System.Drawing.SystemColors.Window;
            this.cmbValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmbValue.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbValue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbValue.FormattingEnabled = true;
            this.cmbValue.ItemHeight = 20;
            this.cmbValue.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.cmbValue.Location = new System.Drawing.Point(154, 0);
            this.cmbValue.Name = "cmbValue";
            this.cmbValue.Size = new System.Drawing.Size(121, 26);
            this.cmbValue.TabIndex = 2;
            this.cmbValue.Visible = false;
            this.cmbValue.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbValue_DrawItem);
            this.cmbValue.SelectedIndexChanged += new System.EventHandler(this.cmbValue_SelectedIndexChanged);
            this.cmbValue.DropDownClosed += new System.EventHandler(this.cmbValue_DropDownClosed);
            this.cmbValue.Resize += new System.EventHandler(this.cmbValue_Resize);
            // 
            // pctValue
            // 
            this.pctValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctValue.Image = global::DraviTix.Properties.Resources.toggle_off;
            this.pctValue.Location = new System.Drawing.Point(104, 0);
            this.pctValue.Name = "pctValue";
            this.pctValue.Size = new System.Drawing.Size(50, 52);
            this.pctValue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctValue.TabIndex = 3;
            this.pctValue.TabStop = false;
            this.pctValue.Visible = false;
            this.pctValue.Click += new System.EventHandler(this.pctValue_Click);
            // 
            // ItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pctValue);
            this.Controls.Add(this.lblItemText);
            this.Controls.Add(this.cmbValue);
            this.Controls.Add(this.txtValue);
            this.Name = "ItemControl";
            this.Size = new System.Drawing.Size(275, 52);
            this.BackColorChanged += new System.EventHandler(this.ItemControl_BackColorChanged);
            this.ForeColorChanged += new System.EventHandler(this.ItemControl_ForeColorChanged);
            this.Resize += new System.EventHandler(this.ItemControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pctValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblItemText;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.ComboBox cmbValue;
        private System.Windows.Forms.PictureBox pctValue;

    }
}
