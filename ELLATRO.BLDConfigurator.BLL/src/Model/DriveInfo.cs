namespace ELLATRO.BLDConfigurator.Model
{
    /// <summary>
    /// One drive model of the catalogue and what it offers.
    /// </summary>
    public class DriveInfo
    {
        public int ModelNumber_NR { get; set; }

        public int SubModelNumber_NR { get; set; }

        public double MaxCurrent_NR { get; set; }

        public int InputCount_NR { get; set; }

        public bool RS485Drive_YN { get; set; }

        public bool HaveRS485AddressSwitch_YN { get; set; }

        public bool HaveAnalogInput_YN { get; set; }

        public bool CANOpenDrive_YN { get; set; }
    }
}
