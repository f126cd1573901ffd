/*
 * Extends the older parameter block with CANopen, operation-mode, input-option and direction
 * settings. Each property's DataDifinition gives its byte size and ratio, as in the base class.
 */
namespace ELLATRO.BLDConfigurator.Model
{
    /// <summary>
    /// The drive's parameter block for firmware later than G: the CANopen, operation-mode and input
    /// settings come before the older block, 202 bytes in all.
    /// </summary>
    public class BldData : BldDataOld
    {
        [DataDifinition(2, 1)]
        public int CanOpenNodeID { get; set; }

        [DataDifinition(2, 1)]
        public int CanOpenBaudRate { get; set; }

        [DataDifinition(2, 1)]
        public int CanOpenMode { get; set; }

        [DataDifinition(2, 1)]
        public int OperationMode { get; set; }

        /// <summary>
        /// These ten settings take one byte each instead of two. Together with the four two-byte
        /// settings above and the two-byte Address, they add 20 bytes to the base's 182, giving
        /// 202.
        /// </summary>
        [DataDifinition(1, 1)]
        public int InputOption1 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption2 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption3 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption4 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption5 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption6 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption7 { get; set; }

        [DataDifinition(1, 1)]
        public int InputOption8 { get; set; }

        [DataDifinition(1, 1)]
        public int ChangeMotorDirection { get; set; }

        [DataDifinition(1, 1)]
        public int StopMovingPlority { get; set; }

        /// <summary>
        /// Although Address is a byte, it takes two bytes on the wire.
        /// </summary>
        [DataDifinition(2, 1)]
        public byte Address { get; set; }
    }
}
