namespace ELLATRO.ControlHelper
{
    /// <summary>
    /// A combo box entry: the text shown and the value behind it.
    /// </summary>
    public class ComboBoxItem
    {
        public object Value { get; set; }

        public string Text { get; set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
