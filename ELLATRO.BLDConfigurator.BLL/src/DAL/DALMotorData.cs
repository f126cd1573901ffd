/*
 * Adds, deletes and looks up motors in the catalogue's Motor table. Every call loads the file
 * through Catalogue, and Insert and Delete change that copy and save it back whole. The lookups
 * and Delete share Find, which takes the first row matching company, part number and, when one is
 * given, drive model. Failures come back as false or null, with the reason in ErrorMessage.
 */
using System;
using System.Data;
using ELLATRO.BLDConfigurator.Model;

namespace ELLATRO.BLDConfigurator.DAL
{
    /// <summary>
    /// Reads and changes the motors of the catalogue. ErrorMessage tells why the last call failed,
    /// and is empty after a call that succeeded.
    /// </summary>
    public class DALMotorData
    {
        public string ErrorMessage { get; private set; } = string.Empty;

        /// <summary>
        /// Adds a motor that is not one of the shipped ones (Original false) and writes the file.
        /// </summary>
        public bool Insert(MotorData motorData)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                DataSet catalogue = Catalogue.Load();
                DataRow row = catalogue.Tables["Motor"].NewRow();
                // A null company is stored as empty, which makes the motor match every company.
                row["CompanyFlag_CD"] = motorData.CompanyFlag_CD ?? string.Empty;
                // The part number is kept in the TypeNM column, where Find and GetMotorList read
                // it back.
                row["TypeNM"] = motorData.PartNumber_CD;
                row["ModelNumber_NR"] = motorData.ModelNumber_NR;
                row["PoleCounts_NR"] = motorData.PoleCounts_NR;
                row["RatedCurrent_NR"] = motorData.RatedCurrent_NR;
                row["MaxCurrent_NR"] = motorData.MaxCurrent_NR;
                row["SpeedAtMaxCurrent_NR"] = motorData.SpeedAtMaxCurrent_NR;
                row["SpeedAtRatedCurrent_NR"] = motorData.SpeedAtRatedCurrent_NR;
                row["WeakenCurrent_NR"] = motorData.WeakenCurrent_NR;
                row["WeakenGain_NR"] = motorData.WeakenGain_NR;
                row["WeakenIntegGain_NR"] = motorData.WeakenIntegGain_NR;
                // No existing part number is checked for, so inserting the same one twice adds a
                // second row, and Find keeps returning the first.
                catalogue.Tables["Motor"].Rows.Add(row);
                Catalogue.Save(catalogue);
                return true;
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
                return false;
            }
        }

        public bool Delete(string companyFlag_CD, string partNumber_CD)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                DataSet catalogue = Catalogue.Load();
                // A null model matches every drive model, so the first row with this company and
                // part number is the one deleted.
                DataRow row = Find(catalogue, companyFlag_CD, partNumber_CD, null);
                if (row == null)
                {
                    this.ErrorMessage = string.Format("Motor {0} is not in the catalogue.", partNumber_CD);
                    return false;
                }
                // Delete only marks the row, and Save leaves it out of the written file.
                row.Delete();
                Catalogue.Save(catalogue);
                return true;
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The motor with this part number that belongs to drive model modelid.
        /// </summary>
        public MotorData GetMotorInfo(string companyFlag_CD, string partNumber_CD, int modelid)
        {
            // The cast to int? routes the call to the private overload; without it, overload
            // resolution picks this int overload again and the call recurses.
            return this.GetMotorInfo(companyFlag_CD, partNumber_CD, (int?)modelid);
        }

        public MotorData GetMotorInfo(string companyFlag_CD, string partNumber_CD)
        {
            return this.GetMotorInfo(companyFlag_CD, partNumber_CD, null);
        }

        /// <summary>
        /// Every motor: its part number (TypeNM) and whether it is a shipped one (Original).
        /// </summary>
        public DataTable GetMotorList()
        {
            // An empty filter selects every row.
            return this.GetMotorList(string.Empty);
        }

        /// <summary>
        /// The motors that the DataView row filter selects, for example "ModelNumber_NR = 140".
        /// </summary>
        public DataTable GetMotorList(string filter)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                DataView view = new DataView(Catalogue.Load().Tables["Motor"]);
                // A malformed filter expression throws here, so the method returns null with the
                // reason in ErrorMessage.
                view.RowFilter = filter;
                // Only these two columns are kept, and duplicate rows stay because distinct is
                // false.
                return view.ToTable(false, "TypeNM", "Original");
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
                return null;
            }
        }

        private MotorData GetMotorInfo(string companyFlag_CD, string partNumber_CD, int? modelid)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                DataRow row = Find(Catalogue.Load(), companyFlag_CD, partNumber_CD, modelid);
                if (row == null)
                {
                    this.ErrorMessage = string.Format("Motor {0} is not in the catalogue.", partNumber_CD);
                    return null;
                }
                // A DBNull in any numeric column makes its cast throw, and the catch then returns
                // null.
                return new MotorData
                {
                    CompanyFlag_CD = row["CompanyFlag_CD"].ToString(),
                    PartNumber_CD = row["TypeNM"].ToString(),
                    ModelNumber_NR = (int)row["ModelNumber_NR"],
                    PoleCounts_NR = (double)row["PoleCounts_NR"],
                    RatedCurrent_NR = (double)row["RatedCurrent_NR"],
                    MaxCurrent_NR = (double)row["MaxCurrent_NR"],
                    SpeedAtMaxCurrent_NR = (double)row["SpeedAtMaxCurrent_NR"],
                    SpeedAtRatedCurrent_NR = (double)row["SpeedAtRatedCurrent_NR"],
                    WeakenCurrent_NR = (double)row["WeakenCurrent_NR"],
                    WeakenGain_NR = (double)row["WeakenGain_NR"],
                    WeakenIntegGain_NR = (double)row["WeakenIntegGain_NR"]
                };
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
                return null;
            }
        }

        private static DataRow Find(DataSet catalogue, string companyFlag_CD, string partNumber_CD, int? modelid)
        {
            foreach (DataRow row in catalogue.Tables["Motor"].Rows)
            {
                // The company comparison ignores case but the part-number comparison does not, so
                // ab12 does not find AB12. With modelid 140 only rows of model 140 match, while
                // null accepts any model.
                if (Catalogue.CompanyMatches(row, companyFlag_CD) && row["TypeNM"].ToString() == partNumber_CD && (modelid == null || (int)row["ModelNumber_NR"] == modelid))
                {
                    return row;
                }
            }
            return null;
        }
    }
}
