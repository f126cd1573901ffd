namespace ELLATRO.BLDConfigurator.Model
{
    /// <summary>
    /// One motor of the catalogue: its part number, the drive model it belongs to, and its
    /// electrical data.
    /// </summary>
    public class MotorData
    {
        public string CompanyFlag_CD { get; set; }

        public string PartNumber_CD { get; set; }

        public int ModelNumber_NR { get; set; }

        public double PoleCounts_NR { get; set; }

        public double RatedCurrent_NR { get; set; }

        public double MaxCurrent_NR { get; set; }

        public double SpeedAtMaxCurrent_NR { get; set; }

        public double SpeedAtRatedCurrent_NR { get; set; }

        public double WeakenCurrent_NR { get; set; }

        public double WeakenGain_NR { get; set; }

        public double WeakenIntegGain_NR { get; set; }
    }
}
