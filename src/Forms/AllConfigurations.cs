using System;
using System.Windows.Forms;
namespace DraviTix.Forms
{
	public partial class AllConfigurations : Form
	{
		// 0: Input, 1: Output
		private int activeMenu = 0;
		//Current form under the panel            
		private Form ActiveForm;
		public AllConfigurations()
		{
			InitializeComponent();
		}
		//On Load
		private void AllConfigurations_Load(object sender, EventArgs e)
		{
			// FillItems(0) falls to the default branch and renames the top tabs. The simulated
			// Input click then fills the sub-tabs and loads the first page.
			FillItems(0);
			lblSetInput_Click(lblSetInput, EventArgs.Empty);
		}
		//update the list
		private void FillItems(int item)
		{
			// 1 labels the input sub-tabs, 2 the output sub-tabs; any other value renames the top
			// tabs.
			switch (item)
			{
				case 1:
					lblSet21.Text = "Setup";
					lblSet22.Text = "Name scheme";
					break;
				default:
					lblSetInput.Text = "Workflow";
					lblSetOutput.Text = "System";
					break;
				case 2:
					lblSet21.Text = "Settings";
					lblSet22.Text = "Backup";
					break;
			}
		}
		//Load child form into the panel
		private void LoadPage(Form ChildForm)
		{
			// Keeps one page in the panel. Close on a shown modeless form also disposes it.
			if (ActiveForm != null)
				ActiveForm.Close();    //Show only one Form on the panel
									   //Assing active Form
			ActiveForm = ChildForm;
			//This form is child form
			ChildForm.TopLevel = false;
			ChildForm.FormBorderStyle = FormBorderStyle.None;
			ChildForm.Dock = DockStyle.Fill;
			//Add form into the panel
			panelSettingPage.Controls.Add(ChildForm);
			panelSettingPage.Tag = ChildForm;
			ChildForm.BringToFront();
			ChildForm.Show();
		}
		//Option 2
		private void lblSetInput_Click(object sender, EventArgs e)
		{
			FillItems(1);
			// Must be set before lblSet21_Click, which picks the page from it.
			activeMenu = 0;
			//color
			lblSetInput.BackColor = System.Drawing.Color.DodgerBlue;
			lblSetOutput.BackColor = System.Drawing.Color.Black;

			lblSet21_Click(lblSet21, EventArgs.Empty);
		}
		//Option 3
		private void lblSetOutput_Click(object sender, EventArgs e)
		{
			FillItems(2);
			activeMenu = 1;
			//color
			lblSetInput.BackColor = System.Drawing.Color.Black;
			lblSetOutput.BackColor = System.Drawing.Color.DodgerBlue;

			lblSet21_Click(lblSet21, EventArgs.Empty);
		}
		//Open child form into the panel
		private void lblSet21_Click(object sender, EventArgs e)
		{
			lblSet21.BackColor = System.Drawing.Color.DodgerBlue;
			lblSet21.ForeColor = System.Drawing.Color.White;
			lblSet22.BackColor = System.Drawing.Color.White;
			lblSet22.ForeColor = System.Drawing.Color.Black;

			if (activeMenu == 0)
				LoadPage(new WorkflowSetup());
			else
				LoadPage(new Settings());
		}
		//Open child form into the panel
		private void lblSet22_Click(object sender, EventArgs e)
		{
			lblSet22.BackColor = System.Drawing.Color.DodgerBlue;
			lblSet22.ForeColor = System.Drawing.Color.White;
			lblSet21.BackColor = System.Drawing.Color.White;
			lblSet21.ForeColor = System.Drawing.Color.Black;

			if (activeMenu == 0)
				LoadPage(new JobNameShemes());
			else
				LoadPage(new BackupRestore());
		}
	}
}
