using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// A number box with a double Value kept between 0 and its maximum, and an optional unit
    /// caption; the base of the number editors.
    /// </summary>
    public class NumberEditor : UserControl
    {
        protected readonly NumericUpDown upDown = new NumericUpDown();

        public event EventHandler ValueChanged;

        protected NumberEditor(string unit)
        {
            this.upDown.Dock = DockStyle.Fill;
            this.upDown.DecimalPlaces = 2;
            this.upDown.Maximum = uint.MaxValue;
            this.upDown.ValueChanged += (sender, e) => this.ValueChanged?.Invoke(this, e);
            this.Controls.Add(this.upDown);
            if (unit != null)
            {
                this.Controls.Add(new Label { Text = unit, AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleLeft });
            }
            this.Size = new Size(120, this.upDown.PreferredHeight);
        }

        public double Value
        {
            get { return (double)this.upDown.Value; }
            set { this.upDown.Value = Math.Min(Math.Max((decimal)value, this.upDown.Minimum), this.upDown.Maximum); }
        }
    }
}
