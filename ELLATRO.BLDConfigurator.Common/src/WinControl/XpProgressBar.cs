/*
 * Paints a bordered bar whose filled width is Position's share of the range from PositionMin to
 * PositionMax. Only the Position setter repaints, so a new range or colour shows at the next
 * repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// A bar filled in ColorBarCenter by the share of Position between PositionMin and PositionMax.
    /// </summary>
    public class XpProgressBar : Control
    {
        private int position;

        public XpProgressBar()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.PositionMax = 100;
            this.ColorBarCenter = SystemColors.Highlight;
        }

        public Color ColorBarCenter { get; set; }

        public int PositionMin { get; set; }

        public int PositionMax { get; set; }

        public int Position
        {
            get { return this.position; }
            set
            {
                this.position = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A range that is empty or reversed gives share 0 instead of a division by zero.
            // Example: Min 0, Max 100 and Position 25 on a 102-pixel-wide bar give a share of 0.25
            // and a fill of 25 pixels.
            double share = this.PositionMax > this.PositionMin ? (double)(this.Position - this.PositionMin) / (this.PositionMax - this.PositionMin) : 0;
            // The clamp keeps a Position outside the range from drawing past the border or with a
            // negative width.
            int width = (int)((this.Width - 2) * Math.Max(0, Math.Min(1, share)));
            using (Brush brush = new SolidBrush(this.ColorBarCenter))
            {
                e.Graphics.FillRectangle(brush, 1, 1, width, this.Height - 2);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1);
        }
    }
}
