namespace DraviTix.Forms
{
    partial class JobNameShemes
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pctEdit = new System.Windows.Forms.PictureBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pctSave = new System.Windows.Forms.PictureBox();
            this.pctSeparation = new System.Windows.Forms.PictureBox();
            this.pctDelete = new System.Windows.Forms.PictureBox();
            this.pctCopy = new System.Windows.Forms.PictureBox();
            this.panelMenuButtons = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pctNew = new System.Windows.Forms.PictureBox();
            this.tablePanelMenu = new System.Windows.Forms.TableLayoutPanel();
            this.txtInputPath = new System.Windows.Forms.TextBox();
            this.lblInputPath = new System.Windows.Forms.Label();
            this.txtSchemeName = new System.Windows.Forms.TextBox();
            this.lblSchemeName = new System.Windows.Forms.Label();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.chkBack = new System.Windows.Forms.CheckBox();
            this.chkFront = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lstFormatSamples = new System.Windows.Forms.ListBox();
            this.txtSheetMarker = new System.Windows.Forms.TextBox();
            this.lblMarker = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBack = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFront = new System.Windows.Forms.TextBox();
            this.btnSide = new System.Windows.Forms.Button();
            this.btnSheetNumber = new System.Windows.Forms.Button();
            this.btnJobName = new System.Windows.Forms.Button();
            this.txtNameFormat = new System.Windows.Forms.TextBox();
            this.lblNameFormat = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pctEdit)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctSeparation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCopy)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctNew)).BeginInit();
            this.tablePanelMenu.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // pctEdit
            // 
            this.pctEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctEdit.Image = global::DraviTix.Properties.Resources.edit2_b;
            this.pctEdit.Location = new System.Drawing.Point(803, 0);
            this.pctEdit.Name = "pctEdit";
            this.pctEdit.Size = new System.Drawing.Size(39, 40);
            this.pctEdit.TabIndex = 0;
            this.pctEdit.TabStop = false;
            this.pctEdit.Click += new System.EventHandler(this.pctEdit_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.pctSave);
            this.panelTop.Controls.Add(this.pctSeparation);
            this.panelTop.Controls.Add(this.pctEdit);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(200, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(842, 40);
            this.panelTop.TabIndex = 5;
            // 
            // pctSave
            // 
            this.pctSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctSave.Image = global::DraviTix.Properties.Resources.ok_green;
            this.pctSave.Location = new System.Drawing.Point(677, 0);
            this.pctSave.Name = "pctSave";
            this.pctSave.Size = new System.Drawing.Size(100, 40);
            this.pctSave.TabIndex = 4;
            this.pctSave.TabStop = false;
            this.pctSave.Visible = false;
            this.pctSave.Click += new System.EventHandler(this.pctSave_Click);
            // 
            // pctSeparation
            // 
            this.pctSeparation.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctSeparation.Location = new System.Drawing.Point(777, 0);
            this.pctSeparation.Name = "pctSeparation";
            this.pctSeparation.Size = new System.Drawing.Size(26, 40);
            this.pctSeparation.TabIndex = 3;
            this.pctSeparation.TabStop = false;
            // 
            // pctDelete
            // 
            this.pctDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctDelete.Image = global::DraviTix.Properties.Resources.trash_b;
            this.pctDelete.Location = new System.Drawing.Point(160, 0);
            this.pctDelete.Margin = new System.Windows.Forms.Padding(0);
            this.pctDelete.Name = "pctDelete";
            this.pctDelete.Size = new System.Drawing.Size(40, 40);
            this.pctDelete.TabIndex = 4;
            this.pctDelete.TabStop = false;
            this.pctDelete.Click += new System.EventHandler(this.pctDelete_Click);
            // 
            // pctCopy
            // 
            this.pctCopy.Image = global::DraviTix.Properties.Resources.duplicate_b;
            this.pctCopy.Location = new System.Drawing.Point(80, 0);
            this.pctCopy.Margin = new System.Windows.Forms.Padding(0);
            this.pctCopy.Name = "pctCopy";
            this.pctCopy.Size = new System.Drawing.Size(40, 40);
            this.pctCopy.TabIndex = 3;
            this.pctCopy.TabStop = false;
            this.pctCopy.Click += new System.EventHandler(this.pctCopy_Click);
            // 
            // panelMenuButtons
            // 
            this.panelMenuButtons.AutoScroll = true;
            this.panelMenuButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMenuButtons.Location = new System.Drawing.Point(20, 40);
            this.panelMenuButtons.Margin = new System.Windows.Forms.Padding(20, 40, 20, 3);
            this.panelMenuButtons.Name = "panelMenuButtons";
            this.panelMenuButtons.Size = new System.Drawing.Size(160, 361);
            this.panelMenuButtons.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pctDelete);
            this.panel1.Controls.Add(this.pctCopy);
            this.panel1.Controls.Add(this.pctNew);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 404);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 40);
            this.panel1.TabIndex = 1;
            // 
            // pctNew
            // 
            this.pctNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctNew.Image = global::DraviTix.Properties.Resources.plus_b;
            this.pctNew.Location = new System.Drawing.Point(0, 0);
            this.pctNew.Margin = new System.Windows.Forms.Padding(0);
            this.pctNew.Name = "pctNew";
            this.pctNew.Size = new System.Drawing.Size(40, 40);
            this.pctNew.TabIndex = 2;
            this.pctNew.TabStop = false;
            this.pctNew.Click += new System.EventHandler(this.pctNew_Click);
            // 
            // tablePanelMenu
            // 
            this.tablePanelMenu.ColumnCount = 1;
            this.tablePanelMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanelMenu.Controls.Add(this.panelMenuButtons, 0, 0);
            this.tablePanelMenu.Controls.Add(this.panel1, 0, 1);
            this.tablePanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.tablePanelMenu.Location = new System.Drawing.Point(0, 0);
            this.tablePanelMenu.Name = "tablePanelMenu";
            this.tablePanelMenu.RowCount = 2;
            this.tablePanelMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanelMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tablePanelMenu.Size = new System.Drawing.Size(200, 444);
            this.tablePanelMenu.TabIndex = 3;
            // 
            // txtInputPath
            // 
            this.txtInputPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInputPath.Location = new System.Drawing.Point(0, 13);
            this.txtInputPath.Name = "txtInputPath";
            this.txtInputPath.ReadOnly = true;
            this.txtInputPath.Size = new System.Drawing.Size(836, 20);
            this.txtInputPath.TabIndex = 79;
            this.txtInputPath.DoubleClick += new System.EventHandler(this.txtInputPath_Click);
            // 
            // lblInputPath
            // 
            this.lblInputPath.AutoSize = true;
            this.lblInputPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInputPath.Location = new System.Drawing.Point(0, 0);
            this.lblInputPath.Name = "lblInputPath";
            this.lblInputPath.Size = new System.Drawing.Size(55, 13);
            this.lblInputPath.TabIndex = 78;
            this.lblInputPath.Text = "Input path";
            // 
            // txtSchemeName
            // 
            this.txtSchemeName.Location = new System.Drawing.Point(0, 17);
            this.txtSchemeName.Name = "txtSchemeName";
            this.txtSchemeName.Size = new System.Drawing.Size(305, 20);
            this.txtSchemeName.TabIndex = 77;
            // 
            // lblSchemeName
            // 
            this.lblSchemeName.AutoSize = true;
            this.lblSchemeName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSchemeName.Location = new System.Drawing.Point(0, 0);
            this.lblSchemeName.Name = "lblSchemeName";
            this.lblSchemeName.Size = new System.Drawing.Size(75, 13);
            this.lblSchemeName.TabIndex = 76;
            this.lblSchemeName.Text = "Scheme name";
            // 
            // btnIgnore
            // 
            this.btnIgnore.BackColor = System.Drawing.Color.AliceBlue;
            this.btnIgnore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnIgnore.Location = new System.Drawing.Point(687, 3);
            this.btnIgnore.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(129, 24);
            this.btnIgnore.TabIndex = 75;
            this.btnIgnore.Text = "Ignore";
            this.btnIgnore.UseVisualStyleBackColor = false;
            this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
            // 
            // chkBack
            // 
            this.chkBack.AutoSize = true;
            this.chkBack.Location = new System.Drawing.Point(150, 41);
            this.chkBack.Margin = new System.Windows.Forms.Padding(4);
            this.chkBack.Name = "chkBack";
            this.chkBack.Size = new System.Drawing.Size(51, 17);
            this.chkBack.TabIndex = 74;
            this.chkBack.Text = "Even";
            this.chkBack.UseVisualStyleBackColor = true;
            this.chkBack.CheckedChanged += new System.EventHandler(this.chkBack_CheckedChanged);
            // 
            // chkFront
            // 
            this.chkFront.AutoSize = true;
            this.chkFront.Location = new System.Drawing.Point(150, 5);
            this.chkFront.Margin = new System.Windows.Forms.Padding(4);
            this.chkFront.Name = "chkFront";
            this.chkFront.Size = new System.Drawing.Size(51, 17);
            this.chkFront.TabIndex = 73;
            this.chkFront.Text = "Even";
            this.chkFront.UseVisualStyleBackColor = true;
            this.chkFront.CheckedChanged += new System.EventHandler(this.chkFront_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 72;
            this.label1.Text = "Job name format sample";
            // 
            // lstFormatSamples
            // 
            this.lstFormatSamples.Dock = System.Windows.Forms.DockStyle.Top;
            this.lstFormatSamples.FormattingEnabled = true;
            this.lstFormatSamples.Items.AddRange(new object[] {
            "Jobname_001_Front / Jobname_001_Back",
            "Jobname_1A / Jobname_1B",
            "Jobname_1A / Jobname_2A",
            "Jobname_001 / Jobname_002 (Front = uneven page nr, Back = even page nr)",
            "Jobname_001_IGNORE / Jobname_002_IGNORE (Front = uneven page nr, Back = even page nr)",
            "Jobname_001_IGNORE_IGNORE / Jobname_002_IGNORE_IGNORE "});
            this.lstFormatSamples.Location = new System.Drawing.Point(0, 13);
            this.lstFormatSamples.Margin = new System.Windows.Forms.Padding(4);
            this.lstFormatSamples.Name = "lstFormatSamples";
            this.lstFormatSamples.Size = new System.Drawing.Size(836, 108);
            this.lstFormatSamples.TabIndex = 71;
            this.lstFormatSamples.SelectedIndexChanged += new System.EventHandler(this.lstFormatSamples_SelectedIndexChanged);
            // 
            // txtSheetMarker
            // 
            this.txtSheetMarker.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSheetMarker.Location = new System.Drawing.Point(115, 2);
            this.txtSheetMarker.Name = "txtSheetMarker";
            this.txtSheetMarker.Size = new System.Drawing.Size(64, 22);
            this.txtSheetMarker.TabIndex = 69;
            // 
            // lblMarker
            // 
            this.lblMarker.AutoSize = true;
            this.lblMarker.Location = new System.Drawing.Point(4, 7);
            this.lblMarker.Name = "lblMarker";
            this.lblMarker.Size = new System.Drawing.Size(105, 13);
            this.lblMarker.TabIndex = 70;
            this.lblMarker.Text = "SheetNumberMarker";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 68;
            this.label3.Text = "Back";
            // 
            // txtBack
            // 
            this.txtBack.Location = new System.Drawing.Point(50, 38);
            this.txtBack.Name = "txtBack";
            this.txtBack.Size = new System.Drawing.Size(91, 20);
            this.txtBack.TabIndex = 67;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 66;
            this.label2.Text = "Front";
            // 
            // txtFront
            // 
            this.txtFront.Location = new System.Drawing.Point(50, 2);
            this.txtFront.Name = "txtFront";
            this.txtFront.Size = new System.Drawing.Size(91, 20);
            this.txtFront.TabIndex = 65;
            // 
            // btnSide
            // 
            this.btnSide.BackColor = System.Drawing.Color.AliceBlue;
            this.btnSide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSide.Location = new System.Drawing.Point(437, 3);
            this.btnSide.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.btnSide.Name = "btnSide";
            this.btnSide.Size = new System.Drawing.Size(210, 24);
            this.btnSide.TabIndex = 64;
            this.btnSide.Text = "Side";
            this.btnSide.UseVisualStyleBackColor = false;
            this.btnSide.Click += new System.EventHandler(this.btnSide_Click);
            // 
            // btnSheetNumber
            // 
            this.btnSheetNumber.BackColor = System.Drawing.Color.AliceBlue;
            this.btnSheetNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSheetNumber.Location = new System.Drawing.Point(187, 3);
            this.btnSheetNumber.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.btnSheetNumber.Name = "btnSheetNumber";
            this.btnSheetNumber.Size = new System.Drawing.Size(210, 24);
            this.btnSheetNumber.TabIndex = 63;
            this.btnSheetNumber.Text = "SheetNumber";
            this.btnSheetNumber.UseVisualStyleBackColor = false;
            this.btnSheetNumber.Click += new System.EventHandler(this.btnSheetNumber_Click);
            // 
            // btnJobName
            // 
            this.btnJobName.BackColor = System.Drawing.Color.AliceBlue;
            this.btnJobName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnJobName.Location = new System.Drawing.Point(20, 3);
            this.btnJobName.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.btnJobName.Name = "btnJobName";
            this.btnJobName.Size = new System.Drawing.Size(127, 24);
            this.btnJobName.TabIndex = 62;
            this.btnJobName.Text = "JobName";
            this.btnJobName.UseVisualStyleBackColor = false;
            this.btnJobName.Click += new System.EventHandler(this.btnJobName_Click);
            // 
            // txtNameFormat
            // 
            this.txtNameFormat.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtNameFormat.Location = new System.Drawing.Point(0, 13);
            this.txtNameFormat.Name = "txtNameFormat";
            this.txtNameFormat.Size = new System.Drawing.Size(836, 20);
            this.txtNameFormat.TabIndex = 61;
            // 
            // lblNameFormat
            // 
            this.lblNameFormat.AutoSize = true;
            this.lblNameFormat.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNameFormat.Location = new System.Drawing.Point(0, 0);
            this.lblNameFormat.Name = "lblNameFormat";
            this.lblNameFormat.Size = new System.Drawing.Size(85, 13);
            this.lblNameFormat.TabIndex = 60;
            this.lblNameFormat.Text = "Job name format";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(200, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 123F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(842, 404);
            this.tableLayoutPanel1.TabIndex = 80;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtSchemeName);
            this.panel2.Controls.Add(this.lblSchemeName);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(836, 44);
            this.panel2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtInputPath);
            this.panel3.Controls.Add(this.lblInputPath);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 53);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(836, 44);
            this.panel3.TabIndex = 1;
            this.panel3.Visible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.txtNameFormat);
            this.panel4.Controls.Add(this.lblNameFormat);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 103);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(836, 44);
            this.panel4.TabIndex = 2;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.Controls.Add(this.btnIgnore, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnJobName, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnSheetNumber, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnSide, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel6, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel7, 2, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 153);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(836, 117);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.txtSheetMarker);
            this.panel6.Controls.Add(this.lblMarker);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(187, 50);
            this.panel6.Margin = new System.Windows.Forms.Padding(20, 20, 20, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(210, 64);
            this.panel6.TabIndex = 76;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.txtFront);
            this.panel7.Controls.Add(this.chkBack);
            this.panel7.Controls.Add(this.txtBack);
            this.panel7.Controls.Add(this.label3);
            this.panel7.Controls.Add(this.chkFront);
            this.panel7.Controls.Add(this.label2);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(437, 50);
            this.panel7.Margin = new System.Windows.Forms.Padding(20, 20, 20, 3);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(210, 64);
            this.panel7.TabIndex = 77;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lstFormatSamples);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 276);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(836, 125);
            this.panel5.TabIndex = 4;
            // 
            // JobNameShemes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1042, 444);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.tablePanelMenu);
            this.Name = "JobNameShemes";
            this.Text = "JobNameShemes";
            this.Load += new System.EventHandler(this.JobNameShemes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pctEdit)).EndInit();
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctSeparation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCopy)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctNew)).EndInit();
            this.tablePanelMenu.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pctEdit;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.PictureBox pctDelete;
        private System.Windows.Forms.PictureBox pctCopy;
        private System.Windows.Forms.Panel panelMenuButtons;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pctNew;
        private System.Windows.Forms.TableLayoutPanel tablePanelMenu;
        private System.Windows.Forms.TextBox txtInputPath;
        private System.Windows.Forms.Label lblInputPath;
        private System.Windows.Forms.TextBox txtSchemeName;
        private System.Windows.Forms.Label lblSchemeName;
        private System.Windows.Forms.Button btnIgnore;
        private System.Windows.Forms.CheckBox chkBack;
        private System.Windows.Forms.CheckBox chkFront;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstFormatSamples;
        private System.Windows.Forms.TextBox txtSheetMarker;
        private System.Windows.Forms.Label lblMarker;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBack;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFront;
        private System.Windows.Forms.Button btnSide;
        private System.Windows.Forms.Button btnSheetNumber;
        private System.Windows.Forms.Button btnJobName;
        private System.Windows.Forms.TextBox txtNameFormat;
        private System.Windows.Forms.Label lblNameFormat;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.PictureBox pctSave;
        private System.Windows.Forms.PictureBox pctSeparation;
    }
}
