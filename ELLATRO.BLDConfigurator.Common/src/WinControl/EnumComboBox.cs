using System;
using System.Data;
using System.Windows.Forms;
using ELLATRO.ControlHelper;

namespace ELLATRO.WinControl
{
    /// <summary>
    /// A drop-down list of the descriptions of an enum's members that gives back the chosen member.
    /// </summary>
    public class EnumComboBox : ComboBox
    {
        private bool binding;

        public EnumComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Lists the members of enumType (none when null) in declaration order, then chooses the
        /// member whose number is that of keep, else the first.
        /// </summary>
        public void Bind(Type enumType, object keep)
        {
            this.binding = true;
            this.Items.Clear();
            if (enumType != null)
            {
                foreach (DataRow row in EnumDescription.Enum2Datatable(enumType).Rows)
                {
                    object member = Enum.ToObject(enumType, Convert.ToInt64(row[EnumDescription.ValueColumn]));
                    this.Items.Add(new ComboBoxItem { Text = (string)row[EnumDescription.TextColumn], Value = member });
                }
            }
            this.binding = false;
            int index = this.FindIndex(item => keep != null && Convert.ToInt64(item.Value) == Convert.ToInt64(keep));
            this.SelectedIndex = index < 0 && this.Items.Count > 0 ? 0 : index;
        }

        /// <summary>
        /// The chosen member (boxed), null for none; a value that is not listed chooses none.
        /// </summary>
        public object Value
        {
            get
            {
                ComboBoxItem item = this.SelectedItem as ComboBoxItem;
                return item == null ? null : item.Value;
            }
            set { this.SelectedIndex = this.FindIndex(item => item.Value.Equals(value)); }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!this.binding)
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        private int FindIndex(Predicate<ComboBoxItem> match)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (match((ComboBoxItem)this.Items[i]))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
