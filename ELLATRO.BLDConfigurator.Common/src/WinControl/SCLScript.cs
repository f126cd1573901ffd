/*
 * Shows a script text box under a row of buttons. Load and Save move the whole text to and from a
 * file picked in a dialog, and Clear empties it. Run and Stop both only raise RunClick. The host
 * reads Script, ScriptLines and EndlessLoop to run the script, and sets IsRunning to swap Stop in
 * for Run. The control keeps no run state of its own, so the host must judge from its own state
 * whether a RunClick means start or stop. The Enabled and Visible setters let the host lock parts
 * of the control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// Edits an SCL script, loads and saves it as a text file, and asks for it to be run.
    /// </summary>
    public class SCLScript : UserControl
    {
        private const string FileFilter = "Script files (*.txt)|*.txt|All files (*.*)|*.*";
        /// <summary>
        /// Each child control gets its Name here; LanguageTests finds the run button by
        /// sclScriptRunButton to check its caption, so renaming one breaks lookups by name.
        /// </summary>
        private readonly TextBox scriptBox = new TextBox { Name = "sclScriptBox", Multiline = true, AcceptsReturn = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Top };
        private readonly Button loadButton = new Button { Name = "sclScriptLoadButton", Text = "Load" };
        private readonly Button saveButton = new Button { Name = "sclScriptSaveButton", Text = "Save" };
        private readonly Button clearButton = new Button { Name = "sclScriptClearButton", Text = "Clear" };
        private readonly Button runButton = new Button { Name = "sclScriptRunButton", Text = "Run" };
        /// <summary>
        /// Stop starts hidden and appears when IsRunning is set true, which hides Run at the same
        /// moment.
        /// </summary>
        private readonly Button stopButton = new Button { Name = "sclScriptStopButton", Text = "Stop", Visible = false };
        private readonly CheckBox loopCheck = new CheckBox { Name = "sclScriptLoopCheck", Text = "Loop", AutoSize = true, Margin = new Padding(3, 7, 3, 3) };

        /// <summary>
        /// Raised by the run button, and by the stop button shown in its place while IsRunning.
        /// </summary>
        public event EventHandler RunClick;

        public SCLScript()
        {
            this.loadButton.Click += this.OnLoadClick;
            this.saveButton.Click += this.OnSaveClick;
            this.clearButton.Click += (sender, e) => this.scriptBox.Clear();
            this.runButton.Click += (sender, e) => this.RunClick?.Invoke(this, e);
            // Stop raises the same RunClick as Run, with this control as sender, so the arguments
            // do not tell the two apart.
            this.stopButton.Click += (sender, e) => this.RunClick?.Invoke(this, e);
            this.buttonPanel.Controls.AddRange(new Control[] { this.loadButton, this.saveButton, this.clearButton, this.runButton, this.stopButton, this.loopCheck });
            // Docked controls are laid out from the last added back, so the button panel takes the
            // top edge first and the Fill text box gets the space below it.
            this.Controls.Add(this.scriptBox);
            this.Controls.Add(this.buttonPanel);
            this.Size = new Size(420, 200);
        }

        public string Script
        {
            get { return this.scriptBox.Text; }
        }

        public string[] ScriptLines
        {
            get { return this.scriptBox.Lines; }
        }

        public bool EndlessLoop
        {
            get { return this.loopCheck.Checked; }
        }

        public bool LoadScriptEnabled
        {
            set { this.loadButton.Enabled = value; }
        }

        public bool SaveScriptEnabled
        {
            set { this.saveButton.Enabled = value; }
        }

        public bool ScriptEnabled
        {
            set { this.scriptBox.Enabled = value; }
        }

        public bool ClearScriptEnabled
        {
            set { this.clearButton.Enabled = value; }
        }

        /// <summary>
        /// Shows the run button and the loop box; hidden where nothing runs the script.
        /// </summary>
        public bool RunVisible
        {
            // The chained assignment gives the run button and the loop box the same Visible value;
            // EndlessLoop still returns the box's Checked state while it is hidden.
            set { this.runButton.Visible = this.loopCheck.Visible = value; }
        }

        /// <summary>
        /// Shows the stop button in place of the run button.
        /// </summary>
        public bool IsRunning
        {
            // Setting false shows Run again even after RunVisible hid it; both setters write the
            // run button's Visible flag, and the last call wins.
            set
            {
                this.runButton.Visible = !value;
                this.stopButton.Visible = value;
            }
        }

        private void OnLoadClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // ReadAllText replaces the whole script; if the read throws, the exception
                    // leaves the click handler and the old text stays.
                    this.scriptBox.Text = File.ReadAllText(dialog.FileName);
                }
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = FileFilter, DefaultExt = "txt" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // WriteAllText creates or overwrites the chosen file; DefaultExt adds .txt
                    // when the typed name has no extension.
                    File.WriteAllText(dialog.FileName, this.scriptBox.Text);
                }
            }
        }
    }
}
