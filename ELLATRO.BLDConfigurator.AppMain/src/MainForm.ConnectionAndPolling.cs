/*
 * Adapts the form to the selected drive, marks the configuration as modified when it is edited,
 * connects to the drive, polls its status on a timer, saves the settings as XML, loads catalogue
 * motor values, runs a command terminal and switches the UI language. A connection starts in
 * OnCommunicationTypeChanged, which stops the timer, clears firmwareCheckEnabled and calls
 * EnsureConnected. EnsureConnected calls DetectBaudRate, then up to three ConnectDrive attempts,
 * then ExitTestMode, and restarts polling only if the drive is connected. Each OnPollTimerTick
 * pauses the timer, sends its queries through CommunicationHelper with the shared addressPrefix,
 * and resumes the timer in its finally block. These methods share the state held in
 * configModified, rangeChecksEnabled, firmwareCheckEnabled, baudRateFound, isPolling,
 * addressPrefix and AppSettings.IsTestMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using ELLATRO.BLDConfigurator.BLL;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.BLDConfigurator.Model;

using ELLATRO.Globalization;
using ELLATRO.Communication;

using ELLATRO.BLDConfigurator.AppMain;

namespace ELLATRO.BLDConfigurator.AppMain
{
    /// <summary>
    /// MainForm 的摘要说明。
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {

        #region 客户化修改

        #region 控制按钮的使能

        /// <summary>
        /// Refresh the controls for the selected drive
        /// </summary>
        private void RefreshDriveControls()
        {
            // With no drive selected the method returns at once and leaves every control as it is.
            if (AppSettings.CurrentSelectedDriveInfo == null)
            {
                return;
            }

            // The advanced group is shown only when the drive reports at least one input, so an
            // InputCount_NR of 0 hides it.
            advancedGroup.Visible = AppSettings.CurrentSelectedDriveInfo.InputCount_NR > 0;

            if (AppSettings.CurrentSelectedDriveInfo.InputCount_NR > 0)
            {
                // The Contains check stops the tab from being added twice when the method runs
                // again for another drive with inputs. Index 0 puts it first.
                if (!this.inputTabs.TabPages.Contains(inputTab))
                {
                    this.inputTabs.TabPages.Insert(0, inputTab);
                }

                // Control mode items 2 and 3 can be chosen only on drives that have inputs.
                controlModeList.SetItemEnable(2, true);
                controlModeList.SetItemEnable(3, true);
            }
            else
            {
                if (this.inputTabs.TabPages.Contains(inputTab))
                {
                    this.inputTabs.TabPages.Remove(inputTab);
                }

                // The selection is reset to item 0 before items 2 and 3 are disabled, so it cannot
                // stay on a disabled item.
                controlModeList.SelectedIndex = 0;
                controlModeList.SetItemEnable(2, false);
                controlModeList.SetItemEnable(3, false);
            }

            // Input 4 uses one of two option enums, chosen by model. The enum type is swapped only
            // when it differs, but InputOption is reset to NotUsed on every call, so switching
            // drives clears the input 4 choice.
            if (this.IsBldhModel())
            {
                if (this.input4Settings.EnumInputOption != typeof(ELLATRO.BLDConfigurator.Common.AppEnum.InputoptionX4_BLDH))
                {
                    this.input4Settings.EnumInputOption = typeof(ELLATRO.BLDConfigurator.Common.AppEnum.InputoptionX4_BLDH);
                }

                this.input4Settings.InputOption = ELLATRO.BLDConfigurator.Common.AppEnum.InputoptionX4_BLDH.NotUsed;
            }
            else
            {
                if (this.input4Settings.EnumInputOption != typeof(ELLATRO.BLDConfigurator.Common.AppEnum.InputoptionX4))
                {
                    this.input4Settings.EnumInputOption = typeof(ELLATRO.BLDConfigurator.Common.AppEnum.InputoptionX4);
                }

                this.input4Settings.InputOption = ELLATRO.BLDConfigurator.Common.AppEnum.InputoptionX4.NotUsed;
            }

            // The address box is enabled only for RS485 drives without an address switch. For
            // example, RS485Drive_YN true with HaveRS485AddressSwitch_YN true leaves it disabled.
            if (AppSettings.CurrentSelectedDriveInfo.RS485Drive_YN && !AppSettings.CurrentSelectedDriveInfo.HaveRS485AddressSwitch_YN)
            {
                this.rs485AddressComboBox.Enabled = true;
            }
            else
            {
                this.rs485AddressComboBox.Enabled = false;
            }

            // This copy is taken before the CANopen branch below, so RS485AddressEnable follows
            // only the RS485 rule above.
            this.communicationSettings.RS485AddressEnable = this.rs485AddressComboBox.Enabled;

            this.alarmGroup.Visible = AppSettings.CurrentSelectedDriveInfo.HaveAnalogInput_YN;

            bool bIsCanopenDrive = AppSettings.CurrentSelectedDriveInfo.CANOpenDrive_YN;
            // CANopen drives reuse the address combobox for a list of CANopen baud rates. Other
            // drives get the RS485 address list.
            Type enumType = (bIsCanopenDrive) ? typeof(ELLATRO.BLDConfigurator.Common.AppEnum.CANOpenBaudRate) : typeof(ELLATRO.BLDConfigurator.Common.AppEnum.RS485Address);
            ELLATRO.ControlHelper.ComboBoxHelper.BindComboBox(this.rs485AddressComboBox, enumType);

            // The pulse and comm groups appear only for CANopen drives, and the tach group only
            // for the others.
            pulseGroup.Visible = bIsCanopenDrive;
            pulseGroup.Enabled = bIsCanopenDrive;
            commGroup.Visible = bIsCanopenDrive;
            commGroup.Enabled = bIsCanopenDrive;

            ELLATRO.ControlHelper.ComboBoxHelper.BindComboBox(this.canOpenBaudRateCombo, typeof(ELLATRO.BLDConfigurator.Common.AppEnum.CANOpenBaudRate));

            tachGroup.Visible = !bIsCanopenDrive;
            tachGroup.Enabled = !bIsCanopenDrive;

            // Control mode items 1 and 3 are hidden for CANopen drives. Item 3 may already have
            // been disabled above when the drive has no inputs.
            this.controlModeList.SetItemVisible(1, !bIsCanopenDrive);
            this.controlModeList.SetItemVisible(3, !bIsCanopenDrive);

            if (bIsCanopenDrive)
            {
                this.rs485AddressComboBox.Enabled = true;
            }

            // Only RS485 drives change the communication type here. Any other drive keeps the type
            // that was already set.
            if (AppSettings.CurrentSelectedDriveInfo.RS485Drive_YN)
            {
                this.communicationSettings.CommunicationType = ELLATRO.WinControl.CommunicationSettingsEx.EnumCommunicationTypeEx.RS485;
            }
        }

        /// <summary>
        /// Check if it is a BLDH model.
        /// </summary>
        /// <returns>True is this model is a BLDH; otherwise is false.</returns>
        private bool IsBldhModel()
        {
            // The null check lets callers use this without testing first. A drive counts as BLDH
            // when its model number equals the integer value of DriveModel.NewBLD10.
            return AppSettings.CurrentSelectedDriveInfo != null && AppSettings.CurrentSelectedDriveInfo.ModelNumber_NR == (int)AppEnum.DriveModel.NewBLD10;
        }

        #endregion

        #region 修改标记

        /// <summary>
        /// 标记配置已修改
        /// </summary>
        private void MarkDirtyFromEdit(object sender, EventArgs e)
        {
            // configModified is only ever set to true by these edit handlers; none of the code
            // here clears it.
            configModified = true;
        }

        /// <summary>
        /// 标记配置已修改
        /// </summary>
        private void MarkDirtyFromClick(object sender, EventArgs e)
        {
            configModified = true;
        }

        /// <summary>
        /// 标记配置已修改
        /// </summary>
        private void MarkDirtyFromSelection(object sender, EventArgs e)
        {
            configModified = true;
        }

        /// <summary>
        /// 速度范围检查
        /// </summary>
        private void OnSpeedAtMaxCurrentChanged(object sender, EventArgs e)
        {
            // The range is enforced only while rangeChecksEnabled is true. OnMotorSelected clears it
            // while it loads motor values, so those values are not clamped partway through.
            if (rangeChecksEnabled)
            {
                configModified = true;
                // The max speed editor is kept at or below the rated speed editor. For example,
                // rated 3000 with 3500 entered as max resets max to 3000.
                if (motorMaxSpeedEditor.Value > motorRatedSpeedEditor.Value)
                {
                    motorMaxSpeedEditor.Value = motorRatedSpeedEditor.Value;
                }
            }
        }

        /// <summary>
        /// 标记配置已修改
        /// </summary>
        private void MarkDirtyFromCheck(object sender, EventArgs e)
        {
            configModified = true;
        }

        #endregion

        #region 控制RSB输出状态

        /// <summary>
        /// DetectBaudRate
        /// </summary>
        private void DetectBaudRate()
        {
            // When already in test mode, detection is skipped and baudRateFound keeps its previous
            // value, which EnsureConnected then reads.
            if (AppSettings.IsTestMode)
            {
                return;
            }

            // The rates are tried in ascending order, and the first one that answers the probe is
            // kept on the port.
            int[] baudRates = { 9600, 19200, 38400, 57600, 115200 };
            baudRateFound = false;
            for (int i = 0; i < baudRates.Length; i++)
            {
                communication.BaudRate = baudRates[i];
                // The combobox is updated on each try, so after a match it shows the rate in use.
                baudRateComboBox.Text = communication.BaudRate.ToString();

                // Before each probe, the same DTR Off, On, Off sequence is sent at the current
                // rate, with pauses of 50, 50 and 150 ms.
                communication.ExecuteSCLCommand("DTR Off");
                Thread.Sleep(50);

                communication.ExecuteSCLCommand("DTR On");
                Thread.Sleep(50);

                communication.ExecuteSCLCommand("DTR Off");
                Thread.Sleep(150);

                // The first command sends a query. The rate counts as found only when the second
                // command returns a result whose Count is at least 7.
                communication.ExecuteSCLCommand("M" + Common.AppConst.ShareMemoryIndexAshare + "=?");
                if (communication.ExecuteSCLCommand("M" + Common.AppConst.ShareMemoryIndexAshare).Count >= 7)
                {
                    // The ?OP reply must be at least four characters long and must not contain the
                    // communication error text. It is parsed as hex, and "DTR 1" is sent only when
                    // it equals 1024 (for example "0400"). If the parse fails, opCode stays 0 and
                    // nothing is sent.
                    string readOpCode = CommunicationHelper.ExecuteSCLCommandWithData(communication, "?OP", "0232");
                    if (readOpCode.Length >= 4 && !readOpCode.Contains(Common.AppConst.CommunicationError_Help))
                    {
                        int opCode;
                        int.TryParse(readOpCode, System.Globalization.NumberStyles.HexNumber, null, out opCode);
                        if (opCode == 1024)
                        {
                            communication.ExecuteSCLCommand("DTR 1");
                        }
                    }

                    // baudRateFound marks that a rate answered. EnsureConnected reads it to decide
                    // whether to try connecting.
                    baudRateFound = true;
                    break;
                }
            }

            //尝试失败还原
            if (!baudRateFound)
            {
                // When no rate answers, the port falls back to the first rate. baudRateComboBox still shows
                // the last rate tried.
                communication.BaudRate = baudRates[0];
            }

            // Set to true whether or not a rate was found, so that ExitTestMode, which returns
            // early when the flag is false, still runs its restore sequence.
            AppSettings.IsTestMode = true;
        }

        /// <summary>
        /// ExitTestMode
        /// </summary>
        private void ExitTestMode()
        {
            // The flag check means the restore sequence is sent only once per DetectBaudRate, even
            // if this is called more than once.
            if (!AppSettings.IsTestMode)
            {
                return;
            }

            // Sends DTR 0, sets TOQ to NormalOutput (as its integer value), then sends DTR 1, with
            // pauses between steps. The flag is cleared only after all three steps.
            communication.ExecuteSCLCommand("DTR 0");
            Thread.Sleep(250);

            communication.ExecuteSCLCommand("TOQ=" + (int)Common.AppEnum.TOQSetting.NormalOutput);
            Thread.Sleep(100);

            communication.ExecuteSCLCommand("DTR 1");
            Thread.Sleep(250);

            AppSettings.IsTestMode = false;
        }

        /// <summary>
        /// EnsureConnected
        /// </summary>
        private void EnsureConnected()
        {
            // With the port closed nothing happens: no detection, no test mode, and the timer is
            // not restarted.
            if (!communication.IsOpen)
            {
                return;
            }

            // When firmwareCheckEnabled is already true, the drive counts as connected and the
            // method returns without touching the drive or the timer.
            if (!firmwareCheckEnabled)
            {
                try
                {
                    DetectBaudRate();

                    // Makes up to three connect attempts, 200 ms apart. If no baud rate answered,
                    // it returns before the first attempt.
                    for (int i = 0; i < 3; i++)
                    {
                        if (!baudRateFound)
                            return;

                        ConnectDrive(true);
                        Thread.Sleep(200);

                        // Stops retrying as soon as an attempt leaves firmwareCheckEnabled true.
                        if (firmwareCheckEnabled)
                        {
                            break;
                        }
                    }

                    return;
                }
                catch
                {
                    // Any exception during detection or connecting is treated as not connected, so
                    // the finally block disables the controls and leaves polling off.
                    firmwareCheckEnabled = false;
                    return;
                }
                finally
                {
                    // The finally block also runs after the early returns above. Test mode is
                    // always left, the controls follow the connection state, and polling resumes
                    // only when connected.
                    ExitTestMode();
                    SetControlsEnabled(firmwareCheckEnabled);

                    if (firmwareCheckEnabled)
                    {
                        ResumePolling();
                    }
                }
            }
        }
        #endregion

        #region 动态控制RSB状态

        /// <summary>
        /// OnPollTimerTick
        /// </summary>
        private void OnPollTimerTick(object sender, EventArgs e)
        {
            // An interval of 1000 ms or more is cut to 500 ms on the first tick, so later ticks
            // run every 500 ms.
            if (this.pollTimer.Interval >= 1000)
            {
                this.pollTimer.Interval = 500;
            }

            // The timer is paused for the whole tick, so the DoEvents calls cannot start a second
            // tick over this one. The finally block resumes it.
            PausePolling();

            // Stale bytes are discarded first so that old data is not read as a reply to the
            // queries below.
            this.communication.DiscardInBuffer();
            try
            {
                // While not connected, every query is skipped, but the finally block still
                // restarts the timer, so ticks keep running without traffic.
                if (firmwareCheckEnabled)
                {
                    bool bConfigureReady = true;
                    bool bHasFault = false;
                    bool bHasWarning = false;

                    //读取状态寄存器
                    PendingCommand = String.Format("{0}ASR", addressPrefix);
                    // The pair PendingCommand and LastResponse is passed to
                    // ExecuteSCLCommandWithData as its command and data arguments. The same
                    // pattern repeats for each query below.
                    LastResponse = "SCL Before";

                    string response = CommunicationHelper.ExecuteSCLCommandWithData(
                        this.communication, this.PendingCommand, this.LastResponse);
                    this.LastError = response;
                    // A reply shorter than four characters gets one retry after 200 ms.
                    if (response.Length < 4)//重复检查
                    {
                        System.Threading.Thread.Sleep(200);
                        response = CommunicationHelper.ExecuteSCLCommandWithData(
                            this.communication, this.PendingCommand, this.LastResponse);
                    }

                    // A second short reply marks the drive as disconnected and resets the lights.
                    // The finally block still calls ResumePolling, and later ticks skip all
                    // queries because firmwareCheckEnabled is false.
                    if (response.Length < 4)
                    {
                        firmwareCheckEnabled = false;
                        PausePolling();
                        ResetStatusLights();
                    }
                    else if (response.Length >= 4 && !response.Contains(Common.AppConst.CommunicationError_Help))
                    {
                        int nRsbReadValue = 0;
                        // Five status lights map to bits in order: 1 to light 0, 4 to light 1, 32
                        // to light 2, 64 to light 3 and 512 to light 4. If the hex parse fails,
                        // the value is 0 and every light turns silver.
                        int[] statusMasks = { 1, 4, 32, 64, 512 };
                        int.TryParse(response, System.Globalization.NumberStyles.HexNumber, null, out nRsbReadValue);
                        for (int i = 0; i < statusMasks.Length; i++)
                        {
                            // Example: reply "0205" is 517, which is 512 + 4 + 1. Lights 0, 1 and
                            // 4 turn green. Bit 1 sets ready, then bit 4 sets fault and clears
                            // ready, and bit 512 sets the warning.
                            bool isSet = (nRsbReadValue & statusMasks[i]) == statusMasks[i];
                            if (isSet)
                            {
                                driveStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Green);
                            }
                            else
                            {
                                driveStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Silver);
                            }

                            switch (statusMasks[i])
                            {
                                // The order of the masks matters: mask 1 sets the ready flag
                                // first, and only a set fault bit can clear it afterwards. Masks
                                // 32 and 64 affect only their lights.
                                case 1:
                                    bConfigureReady = isSet;
                                    break;
                                case 4:
                                    if (isSet)
                                    {
                                        bHasFault = isSet;
                                        bConfigureReady = !isSet;
                                    }
                                    break;
                                case 512:
                                    bHasWarning = isSet;
                                    break;
                            }
                        }

                        //设定状态显示
                        if (bConfigureReady)
                        {
                            this.ShowServoOnState();
                        }
                        else
                        {
                            this.ShowServoOffState();
                        }

                        // The logo shows the highest state: red for a fault, yellow for a warning,
                        // otherwise silver. The alarm lights are cleared only in the silver case.
                        if (bHasFault)
                        {
                            this.brandLogo.Image = global::ELLATRO.BLDConfigurator.AppMain.Properties.Resources.RedLarge;
                        }
                        else
                        {
                            if (bHasWarning)
                            {
                                this.brandLogo.Image = global::ELLATRO.BLDConfigurator.AppMain.Properties.Resources.YellowLarge;
                            }
                            else
                            {
                                this.brandLogo.Image = global::ELLATRO.BLDConfigurator.AppMain.Properties.Resources.SilverLarge;

                                for (int i = 0; i < alarmStatusList.Count; i++)
                                {
                                    alarmStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Silver);
                                }
                            }
                        }
                    }

                    // The alarm bits are read only while the first main tab is selected. Otherwise
                    // the alarm lights keep their last state.
                    if (mainTabs.SelectedIndex == 0)
                    {
                        // Twelve masks run from 8 up to 16384, so alarm light i uses bit i+3.
                        // Example: a hex reply of "0018" is 24, which is bits 3 and 4, so alarm
                        // lights 0 and 1 turn yellow.
                        int[] analogSwitchMasks = { 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384 };
                        int nRsbAnalogSwitch = 0;

                        this.PendingCommand = string.Format("{0}DGI", addressPrefix);
                        this.LastResponse = "1111111111111111";
                        string analogSwitchCode = CommunicationHelper.ExecuteSCLCommandWithData(
                            this.communication, this.PendingCommand, this.LastResponse);
                        if (analogSwitchCode.Length >= 4 && !analogSwitchCode.Contains(Common.AppConst.CommunicationError_Help))
                        {
                            int.TryParse(analogSwitchCode, System.Globalization.NumberStyles.HexNumber, null, out nRsbAnalogSwitch);
                            for (int i = 0; i < analogSwitchMasks.Length; i++)
                            {
                                bool isSet = (nRsbAnalogSwitch & analogSwitchMasks[i]) == analogSwitchMasks[i];
                                if (isSet)
                                {
                                    alarmStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Yellow);
                                }
                                else
                                {
                                    alarmStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Silver);
                                }
                            }
                        }
                    }

                    // Unlike the queries above, this reply is read as a binary digit string and
                    // needs at least eight characters. An extra argument of 100 is passed to the
                    // call.
                    int nRsbStatusValue = 0;
                    this.PendingCommand = string.Format("{0}DGI", addressPrefix);
                    this.LastResponse = "00000001001111001001001010100100";
                    string pinStatusCode = CommunicationHelper.ExecuteSCLCommandWithData(
                        this.communication, this.PendingCommand, this.LastResponse, 100);
                    this.LastError = pinStatusCode;
                    if (pinStatusCode.Length >= 8 && !pinStatusCode.Contains(Common.AppConst.CommunicationError_Help))
                    {
                        // A character other than 0 or 1, or more than 32 digits, makes Convert
                        // throw. The empty catch then ends the tick's remaining queries.
                        nRsbStatusValue = Convert.ToInt32(pinStatusCode, 2);

                        int inputLightCount = this.inputStatusList.Count;
                        for (int i = 0; i < inputLightCount; i++)
                        {
                            // Input light i uses bit i, inverted: a set bit shows silver and a
                            // clear bit shows green. Example: "00000101" turns lights 0 and 2
                            // silver and the rest green.
                            int bitMask = Convert.ToInt32(Math.Pow(2, i));
                            bool isSet = (nRsbStatusValue & bitMask) == bitMask;
                            if (isSet)
                            {
                                inputStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Silver);
                            }
                            else
                            {
                                inputStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Green);
                            }
                        }
                    }

                    int nNetStatus = 0;
                    this.PendingCommand = string.Format("{0}DGI", addressPrefix);
                    this.LastResponse = "00000000110001000100100011010100";
                    string netInputStatus = CommunicationHelper.ExecuteSCLCommandWithData(
                       this.communication, this.PendingCommand, this.LastResponse);
                    this.LastError = netInputStatus;
                    if (netInputStatus.Length >= 8 && !netInputStatus.Contains(Common.AppConst.CommunicationError_Help))
                    {
                        // Output lights use the same bit-i mapping but are not inverted: a set bit
                        // shows green.
                        nNetStatus = Convert.ToInt32(netInputStatus, 2);

                        int outputLightCount = this.outStatusList.Count;
                        for (int i = 0; i < outputLightCount; i++)
                        {
                            int bitMask = Convert.ToInt32(Math.Pow(2, i));
                            bool isSet = (nNetStatus & bitMask) == bitMask;
                            if (isSet)
                            {
                                outStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Green);
                            }
                            else
                            {
                                outStatusList.SetStatus(i, WinControl.StatusList.StatusColor.Silver);
                            }
                        }
                    }
                }

                // 让其他程序运行
                Application.DoEvents();
            }
            catch
            {
            }
            finally
            {
                // The buffer is discarded again so that leftover reply bytes do not reach the next
                // command or tick.
                this.communication.DiscardInBuffer();

                // 恢复RSB定时器
                this.ResumePolling();
            }

            // 让其他程序运行
            Application.DoEvents();
        }
        #endregion

        #region 保存配置

        /// <summary>
        /// OnSaveConfigClick
        /// </summary>
        private void OnSaveConfigClick(object sender, System.EventArgs e)
        {
            try
            {
                //保存修改文件
                using SaveFileDialog dg = new SaveFileDialog();
                // The dialog opens on saveFileName, which holds only the name, without folder, of
                // the last file saved.
                dg.FileName = "";
                dg.Filter = "xml(*.xml)|*.xml";
                dg.FilterIndex = 1;
                dg.FileName = saveFileName;
                dg.InitialDirectory = string.Empty;
                if (dg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string fileName = dg.FileName;
                // The .xml ending is matched without regard to case: "cfg.XML" is kept as is,
                // while "cfg" becomes "cfg.xml".
                if (!dg.FileName.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
                {
                    fileName += ".xml";
                }

                // Only the name part is kept as the default for the next save.
                this.saveFileName = Path.GetFileName(fileName);

                // 检查数据正确性
                BldData data = this.BuildBldData();
                // A null result from BuildBldData stops the save with a localized error, and no
                // file is written.
                if (data == null)
                {
                    string strCaption = Language.GetMessage("ExportConfigurationInformationError");
                    MessageBox.Show(
                        Language.GetMessage("BuildSavedFileFailed"),
                        strCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);

                    return;
                }

                // 调用产生保存报文
                XmlDocument doc = this.BuildConfigurationXmlDocument(data);

                // 保存数据
                doc.Save(fileName);
            }
            catch (Exception exp)
            {
                // Any exception, including one from building or saving the document, is shown with
                // its message. No partial handling follows.
                string strCaption = Language.GetMessage("ExportConfigurationInformationError");
                MessageBox.Show(
                    exp.Message,
                    strCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// BuildConfigurationXmlDocument
        /// </summary>
        public XmlDocument BuildConfigurationXmlDocument(BldData savedDataInfo)
        {
            // The document has a FurtherConfiguration root with two children: ProductInformation
            // holds Type, Version, ModelCode and ModelIndex, and ParameterConfigurationInformation
            // holds one element per property of the data.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(@"<FurtherConfiguration/>");
            XmlElement root = xmlDocument.DocumentElement;

            // 创建产品信息的元素
            XmlNode elementProduct = xmlDocument.CreateElement("ProductInformation");

            XmlNode elementType = xmlDocument.CreateNode(XmlNodeType.Element, "Type", string.Empty);
            elementType.InnerText = Application.ProductName;
            elementProduct.AppendChild(elementType);

            elementType = xmlDocument.CreateNode(XmlNodeType.Element, "Version", string.Empty);
            elementType.InnerText = Application.ProductVersion;
            elementProduct.AppendChild(elementType);

            elementType = xmlDocument.CreateNode(XmlNodeType.Element, "ModelCode", string.Empty);
            elementType.InnerText = driveVersionBox.Text.Trim();
            elementProduct.AppendChild(elementType);

            // The cast requires SelectedItem to be a ComboBoxItem or null. With no selection,
            // ModelIndex is written as an empty element.
            ELLATRO.ControlHelper.ComboBoxItem item = (ELLATRO.ControlHelper.ComboBoxItem)deviceComboBox.SelectedItem;
            elementType = xmlDocument.CreateNode(XmlNodeType.Element, "ModelIndex", string.Empty);
            if (item != null)
            {
                elementType.InnerText = item.Value.ToString();
            }
            else
            {
                elementType.InnerText = string.Empty;
            }
            elementProduct.AppendChild(elementType);
            root.AppendChild(elementProduct);

            // 创建参数配置
            XmlNode elementConfig = xmlDocument.CreateElement("ParameterConfigurationInformation");
            // Each public property becomes an element named after the property, with its ToString
            // text. A property whose value is null throws here, and OnSaveConfigClick reports the
            // exception.
            foreach (PropertyInfo property in savedDataInfo.GetType().GetProperties())
            {
                XmlNode element = xmlDocument.CreateNode(XmlNodeType.Element, property.Name, string.Empty);
                element.InnerText = property.GetValue(savedDataInfo, null).ToString();
                elementConfig.AppendChild(element);
            }
            root.AppendChild(elementConfig);

            return xmlDocument;
        }

        #endregion

        #region 参数范围处理

        /// <summary>
        /// 模拟电流 - 编辑
        /// </summary>
        private void OnRatedCurrentChanged(object sender, EventArgs e)
        {
            configModified = true;
            // Two limits are kept in sequence: max current stays at or below rated current, then
            // peak stays at or above max. Example: rated 4, max 5, peak 3 becomes max 4, peak 4.
            if (maxCurrentBox.Value > motorRatedCurrentBox.Value)
            {
                maxCurrentBox.Value = motorRatedCurrentBox.Value;
            }

            if (peakCurrentBox.Value < maxCurrentBox.Value)
            {
                peakCurrentBox.Value = maxCurrentBox.Value;
            }
        }

        /// <summary>
        /// 模拟电流 - 编辑
        /// </summary>
        private void OnRatedCurrentTwiceChanged(object sender, EventArgs e)
        {
            configModified = true;
            // Only the peak limit is enforced here: peak current is raised to max current when it
            // falls below it.
            if (peakCurrentBox.Value < maxCurrentBox.Value)
            {
                peakCurrentBox.Value = maxCurrentBox.Value;
            }
        }
        #endregion

        #region 搜索电机类型

        /// <summary>
        /// 重新绑定电机型号
        /// </summary>
        private void LoadMotorList()
        {
            // GetMotorList reports problems through errorMessage, which this method does not read.
            DataTable motorTable = null;
            string errorMessage = string.Empty;

            BLLMotorData bllMotorData = new BLLMotorData();
            motorTable = bllMotorData.GetMotorList(ref errorMessage);
            // The old index is kept so that the selection survives rebinding. It falls back to 0
            // only when it is past the new list, for example index 5 against three items. An index
            // of -1 is kept as -1.
            int oldIndex = motorNameCombo.SelectedIndex;

            ELLATRO.ControlHelper.ComboBoxHelper.BindComboBox(this.motorNameCombo, motorTable, "TypeNM", "Original");
            if (motorNameCombo.Items.Count > 0)
            {
                if (oldIndex >= motorNameCombo.Items.Count)
                {
                    motorNameCombo.SelectedIndex = 0;
                }
                else
                {
                    motorNameCombo.SelectedIndex = oldIndex;
                }
            }
        }

        /// <summary>
        /// 选择电机类型
        /// </summary>
        private void OnMotorSourceChanged(object sender, System.EventArgs e)
        {
            configModified = true;
            // A catalogue motor enables only the name list. A custom motor enables the name box
            // and the port group instead.
            motorNameCombo.Enabled = this.catalogueMotorRadio.Checked;
            portGroup.Enabled = !this.catalogueMotorRadio.Checked;
            motorNameBox.Enabled = !this.catalogueMotorRadio.Checked;
            if (this.customNameRadio.Checked && motorNameBox.Text.Length == 0)
            {
                // The default text is filled in only when the custom option is chosen and the box
                // is empty.
                motorNameBox.Text = "2.71";
            }

            if (this.catalogueMotorRadio.Checked)
            {
                // Switching to a catalogue motor reloads the selected motor's values. Null
                // arguments are passed because the handler ignores them.
                OnMotorSelected(null, null);
            }
        }

        /// <summary>
        /// 调查电机类型基本参数
        /// </summary>
        private void OnMotorSelected(object sender, System.EventArgs e)
        {
            configModified = true;
            // Turning range checks off stops OnSpeedAtMaxCurrentChanged from clamping the speeds
            // while ApplyMotorData sets them one at a time. They are turned back on below.
            rangeChecksEnabled = false;
            string errorMessage = string.Empty;
            BLLMotorData bllMotorData = new BLLMotorData();
            ELLATRO.ControlHelper.ComboBoxItem item = (ELLATRO.ControlHelper.ComboBoxItem)this.motorNameCombo.SelectedItem;
            if (item != null)
            {
                // The motor is looked up by the item's display text, and its values are applied
                // only while the catalogue option is checked.
                MotorData motordata = bllMotorData.GetMotorInfo(string.Empty, item.Text, ref errorMessage);
                if (catalogueMotorRadio.Checked)
                {
                    ApplyMotorData(motordata);
                }
            }
            rangeChecksEnabled = true;
        }

        /// <summary>
        /// 电机参数赋值
        /// </summary>
        private void ApplyMotorData(MotorData motordata)
        {
            // A null result leaves every motor editor unchanged.
            if (motordata != null)
            {
                this.poleCountBox.Value = motordata.PoleCounts_NR;
                this.motorRatedCurrentBox.Value = motordata.RatedCurrent_NR;
                this.motorMaxCurrentBox.Value = motordata.MaxCurrent_NR;
                // Max speed is set before rated speed. Because range checks are off, the max value
                // is not clamped to the old rated value.
                this.motorMaxSpeedEditor.Value = motordata.SpeedAtMaxCurrent_NR;
                this.motorRatedSpeedEditor.Value = motordata.SpeedAtRatedCurrent_NR;
                this.fluxWeakeningCurrentBox.Value = motordata.WeakenCurrent_NR;
                this.fluxWeakeningGainBox.Value = motordata.WeakenGain_NR;
                this.fluxWeakeningIntegralGainBox.Value = motordata.WeakenIntegGain_NR;
                // The limits are set before the values, with peak allowed up to twice the rated
                // current. Example: rated 3 gives a max current limit of 3 and a peak limit of 6,
                // then values 3 and 6.
                this.maxCurrentBox.Maximum = motordata.RatedCurrent_NR;
                this.peakCurrentBox.Maximum = motordata.RatedCurrent_NR * 2;
                this.maxCurrentBox.Value = motordata.RatedCurrent_NR;
                this.peakCurrentBox.Value = motordata.RatedCurrent_NR * 2;
            }
        }

        private void OnReservedClick(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region 命令行

        /// <summary>
        /// OnCommandKeyDown
        /// </summary>
        private void OnCommandKeyDown(object sender, KeyEventArgs e)
        {
            // On Enter, the command is echoed into the history between two string-table texts. It
            // is sent with addressPrefix in front, the entry is cleared, and the reply is
            // appended.
            if (e.KeyCode == Keys.Return)
            {
                sclTerminal.AppendHistory(StringTable.Instance.GetText(2712) + sclTerminal.Command + StringTable.Instance.GetText(2718));
                string command = addressPrefix + sclTerminal.Command.Trim();
                // The password text toggles super mode, and it is still sent to the drive on the
                // next line like any other command.
                if (sclTerminal.Command.Trim() == ELLATRO.BLDConfigurator.Common.AppConst.SupperPassword)
                {
                    AppSettings.SupperMode = !AppSettings.SupperMode;
                    RefreshSupperMode();
                }

                string response = CommunicationHelper.ExecuteSCLCommandWithResponse(communication, command);
                sclTerminal.Command = string.Empty;
                sclTerminal.AppendHistory(response + StringTable.Instance.GetText(2728));
            }

            // Escape clears both the current entry and the whole history.
            if (e.KeyCode == Keys.Escape)
            {
                sclTerminal.Command = string.Empty;
                sclTerminal.ClearHistory();
            }
        }

        /// <summary>
        /// RefreshSupperMode
        /// </summary>
        private void RefreshSupperMode()
        {
            // The tuning group is visible only while super mode is on.
            tuningGroup.Visible = AppSettings.SupperMode;
        }
        #endregion

        #region 切换应用语言
        private void SelectSecondLanguage(object sender, System.EventArgs e)
        {
            // Returns if Chinese is already selected. Otherwise it swaps the menu checks, stores
            // "zh-CN", and reapplies the language to every open form.
            if (chineseMenuItem.Checked)
            {
                return;
            }

            this.chineseMenuItem.Checked = true;
            this.englishMenuItem.Checked = false;

            AppSettings.CurrentLanguage = "zh-CN";
            Language.SetCurrentLanguage(AppSettings.CurrentLanguage);
            foreach (Form f in Application.OpenForms)
            {
                Language.SetLanguage(f);
            }
        }

        private void SelectFirstLanguage(object sender, System.EventArgs e)
        {
            // Returns if English is already selected. Otherwise it swaps the checks, stores
            // "en-US", and reapplies the language to every open form.
            if (englishMenuItem.Checked)
            {
                return;
            }

            this.chineseMenuItem.Checked = false;
            this.englishMenuItem.Checked = true;

            AppSettings.CurrentLanguage = "en-US";
            Language.SetCurrentLanguage(AppSettings.CurrentLanguage);
            foreach (Form f in Application.OpenForms)
            {
                Language.SetLanguage(f);
            }
        }
        #endregion

        #region 波特率等执行函数
        /// <summary>
        /// OnCommunicationTypeChanged
        /// </summary>
        private void OnCommunicationTypeChanged(object sender, EventArgs e)
        {
            // The timer stays stopped during the switch. Only EnsureConnected, called in the
            // finally block, restarts it, and only after a successful connection.
            this.pollTimer.Stop();

            try
            {
                // The default communication type uses no RS485 address: the prefix and port
                // address are cleared and the address box is disabled.
                if (this.communicationSettings.CommunicationType == default(ELLATRO.WinControl.CommunicationSettingsEx.EnumCommunicationTypeEx))
                {
                    commLabel.Visible = false;
                    rs485GroupCombo.Visible = false;
                    communication.RS485Address = "";
                    addressPrefix = "";

                    this.rs485AddressComboBox.Enabled = false;
                }
                else if (
                    this.communicationSettings.CommunicationType
                    == WinControl.CommunicationSettingsEx.EnumCommunicationTypeEx.RS485)
                {
                    commLabel.Visible = true;
                    rs485GroupCombo.Visible = true;
                    // RS485 uses the description text of the add0 address as the prefix for every
                    // command sent by the timer and the terminal.
                    addressPrefix = ELLATRO.ControlHelper.EnumDescription.GetFieldText(AppEnum.RS485Address.add0);
                    this.rs485AddressComboBox.Enabled = true;
                }

                this.communicationSettings.RS485AddressEnable = this.rs485AddressComboBox.Enabled;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
            finally
            {
                // The finally block always clears the connected flag and the lights, even after an
                // exception, so that EnsureConnected connects again with the new settings.
                firmwareCheckEnabled = false;
                ResetStatusLights();
                EnsureConnected();
            }
        }

        /// <summary>
        /// PausePolling
        /// </summary>
        private void PausePolling()
        {
            // isPolling follows the timer state. It is false while polling is paused and true once
            // polling resumes.
            this.isPolling = false;

            // Both calls leave the timer disabled, so no tick fires until ResumePolling.
            this.pollTimer.Stop();
            this.pollTimer.Enabled = false;
        }

        /// <summary>
        /// ResumePolling
        /// </summary>
        private void ResumePolling()
        {
            // The timer is enabled and started before isPolling is set, so the flag reads true
            // only once the timer is running.
            this.pollTimer.Enabled = true;
            this.pollTimer.Start();
            this.isPolling = true;
        }
        #endregion

        #endregion
    }
}
