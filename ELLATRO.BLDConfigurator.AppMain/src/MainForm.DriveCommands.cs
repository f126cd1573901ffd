/*
 * Drives the main configuration window for a motor drive: on load it fills the drive list and,
 * only if that list is non-empty, wires the serial and receive events, applies the language and
 * opens the port. User actions either send single SCL commands through the shared communication
 * object or run longer sequences. These sequences include a worker thread that plays an SCL
 * script, and a read that switches the drive into ACL mode, uploads a checksummed parameter block
 * and loads it into the controls. Long operations bracket their work with
 * PausePolling/ResumePolling and enter/exit ACL mode so the poller does not talk to the drive at
 * the same time. Calls from the worker or receive threads reach the controls only through Invoke.
 */
namespace ELLATRO.BLDConfigurator.AppMain
{
    using ELLATRO.BLDConfigurator.Common;
    using static ELLATRO.BLDConfigurator.Common.AppEnum;
    using ELLATRO.BLDConfigurator.AppMain.Properties;
    using ELLATRO.BLDConfigurator.BLL;
    using ELLATRO.BLDConfigurator.Model;
    using ELLATRO.Communication;
    using ELLATRO.ControlHelper;
    using ELLATRO.Globalization;
    using ELLATRO.Utility;
    using ELLATRO.WinControl;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        private void OnFormLoad(object sender, EventArgs e)
        {
            // The company flag picks one of two branding branches, each setting the diagram image
            // and the product name used in the window title.
            string productName = string.Empty;
            if (AppSettings.CurrentCompanyFlag == CompanyFlag.ELLATRO)
            {
                this.diagramImage.Image = Resources.ELLATRO;
                productName = Application.ProductName;
            }
            else
            {
                this.diagramImage.Image = Resources.AMP;
                productName = StringTable.Instance.GetText(2228);
            }
            this.Text = string.Format(StringTable.Instance.GetText(2264), productName, Application.ProductVersion);
            this.LoadDriveList();
            // With no drives in the list nothing is wired or bound, so the form stays unconnected
            // and only the message is shown.
            if (AppSettings.DriveList.Rows.Count > 0)
            {
                this.communicationSettings.CommunicatinoTypeChanged += new EventHandler(this.OnCommunicationTypeChanged);
                this.communicationSettings.SerialPortChanged += new EventHandler(this.ConnectPort);
                this.communicationSettings.RS485AddressChanged += new EventHandler(this.ApplyRs485Address);
                MyComboxHelper.BindComboBox(this.deviceComboBox, AppSettings.DriveList, "DriveName_NM", "ModelNumber_NR", "SubModelNumber_NR", false, string.Empty);
                this.communicationSettings.EnumRS485Address = typeof(RS485Address);
                ComboBoxHelper.BindComboBox(this.rs485GroupCombo, typeof(RS485Group));
                ComboBoxHelper.BindComboBox(this.rs485AddressComboBox, typeof(RS485Address));
                // Polling stays stopped here; the default link is RS232 with the Ethernet option
                // hidden.
                this.pollTimer.Stop();
                this.communicationSettings.EthernetOptionVisible = false;
                this.communicationSettings.CommunicationType = CommunicationSettingsEx.EnumCommunicationTypeEx.RS232;
                this.communication.OnReceiveData += new ReceiveDataEventHandler(this.OnDataReceived);
                this.BindEnumToControl();
                // The menu checks mirror the saved language before that language is applied to the
                // form's texts.
                if (AppSettings.CurrentLanguage == StringTable.Instance.GetText(2476))
                {
                    this.chineseMenuItem.Checked = true;
                    this.englishMenuItem.Checked = false;
                }
                else
                {
                    this.chineseMenuItem.Checked = false;
                    this.englishMenuItem.Checked = true;
                }
                Language.SetCurrentLanguage(AppSettings.CurrentLanguage);
                Language.SetLanguage(this);
                // Both handlers are called directly with null arguments so the initial
                // communication type and port take effect without waiting for a change event.
                this.OnCommunicationTypeChanged(null, null);
                this.ConnectPort(null, null);
            }
            else
            {
                MessageBox.Show(StringTable.Instance.GetText(2304));
            }
        }

