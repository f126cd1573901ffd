/*
 * Checks the drive and motor lookups of BLLDriveInfo and BLLMotorData against the catalogue data
 * the tests run with: list sizes, single lookups and the column values they return. A lookup that
 * finds nothing is expected to return null and fill the ref message, and a successful call is
 * expected to empty it. The last test writes to Data/Catalogue.xml beside the test binaries and
 * restores it from a copy afterwards.
 */
using System.Data;
using System.Linq;
using System.IO;
using ELLATRO.BLDConfigurator.BLL;
using ELLATRO.BLDConfigurator.Model;
using Xunit;

namespace ELLATROBLDConfigurator.Tests
{
    public class CatalogueTests
    {
        [Fact]
        public void DriveListAndOneDrive()
        {
            BLLDriveInfo bll = new BLLDriveInfo();
            // Starting with a non-empty message checks that a successful call clears it instead of
            // leaving the old text.
            string emsg = "old";
            DataTable list = bll.GetDriveList(ref emsg);
            Assert.Equal(string.Empty, emsg);
            Assert.Equal(6, list.Rows.Count);
            Assert.Contains(list.Rows.Cast<DataRow>(), r => (string)r["DriveName_NM"] == "BLD10-N" && (int)r["ModelNumber_NR"] == 191);

            ELLATRO.BLDConfigurator.Model.DriveInfo drive = bll.GetDriveInfo("ELLATRO", 139, 2, ref emsg);
            Assert.True(drive.RS485Drive_YN && drive.HaveRS485AddressSwitch_YN);
            Assert.Equal(5.0, drive.MaxCurrent_NR);
            // With an empty first argument the lookup is still expected to find the entry for 140
            // and 3.
            Assert.True(bll.GetDriveInfo(string.Empty, 140, 3, ref emsg).CANOpenDrive_YN);
        }

        [Fact]
        public void LookupThatFindsNothingGivesNullAndMessage()
        {
            string emsg = string.Empty;
            // Model 140 with 9 is expected to have no entry. emsg is reset between the two lookups
            // so the second check cannot pass on the first message.
            Assert.Null(new BLLDriveInfo().GetDriveInfo(string.Empty, 140, 9, ref emsg));
            Assert.NotEqual(string.Empty, emsg);
            emsg = string.Empty;
            Assert.Null(new BLLMotorData().GetMotorInfo(string.Empty, "BLM057-050", 140, ref emsg));
            Assert.NotEqual(string.Empty, emsg);
        }

        [Fact]
        public void MotorListWithAndWithoutFilter()
        {
            BLLMotorData bll = new BLLMotorData();
            string emsg = string.Empty;
            DataTable all = bll.GetMotorList(ref emsg);
            Assert.Equal(4, all.Rows.Count);
            // Rows of the catalogue the tests run with are expected to read Original true; a motor
            // added by Insert reads false in the last test.
            Assert.True((bool)all.Rows[0]["Original"]);
            // The filter string uses the list's own column names; model 139 is expected to match
            // exactly two motors, in this order.
            DataTable bld05 = bll.GetMotorList("ModelNumber_NR = 139", ref emsg);
            Assert.Equal(new[] { "BLM057-050", "BLM057-090" }, bld05.Rows.Cast<DataRow>().Select(r => (string)r["TypeNM"]));
        }

        [Fact]
        public void MotorInfoInBothForms()
        {
            BLLMotorData bll = new BLLMotorData();
            string emsg = string.Empty;
            // The overload without a model number is expected to find BLM090-200 and report its
            // model as 140.
            MotorData motor = bll.GetMotorInfo(string.Empty, "BLM090-200", ref emsg);
            Assert.Equal(4, motor.PoleCounts_NR);
            Assert.Equal(8, motor.RatedCurrent_NR);
            Assert.Equal(140, motor.ModelNumber_NR);
            Assert.Equal(35, bll.GetMotorInfo("AMP", "BLM090-400", 191, ref emsg).SpeedAtMaxCurrent_NR);
        }

        [Fact]
        public void InsertThenDeleteIsWrittenToTheFile()
        {
            string file = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", "Catalogue.xml");
            string copy = file + ".bak";
            // The catalogue is copied before any write and copied back in finally, so a failed
            // assertion still leaves the file unchanged for other tests.
            File.Copy(file, copy, true);
            try
            {
                string emsg = string.Empty;
                MotorData motor = new MotorData { PartNumber_CD = "CUSTOM-1", ModelNumber_NR = 140, PoleCounts_NR = 3, RatedCurrent_NR = 6 };
                Assert.True(new BLLMotorData().Insert(motor, ref emsg));
                DataTable list = new BLLMotorData().GetMotorList("TypeNM = 'CUSTOM-1'", ref emsg);
                Assert.False((bool)list.Rows[0]["Original"]);
                Assert.Equal(6, new BLLMotorData().GetMotorInfo(string.Empty, "CUSTOM-1", 140, ref emsg).RatedCurrent_NR);

                Assert.True(new BLLMotorData().Delete(string.Empty, "CUSTOM-1", ref emsg));
                Assert.Null(new BLLMotorData().GetMotorInfo(string.Empty, "CUSTOM-1", ref emsg));
                // A second Delete of the same part is expected to fail and put the reason in emsg.
                Assert.False(new BLLMotorData().Delete(string.Empty, "CUSTOM-1", ref emsg));
                Assert.NotEqual(string.Empty, emsg);
            }
            finally
            {
                File.Copy(copy, file, true);
                File.Delete(copy);
            }
        }
    }
}
