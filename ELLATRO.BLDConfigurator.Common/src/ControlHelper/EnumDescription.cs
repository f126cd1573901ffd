/*
 * Turns an enum type into a two-column table for binding to lists, and turns a single enum value
 * into its display text; both read the member's description attribute and fall back to the
 * member's name when it has none.
 */
using System;
using System.Data;
using System.Reflection;

namespace ELLATRO.ControlHelper
{
    /// <summary>
    /// Reads the EnumDescription texts of an enum type.
    /// </summary>
    public static class EnumDescription
    {
        public const string TextColumn = "Text";
        public const string ValueColumn = "Value";

        /// <summary>
        /// One row a member, in declaration order: its description, and its integer as a string.
        /// </summary>
        public static DataTable Enum2Datatable(Type enumType)
        {
            DataTable table = new DataTable(enumType.Name);
            table.Columns.Add(TextColumn, typeof(string));
            table.Columns.Add(ValueColumn, typeof(string));
            // Only public static fields are read, which for an enum are its members; this leaves
            // out the instance field that holds the value.
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // Convert.ToInt64 accepts any underlying integer type, so a member equal to 3 gets
                // the Value "3".
                table.Rows.Add(GetText(field), Convert.ToInt64(field.GetValue(null)).ToString());
            }
            return table;
        }

        public static string GetFieldText(Enum value)
        {
            // GetField returns null when the value is not one named member, such as an undefined
            // number; the value's own ToString text is then returned.
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? value.ToString() : GetText(field);
        }

        private static string GetText(FieldInfo field)
        {
            EnumDescriptionAttribute attribute = (EnumDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescriptionAttribute));
            return attribute == null ? field.Name : attribute.Text;
        }
    }
}
