using System;
using System.Drawing;
using System.Windows.Forms;

namespace E1UCApp
{
    /// <summary>
    /// Plain fixed dialog; each About menu item adds its own description box and shows it.
    /// </summary>
    public class About : Form
    {
        /// <summary>
        /// The border style and the two cleared boxes keep the 300 by 110 client area as set, so
        /// the window cannot be resized, maximised or minimised.
        /// </summary>
        public About()
        {
            this.BackColor = Color.LightBlue;
            this.ClientSize = new Size(300, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.Text = "About";
        }
    }

    /// <summary>
    /// Shows the program's title, version, company and copyright from its assembly attributes.
    /// </summary>
    public class SoftwareInfo : Form
    {
        private Label lblInfo;
        private Button btnOK;

        public SoftwareInfo()
        {
            // typeof(SoftwareInfo).Assembly is the assembly that contains this class, whichever
            // assembly creates the dialog.
            System.Reflection.Assembly app = typeof(SoftwareInfo).Assembly;
            this.lblInfo = new Label();
            this.btnOK = new Button();
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(276, 70);
            // The four values are joined by newlines, so the 276 by 70 label shows them as four
            // lines in this order.
            this.lblInfo.Text = String.Format("{0}\nVersion {1}\n{2}\n{3}",
                ((System.Reflection.AssemblyTitleAttribute)Attribute.GetCustomAttribute(app, typeof(System.Reflection.AssemblyTitleAttribute))).Title,
                app.GetName().Version,
                ((System.Reflection.AssemblyCompanyAttribute)Attribute.GetCustomAttribute(app, typeof(System.Reflection.AssemblyCompanyAttribute))).Company,
                ((System.Reflection.AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(app, typeof(System.Reflection.AssemblyCopyrightAttribute))).Copyright);
            // With DialogResult set, a modally shown dialog closes on its own. The Click handler
            // closes it when it is shown without ShowDialog.
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(113, 85);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // AcceptButton lets Enter press OK.
            this.AcceptButton = this.btnOK;
            this.BackColor = Color.LightBlue;
            this.ClientSize = new Size(300, 120);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SoftwareInfo";
            this.Text = "Software Information";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