        /// <summary>
        /// Runs on the communication layer's receive thread. It copies ReceivedBuf into a new list
        /// and hands that list to ProcessReceivedData on the UI thread. Invoke blocks until
        /// processing finishes, so isAutoRefresh stays true for the whole time the controls are
        /// being updated. An empty buffer skips the UI call.
        /// </summary>
        private void OnDataReceived(object receivedBuf)
        {
            this.isAutoRefresh = true;
            List<byte> received = new List<byte>(this.communication.ReceivedBuf.ToArray());
            if (received.Count > 0)
            {
                ByteListHandler handler = new ByteListHandler(this.ProcessReceivedData);
                this.Invoke(handler, new object[] { received });
            }
            this.isAutoRefresh = false;
        }

        /// <summary>
        /// Stores the result in AppSettings.DriveList, which OnFormLoad then checks for rows; any
        /// error text from the data layer is shown but does not stop loading.
        /// </summary>
        private void LoadDriveList()
        {
            BLLDriveInfo driveInfo = new BLLDriveInfo();
            string errMsg = string.Empty;
            AppSettings.DriveList = driveInfo.GetDriveList(ref errMsg);
            if (errMsg.Length > 0)
            {
                MessageBox.Show(errMsg);
            }
        }

        /// <summary>
        /// Returns the UI to its not-connected look: every light in all four status lists goes
        /// silver and drive-specific controls are disabled.
        /// </summary>
        private void ResetStatusLights()
        {
            this.brandLogo.Image = Resources.SilverLarge;
            for (int i = 0; i < this.driveStatusList.Count; i++)
            {
                this.driveStatusList.SetStatus(i, StatusList.StatusColor.Silver);
            }
            for (int i = 0; i < this.alarmStatusList.Count; i++)
            {
                this.alarmStatusList.SetStatus(i, StatusList.StatusColor.Silver);
            }
            for (int i = 0; i < this.inputStatusList.Count; i++)
            {
                this.inputStatusList.SetStatus(i, StatusList.StatusColor.Silver);
            }
            for (int i = 0; i < this.outStatusList.Count; i++)
            {
                this.outStatusList.SetStatus(i, StatusList.StatusColor.Silver);
            }
            this.driveVersionBox.Clear();
            this.SetControlsEnabled(false);
            // Clearing baudRateFound and setting 0x2580 (9600) puts the link back to its starting
            // baud rate for the next connection attempt.
            this.baudRateFound = false;
            this.communication.BaudRate = 0x2580;
        }

        /// <summary>
        /// The reconnect button is always the inverse of the drive command buttons, so exactly one
        /// of "use the drive" or "reconnect" is offered. Disabling also blanks the firmware version
        /// box.
        /// </summary>
        private void SetControlsEnabled(bool enable)
        {
            if (!enable)
            {
                this.driveVersionBox.Text = "";
            }
            this.servoOnButton.Enabled = enable;
            this.servoOffButton.Enabled = enable;
            this.stopButton.Enabled = enable;
            this.resetToolButton.Enabled = enable;
            this.readButton.Enabled = enable;
            this.writeButton.Enabled = enable;
            this.alarmHistoryToolButton.Enabled = enable;
            this.reconnectToolButton.Enabled = !enable;
        }

