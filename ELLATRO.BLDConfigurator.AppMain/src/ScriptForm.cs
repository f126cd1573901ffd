using System.Drawing;
using System.Windows.Forms;
using ELLATRO.Globalization;
using ELLATRO.WinControl;

namespace ELLATRO.BLDConfigurator.AppMain
{
    /// <summary>
    /// A window of its own for writing, loading and saving SCL scripts.
    /// </summary>
    public class ScriptForm : Form
    {
        private SCLScript sclScript;

        public ScriptForm()
        {
            this.sclScript = new SCLScript();
            this.sclScript.Name = "sclScript";
            this.sclScript.Dock = DockStyle.Fill;
            this.sclScript.RunVisible = false;
            this.Controls.Add(this.sclScript);
            this.ClientSize = new Size(460, 360);
            this.Name = "ScriptForm";
            Language.SetLanguage(this);
        }
    }
}
