/*
 * Holds every setting of the drive's parameter block as properties marked with DataDifinition,
 * which gives each one's size on the wire and the ratio that scales its value. MotorName takes 54
 * bytes and each of the other 64 properties takes two, which makes 54 + 128 = 182. Adding,
 * removing or resizing a property here changes that total and every later offset. Most ratios are
 * 1, so those values are sent unscaled.
 */
namespace ELLATRO.BLDConfigurator.Model
{
    /// <summary>
    /// The drive's parameter block for firmware up to G: 182 bytes on the wire, in declaration
    /// order.
    /// </summary>
    public class BldDataOld
    {
        /// <summary>
        /// MotorName fills offsets 0 to 53, and it starts as an empty string rather than null.
        /// </summary>
        [DataDifinition(54, 1)]
        public string MotorName { get; set; } = string.Empty;

        /// <summary>
        /// From here on every field is two bytes, so MotorFlag sits at offset 54, CurrentGain at 56
        /// and CurrentIntegGain at 58.
        /// </summary>
        [DataDifinition(2, 1)]
        public int MotorFlag { get; set; }

        [DataDifinition(2, 1)]
        public int CurrentGain { get; set; }

        [DataDifinition(2, 1)]
        public int CurrentIntegGain { get; set; }

        [DataDifinition(2, 1)]
        public int VelocityModeGain { get; set; }

        [DataDifinition(2, 1)]
        public int VelocityModeIntegGain { get; set; }

        [DataDifinition(2, 1)]
        public int VelocityFeedfwd { get; set; }

        [DataDifinition(2, 1)]
        public int OutputPolarity { get; set; }

        [DataDifinition(2, 1)]
        public int CurrentClipingGain { get; set; }

        [DataDifinition(2, 1)]
        public double MaxAccel { get; set; }

        [DataDifinition(2, 1)]
        public int ControlMode { get; set; }

        [DataDifinition(2, 1)]
        public double AnalogFilterFrequency { get; set; }

        [DataDifinition(2, 1)]
        public double MaxCurrent { get; set; }

        [DataDifinition(2, 1)]
        public double PeakCurrent { get; set; }

        [DataDifinition(2, 1)]
        public double JogVelocity { get; set; }

        [DataDifinition(2, 1)]
        public double JogAccel { get; set; }

        [DataDifinition(2, 1)]
        public double JogDecel { get; set; }

        /// <summary>
        /// PoleCount is an int here, while the catalogue's MotorData keeps PoleCounts_NR as a
        /// double.
        /// </summary>
        [DataDifinition(2, 1)]
        public int PoleCount { get; set; }

        [DataDifinition(2, 1)]
        public int CurrentFliterFrequency { get; set; }

        [DataDifinition(2, 1)]
        public int CurrentFilterGain { get; set; }

        [DataDifinition(2, 1)]
        public uint Protocol { get; set; }

        [DataDifinition(2, 1)]
        public int OutputOption1 { get; set; }

        [DataDifinition(2, 1)]
        public int OutputOption2 { get; set; }

        [DataDifinition(2, 1)]
        public int CurrentSetFlag { get; set; }

        /// <summary>
        /// The eight velocity settings take 16 bytes together, each at ratio 1.
        /// </summary>
        [DataDifinition(2, 1)]
        public double VelocitySetting1 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting2 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting3 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting4 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting5 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting6 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting7 { get; set; }

        [DataDifinition(2, 1)]
        public double VelocitySetting8 { get; set; }

        [DataDifinition(2, 1)]
        public double AnalogVelocityScale { get; set; }

        [DataDifinition(2, 1)]
        public int TarchOutCount { get; set; }

        [DataDifinition(2, 1)]
        public double VelocityErrorRange { get; set; }

        /// <summary>
        /// Although Group is a byte, it takes two bytes on the wire.
        /// </summary>
        [DataDifinition(2, 1)]
        public byte Group { get; set; }

        /// <summary>
        /// Ratio 0.01 scales up, so a value of 1.5 is sent as 1.5 / 0.01 = 150.
        /// </summary>
        [DataDifinition(2, 0.01)]
        public double AnalogVelocityOffset { get; set; }

        /// <summary>
        /// This uses the same scaling as the offset above, so 0.25 goes out as 25.
        /// </summary>
        [DataDifinition(2, 0.01)]
        public double AnalogVelocityDeadband { get; set; }

        [DataDifinition(2, 1)]
        public double MotorRatedCurrent { get; set; }

        [DataDifinition(2, 1)]
        public double MotorMaxCurrent { get; set; }

        [DataDifinition(2, 1)]
        public double MotorRatedSpeed { get; set; }

        [DataDifinition(2, 1)]
        public double MotorMaxSpeed { get; set; }

        /// <summary>
        /// Ratio 240 scales down, so a value of 2400 is sent as 2400 / 240 = 10.
        /// </summary>
        [DataDifinition(2, 240)]
        public int WaveSpeed { get; set; }

        /// <summary>
        /// These three weaken settings are ints here, while MotorData holds the matching catalogue
        /// values as doubles.
        /// </summary>
        [DataDifinition(2, 1)]
        public int MotorWeakenCurrent { get; set; }

        [DataDifinition(2, 1)]
        public int MotorWeakenGain { get; set; }

        [DataDifinition(2, 1)]
        public int MotorWeakenIntegGain { get; set; }

        [DataDifinition(2, 1)]
        public uint WindWiring { get; set; }

        /// <summary>
        /// The six clockwise Hall angles, six counter-clockwise angles and six Hall sectors are the
        /// last 18 fields, 36 bytes in all.
        /// </summary>
        [DataDifinition(2, 1)]
        public uint HallAngleCW1 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCW2 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCW3 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCW4 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCW5 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCW6 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCCW1 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCCW2 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCCW3 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCCW4 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCCW5 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallAngleCCW6 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallSector1 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallSector2 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallSector3 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallSector4 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallSector5 { get; set; }

        [DataDifinition(2, 1)]
        public uint HallSector6 { get; set; }
    }
}
