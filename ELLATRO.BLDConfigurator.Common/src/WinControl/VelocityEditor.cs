namespace ELLATRO.WinControl
{
    /// <summary>
    /// A velocity in revolutions per second.
    /// </summary>
    public class VelocityEditor : NumberEditor
    {
        public VelocityEditor()
            : base("rps")
        {
        }
    }
}
