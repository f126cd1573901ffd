/*
 * Draws coloured lights with captions, one for each member of the enum given to EnumStatusList,
 * filling each column from top to bottom before starting the next. Setting EnumStatusList rebuilds
 * the captions and colours as two parallel lists, with every light silver. SetStatus then
 * recolours one light by index. Each change invalidates the control so that OnPaint redraws from
 * the lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ELLATRO.ControlHelper;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// One light with its caption a member of EnumStatusList, in columns from top to bottom.
    /// </summary>
    public class StatusList : Control
    {
        /// <summary>
        /// Indexed by the numeric StatusColor value, so this order must match the enum: Silver 0,
        /// Green 1, Yellow 2.
        /// </summary>
        private static readonly Color[] LightColors = { Color.Silver, Color.LimeGreen, Color.Gold };
        private readonly List<string> captions = new List<string>();
        private readonly List<StatusColor> colors = new List<StatusColor>();

        public StatusList()
        {
            // ResizeRedraw is needed because the column layout in OnPaint depends on both width
            // and height.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public enum StatusColor
        {
            Silver,
            Green,
            Yellow
        }

        /// <summary>
        /// The number of lights.
        /// </summary>
        public int Count
        {
            get { return this.captions.Count; }
        }

        /// <summary>
        /// Makes one silver light a member, captioned with its description.
        /// </summary>
        public Type EnumStatusList
        {
            set
            {
                this.captions.Clear();
                this.colors.Clear();
                foreach (DataRow row in EnumDescription.Enum2Datatable(value).Rows)
                {
                    this.captions.Add((string)row[EnumDescription.TextColumn]);
                    this.colors.Add(StatusColor.Silver);
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Colours one light; an index out of range is ignored.
        /// </summary>
        public void SetStatus(int index, StatusColor color)
        {
            if (index < 0 || index >= this.Count)
            {
                return;
            }
            this.colors[index] = color;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = this.Font.Height;
            int rowHeight = size + 6;
            // Rows per column is how many rows of font height plus 6 fit in the height, at least
            // 1. The column count is Count divided by rows, rounded up, and the width is split
            // evenly among the columns. Example: 7 lights, a 16-pixel font and a 60-pixel height
            // give rowHeight 22, rows 2 and 4 columns, so light 5 goes in column 2, row 1. With no
            // lights the divisor stays 1 and nothing is drawn.
            int rows = Math.Max(1, this.Height / rowHeight);
            int columnWidth = this.Width / Math.Max(1, (this.Count + rows - 1) / rows);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < this.Count; i++)
            {
                int x = i / rows * columnWidth + 2;
                int y = i % rows * rowHeight + 3;
                using (Brush brush = new SolidBrush(LightColors[(int)this.colors[i]]))
                {
                    e.Graphics.FillEllipse(brush, x, y, size, size);
                }
                e.Graphics.DrawEllipse(Pens.Gray, x, y, size, size);
                TextRenderer.DrawText(e.Graphics, this.captions[i], this.Font, new Point(x + size + 4, y), this.ForeColor);
            }
        }
    }
}
