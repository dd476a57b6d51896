using System.Drawing;
using DraviTix.Properties;

namespace DraviTix.Forms
{
    partial class WorkflowSetup
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tablePanelMenu;
        private System.Windows.Forms.TableLayoutPanel tablePanelItems;
        private DraviTix.ItemControl itemlstInputFormat;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.PictureBox pctEdit;
        private DraviTix.ItemControl itemtxtInputFolder;
        private DraviTix.ItemControl itemtxtResolution;
        private DraviTix.ItemControl itemlstRotation;
        private DraviTix.ItemControl itemchkPositive;
        private DraviTix.ItemControl itemlstSchemeName;
        private DraviTix.ItemControl itemtxtDatabase;
        private DraviTix.ItemControl itemlstFileAction;
        private DraviTix.ItemControl itemtxtDestination;
        private DraviTix.ItemControl itemchkEnable;
        private System.Windows.Forms.Panel panelMenuButtons;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pctDelete;
        private System.Windows.Forms.PictureBox pctCopy;
        private System.Windows.Forms.PictureBox pctNew;
        private System.Windows.Forms.PictureBox pctSave;
        private System.Windows.Forms.PictureBox pctSeparation;
        private System.Drawing.Bitmap bmpEdit = DraviTix.Properties.Resources.edit2_b;
        private System.Drawing.Bitmap bmpBack = DraviTix.Properties.Resources.back;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.tablePanelMenu = new System.Windows.Forms.TableLayoutPanel();
            this.panelMenuButtons = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pctDelete = new System.Windows.Forms.PictureBox();
            this.pctCopy = new System.Windows.Forms.PictureBox();
            this.pctNew = new System.Windows.Forms.PictureBox();
            this.tablePanelItems = new System.Windows.Forms.TableLayoutPanel();
            this.itemtxtInputFolder = new DraviTix.ItemControl();
            this.itemtxtResolution = new DraviTix.ItemControl();
            this.itemlstRotation = new DraviTix.ItemControl();
            this.itemtxtDatabase = new DraviTix.ItemControl();
            this.itemchkPositive = new DraviTix.ItemControl();
            this.itemlstInputFormat = new DraviTix.ItemControl();
            this.itemchkEnable = new DraviTix.ItemControl();
            this.itemlstSchemeName = new DraviTix.ItemControl();
            this.itemlstFileAction = new DraviTix.ItemControl();
            this.itemtxtDestination = new DraviTix.ItemControl();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pctSave = new System.Windows.Forms.PictureBox();
            this.pctSeparation = new System.Windows.Forms.PictureBox();
            this.pctEdit = new System.Windows.Forms.PictureBox();
            this.tablePanelMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctNew)).BeginInit();
            this.tablePanelItems.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctSeparation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctEdit)).BeginInit();
            this.SuspendLayout();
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
            this.tablePanelMenu.Size = new System.Drawing.Size(200, 524);
            this.tablePanelMenu.TabIndex = 0;
            this.tablePanelMenu.Visible = false;
            // 
            // panelMenuButtons
            // 
            this.panelMenuButtons.AutoScroll = true;
            this.panelMenuButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMenuButtons.Location = new System.Drawing.Point(20, 40);
            this.panelMenuButtons.Margin = new System.Windows.Forms.Padding(20, 40, 20, 3);
            this.panelMenuButtons.Name = "panelMenuButtons";
            this.panelMenuButtons.Size = new System.Drawing.Size(160, 441);
            this.panelMenuButtons.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pctDelete);
            this.panel1.Controls.Add(this.pctCopy);
            this.panel1.Controls.Add(this.pctNew);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 484);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 40);
            this.panel1.TabIndex = 1;
            // 
            // pctDelete
            // 
            this.pctDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctDelete.Image = Resources.trash_b;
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
            this.pctCopy.Image = Resources.duplicate_b;
            this.pctCopy.Location = new System.Drawing.Point(80, 0);
            this.pctCopy.Margin = new System.Windows.Forms.Padding(0);
            this.pctCopy.Name = "pctCopy";
            this.pctCopy.Size = new System.Drawing.Size(40, 40);
            this.pctCopy.TabIndex = 3;
            this.pctCopy.TabStop = false;
            this.pctCopy.Click += new System.EventHandler(this.pctCopy_Click);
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
            // tablePanelItems
            // 
            this.tablePanelItems.ColumnCount = 1;
            this.tablePanelItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanelItems.Controls.Add(this.itemtxtInputFolder, 0, 3);
            this.tablePanelItems.Controls.Add(this.itemtxtResolution, 0, 4);
            this.tablePanelItems.Controls.Add(this.itemlstRotation, 0, 5);
            this.tablePanelItems.Controls.Add(this.itemtxtDatabase, 0, 7);
            this.tablePanelItems.Controls.Add(this.itemchkPositive, 0, 6);
            this.tablePanelItems.Controls.Add(this.itemlstInputFormat, 0, 2);
            this.tablePanelItems.Controls.Add(this.itemchkEnable, 0, 0);
            this.tablePanelItems.Controls.Add(this.itemlstSchemeName, 0, 1);
            this.tablePanelItems.Controls.Add(this.itemlstFileAction, 0, 8);
            this.tablePanelItems.Controls.Add(this.itemtxtDestination, 0, 9);
            this.tablePanelItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanelItems.Location = new System.Drawing.Point(200, 40);
            this.tablePanelItems.Name = "tablePanelItems";
            this.tablePanelItems.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.tablePanelItems.RowCount = 10;
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tablePanelItems.Size = new System.Drawing.Size(594, 484);
            this.tablePanelItems.TabIndex = 1;
            this.tablePanelItems.Visible = false;
            // 
            // itemtxtInputFolder
            // 
            this.itemtxtInputFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemtxtInputFolder.Check = true;
            this.itemtxtInputFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemtxtInputFolder.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemtxtInputFolder.ItemForeColor = System.Drawing.Color.Black;
            this.itemtxtInputFolder.ItemInable = true;
            this.itemtxtInputFolder.ItemText = "Input folder";
            this.itemtxtInputFolder.ItemValue = "";
            this.itemtxtInputFolder.Location = new System.Drawing.Point(24, 148);
            this.itemtxtInputFolder.Margin = new System.Windows.Forms.Padding(4);
            this.itemtxtInputFolder.Name = "itemtxtInputFolder";
            this.itemtxtInputFolder.ReadOnly = false;
            this.itemtxtInputFolder.Size = new System.Drawing.Size(566, 40);
            this.itemtxtInputFolder.TabIndex = 1;
            this.itemtxtInputFolder.Type = DraviTix.ItemControl.Types.Text;
            this.itemtxtInputFolder.DoubleClick += new System.EventHandler(this.SelectFolder_ItemTextClick);
            // 
            // itemtxtResolution
            // 
            this.itemtxtResolution.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemtxtResolution.Check = true;
            this.itemtxtResolution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemtxtResolution.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemtxtResolution.ItemForeColor = System.Drawing.Color.Black;
            this.itemtxtResolution.ItemInable = true;
            this.itemtxtResolution.ItemText = "Resolution preview";
            this.itemtxtResolution.ItemValue = "";
            this.itemtxtResolution.Location = new System.Drawing.Point(24, 196);
            this.itemtxtResolution.Margin = new System.Windows.Forms.Padding(4);
            this.itemtxtResolution.Name = "itemtxtResolution";
            this.itemtxtResolution.ReadOnly = false;
            this.itemtxtResolution.Size = new System.Drawing.Size(566, 40);
            this.itemtxtResolution.TabIndex = 2;
            this.itemtxtResolution.Type = DraviTix.ItemControl.Types.Text;
            // 
            // itemlstRotation
            // 
            this.itemlstRotation.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemlstRotation.Check = true;
            this.itemlstRotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemlstRotation.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemlstRotation.ItemForeColor = System.Drawing.Color.Black;
            this.itemlstRotation.ItemInable = true;
            this.itemlstRotation.ItemText = "Rotation";
            this.itemlstRotation.ItemValue = "";
            this.itemlstRotation.Location = new System.Drawing.Point(24, 244);
            this.itemlstRotation.Margin = new System.Windows.Forms.Padding(4);
            this.itemlstRotation.Name = "itemlstRotation";
            this.itemlstRotation.ReadOnly = true;
            this.itemlstRotation.Size = new System.Drawing.Size(566, 40);
            this.itemlstRotation.TabIndex = 3;
            this.itemlstRotation.Type = DraviTix.ItemControl.Types.List;
            // 
            // itemtxtDatabase
            // 
            this.itemtxtDatabase.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemtxtDatabase.Check = true;
            this.itemtxtDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemtxtDatabase.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemtxtDatabase.ItemForeColor = System.Drawing.Color.Black;
            this.itemtxtDatabase.ItemInable = true;
            this.itemtxtDatabase.ItemText = "Database IP : port";
            this.itemtxtDatabase.ItemValue = "";
            this.itemtxtDatabase.Location = new System.Drawing.Point(24, 340);
            this.itemtxtDatabase.Margin = new System.Windows.Forms.Padding(4);
            this.itemtxtDatabase.Name = "itemtxtDatabase";
            this.itemtxtDatabase.ReadOnly = false;
            this.itemtxtDatabase.Size = new System.Drawing.Size(566, 40);
            this.itemtxtDatabase.TabIndex = 6;
            this.itemtxtDatabase.Type = DraviTix.ItemControl.Types.Text;
            // 
            // itemchkPositive
            // 
            this.itemchkPositive.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemchkPositive.Check = true;
            this.itemchkPositive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemchkPositive.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemchkPositive.ItemForeColor = System.Drawing.Color.Black;
            this.itemchkPositive.ItemInable = true;
            this.itemchkPositive.ItemText = "Positive";
            this.itemchkPositive.ItemValue = "1";
            this.itemchkPositive.Location = new System.Drawing.Point(24, 292);
            this.itemchkPositive.Margin = new System.Windows.Forms.Padding(4);
            this.itemchkPositive.Name = "itemchkPositive";
            this.itemchkPositive.ReadOnly = true;
            this.itemchkPositive.Size = new System.Drawing.Size(566, 40);
            this.itemchkPositive.TabIndex = 4;
            this.itemchkPositive.Type = DraviTix.ItemControl.Types.Check;
            // 
            // itemlstInputFormat
            // 
            this.itemlstInputFormat.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemlstInputFormat.Check = true;
            this.itemlstInputFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemlstInputFormat.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemlstInputFormat.ItemForeColor = System.Drawing.Color.Black;
            this.itemlstInputFormat.ItemInable = true;
            this.itemlstInputFormat.ItemText = "Input format";
            this.itemlstInputFormat.ItemValue = "";
            this.itemlstInputFormat.Location = new System.Drawing.Point(24, 100);
            this.itemlstInputFormat.Margin = new System.Windows.Forms.Padding(4);
            this.itemlstInputFormat.Name = "itemlstInputFormat";
            this.itemlstInputFormat.ReadOnly = true;
            this.itemlstInputFormat.Size = new System.Drawing.Size(566, 40);
            this.itemlstInputFormat.TabIndex = 0;
            this.itemlstInputFormat.Type = DraviTix.ItemControl.Types.List;
            // 
            // itemchkEnable
            // 
            this.itemchkEnable.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemchkEnable.Check = true;
            this.itemchkEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemchkEnable.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemchkEnable.ItemForeColor = System.Drawing.Color.Black;
            this.itemchkEnable.ItemInable = true;
            this.itemchkEnable.ItemText = "Enable workflow";
            this.itemchkEnable.ItemValue = "1";
            this.itemchkEnable.Location = new System.Drawing.Point(24, 4);
            this.itemchkEnable.Margin = new System.Windows.Forms.Padding(4);
            this.itemchkEnable.Name = "itemchkEnable";
            this.itemchkEnable.ReadOnly = true;
            this.itemchkEnable.Size = new System.Drawing.Size(566, 40);
            this.itemchkEnable.TabIndex = 9;
            this.itemchkEnable.Type = DraviTix.ItemControl.Types.Check;
            // 
            // itemlstSchemeName
            // 
            this.itemlstSchemeName.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemlstSchemeName.Check = true;
            this.itemlstSchemeName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemlstSchemeName.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemlstSchemeName.ItemForeColor = System.Drawing.Color.Black;
            this.itemlstSchemeName.ItemInable = true;
            this.itemlstSchemeName.ItemText = "Scheme name";
            this.itemlstSchemeName.ItemValue = "";
            this.itemlstSchemeName.Location = new System.Drawing.Point(24, 52);
            this.itemlstSchemeName.Margin = new System.Windows.Forms.Padding(4);
            this.itemlstSchemeName.Name = "itemlstSchemeName";
            this.itemlstSchemeName.ReadOnly = true;
            this.itemlstSchemeName.Size = new System.Drawing.Size(566, 40);
            this.itemlstSchemeName.TabIndex = 5;
            this.itemlstSchemeName.Type = DraviTix.ItemControl.Types.List;
            // 
            // itemlstFileAction
            // 
            this.itemlstFileAction.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemlstFileAction.Check = true;
            this.itemlstFileAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemlstFileAction.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemlstFileAction.ItemForeColor = System.Drawing.Color.Black;
            this.itemlstFileAction.ItemInable = true;
            this.itemlstFileAction.ItemText = "After processing";
            this.itemlstFileAction.ItemValue = "";
            this.itemlstFileAction.Location = new System.Drawing.Point(24, 388);
            this.itemlstFileAction.Margin = new System.Windows.Forms.Padding(4);
            this.itemlstFileAction.Name = "itemlstFileAction";
            this.itemlstFileAction.ReadOnly = true;
            this.itemlstFileAction.Size = new System.Drawing.Size(566, 40);
            this.itemlstFileAction.TabIndex = 7;
            this.itemlstFileAction.Type = DraviTix.ItemControl.Types.List;
            this.itemlstFileAction.ItemCheckChanged += new System.Action(this.itemlstFileAction_ItemCheckChanged);
            // 
            // itemtxtDestination
            // 
            this.itemtxtDestination.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.itemtxtDestination.Check = true;
            this.itemtxtDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemtxtDestination.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemtxtDestination.ItemForeColor = System.Drawing.Color.Black;
            this.itemtxtDestination.ItemInable = true;
            this.itemtxtDestination.ItemText = "Destination folder";
            this.itemtxtDestination.ItemValue = "";
            this.itemtxtDestination.Location = new System.Drawing.Point(24, 436);
            this.itemtxtDestination.Margin = new System.Windows.Forms.Padding(4);
            this.itemtxtDestination.Name = "itemtxtDestination";
            this.itemtxtDestination.ReadOnly = false;
            this.itemtxtDestination.Size = new System.Drawing.Size(566, 44);
            this.itemtxtDestination.TabIndex = 8;
            this.itemtxtDestination.Type = DraviTix.ItemControl.Types.Text;
            this.itemtxtDestination.Visible = false;
            this.itemtxtDestination.DoubleClick += new System.EventHandler(this.SelectFolder_ItemTextClick);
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
            this.panelTop.Size = new System.Drawing.Size(594, 40);
            this.panelTop.TabIndex = 2;
            this.panelTop.Visible = false;
            // 
            // pctSave
            // 
            this.pctSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctSave.Image = Resources.ok_green;
            this.pctSave.Location = new System.Drawing.Point(429, 0);
            this.pctSave.Name = "pctSave";
            this.pctSave.Size = new System.Drawing.Size(100, 40);
            this.pctSave.TabIndex = 2;
            this.pctSave.TabStop = false;
            this.pctSave.Visible = false;
            this.pctSave.Click += new System.EventHandler(this.pctSave_Click);
            // 
            // pctSeparation
            // 
            this.pctSeparation.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctSeparation.Location = new System.Drawing.Point(529, 0);
            this.pctSeparation.Name = "pctSeparation";
            this.pctSeparation.Size = new System.Drawing.Size(26, 40);
            this.pctSeparation.TabIndex = 1;
            this.pctSeparation.TabStop = false;
            // 
            // pctEdit
            // 
            this.pctEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctEdit.Image = global::DraviTix.Properties.Resources.edit2_b;
            this.pctEdit.Location = new System.Drawing.Point(555, 0);
            this.pctEdit.Name = "pctEdit";
            this.pctEdit.Size = new System.Drawing.Size(39, 40);
            this.pctEdit.TabIndex = 0;
            this.pctEdit.TabStop = false;
            this.pctEdit.Click += new System.EventHandler(this.pctEdit_Click);
            // 
            // WorkflowSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(794, 524);
            this.Controls.Add(this.tablePanelItems);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.tablePanelMenu);
            this.Name = "WorkflowSetup";
            this.Text = "WorkflowSetup";
            this.Load += new System.EventHandler(this.WorkflowSetup_Load);
            this.tablePanelMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctNew)).EndInit();
            this.tablePanelItems.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctSeparation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
