/*
 * Wraps a TrackBar that runs from 0 to short.MaxValue, with a label that shows its value. The
 * slider's changes are passed on as this control's ValueChanged, with this control as the sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// A slider from 0 to 32767 with its value shown beside it.
    /// </summary>
    public class NumericTrackBar : UserControl
    {
        private readonly TrackBar trackBar = new TrackBar { Maximum = short.MaxValue, TickStyle = TickStyle.None, Dock = DockStyle.Fill };
        private readonly Label valueLabel = new Label { Text = "0", Width = 48, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleRight };

        public event EventHandler ValueChanged;

        public NumericTrackBar()
        {
            this.trackBar.ValueChanged += (sender, e) =>
            {
                // The label is updated before the handlers run, so they see it current.
                this.valueLabel.Text = this.trackBar.Value.ToString();
                this.ValueChanged?.Invoke(this, e);
            };
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.valueLabel);
            this.Size = new Size(200, this.trackBar.PreferredSize.Height);
        }

        /// <summary>
        /// Values outside the slider's range are clamped to it.
        /// </summary>
        public int Value
        {
            get { return this.trackBar.Value; }
            // Out-of-range values are clamped rather than passed to the TrackBar, which would
            // throw for them. For example, 40000 becomes 32767 and -5 becomes 0.
            set { this.trackBar.Value = Math.Min(Math.Max(value, this.trackBar.Minimum), this.trackBar.Maximum); }
        }
    }
}
