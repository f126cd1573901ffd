/*
 * Looks up drive models in the catalogue, loading the file afresh through Catalogue on each call.
 * Failure comes back as null or an empty table, with the reason in ErrorMessage rather than an
 * exception.
 */
using System;
using System.Data;
using ELLATRO.BLDConfigurator.Model;

namespace ELLATRO.BLDConfigurator.DAL
{
    /// <summary>
    /// Reads the drive models of the catalogue. ErrorMessage tells why the last call failed, and is
    /// empty after a call that succeeded.
    /// </summary>
    public class DALDriveInfo
    {
        public string ErrorMessage { get; private set; } = string.Empty;

        public DriveInfo GetDriveInfo(string companyFlag_CD, int modelNumber, int subModelNumber)
        {
            // Cleared first so that a message from an earlier call never outlives a later success.
            this.ErrorMessage = string.Empty;
            try
            {
                foreach (DataRow row in Catalogue.Load().Tables["Drive"].Rows)
                {
                    // The first row matching company, model and sub-model wins, and later
                    // duplicates are never reached.
                    if (Catalogue.CompanyMatches(row, companyFlag_CD) && (int)row["ModelNumber_NR"] == modelNumber && (int)row["SubModelNumber_NR"] == subModelNumber)
                    {
                        // A DBNull in any of these columns makes its cast throw, which lands in
                        // the catch below with the exception's message kept.
                        return new DriveInfo
                        {
                            ModelNumber_NR = modelNumber,
                            SubModelNumber_NR = subModelNumber,
                            MaxCurrent_NR = (double)row["MaxCurrent_NR"],
                            InputCount_NR = (int)row["InputCount_NR"],
                            RS485Drive_YN = (bool)row["RS485Drive_YN"],
                            HaveRS485AddressSwitch_YN = (bool)row["HaveRS485AddressSwitch_YN"],
                            HaveAnalogInput_YN = (bool)row["HaveAnalogInput_YN"],
                            CANOpenDrive_YN = (bool)row["CANOpenDrive_YN"]
                        };
                    }
                }
                // Reached only when no row matched; for model 140, sub-model 2 the message names
                // both numbers.
                this.ErrorMessage = string.Format("Drive model {0}, sub-model {1} is not in the catalogue.", modelNumber, subModelNumber);
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Every drive model, with its display name (DriveName_NM), model number (ModelNumber_NR)
        /// and sub-model number (SubModelNumber_NR).
        /// </summary>
        public DataTable GetDriveList()
        {
            this.ErrorMessage = string.Empty;
            try
            {
                // The whole Drive table is returned with every company's rows; no company filter
                // is applied here.
                return Catalogue.Load().Tables["Drive"];
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
                // On failure this is an empty table without columns, not null as in GetDriveInfo.
                return new DataTable();
            }
        }
    }
}
