/*
 * Reads and writes the drive and motor catalogue file. Load first builds the Drive and Motor
 * tables with typed columns, then fills them from the XML, and Save writes a whole DataSet back
 * over the same file. Nothing is cached, so every Load reads the file again. The DAL classes each
 * load a fresh copy, change it and save it on every call. CompanyMatches is the company filter
 * that those lookups share.
 */
using System;
using System.Data;
using System.IO;

namespace ELLATRO.BLDConfigurator.DAL
{
    /// <summary>
    /// The drive and motor catalogue: Data/Catalogue.xml in the program's folder, read into a typed
    /// DataSet with a Drive and a Motor table, and written back whole.
    /// </summary>
    internal static class Catalogue
    {
        public static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Catalogue.xml"); }
        }

        public static DataSet Load()
        {
            DataSet dataSet = new DataSet("Catalogue");
            DataTable drive = dataSet.Tables.Add("Drive");
            // The empty default marks a row read without a company element as shared by all
            // companies, which CompanyMatches relies on.
            drive.Columns.Add("CompanyFlag_CD", typeof(string)).DefaultValue = string.Empty;
            drive.Columns.Add("ModelNumber_NR", typeof(int));
            drive.Columns.Add("SubModelNumber_NR", typeof(int));
            drive.Columns.Add("DriveName_NM", typeof(string));
            drive.Columns.Add("MaxCurrent_NR", typeof(double));
            drive.Columns.Add("InputCount_NR", typeof(int));
            drive.Columns.Add("RS485Drive_YN", typeof(bool));
            drive.Columns.Add("HaveRS485AddressSwitch_YN", typeof(bool));
            drive.Columns.Add("HaveAnalogInput_YN", typeof(bool));
            drive.Columns.Add("CANOpenDrive_YN", typeof(bool));
            DataTable motor = dataSet.Tables.Add("Motor");
            motor.Columns.Add("CompanyFlag_CD", typeof(string)).DefaultValue = string.Empty;
            motor.Columns.Add("TypeNM", typeof(string));
            motor.Columns.Add("ModelNumber_NR", typeof(int));
            foreach (string column in new[] { "PoleCounts_NR", "RatedCurrent_NR", "MaxCurrent_NR", "SpeedAtMaxCurrent_NR", "SpeedAtRatedCurrent_NR", "WeakenCurrent_NR", "WeakenGain_NR", "WeakenIntegGain_NR" })
            {
                motor.Columns.Add(column, typeof(double));
            }
            // Rows added through DALMotorData.Insert never set Original, so they take this default
            // of false.
            motor.Columns.Add("Original", typeof(bool)).DefaultValue = false;
            // IgnoreSchema reads into the columns built above and converts text to their types,
            // discarding elements that have no column; a number or flag absent from the file stays
            // DBNull.
            dataSet.ReadXml(FilePath, XmlReadMode.IgnoreSchema);
            return dataSet;
        }

        public static void Save(DataSet dataSet)
        {
            // WriteXml replaces the file with the current rows, and rows marked as deleted are not
            // written.
            dataSet.WriteXml(FilePath);
        }

        /// <summary>
        /// An empty company code, given or stored, matches every company.
        /// </summary>
        public static bool CompanyMatches(DataRow row, string companyFlag_CD)
        {
            string stored = row["CompanyFlag_CD"].ToString();
            // Example: stored AMP matches given amp, a stored empty code matches any given code,
            // and a null or empty given code matches every row.
            return string.IsNullOrEmpty(companyFlag_CD) || stored.Length == 0 || string.Equals(stored, companyFlag_CD, StringComparison.OrdinalIgnoreCase);
        }
    }
}
