/*
 * Fills a WinForms ComboBox from a DataTable, giving each row a ComboBoxItem whose Value packs a
 * model number and a sub-model number into one integer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ELLATRO.ControlHelper;

namespace ELLATRO.BLDConfigurator.Common
{
    public class MyComboxHelper
    {
        public static void BindComboBox(ComboBox comboBox, DataTable dataTable, string textField, string modelNumberField, string subModelNumberField, bool includeNullItem, string nullItemText)
        {
            comboBox.Items.Clear();
            // On a null or empty table the box is left empty, with no placeholder even when
            // includeNullItem is true.
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return;
            }

            ComboBoxItem item;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                item = new ComboBoxItem();
                int modelnumber = Convert.ToInt32(dataTable.Rows[i][modelNumberField]);
                int submodelnumber = Convert.ToInt32(dataTable.Rows[i][subModelNumberField]);
                // For example, model 3 with sub-model 7 gives 307. A sub-model of 100 or more
                // would overlap the next model's range.
                item.Value = (modelnumber * 100) + submodelnumber;
                item.Text = dataTable.Rows[i][textField].ToString();
                comboBox.Items.Add(item);
            }

            if (includeNullItem)
            {
                item = new ComboBoxItem();
                item.Value = "0";
                item.Text = nullItemText;

                // The placeholder is inserted after the loop at index 0 so it shows first. Its
                // Value is the string "0", not an int.
                comboBox.Items.Insert(0, item);
            }
        }
    }
}
