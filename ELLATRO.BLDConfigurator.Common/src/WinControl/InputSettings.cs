using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// Chooses the function of one input from the members of EnumInputOption.
    /// </summary>
    public class InputSettings : UserControl
    {
        private readonly EnumComboBox optionBox = new EnumComboBox { Dock = DockStyle.Fill };
        private Type enumInputOption;

        public event EventHandler InputOptionChanged;

        public InputSettings()
        {
            this.optionBox.SelectedIndexChanged += (sender, e) => this.InputOptionChanged?.Invoke(this, e);
            this.Controls.Add(this.optionBox);
            this.Size = new Size(257, 22);
        }

        /// <summary>
        /// Designer values of an input's change speed; this control shows no speed box.
        /// </summary>
        public double ChangeSpeed { get; set; }

        public double ChangeSpeedMaximum { get; set; }

        public HorizontalAlignment ChangeSpeedTextAlign { get; set; }

        /// <summary>
        /// The enum listed; a new type keeps the chosen number when it has it, else takes the first.
        /// </summary>
        public Type EnumInputOption
        {
            get { return this.enumInputOption; }
            set
            {
                this.enumInputOption = value;
                this.optionBox.Bind(value, this.optionBox.Value);
            }
        }

        /// <summary>
        /// The chosen member of EnumInputOption, boxed.
        /// </summary>
        public object InputOption
        {
            get { return this.optionBox.Value; }
            set { this.optionBox.Value = value; }
        }

        public Color InputOptionBackColor
        {
            get { return this.optionBox.BackColor; }
            set { this.optionBox.BackColor = value; }
        }

    }
}
