namespace ELLATRO.WinControl
{
    /// <summary>
    /// A number box whose Value stays within 0..Maximum, shown in decimal or hexadecimal.
    /// </summary>
    public class MyNumericUpDown : NumberEditor
    {
        public MyNumericUpDown()
            : base(null)
        {
        }

        /// <summary>
        /// Lowering the maximum below the value lowers the value to it.
        /// </summary>
        public double Maximum
        {
            get { return (double)this.upDown.Maximum; }
            set { this.upDown.Maximum = (decimal)value; }
        }

        public bool Hexadecimal
        {
            get { return this.upDown.Hexadecimal; }
            set { this.upDown.Hexadecimal = value; }
        }

        /// <summary>
        /// Digits shown after the point (2 unless set).
        /// </summary>
        public int DecimalPlaces
        {
            get { return this.upDown.DecimalPlaces; }
            set { this.upDown.DecimalPlaces = value; }
        }
    }
}
