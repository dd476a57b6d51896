using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraviTix.Forms
{
    /// <summary>
    /// Asks for one line of text; Result holds it after OK.
    /// </summary>
    public class MyInputBox : Form
    {
        private TextBox txtValue = new TextBox();

        public string Result { get; private set; } = string.Empty;

        public MyInputBox(string _title, string _prompt)
        {
            Text = _title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 110);

            Label lblPrompt = new Label { Text = _prompt, Location = new Point(12, 12), Size = new Size(336, 20) };
            txtValue.Location = new Point(12, 36);
            txtValue.Size = new Size(336, 20);
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 72), Size = new Size(75, 26) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 72), Size = new Size(75, 26) };
            btnOK.Click += (s, e) => Result = txtValue.Text.Trim();

            Controls.AddRange(new Control[] { lblPrompt, txtValue, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
