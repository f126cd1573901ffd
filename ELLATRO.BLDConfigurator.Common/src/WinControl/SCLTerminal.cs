using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// A read-only history above a command line.
    /// </summary>
    public class SCLTerminal : UserControl
    {
        private readonly TextBox historyBox = new TextBox { Name = "sclTerminalHistoryBox", Multiline = true, ReadOnly = true, BackColor = SystemColors.Window, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly TextBox commandBox = new TextBox { Name = "sclTerminalCommandBox", Dock = DockStyle.Bottom };

        /// <summary>
        /// The key-down of the command line; the handler may set Handled or SuppressKeyPress.
        /// </summary>
        public event KeyEventHandler CommandKeyDown;

        public SCLTerminal()
        {
            this.commandBox.KeyDown += (sender, e) => this.CommandKeyDown?.Invoke(this, e);
            this.Controls.Add(this.historyBox);
            this.Controls.Add(this.commandBox);
            this.Size = new Size(420, 200);
        }

        /// <summary>
        /// The text of the command line.
        /// </summary>
        public string Command
        {
            get { return this.commandBox.Text; }
            set { this.commandBox.Text = value; }
        }

        /// <summary>
        /// Appends the text as a line: a line break follows unless the text ends with one.
        /// </summary>
        public void AppendHistory(string text)
        {
            this.historyBox.AppendText(text.EndsWith("\n") ? text : text + Environment.NewLine);
        }

        public void ClearHistory()
        {
            this.historyBox.Clear();
        }
    }
}
