/*
 * Dialog that reads the drive's 16-byte fault history over a link supplied by the caller and hands
 * the bytes to the alarm history control. Load shows an error and closes if the link is not open.
 * Both Load and the Read button first send ENABLESTATUSREG, wait and set the shared
 * AppSettings.IsACLMode flag when that flag is false. Both then query "sr4". Read also sends "ld4"
 * before the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ELLATRO.Communication;
using ELLATRO.Utility;
using ELLATRO.Globalization;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public partial class AlarmHistory : Form
    {
        private ICommunication _com;

        public AlarmHistory(ICommunication comm)
        {
            _com = comm;

            InitializeComponent();
        }

        private void AlarmHistory_Load(object sender, EventArgs e)
        {
            this.Font = new Font("Tahoma", 9);
            string message = Language.GetMessage("After Alarm Reset, Pls Power Off and on");
            string caption = Language.GetMessage("Communication Error");
            // With a closed link no command is sent: the form closes after the error box, and
            // return ends Load.
            if (_com.IsOpen == false)
            {
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            if (!AppSettings.IsACLMode)
            {
                _com.SendSCLCommand("ENABLESTATUSREG");
                // The pause comes before the flag is set, so the following ACL command is sent
                // only after the delay.
                TimeHelper.Delay(Common.AppConst.ModeSwitchDelay, false);
                AppSettings.IsACLMode = true;
            }
            List<byte> reply = _com.ExecuteACLCommand("sr4", 16);
            // Replies shorter than 16 bytes leave the control's bytes unchanged. Longer replies
            // are trimmed, so 18 bytes loses indexes 16 and 17.
            if (reply.Count >= 16)
            {
                if (reply.Count > 16)
                    reply.RemoveRange(16, reply.Count - 16);
                this.alarmHistory.AlarmCodeHistory = reply.ToArray();
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            if (!AppSettings.IsACLMode)
            {
                _com.SendSCLCommand("ENABLESTATUSREG");
                TimeHelper.Delay(Common.AppConst.ModeSwitchDelay, false);
                AppSettings.IsACLMode = true;
            }

            _com.SendACLCommand("ld4");
            List<byte> reply = _com.ExecuteACLCommand("sr4", 16);
            if (reply.Count >= 16)
            {
                if (reply.Count > 16)
                    reply.RemoveRange(16, reply.Count - 16);
                this.alarmHistory.AlarmCodeHistory = reply.ToArray();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
