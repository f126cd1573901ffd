/*
 * Process-wide settings held in static fields that other classes read and assign directly. Nothing
 * here loads or saves them, so each run starts from the declared defaults.
 */
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.BLDConfigurator.Model;
using System.Data;
using System.IO;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public class AppSettings
    {
        /// <summary>
        /// Current language.
        /// </summary>
        public static string CurrentLanguage = "English";

        public static string ConnectedDriveVersion = string.Empty;

        public static string FileDriveVersion = string.Empty;

        /// <summary>
        /// Starts true. AlarmHistory sends ENABLESTATUSREG only when this is false, and sets it to
        /// true afterwards.
        /// </summary>
        public static bool IsACLMode = true;

        public static bool IsTestMode = false;

        public static int PhaseOffsetRegAddress = 39;

        public static bool FirmwareIsLaterThanG = false;
        public static bool FirmwareIsLaterThanH = false;
        public static bool FirmwareIsSupportModbus = false;

        public static AppEnum.CompanyFlag CurrentCompanyFlag = AppEnum.CompanyFlag.ELLATRO;

        public static bool SupperMode = false;

        /// <summary>
        /// Driver list
        /// </summary>
        public static DataTable DriveList = new DataTable();

        public static ELLATRO.BLDConfigurator.Model.DriveInfo CurrentSelectedDriveInfo = new ELLATRO.BLDConfigurator.Model.DriveInfo();

        /// <summary>
        /// Both drive info objects are created during static initialization, so they are non-null
        /// unless code assigns null.
        /// </summary>
        public static ELLATRO.BLDConfigurator.Model.DriveInfo CurrentConnectedDriveInfo = new ELLATRO.BLDConfigurator.Model.DriveInfo();       
    }
}
