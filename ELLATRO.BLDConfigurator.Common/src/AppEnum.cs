/*
 * Defines the enumerations the configurator uses for drive settings, status words and protocol
 * characters, with most members tagged by an EnumDescription text. Several enums hold bit
 * positions rather than masks (alarms, drive status, input and output status). Others hold the
 * numeric code of a setting (baud rates, input and output functions). The RS-485 address and group
 * enums hold character codes. The per-input option enums reuse the function codes of the
 * inputoption list at the end, so the two must stay in step.
 */
using System.Windows.Forms;
using ELLATRO.ControlHelper;
namespace ELLATRO.BLDConfigurator.Common
{
    /// <summary>
    /// Serves only as an outer name for the nested enums below; it has no members of its own to
    /// create or set.
    /// </summary>
    public class AppEnum
    {
        /// <summary>
        /// Values start at 1, so 0, the default of an unset ControlMode, matches no member and
        /// Enum.IsDefined rejects it. The two velocity descriptions end with a space, which is part
        /// of the text if it is ever compared.
        /// </summary>
        public enum ControlMode
        {
            [EnumDescription("Velocity(SCL) ")]
            SCLVelocity = 1,

            [EnumDescription("Velocity(Modbus) ")]
            ModbusVelocity = 2,

            [EnumDescription("IO Control(SCL)")]
            SCLIOMode = 3,

            [EnumDescription("IO Control(Modbus)")]
            ModbusIOMode = 4
        }

        /// <summary>
        /// Here 0 selects the loop, so an unset value reads as WithCurLoop.
        /// </summary>
        public enum CurrentControlLoop
        {
            [EnumDescription("With Current Control Loop")]
            WithCurLoop = 0,

            [EnumDescription("Without Current Control Loop")]
            WithoutCurLoop = 1
        }

        /// <summary>
        /// Each value is the character code of the single character in its description, so casting
        /// a member to char gives that address character; for example, add10 = 0x3A gives ':'. The
        /// 32 addresses run from 0x30 to 0x40 for add0 to add16, then wrap to 0x21 to 0x2F for
        /// add17 to add31. Sorting by value therefore puts add17 to add31 ahead of add0, not in
        /// address order. The value 0 matches no member.
        /// </summary>
        public enum RS485Address
        {
            [EnumDescription("0")]
            add0 = 0x30,//48

            [EnumDescription("1")]
            add1 = 0x31,//49

            [EnumDescription("2")]
            add2 = 0x32,

            [EnumDescription("3")]
            add3 = 0x33,

            [EnumDescription("4")]
            add4 = 0x34,

            [EnumDescription("5")]
            add5 = 0x35,

            [EnumDescription("6")]
            add6 = 0x36,

            [EnumDescription("7")]
            add7 = 0x37,

            [EnumDescription("8")]
            add8 = 0x38,

            [EnumDescription("9")]
            add9 = 0x39,

            [EnumDescription(":")]
            add10 = 0x3A,

            [EnumDescription(";")]
            add11 = 0x3B,

            [EnumDescription("<")]
            add12 = 0x3C,

            [EnumDescription("=")]
            add13 = 0x3D,

            [EnumDescription(">")]
            add14 = 0x3E,

            [EnumDescription("?")]
            add15 = 0x3F,

            [EnumDescription("@")]
            add16 = 0x40,

            /// <summary>
            /// Numbering drops below 0x30 here: add17 takes 0x21, and each later address adds one,
            /// up to add31 at 0x2F, just under add0.
            /// </summary>
            [EnumDescription("!")]
            add17 = 0x21,//33

            [EnumDescription("\"")]
            add18 = 0x22,

            [EnumDescription("#")]
            add19 = 0x23,

            [EnumDescription("$")]
            add20 = 0x24,

            [EnumDescription("%")]
            add21 = 0x25,

            [EnumDescription("&")]
            add22 = 0x26,

            [EnumDescription("'")]
            add23 = 0x27,

            [EnumDescription("(")]
            add24 = 0x28,

            [EnumDescription(")")]
            add25 = 0x29,

            [EnumDescription("*")]
            add26 = 0x2A,

