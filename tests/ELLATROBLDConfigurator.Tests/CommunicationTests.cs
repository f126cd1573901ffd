/*
 * Runs the serial link against the process that DriveStandIn starts, sharing one fixture and its
 * one open link among all tests of the class. The constructor fails any test with the link's error
 * text if the port did not open. The tests cover SCL and ACL replies, raw blocks, time-outs, a
 * baud mismatch and opening a missing port.
 */
using System.Collections.Generic;
using System.Linq;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.Communication;
using ELLATRO.Utility;
using Xunit;

namespace ELLATROBLDConfigurator.Tests
{
    public class CommunicationTests : IClassFixture<DriveStandIn>
    {
        private readonly DriveStandIn drive;

        public CommunicationTests(DriveStandIn drive)
        {
            this.drive = drive;
            Assert.True(drive.Link.IsOpen, drive.Link.ErrorMessage);
        }

        [Fact]
        public void SclReplyIsTheTextAfterTheEqualsSign()
        {
            // The status the fixture was started with, 0x0205, is expected back as "0205", the
            // text after the equals sign.
            Assert.Equal(DriveStandIn.Status.ToString("X4"), CommunicationHelper.ExecuteSCLCommandWithResponse(this.drive.Link, "0ASR"));
        }

        [Fact]
        public void AclReadReturnsTheAskedLength()
        {
            List<byte> reply = this.drive.Link.ExecuteACLCommand("sr4", 16);
            // The three fault bytes given to the fixture come first, followed by 13 zeros to make
            // the requested 16.
            Assert.Equal(DriveStandIn.Faults.Concat(new byte[13]), reply);
        }

        [Fact]
        public void RawCommandGetsItsOneByteReply()
        {
            // The block is UpDownDataLength_OldVersion zero bytes followed by 0xFFFF as two bytes.
            // The drive is first put into download mode, and then one acknowledgement byte is
            // awaited for up to 2500.
            List<byte> block = new List<byte>(new byte[AppConst.UpDownDataLength_OldVersion]);
            block.AddRange(ByteHelper.Value2ByteList(0xFFFF, 2));
            this.drive.Link.ExecuteACLCommand(AppConst.REMOTE_MODE_DOWNLOAD_BLD, 0);
            Assert.Equal(new byte[] { AppConst.Download_ACK }, this.drive.Link.ExecuteCommand(block.ToArray(), 1, 2500));
        }

        [Fact]
        public void ReadStopsShortAtTheTimeOut()
        {
            // Asking for 20 bytes with a time-out of 300 returns the 16 bytes the drive sends
            // instead of waiting for more.
            Assert.Equal(16, this.drive.Link.ExecuteACLCommand("sr4", 20, 300).Count);
        }

        [Fact]
        public void DriveAnswersOnlyAtItsBaudRate()
        {
            string probe = "M" + AppConst.ShareMemoryIndexAshare;
            // At 9600 the drive is expected to stay silent; the rate is then set back to Baud so
            // the shared link still works for other tests.
            this.drive.Link.BaudRate = 9600;
            Assert.Empty(this.drive.Link.ExecuteSCLCommand(probe));
            this.drive.Link.BaudRate = DriveStandIn.Baud;
            Assert.True(this.drive.Link.ExecuteSCLCommand(probe).Count >= 7);
        }

        [Fact]
        public void OpenOnAMissingPortSetsErrorMessage()
        {
            ICommunication link = CommunicationFactory.GetInstance().CreateCommunication(CommunicationFactory.CommunicationType.SerialPort);
            // A separate link is used so that the fixture's shared link stays open; the suffix
            // names a path that does not exist.
            link.Address = this.drive.PortName + "-missing";
            link.Open();
            Assert.False(link.IsOpen);
            Assert.NotEmpty(link.ErrorMessage);
        }
    }
}
