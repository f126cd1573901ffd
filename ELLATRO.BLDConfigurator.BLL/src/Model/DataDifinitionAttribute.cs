using System;

namespace ELLATRO.BLDConfigurator.Model
{
    /// <summary>
    /// Marks a parameter that goes on the wire: its size in bytes, and the ratio between the
    /// property's value and the number sent (sent = value / Ratio).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataDifinitionAttribute : Attribute
    {
        public DataDifinitionAttribute(int byteCount, double ratio)
        {
            this.ByteCount = byteCount;
            this.Ratio = ratio;
        }

        public int ByteCount { get; private set; }

        public double Ratio { get; private set; }
    }
}