            [EnumDescription("+")]
            add27 = 0x2B,

            [EnumDescription(",")]
            add28 = 0x2C,

            [EnumDescription("-")]
            add29 = 0x2D,

            [EnumDescription(".")]
            add30 = 0x2E,

            [EnumDescription("/")]
            add31 = 0x2F,
        }

        /// <summary>
        /// Values are the lowercase letter codes 0x61 ('a') to 0x7A ('z'), one for each of the 26
        /// groups. They all lie above every RS485Address code (0x21 to 0x40), so a group character
        /// never equals an address character.
        /// </summary>
        public enum RS485Group
        {
            //In HEX
            [EnumDescription("a")]
            gpa = 0x61,//97

            [EnumDescription("b")]
            gpb = 0x62,

            [EnumDescription("c")]
            gpc = 0x63,

            [EnumDescription("d")]
            gpd = 0x64,

            [EnumDescription("e")]
            gpe = 0x65,

            [EnumDescription("f")]
            gpf = 0x66,

            [EnumDescription("g")]
            gpg = 0x67,

            [EnumDescription("h")]
            gph = 0x68,

            [EnumDescription("i")]
            gpi = 0x69,

            [EnumDescription("j")]
            gpj = 0x6A,

            [EnumDescription("k")]
            gpk = 0x6B,

            [EnumDescription("l")]
            gpl = 0x6C,

            [EnumDescription("m")]
            gpm = 0x6D,

            [EnumDescription("n")]
            gpn = 0x6E,

            [EnumDescription("o")]
            gpo = 0x6F,


            [EnumDescription("p")]
            gpp = 0x70,


            [EnumDescription("q")]
            gpq = 0x71,

            [EnumDescription("r")]
            gpr = 0x72,

            [EnumDescription("s")]
            gps = 0x73,

            [EnumDescription("t")]
            gpt = 0x74,

            [EnumDescription("u")]
            gpu = 0x75,

            [EnumDescription("v")]
            gpv = 0x76,

            [EnumDescription("w")]
            gpw = 0x77,

            [EnumDescription("x")]
            gpx = 0x78,

            [EnumDescription("y")]
            gpy = 0x79,

            [EnumDescription("z")]
            gpz = 0x7A,
        }

        /// <summary>
        /// The two values are not 0 and 1: a cast gives 200 for SquareWave and 4 for SineWave, so a
        /// stored number must be one of these two for Enum.IsDefined to accept it.
        /// </summary>
        public enum WaveSpeed
        {
            [EnumDescription("Square Wave")]
            SquareWave = 200,
            [EnumDescription("Sine Wave")]
            SineWave = 4
        }

        /// <summary>
        /// Values are selector codes 1 to 5, not bit rates; the rate appears only in the
        /// description, so BR9600 casts to 1, not 9600.
        /// </summary>
        public enum BaudRate
        {
            [EnumDescription("9600")]
            BR9600 = 1,

            [EnumDescription("19200")]
            BR19200 = 2,

            [EnumDescription("38400")]
            BR38400 = 3,

            [EnumDescription("57600")]
            BR57600 = 4,

            [EnumDescription("115200")]
            BR115200 = 5
        }

        /// <summary>
        /// Codes 1 to 8 run from fastest to slowest. The member names do not spell the rate (BR200
        /// is described as 250 Kbps, BR1 as 12.5 Kbps), so the rate must be read from the
        /// description.
        /// </summary>
        public enum CANOpenBaudRate
        {
            [EnumDescription("1 Mbps")]
            BR1000 = 1,

            [EnumDescription("800 Kbps")]
            BR800 = 2,

            [EnumDescription("500 Kbps")]
            BR500 = 3,

            [EnumDescription("250 Kbps")]
            BR200 = 4,

            [EnumDescription("125 Kbps")]
            BR100 = 5,

            [EnumDescription("50 Kbps")]
            BR50 = 6,

            [EnumDescription("20 Kbps")]
            BR12 = 7,

            [EnumDescription("12.5 Kbps")]
            BR1 = 8
        }

