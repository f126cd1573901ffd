/*
 * Business-layer wrapper that forwards drive lookups to one DALDriveInfo instance created in the
 * constructor and hands back that object's ErrorMessage through the caller's ref string.
 */
using System.Data;
using ELLATRO.BLDConfigurator.Model;
using ELLATRO.BLDConfigurator.DAL;

namespace ELLATRO.BLDConfigurator.BLL
{
    public class BLLDriveInfo
    {
        private DALDriveInfo m_Drive;
        public BLLDriveInfo()
        {
            this.m_Drive = new DALDriveInfo();
        }

        public DriveInfo GetDriveInfo(string companyFlag_CD, int modelNumber, int subModelNumber, ref string emsg)
        {
            DriveInfo result = this.m_Drive.GetDriveInfo(companyFlag_CD, modelNumber, subModelNumber);
            // emsg is overwritten after every call, whether or not a result came back, so it
            // always holds what the DAL reported for this latest query.
            emsg = this.m_Drive.ErrorMessage;
            return result;
        }

        public DataTable GetDriveList(ref string emsg)
        {
            DataTable result = this.m_Drive.GetDriveList();
            emsg = this.m_Drive.ErrorMessage;
            return result;
        }
    }
}
