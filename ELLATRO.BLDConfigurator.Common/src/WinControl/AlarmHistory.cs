using System;
using System.Drawing;
using System.Windows.Forms;
using ELLATRO.ControlHelper;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// Lists the fault codes of the history, newest first, each with its description.
    /// </summary>
    public class AlarmHistory : UserControl
    {
        private readonly ListView listView = new ListView { Name = "alarmHistoryList", View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable, Dock = DockStyle.Fill };
        private byte[] alarmCodeHistory = new byte[0];
        private Type enumAlarmDescription;
        private Color alarmItemColor = Color.OrangeRed;

        public AlarmHistory()
        {
            this.listView.Columns.Add("No.", 40);
            this.listView.Columns.Add("Fault", 150);
            this.Controls.Add(this.listView);
        }

        public byte[] AlarmCodeHistory
        {
            get { return this.alarmCodeHistory; }
            set
            {
                this.alarmCodeHistory = value;
                this.Fill();
            }
        }

        /// <summary>
        /// The back colour of the first (current) entry.
        /// </summary>
        public Color AlarmItemColor
        {
            set
            {
                this.alarmItemColor = value;
                this.Fill();
            }
        }

        /// <summary>
        /// The width of the description column.
        /// </summary>
        public int AlarmTextWidth
        {
            set { this.listView.Columns[1].Width = value; }
        }

        /// <summary>
        /// The enum whose member values are the codes; null, or a code it lacks, shows the number.
        /// </summary>
        public Type EnumAlarmDescription
        {
            get { return this.enumAlarmDescription; }
            set
            {
                this.enumAlarmDescription = value;
                this.Fill();
            }
        }

        private void Fill()
        {
            this.listView.Items.Clear();
            for (int i = 0; i < this.alarmCodeHistory.Length; i++)
            {
                byte code = this.alarmCodeHistory[i];
                string text = this.enumAlarmDescription == null ? code.ToString() : EnumDescription.GetFieldText((Enum)Enum.ToObject(this.enumAlarmDescription, code));
                ListViewItem item = this.listView.Items.Add((i + 1).ToString());
                item.SubItems.Add(text);
                if (i == 0)
                {
                    item.BackColor = this.alarmItemColor;
                }
            }
        }
    }
}
