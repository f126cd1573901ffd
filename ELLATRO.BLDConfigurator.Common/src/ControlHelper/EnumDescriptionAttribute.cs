using System;

namespace ELLATRO.ControlHelper
{
    /// <summary>
    /// The text shown for an enum member in lists and combo boxes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionAttribute : Attribute
    {
        public EnumDescriptionAttribute(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}
