/*
 * Fills combo boxes with ComboBoxItem entries, built either from an enum's description table or
 * from two columns of a DataTable. It also selects the first entry whose value string or text
 * equals a given string. Both bind methods clear the items first, and the selectors leave the
 * selection as it was when nothing matches.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ELLATRO.ControlHelper
{
    /// <summary>
    /// Fills combo boxes with ComboBoxItems and selects them by value or text.
    /// </summary>
    public static class ComboBoxHelper
    {
        /// <summary>
        /// One item a member of the enum: its description, and its integer as the value.
        /// </summary>
        public static void BindComboBox(ComboBox comboBox, Type enumType)
        {
            comboBox.Items.Clear();
            foreach (DataRow row in EnumDescription.Enum2Datatable(enumType).Rows)
            {
                // The value is stored as an int, so ShowDefaultValue matches it by its decimal
                // string, e.g. "3".
                comboBox.Items.Add(new ComboBoxItem { Text = (string)row[EnumDescription.TextColumn], Value = Convert.ToInt32(row[EnumDescription.ValueColumn]) });
            }
        }

        public static void BindComboBox(ComboBox comboBox, DataTable dataTable, string textField, string valueField)
        {
            comboBox.Items.Clear();
            // The items are already cleared, so a null table leaves the box empty.
            if (dataTable == null)
            {
                return;
            }
            foreach (DataRow row in dataTable.Rows)
            {
                // Value keeps the cell's own object. ShowDefaultValue compares it by its ToString
                // text.
                comboBox.Items.Add(new ComboBoxItem { Text = row[textField].ToString(), Value = row[valueField] });
            }
        }

        public static void ShowDefaultValue(ComboBox comboBox, string value)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                // Entries that are not ComboBoxItem are skipped, as are those with a null Value.
                ComboBoxItem item = comboBox.Items[i] as ComboBoxItem;
                if (item != null && item.Value != null && item.Value.ToString() == value)
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
            }
        }

        public static void ShowDefaultText(ComboBox comboBox, string text)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                ComboBoxItem item = comboBox.Items[i] as ComboBoxItem;
                if (item != null && item.Text == text)
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
