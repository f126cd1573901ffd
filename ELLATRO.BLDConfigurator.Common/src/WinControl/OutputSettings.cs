using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// Chooses the function of one output, and its tach pulses or brake times where shown.
    /// </summary>
    public class OutputSettings : UserControl
    {
        private readonly EnumComboBox optionBox = new EnumComboBox { Dock = DockStyle.Fill };
        private readonly EnumComboBox tachOutBox = new EnumComboBox { Width = 160, Dock = DockStyle.Right, Visible = false };
        private readonly NumericUpDown brakeDelayBox = new NumericUpDown { Maximum = ushort.MaxValue, Width = 80, Dock = DockStyle.Right, Visible = false };
        private readonly NumericUpDown brakeEngageBox = new NumericUpDown { Maximum = ushort.MaxValue, Width = 80, Dock = DockStyle.Right, Visible = false };
        private object outputOption;
        private object tachOutOption;

        /// <summary>
        /// Raised only when OutputOption gets a value not equal to the one it had.
        /// </summary>
        public event EventHandler OutputOptionChanged;

        /// <summary>
        /// Raised only when TachOutOption gets a value not equal to the one it had.
        /// </summary>
        public event EventHandler TachOutOptionChanged;

        public OutputSettings()
        {
            this.optionBox.SelectedIndexChanged += (sender, e) => this.OnOptionSelected();
            this.tachOutBox.SelectedIndexChanged += (sender, e) => this.OnTachOutSelected();
            this.Controls.AddRange(new Control[] { this.optionBox, this.tachOutBox, this.brakeDelayBox, this.brakeEngageBox });
            this.Size = new Size(417, 23);
        }

        public int BrakeDelay
        {
            get { return (int)this.brakeDelayBox.Value; }
            set { this.brakeDelayBox.Value = value; }
        }

        public int BrakeEngage
        {
            get { return (int)this.brakeEngageBox.Value; }
            set { this.brakeEngageBox.Value = value; }
        }

        /// <summary>
        /// Designer value; this control does not use it.
        /// </summary>
        public int MotionCounts { get; set; }

        /// <summary>
        /// The enum of the output functions; the chosen number is kept when listed, else the first.
        /// </summary>
        public Type EnumOutputOption
        {
            set
            {
                this.optionBox.Bind(value, this.outputOption);
                this.OnOptionSelected();
            }
        }

        /// <summary>
        /// The enum of the tach pulse counts; the chosen number is kept when listed, else the first.
        /// </summary>
        public Type EnumTachOutOption
        {
            set
            {
                this.tachOutBox.Bind(value, this.tachOutOption);
                this.OnTachOutSelected();
            }
        }

        /// <summary>
        /// The chosen output function: the very object last given or chosen.
        /// </summary>
        public object OutputOption
        {
            get { return this.outputOption; }
            set
            {
                bool changed = !object.Equals(value, this.outputOption);
                this.outputOption = value;
                this.optionBox.Value = value;
                if (changed)
                {
                    this.OutputOptionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The chosen tach pulse count: the very object last given or chosen, so that a caller's
        /// reference comparison finds it unchanged.
        /// </summary>
        public object TachOutOption
        {
            get { return this.tachOutOption; }
            set
            {
                bool changed = !object.Equals(value, this.tachOutOption);
                this.tachOutOption = value;
                this.tachOutBox.Value = value;
                if (changed)
                {
                    this.TachOutOptionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool TachOutVisible
        {
            set { this.tachOutBox.Visible = value; }
        }

        public bool BrakeOutVisible
        {
            set { this.brakeDelayBox.Visible = this.brakeEngageBox.Visible = value; }
        }

        public Color OutputOptionBackColor
        {
            set { this.optionBox.BackColor = value; }
        }

        private void OnOptionSelected()
        {
            object value = this.optionBox.Value;
            if (value != null && !object.Equals(value, this.outputOption))
            {
                this.outputOption = value;
                this.OutputOptionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnTachOutSelected()
        {
            object value = this.tachOutBox.Value;
            if (value != null && !object.Equals(value, this.tachOutOption))
            {
                this.tachOutOption = value;
                this.TachOutOptionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