        /// <summary>
        /// Each TarchOutPulseForPoleCounts enum, numbered N from 1 to 7, lists exactly the divisors
        /// of 6 × N, and each member's value equals its pulses per revolution. Here N = 1 gives the
        /// divisors of 6: 1, 2, 3 and 6.
        /// </summary>
        public enum TarchOutPulseForPoleCounts1
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6
        }

        /// <summary>
        /// N = 2 gives the divisors of 12, adding 4 and 12 to the set of the first enum.
        /// </summary>
        public enum TarchOutPulseForPoleCounts2
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("4 pulses/rev")]
            PulsesPR4 = 4,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6,
            [EnumDescription("12 pulses/rev")]
            PulsesPR12 = 12
        }

        /// <summary>
        /// N = 3 gives the divisors of 18, so 9 and 18 appear but 4 does not.
        /// </summary>
        public enum TarchOutPulseForPoleCounts3
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6,
            [EnumDescription("9 pulses/rev")]
            PulsesPR9 = 9,
            [EnumDescription("18 pulses/rev")]
            PulsesPR18 = 18
        }

        /// <summary>
        /// N = 4 gives the divisors of 24: eight members, the largest being 24.
        /// </summary>
        public enum TarchOutPulseForPoleCounts4
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("4 pulses/rev")]
            PulsesPR4 = 4,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6,
            [EnumDescription("8 pulses/rev")]
            PulsesPR8 = 8,
            [EnumDescription("12 pulses/rev")]
            PulsesPR12 = 12,
            [EnumDescription("24 pulses/rev")]
            PulsesPR24 = 24
        }

        /// <summary>
        /// N = 5 gives the divisors of 30; 5, 10, 15 and 30 join the 1, 2, 3 and 6 that every enum
        /// in this series shares.
        /// </summary>
        public enum TarchOutPulseForPoleCounts5
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("5 pulses/rev")]
            PulsesPR5 = 5,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6,
            [EnumDescription("10 pulses/rev")]
            PulsesPR10 = 10,
            [EnumDescription("15 pulses/rev")]
            PulsesPR15 = 15,
            [EnumDescription("30 pulses/rev")]
            PulsesPR30 = 30
        }

        /// <summary>
        /// N = 6 gives the divisors of 36: nine members, the most in the series.
        /// </summary>
        public enum TarchOutPulseForPoleCounts6
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("4 pulses/rev")]
            PulsesPR4 = 4,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6,
            [EnumDescription("9 pulses/rev")]
            PulsesPR9 = 9,
            [EnumDescription("12 pulses/rev")]
            PulsesPR12 = 12,
            [EnumDescription("18 pulses/rev")]
            PulsesPR18 = 18,
            [EnumDescription("36 pulses/rev")]
            PulsesPR36 = 36
        }

        /// <summary>
        /// N = 7 gives the divisors of 42. Since 7 is prime, the set is 1, 2, 3 and 6 plus each of
        /// them times 7.
        /// </summary>
        public enum TarchOutPulseForPoleCounts7
        {
            [EnumDescription("1 pulses/rev")]
            PulsesPR1 = 1,
            [EnumDescription("2 pulses/rev")]
            PulsesPR2 = 2,
            [EnumDescription("3 pulses/rev")]
            PulsesPR3 = 3,
            [EnumDescription("6 pulses/rev")]
            PulsesPR6 = 6,
            [EnumDescription("7 pulses/rev")]
            PulsesPR7 = 7,
            [EnumDescription("14 pulses/rev")]
            PulsesPR14 = 14,
            [EnumDescription("21 pulses/rev")]
            PulsesPR21 = 21,
            [EnumDescription("42 pulses/rev")]
            PulsesPR42 = 42
        }

        /// <summary>
        /// Output modes set with the TOQ command; the baud-rate probe leaves the drive in normal
        /// output.
        /// </summary>
        public enum TOQSetting
        {
            /// <summary>
            /// Zero is also the default of the type, so an unset TOQSetting reads as NormalOutput.
            /// </summary>
            NormalOutput = 0
        }

        /// <summary>
        /// The first member is 0, so an unset CompanyFlag takes it.
        /// </summary>
        public enum CompanyFlag
        {
            ELLATRO = 0,
            AMP = 1
        }

        /// <summary>
        /// Values are device codes, not a 0-based count. A numeric code outside these three still
        /// casts to DriveModel, but Enum.IsDefined rejects it and ToString prints it as a number.
        /// </summary>
        public enum DriveModel
        {
            [EnumDescription("BLD10")]
            BLD10 = 0x8C, //140

            [EnumDescription("BLD05")]
            BLD05 = 0x8B,//139

             [EnumDescription("BLD10-N")]
             NewBLD10 = 0xBF,//191
        }

        /// <summary>
        /// Each value is a bit position in the alarm word, not its mask; the mask is 1 &lt;&lt;
        /// value, so OverCurrent = 4 gives 0x10. To test a code, shift the word right by the value
        /// and check bit 0. The 12 codes cover bits 0 to 11, so the word needs at least 12 bits.
        /// </summary>
        public enum AlarmCode
        {
            [EnumDescription("Over Temp")]
            DriveOvertemp = 0,//Drive Overtemp	0x01
            [EnumDescription("Internal Voltage")]
            InternalVoltage = 1,//Internal Voltage	0x02
            [EnumDescription("Over Voltage")]
            OverVoltage = 2,//Over Voltage	0x04
            [EnumDescription("Under Voltage")]
            UnderVoltage = 3,//Under Voltage	0x08
            [EnumDescription("Over Current")]
            OverCurrent = 4,//Over Current	0x10
            [EnumDescription("Open Winding")]
            OpenWinding = 5,//Open Winding	0x20
            [EnumDescription("Bad Encoder")]
            BadEncoder = 6,//Bad Encoder	0x40
            [EnumDescription("Communication")]
            Communication = 7,//Communication	0x80
            //----------------------------------------------------------------
            [EnumDescription("Flash Memory")]
            FlashMemory = 8,//Flash Memory     //0x0100
            [EnumDescription("Drive Disabled")]
            DriveDisabled = 9,//Drive Disabled  //0x0200
            [EnumDescription("Over Load")]
            CurrentLimited = 10,//Current Limited //0x0400
            [EnumDescription("NV Memory Error")]
            NVMemoryError = 11//NV Memory Error  //0x0800
        }

        /// <summary>
        /// Uses the same scheme as AlarmCode, with bit positions 0 to 4 of the status word; for
        /// example, Moving = 2 tests mask 0x0004.
        /// </summary>
        public enum DriveStatus
        {
            [EnumDescription("Motor Enabled")]
            MotorEnabled = 0,//Motor Enabled       //0x0001
            [EnumDescription("Fault")]
            Fault = 1,//Fault                //0x0002
            [EnumDescription("Moving")]
            Moving = 2,//Moving               //0x0004
            [EnumDescription("Stopping")]
            Stopping = 3,//Stopping             //0x0008
            [EnumDescription("Warning")]
            Warning = 4//Warning              //0x0010
        }

        /// <summary>
        /// Bit positions 0 to 7 of the input status, one for each input from X1 to X8. The X number
        /// in a description is the value plus one, so StopMoving = 4 is X5.
        /// </summary>
        public enum InputStatus
        {
            [EnumDescription("X1(Direction)")]
            Direction = 0,

            [EnumDescription("X2(Stop Mode)")]
            StopMode = 1,

            [EnumDescription("X3(En/Disable)")]
            EnDisable = 2,

            [EnumDescription("X4(GP/Ana In)")]
            SpeedSetting = 3,

            [EnumDescription("X5(Stop Moving)")]
            StopMoving = 4,

            [EnumDescription("X6(M0)")]
            M0 = 5,

            [EnumDescription("X7(M1)")]
            M1 = 6,

            [EnumDescription("X8(M2)")]
            M2 = 7
        }

        /// <summary>
        /// Each InputoptionX enum pairs NotUsed (0) with the one function its input can take. That
        /// function's value is the code of the matching inputoption member at the end; for example,
        /// Direction = 0x01 equals FWD1. No input offers codes 2 and 9 (REV2 and EXT_ERROR9).
        /// </summary>
        public enum InputoptionX1
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,

            [EnumDescription("Change Direction(FWD/REV)")]
            Direction = 0x01
        }

        public enum InputoptionX2
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x03 equals STOP_MODE3.
            /// </summary>
            [EnumDescription("Change Stop Mode")]
            StopMode = 0x03
        }

        public enum InputoptionX3
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x04 equals ENABLE4.
            /// </summary>
            [EnumDescription("Enable/Disable")]
            EnableOrDisable = 0x04
        }

        public enum InputoptionX4
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x05 equals SPEED_SET5.
            /// </summary>
            [EnumDescription("Analog Input Select")]
            SpeedSet = 0x05
        }

        /// <summary>
        /// Holds only NotUsed, so an input bound to this enum can only be left unused.
        /// </summary>
        public enum InputoptionX4_BLDH
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00
        }

        public enum InputoptionX5
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x0a is 10, which equals STOP10; it is the only input function code above 8.
            /// </summary>
            [EnumDescription("Stop Moving")]
            StopMoving = 0x0a
        }

        /// <summary>
        /// Here 0 is a real choice, Stop Moving When Open, while in InputoptionX5 the same 0 means
        /// Not Used. A stored raw value can therefore only be read once it is known which of the
        /// two enums applies. The two values pick the input's open or closed sense rather than a
        /// function code.
        /// </summary>
        public enum InputoptionX5_ThanHFirmware
        {
            [EnumDescription("Stop Moving When Open")]
            StopMovingWhenOpen = 0x00,
            [EnumDescription("Stop Moving When Closed")]
            StopMovingWhenClosed = 0x01,
        }

        public enum InputoptionX6
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x06 equals M06.
            /// </summary>
            [EnumDescription("Velocity Switch 0 ")]
            M0 = 0x06
        }

        public enum InputoptionX7
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x07 equals M17.
            /// </summary>
            [EnumDescription("Velocity Switch 1 ")]
            M1 = 0x07
        }

        public enum InputoptionX8
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            /// <summary>
            /// 0x08 equals M28.
            /// </summary>
            [EnumDescription("Velocity Switch 2 ")]
            M2 = 0x08
        }

        /// <summary>
        /// Bit positions of the two outputs: Y1 is bit 0 and Y2 is bit 1.
        /// </summary>
        public enum OutStatus
        {
            [EnumDescription("Y1")]
            Y1 = 0,

            [EnumDescription("Y2")]
            Y2 = 1
        }

        /// <summary>
        /// Function codes 0 to 7 with no gaps, so any value in that range is a defined member.
        /// </summary>
        public enum OutputOption
        {
            [EnumDescription("Not Used")]
            NotUsed = 0x00,
            [EnumDescription("Active When Fault Output")]
            Fault = 0x01,
            [EnumDescription("Active When Tach Out")]
            TachOut = 0x02,
            [EnumDescription("Active When Moving Completed")]
            ActivedWhenMoving = 0x03,
            [EnumDescription("Active When Velocity Reached")]
            ActivedWhenVelReached = 0x04,
            [EnumDescription("Active When Overload Fault ")]
            ActivedWhenOverloadFault = 0x05,
            [EnumDescription("Active When Warning Exist ")]
            ActivedWhenHaveWarnings = 0x06,
            [EnumDescription("Active When Torque Reached ")]
            ActivedWhenTorqueReached = 0x07
        }

        /// <summary>
        /// Declared order differs from value order. OutHighLevel is 0, so an unset polarity reads
        /// as Opened When Active, while OutLowLevel at 1 means closed when active.
        /// </summary>
        public enum OutputPolarity
        {
            [EnumDescription("Closed When Active ")]
            OutLowLevel = 0x01,
            [EnumDescription("Opened When Active ")]
            OutHighLevel = 0x00
        }

        /// <summary>
        /// Members take implicit values 0 to 10 in declaration order, and the digits that end each
        /// name equal its value. The InputoptionX enums hard-code these numbers, so inserting or
        /// reordering a member here would move later values away from them.
        /// </summary>
        public enum inputoption
        {
            INPUT_IDLE0,
            FWD1,
            REV2,
            STOP_MODE3,
            ENABLE4,
            SPEED_SET5,
            M06,
            M17,
            M28,
            EXT_ERROR9,
            STOP10
        }
    }
}
