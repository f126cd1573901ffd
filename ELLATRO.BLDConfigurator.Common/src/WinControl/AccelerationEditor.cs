namespace ELLATRO.WinControl
{
    /// <summary>
    /// An acceleration in revolutions per second squared.
    /// </summary>
    public class AccelerationEditor : NumberEditor
    {
        public AccelerationEditor()
            : base("rps/s")
        {
        }
    }
}
