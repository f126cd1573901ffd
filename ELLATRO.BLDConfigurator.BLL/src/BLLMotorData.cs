/*
 * Forwards motor insert, delete, lookup and list calls to one DALMotorData instance and returns
 * its results unchanged, reporting errors through a ref string copied from its ErrorMessage.
 * Insert and Delete set emsg only when the DAL returns false, so earlier text survives a success.
 * The lookup and list methods always overwrite it.
 */
using System.Data;
using ELLATRO.BLDConfigurator.Model;
using ELLATRO.BLDConfigurator.DAL;

namespace ELLATRO.BLDConfigurator.BLL
{
    public class BLLMotorData
    {
        /// <summary>
        /// Shared by every call, so its ErrorMessage is read right after each call, before another
        /// call can replace it.
        /// </summary>
        private DALMotorData m_Motor;

        public BLLMotorData()
        {
            this.m_Motor = new DALMotorData();
        }
        public bool Insert(MotorData motorInfo, ref string emsg)
        {
            bool result = this.m_Motor.Insert(motorInfo);
            if (!result)
            {
                emsg = this.m_Motor.ErrorMessage;
            }
            return result;
        }

        public bool Delete(string companyFlag_CD, string partNumber_CD, ref string emsg)
        {
            if (!this.m_Motor.Delete(companyFlag_CD, partNumber_CD))
            {
                emsg = this.m_Motor.ErrorMessage;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes modelid to the DAL as a third key alongside company flag and part number.
        /// </summary>
        public MotorData GetMotorInfo(string companyFlag_CD, string partNumber_CD, int modelid, ref string emsg)
        {
            MotorData result = this.m_Motor.GetMotorInfo(companyFlag_CD, partNumber_CD, modelid);
            emsg = this.m_Motor.ErrorMessage;
            return result;
        }

        public MotorData GetMotorInfo(string companyFlag_CD, string partNumber_CD, ref string emsg)
        {
            MotorData result = this.m_Motor.GetMotorInfo(companyFlag_CD, partNumber_CD);
            emsg = this.m_Motor.ErrorMessage;
            return result;
        }


        public DataTable GetMotorList(ref string emsg)
        {
            DataTable result = this.m_Motor.GetMotorList();
            emsg = this.m_Motor.ErrorMessage;
            return result;
        }

        public DataTable GetMotorList(string filter, ref string emsg)
        {
            // The filter string goes to the DAL as given, without checking.
            DataTable result = this.m_Motor.GetMotorList(filter);
            emsg = this.m_Motor.ErrorMessage;
            return result;
        }
    }
}
