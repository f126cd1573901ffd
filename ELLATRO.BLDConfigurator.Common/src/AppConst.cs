using System.Collections.Generic;
using System.Windows.Forms;
namespace ELLATRO.BLDConfigurator.Common
{
    /// <summary>
    /// Shared protocol constants, timeouts, current limits and message keys for the configurator.
    /// </summary>
    public class AppConst
    {
        /// <summary>
        /// Single-byte replies to a download: 0x06 acknowledges, 0x15 rejects.
        /// </summary>
        public const byte Download_ACK = 0x06;
        public const byte Download_NAK = 0x15;

        /// <summary>
        /// ACL command that makes the drive take the next block and its checksum as its parameters.
        /// </summary>
        public const string REMOTE_MODE_DOWNLOAD_BLD = "! ac;BL=";

        /// <summary>
        /// The memory register read by the baud-rate probe.
        /// </summary>
        public const int ShareMemoryIndexAshare = 1;

        /// <summary>
        /// The drive's reply text to a command it did not understand.
        /// </summary>
        public const string CommunicationError_Help = "?";

        /// <summary>
        /// The extension of a saved configuration file.
        /// </summary>
        public const string XML_FILE_EXTENSION = ".xml";

        /// <summary>
        /// A configuration file saved from firmware later than DEFAULT_VERSION holds the newer
        /// parameter layout; one from firmware later than PE_DEFAULT_VERSION, the newer input 5
        /// options.
        /// </summary>
        public const string DEFAULT_VERSION = "1.00G";
        public const string PE_DEFAULT_VERSION = "1.00H";

        /// <summary>
        /// SCL command that sets the drive's hall sensor test: {0} is the RS-485 address prefix, and
        /// the value follows the '='.
        /// </summary>
        public const string GENERAL_VENDOR_SPECIAL_CMD_5 = "{0}PE=";

        /// <summary>
        /// Mode byte 0x0B (11) selects velocity control.
        /// </summary>
        public const byte VelControlModel = 0x0B;     //11;                       //velocity control mode
        public const int ModeSwitchDelay = 250;       //ms
        /// <summary>
        /// Timeouts and delays in this group are in milliseconds.
        /// </summary>
        public const int UploadDownloadTimeOut = 1000;         //ms.
        public const int WaitingForProcessingTimeOut = 500;       //500ms
        /// <summary>
        /// Upload/download frame sizes differ by 20 bytes between the older and current layouts, so
        /// the length read must match the firmware in use.
        /// </summary>
        public const int UpDownDataLength_OldVersion = 182;
        public const int UpDownDataLength = 202;
        public const int HallCalibrationValue = 171;

        /// <summary>
        /// Allowed deviation when checking a measured hall value against HallCalibrationValue.
        /// </summary>
        public const double HallCalibrationError = 0.5;

        public const double Bld10MaxCurrent = 10.0;//10A
        public const double Bld05MaxCurrent = 5.0;//5A

        /// <summary>
        /// Mutable static holding the address as text, shared by every user of the class.
        /// </summary>
        public static string RS485Address = "0";
        /// <summary>
        /// Hall selector values accepted; list order is kept as written.
        /// </summary>
        public static List<int> HallSelectorConst = new List<int> { 4, 5, 6, 8, 9, 10 };

        public static readonly string SupperPassword = "<SUPER_PASSWORD>";

        /// <summary>
        /// Keys used to look up localized message text, not the text itself; renaming a value
        /// breaks its lookup.
        /// </summary>
        public static class GlobalizationString
        {
            public const string MessageBoxConfirm = "MessageBoxConfirm";
            public const string ApplicationExitMsg = "ApplicationExitMsg";
            public const string UploadDataNotMore = "UploadDataNotMore";
            public const string Error = "Error";
            public const string CheckSumError = "CheckSumError";
            public const string UploadDataFirst = "UploadDataFirst";
            public const string Info = "Info";
            public const string TimeOut = "TimeOut";
            public const string DirveMisMatch = "DirveMisMatch";
            public const string DownloadDataFailed = "DownloadDataFailed";
            public const string ConfigFileNotExists = "ConfigFileNotExists";
            public const string HallCalibrationMsg = "HallCalibrationMsg";
            public const string FailToOpenComPort = "FailToOpenComPort";
            public const string PortAlreadyOpened = "PortAlreadyOpened";
            public const string HWFAILED = "HWFAILED";
            public const string SelectStandMotor = "SelectStandMotor";
            public const string BuildXMLFileError = "BuildXMLFileError";
            public const string RestoreFactorySettings = "RestoreFactorySettings";
            public const string ConfigFileFirmwareMismatch = "ConfigFileFirmwareMismatch";
        }
    }
}
