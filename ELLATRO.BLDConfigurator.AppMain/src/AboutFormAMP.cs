/*
 * Borderless about screen that fills its version label when it loads and closes when the form is
 * clicked or Escape is pressed.
 */
using System;
using System.Windows.Forms;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public partial class AboutFormAMP : Form
    {
        public AboutFormAMP()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Overwrites the designer's placeholder "V Version" with the product version of the
            // running application.
            this.VersionTextLabel.Text = String.Format("V {0}", Application.ProductVersion);
        }

        private void AboutFormX_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AboutForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Escape))
                this.Close();
        }
    }
}