        /// <summary>
        /// FormClosing handler: answering No cancels the close. Answering Yes stops polling and
        /// ends the whole process with Environment.Exit, which also ends a script thread that is
        /// still running.
        /// </summary>
        private void ConfirmExit(object sender, FormClosingEventArgs e)
        {
            string productName = string.Empty;
            if (AppSettings.CurrentCompanyFlag == CompanyFlag.ELLATRO)
            {
                productName = Application.ProductName;
            }
            else
            {
                productName = StringTable.Instance.GetText(2490);
            }
            string message = Language.GetMessage(StringTable.Instance.GetText(2524));
            string caption = Language.GetMessage(StringTable.Instance.GetText(2564));
            if (MessageBox.Show(message + productName + StringTable.Instance.GetText(2602), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }
            this.pollTimer.Stop();
            Environment.Exit(0);
        }

        /// <summary>
        /// Loads default functions for inputs X1–X8 whenever the control mode changes, but only
        /// once a drive is selected, and marks the configuration as modified. Modes other than the
        /// IO and velocity pairs leave every input as it was.
        /// </summary>
        private void OnControlModeChanged(object sender, EventArgs e)
        {
            if (this.deviceComboBox.SelectedItem != null)
            {
                this.configModified = true;
                ControlMode controlMode = (ControlMode) Convert.ToInt32(this.controlModeList.SelectedValue);
                if ((controlMode == ControlMode.SCLIOMode) || (controlMode == ControlMode.ModbusIOMode))
                {
                    this.input1Settings.InputOption = InputoptionX1.Direction;
                    this.input2Settings.InputOption = InputoptionX2.StopMode;
                    this.input3Settings.InputOption = InputoptionX3.EnableOrDisable;
                    // X4's option enum depends on the model. The enum type is swapped only when it
                    // differs and always before the value is set, so the value belongs to the list
                    // the control is showing.
                    if (this.IsBldhModel())
                    {
                        if (this.input4Settings.EnumInputOption != typeof(InputoptionX4_BLDH))
                        {
                            this.input4Settings.EnumInputOption = typeof(InputoptionX4_BLDH);
                        }
                        this.input4Settings.InputOption = InputoptionX4_BLDH.NotUsed;
                    }
                    else
                    {
                        if (this.input4Settings.EnumInputOption != typeof(InputoptionX4))
                        {
                            this.input4Settings.EnumInputOption = typeof(InputoptionX4);
                        }
                        this.input4Settings.InputOption = InputoptionX4.SpeedSet;
                    }
                    // Newer firmware, or a disabled firmware check, uses the extended X5 option
                    // set; otherwise the older set is used.
                    if (AppSettings.FirmwareIsLaterThanH || !this.firmwareCheckEnabled)
                    {
                        if (this.input5Settings.EnumInputOption != typeof(InputoptionX5_ThanHFirmware))
                        {
                            this.input5Settings.EnumInputOption = typeof(InputoptionX5_ThanHFirmware);
                        }
                        this.input5Settings.InputOption = InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                    }
                    else
                    {
                        if (this.input5Settings.EnumInputOption != typeof(InputoptionX5))
                        {
                            this.input5Settings.EnumInputOption = typeof(InputoptionX5);
                        }
                        this.input5Settings.InputOption = InputoptionX5.StopMoving;
                    }
                    this.input6Settings.InputOption = InputoptionX6.M0;
                    this.input7Settings.InputOption = InputoptionX7.M1;
                    this.input8Settings.InputOption = InputoptionX8.M2;
                }
                else if ((controlMode == ControlMode.SCLVelocity) || (controlMode == ControlMode.ModbusVelocity))
                {
                    this.input1Settings.InputOption = InputoptionX1.NotUsed;
                    this.input2Settings.InputOption = InputoptionX2.NotUsed;
                    this.input3Settings.InputOption = InputoptionX3.EnableOrDisable;
                    if (this.IsBldhModel())
                    {
                        if (this.input4Settings.EnumInputOption != typeof(InputoptionX4_BLDH))
                        {
                            this.input4Settings.EnumInputOption = typeof(InputoptionX4_BLDH);
                        }
                        this.input4Settings.InputOption = InputoptionX4_BLDH.NotUsed;
                    }
                    else
                    {
                        if (this.input4Settings.EnumInputOption != typeof(InputoptionX4))
                        {
                            this.input4Settings.EnumInputOption = typeof(InputoptionX4);
                        }
                        this.input4Settings.InputOption = InputoptionX4.NotUsed;
                    }
                    this.input6Settings.InputOption = InputoptionX6.NotUsed;
                    this.input7Settings.InputOption = InputoptionX7.NotUsed;
                    this.input8Settings.InputOption = InputoptionX8.NotUsed;
                }
            }
        }

        /// <summary>
        /// The combo value encodes model and sub-model as model*100 + sub-model; for example 1203
        /// gives model 12 (1203 / 100) and sub-model 3 (1203 % 100).
        /// </summary>
        private void OnDriveSelected(object sender, EventArgs e)
        {
            ComboBoxItem selectedItem = (ComboBoxItem) this.deviceComboBox.SelectedItem;
            if (selectedItem != null)
            {
                int modelNumber = Convert.ToInt32(selectedItem.Value) / 100;
                int subModelNumber = Convert.ToInt32(selectedItem.Value) % 100;
                BLLDriveInfo allDriveInfo = new BLLDriveInfo();
                string errMsg = string.Empty;
                // A null result means the lookup failed; errMsg is shown and the drive controls
                // and limits are left unchanged.
                AppSettings.CurrentSelectedDriveInfo = allDriveInfo.GetDriveInfo(string.Empty, modelNumber, subModelNumber, ref errMsg);
                if (AppSettings.CurrentSelectedDriveInfo == null)
                {
                    MessageBox.Show(errMsg);
                }
                else
                {
                    // Controls are refreshed for the new drive before the current limits are set
                    // and the motor list is loaded.
                    this.RefreshDriveControls();
                    this.maxCurrentBox.Maximum = AppSettings.CurrentSelectedDriveInfo.MaxCurrent_NR;
                    // Peak current may reach twice the drive's maximum current, e.g. a 5.0 maximum
                    // allows a peak of up to 10.0.
                    this.peakCurrentBox.Maximum = AppSettings.CurrentSelectedDriveInfo.MaxCurrent_NR * 2.0;
                    this.LoadMotorList();
                }
            }
        }

        private void AppendTerminalLine(string command)
        {
            this.sclTerminal.AppendHistory(command);
        }

        /// <summary>
        /// Called from the script thread; Invoke is synchronous, so the script does not move on
        /// until the line is in the terminal history.
        /// </summary>
        private void PostTerminalLine(string line)
        {
            AppendLineHandler handler = new AppendLineHandler(this.AppendTerminalLine);
            this.Invoke(handler, new object[] { line });
        }

        /// <summary>
        /// Body of the script worker thread. Each non-empty line is either a delay or an SCL
        /// command. A line starting with '%' sleeps for the number after it in milliseconds, so
        /// "%250" waits 250 ms, while unparsable text leaves delayMs at 0. Any other line is
        /// echoed, sent with a response wait of 50, and the response is echoed with a line break.
        /// With EndlessLoop set, the whole script repeats, and the flag is checked again after
        /// every pass.
        /// </summary>
        private void RunScript()
        {
            do
            {
                for (int i = 0; i < this.sclScript.ScriptLines.Length; i++)
                {
                    string scriptLine = this.sclScript.ScriptLines[i];
                    if (scriptLine.Length > 0)
                    {
                        if (scriptLine[0] == '%')
                        {
                            string delayText = new string(scriptLine.ToCharArray(), 1, scriptLine.Length - 1);
                            int delayMs = 0;
                            int.TryParse(delayText, out delayMs);
                            Thread.Sleep(delayMs);
                        }
                        else
                        {
                            this.PostTerminalLine(StringTable.Instance.GetText(2712) + scriptLine + StringTable.Instance.GetText(2718));
                            string response = CommunicationHelper.ExecuteSCLCommandWithResponse(this.communication, scriptLine, 50);
                            this.PostTerminalLine(response + "\r\n");
                        }
                    }
                    Thread.Sleep(0);
                    Application.DoEvents();
                }
            }
            while (this.sclScript.EndlessLoop);
            // When the loop ends normally, StopScript is run on the UI thread to restore the
            // script panel and the drive controls.
            NotifyHandler stopHandler = new NotifyHandler(this.StopScript);
            this.Invoke(stopHandler);
        }

        /// <summary>
        /// Shared by the run/stop toggle and the normal end of RunScript. It aborts the worker if
        /// it is still alive, re-enables the script panel and resets its language texts, clears
        /// isScriptRunning and re-enables the drive controls.
        /// </summary>
        private void StopScript()
        {
            if ((this.scriptThread != null) && this.scriptThread.IsAlive)
            {
                this.scriptThread.Abort();
            }
            this.sclScript.LoadScriptEnabled = true;
            this.sclScript.SaveScriptEnabled = true;
            this.sclScript.ScriptEnabled = true;
            this.sclScript.ClearScriptEnabled = true;
            this.sclScript.IsRunning = false;
            Language.SetLanguage(this.sclScript);
            this.isScriptRunning = false;
            this.SetControlsEnabled(true);
        }

        /// <summary>
        /// Acts as a toggle. It does nothing without an open port or with an empty script, and it
        /// stops a running script instead of starting a second one.
        /// </summary>
        private void OnRunScriptClick(object sender, EventArgs e)
        {
            if ((this.communication == null) || !this.communication.IsOpen || (this.sclScript.Script.Length == 0))
            {
                return;
            }
            if (this.isScriptRunning)
            {
                this.StopScript();
                return;
            }
            // Read/write and the script editing actions are locked before the worker starts, so
            // the panel cannot change while the script runs. StopScript undoes this.
            this.readButton.Enabled = false;
            this.writeButton.Enabled = false;
            this.isScriptRunning = true;
            this.sclScript.LoadScriptEnabled = false;
            this.sclScript.SaveScriptEnabled = false;
            this.sclScript.ScriptEnabled = false;
            this.sclScript.ClearScriptEnabled = false;
            this.sclScript.IsRunning = true;
            Language.SetLanguage(this.sclScript);
            this.scriptThread = new Thread(new ThreadStart(this.RunScript));
            this.scriptThread.Start();
        }

        private void ShowAboutDialog(object sender, EventArgs e)
        {
            Form form;
            if (AppSettings.CurrentCompanyFlag == CompanyFlag.AMP)
            {
                form = new AboutFormAMP();
            }
            else
            {
                form = new AboutFormELLATRO();
            }
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog(this);
        }

        /// <summary>
        /// After confirmation, polling is paused and ACL mode left before the two SCL commands,
        /// each followed by a 200 ms pause.
        /// </summary>
        private void OnResetClick(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(Language.GetMessage("ContentMessageFloat32"), "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    this.resetToolButton.Enabled = false;
                    this.PausePolling();
                    this.ExitAclMode();
                    this.communication.ExecuteSCLCommand("SQProg-n");
                    Thread.Sleep(200);
                    this.communication.ExecuteSCLCommand("SQProgWrite");
                    Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Language.GetMessage("TITLE_COMMUNICATION_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block runs after a cancelled prompt or an error too, so parameters
                // are always read back and polling resumed.
                this.ReadParameters(sender, e);
                this.resetToolButton.Enabled = true;
                this.ResumePolling();
            }
        }

        /// <summary>
        /// Depth-first, pre-order search of the control tree. It returns the first control whose
        /// Name matches (the start control included) or null when none does.
        /// </summary>
        private Control FindControlByName(Control control, string name)
        {
            if (control.Name == name)
            {
                return control;
            }
            if (control.Controls.Count != 0)
            {
                foreach (Control child in control.Controls)
                {
                    Control found = this.FindControlByName(child, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private void OnServoOnClick(object sender, EventArgs e)
        {
            this.communication.ExecuteSCLCommand(StringTable.Instance.GetText(2860));
            this.ShowServoOnState();
        }

        private void OnServoOffClick(object sender, EventArgs e)
        {
            this.communication.ExecuteSCLCommand(StringTable.Instance.GetText(2868));
            this.ShowServoOffState();
        }

        /// <summary>
        /// The two buttons swap between their image pairs so the active servo state is highlighted.
        /// </summary>
        private void ShowServoOnState()
        {
            this.servoOnButton.Image = this.servoOnImages.Images[0];
            this.servoOffButton.Image = this.largeIcons.Images[1];
        }

        private void ShowServoOffState()
        {
            this.servoOnButton.Image = this.servoOnImages.Images[1];
            this.servoOffButton.Image = this.largeIcons.Images[0];
        }

        private void OnStopCommandClick(object sender, EventArgs e)
        {
            this.communication.ExecuteSCLCommand(StringTable.Instance.GetText(2876));
        }

        /// <summary>
        /// Keeps a single ScriptForm: an open one is brought forward instead of opening another.
        /// </summary>
        private void OpenScriptForm(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is ScriptForm)
                {
                    form.Activate();
                    return;
                }
            }
            new ScriptForm().Show();
        }

        /// <summary>
        /// The delay after the mode command gives the drive time to switch before
        /// AppSettings.IsACLMode is set and any ACL traffic follows.
        /// </summary>
        private void EnterAclMode()
        {
            this.communication.ExecuteSCLCommand(StringTable.Instance.GetText(2884));
            TimeHelper.Delay(AppConst.ModeSwitchDelay, false);
            AppSettings.IsACLMode = true;
        }

        private void ExitAclMode()
        {
            // Sent as an ACL command because the drive is expected to be in ACL mode at this
            // point; the delay and flag mirror EnterAclMode.
            this.communication.ExecuteACLCommand(StringTable.Instance.GetText(2892), 0);
            TimeHelper.Delay(AppConst.ModeSwitchDelay, false);
            AppSettings.IsACLMode = false;
        }

        /// <summary>
        /// Uploads the drive's whole parameter block and loads it into the form. Range checks are
        /// off during loading and turned back on in finally. Read/write buttons and polling are
        /// held off until the finally block, which always leaves ACL mode, discards leftover input
        /// and resumes polling, even after a short reply, bad checksum or exception.
        /// </summary>
        private void ReadParameters(object sender, EventArgs e)
        {
            try
            {
                this.rangeChecksEnabled = false;
                this.isDataReady = true;
                this.progressBar.ColorBarCenter = Color.RoyalBlue;
                this.progressBar.Position = 0;
                this.progressBar.Refresh();
                this.writeButton.Enabled = false;
                this.readButton.Enabled = false;
                this.PausePolling();
                this.ConnectDrive(false);
                // The block size depends on firmware generation; two extra bytes carry the
                // checksum.
                int expectedLength = 0;
                if (AppSettings.FirmwareIsLaterThanG)
                {
                    expectedLength = AppConst.UpDownDataLength;
                }
                else
                {
                    expectedLength = AppConst.UpDownDataLength_OldVersion;
                }
                expectedLength += 2;
                this.EnterAclMode();
                List<byte> reply = this.communication.ExecuteACLCommand("! ac;BL*", expectedLength, AppConst.UploadDownloadTimeOut);
                this.progressBar.Position += 2;
                this.progressBar.Refresh();
                // A short or timed-out reply is reported with the received and expected byte
                // counts, and nothing is loaded.
                if (reply.Count < expectedLength)
                {
                    MessageBox.Show(string.Format(Language.GetMessage("ContentMessageFloat5"), reply.Count, expectedLength), Language.GetMessage("AppFormTitleFloat1"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.readButton.Enabled = true;
                    this.writeButton.Enabled = true;
                }
                else
                {
                    // Checksum is 0xFFFF minus the sum of all data bytes, sent high byte then low
                    // byte. For example, data summing to 0x1234 gives 0xEDCB, so the last two
                    // bytes must be 0xED and 0xCB. A computed checksum of 0 is also treated as a
                    // failure.
                    int checksum = 0;
                    for (int i = 0; i < (expectedLength - 2); i++)
                    {
                        checksum += reply[i];
                    }
                    checksum = 0xffff - checksum;
                    if ((checksum == 0) || ((reply[expectedLength - 2] != (checksum / 0x100)) || (reply[expectedLength - 1] != (checksum % 0x100))))
                    {
                        MessageBox.Show(Language.GetMessage("ContentMessageFloat6"), Language.GetMessage("AppFormTitleFloat1"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.readButton.Enabled = true;
                        this.writeButton.Enabled = true;
                    }
                    else
                    {
                        // DeserializeBldData must return the type matching the same firmware flag,
                        // since the cast below relies on it.
                        object parsedData = this.DeserializeBldData(reply);
                        if (AppSettings.FirmwareIsLaterThanG)
                        {
                            BldData eepromData = (BldData) parsedData;
                            this.LoadBldData(eepromData, false);
                        }
                        else
                        {
                            BldDataOld oldEepromData = (BldDataOld) parsedData;
                            this.LoadBldDataOld(oldEepromData);
                        }
                        this.progressBar.Position = this.progressBar.PositionMax;
                        this.progressBar.Refresh();
                        // configModified is cleared only after a successful load, so failed reads
                        // keep any pending-change state.
                        this.configModified = false;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            finally
            {
                this.rangeChecksEnabled = true;
                this.progressBar.Position = 0;
                this.progressBar.Refresh();
                this.ExitAclMode();
                this.communication.DiscardInBuffer();
                this.writeButton.Enabled = true;
                this.readButton.Enabled = true;
                this.ResumePolling();
            }
        }
    }
}
