using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ELLATRO.ControlHelper;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// One radio button a row of its DataSource table; the chosen row gives SelectedValue.
    /// </summary>
    public class RadioButtonList : UserControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private readonly List<string> values = new List<string>();
        private int selectedIndex = -1;

        public event EventHandler SelectedIndexChanged;

        public RadioButtonList()
        {
            this.Controls.Add(this.panel);
        }

        /// <summary>
        /// A DataTable; DataBind shows its rows.
        /// </summary>
        public object DataSource { get; set; }

        /// <summary>
        /// The text column; EnumDescription.TextColumn when empty.
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// The value column; EnumDescription.ValueColumn when empty.
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// The text colour of the chosen button; none when empty.
        /// </summary>
        public Color SelectedItemColor { get; set; }

        /// <summary>
        /// Makes one button a row of DataSource, none of them chosen.
        /// </summary>
        public void DataBind()
        {
            string textColumn = string.IsNullOrEmpty(this.DisplayMember) ? EnumDescription.TextColumn : this.DisplayMember;
            string valueColumn = string.IsNullOrEmpty(this.ValueMember) ? EnumDescription.ValueColumn : this.ValueMember;
            this.panel.Controls.Clear();
            this.buttons.Clear();
            this.values.Clear();
            this.selectedIndex = -1;
            foreach (DataRow row in ((DataTable)this.DataSource).Rows)
            {
                RadioButton button = new RadioButton { Text = row[textColumn].ToString(), AutoSize = true };
                button.CheckedChanged += this.OnButtonCheckedChanged;
                this.buttons.Add(button);
                this.values.Add(row[valueColumn].ToString());
                this.panel.Controls.Add(button);
            }
        }

        /// <summary>
        /// The chosen row, -1 for none; a change raises SelectedIndexChanged.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                if (value == this.selectedIndex)
                {
                    return;
                }
                this.selectedIndex = value;
                for (int i = 0; i < this.buttons.Count; i++)
                {
                    this.buttons[i].Checked = i == value;
                    if (!this.SelectedItemColor.IsEmpty)
                    {
                        this.buttons[i].ForeColor = i == value ? this.SelectedItemColor : this.ForeColor;
                    }
                }
                this.SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The value column of the chosen row (null for none); an unknown value chooses none.
        /// </summary>
        public string SelectedValue
        {
            get { return this.selectedIndex < 0 ? null : this.values[this.selectedIndex]; }
            set { this.SelectedIndex = this.values.IndexOf(value); }
        }

        /// <summary>
        /// Chooses the row with this text; an unknown text chooses none.
        /// </summary>
        public string SelectedText
        {
            set { this.SelectedIndex = this.buttons.FindIndex(button => button.Text == value); }
        }

        public void SetItemEnable(int index, bool enabled)
        {
            this.buttons[index].Enabled = enabled;
        }

        public void SetItemVisible(int index, bool visible)
        {
            this.buttons[index].Visible = visible;
        }

        private void OnButtonCheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (button.Checked)
            {
                this.SelectedIndex = this.buttons.IndexOf(button);
            }
        }
    }
}
