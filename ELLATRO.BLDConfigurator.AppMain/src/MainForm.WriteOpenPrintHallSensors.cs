/*
 * Writes the form's settings to the connected drive, loads them from XML files, prints a summary
 * page, keeps the tach output options in step with the pole count, and runs a test sequence that
 * ends by checking the hall sensor readings. A write builds a byte package from the controls,
 * appends a two-byte checksum and sends it in ACL mode, then expects one acknowledge byte back.
 * Polling is paused for the whole exchange and resumed afterwards. Opening a file sets the version
 * flags that pick the data class, and it sets isClosing, which lets the next write go ahead even
 * when isDataReady is false. The flags configModified, rangeChecksEnabled and isWritingConfig are
 * shared with the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using ELLATRO.BLDConfigurator.Model;
using ELLATRO.BLDConfigurator.BLL;
using ELLATRO.Communication;
using ELLATRO.Globalization;
using ELLATRO.ControlHelper;
using ELLATRO.BLDConfigurator.Common;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Drawing.Printing;
using ELLATRO.Utility;
using static ELLATRO.BLDConfigurator.Common.AppEnum;
namespace ELLATRO.BLDConfigurator.AppMain
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class MainForm : Form
    {
        #region Events

        /// <summary>
        /// Sends the current settings to the drive. isWritingConfig stays true from the first step
        /// to the last line of the finally block, so other code on the form can tell that a write
        /// is in progress.
        /// </summary>
        private void WriteConfig(object sender, EventArgs e)
        {
            // Set only by a send that got an acknowledge. The finally block reads it to decide
            // whether to adopt the new RS485 address.
            bool bSendSuccess = false;
            isWritingConfig = true;
            try
            {
                // The write goes ahead if data was read from the drive or if a file was just
                // opened, because the open handler sets isClosing. This return sits inside the
                // try, so the finally block still runs: the buttons are enabled again, ExitAclMode
                // and ResumePolling are called, and isClosing is cleared.
                if (!isDataReady && !isClosing)
                {
                    string msg = Language.GetMessage(
                        AppMsgConst.MSG_SAVEDATA_WARNING_NO_DATA_UPDATED);
                    string title = Language.GetMessage(
                        AppMsgConst.MSG_SAVEDATA_WARNING_TITLE);
                    MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //disable save buttons
                writeButton.Enabled = false;
                readButton.Enabled = false;
                // Polling is paused before any traffic so that poll replies do not mix with the
                // download acknowledge. The finally block resumes it on every exit path.
                PausePolling();

                // let see whether current connected drive name plate being changed
                if (AppSettings.CurrentSelectedDriveInfo != null && AppSettings.CurrentConnectedDriveInfo != null)
                {
                    // A package built for one model or sub-model must not be written to a drive
                    // that reports a different one. Either number differing blocks the write.
                    if (AppSettings.CurrentConnectedDriveInfo.ModelNumber_NR !=
                        AppSettings.CurrentSelectedDriveInfo.ModelNumber_NR
                        || AppSettings.CurrentConnectedDriveInfo.SubModelNumber_NR
                        != AppSettings.CurrentSelectedDriveInfo.SubModelNumber_NR)
                    {
                        //show alert
                        string msg = Language.GetMessage(
                            AppMsgConst.MSG_SAVEDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER);
                        string title = Language.GetMessage(
                            AppMsgConst.MSG_LOADDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER_TITLE);
                        MessageBox.Show(msg, title,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        readButton.Enabled = true;
                        writeButton.Enabled = true;
                        progressBar.Position = 0;
                        return;
                    }
                }

                // Drops bytes that are still waiting in the receive buffer so the acknowledge
                // check later reads only the reply to this download.
                communication.DiscardInBuffer();
                progressBar.ColorBarCenter = Color.Purple;
                progressBar.Position = 0;
                progressBar.Refresh();
                System.Collections.Generic.List<byte> data =
                    BuildConfigPackage();

                progressBar.Position += 5;
                progressBar.Refresh();

                // BuildConfigPackage returns null only when serialization fails. In that case
                // nothing is sent and the user is asked to correct the invalid entries.
                if (data != null)
                {
                    isDataReady = true;
                    bSendSuccess = SendConfigPackage(data);
                }
                else
                {
                    string msg = Language.GetMessage(
                        AppMsgConst.MSG_SAVEDATA_WARNING_PLEASE_CORRECT_ERROR);
                    string title = Language.GetMessage(
                        AppMsgConst.MSG_SAVEDATA_WARNING_TITLE);
                    MessageBox.Show(msg, title,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                progressBar.Position = progressBar.PositionMax;
                progressBar.Refresh();
                return;
            }
            catch (Exception ex)
            {
                // The exception text is appended to the message constant as it stands, without
                // going through Language.GetMessage.
                MessageBox.Show(
                        AppMsgConst.MSG_SAVEDATA_WARNING_EXCEPTION + ex.Message);
            }
            finally
            {
                writeButton.Enabled = true;
                readButton.Enabled = true;
                progressBar.Position = progressBar.PositionMin;
                progressBar.Refresh();
                // SendConfigPackage enters ACL mode but never leaves it. This call is what takes
                // the drive out of ACL mode, after success or failure alike.
                ExitAclMode();
                communication.DiscardInBuffer();
                isClosing = false;
                // After a successful write to an RS485 drive that has no hardware address switch,
                // the address chosen in the combo box becomes the address used from now on. Both
                // the stored settings and the live communication object are updated before polling
                // resumes, so the first poll already uses the new address.
                if (bSendSuccess
                    && !AppSettings.CurrentSelectedDriveInfo.HaveRS485AddressSwitch_YN
                    && AppSettings.CurrentSelectedDriveInfo.RS485Drive_YN)
                {
                    ComboBoxItem _item = (ComboBoxItem)this.rs485AddressComboBox.SelectedItem;
                    if (_item != null)
                    {
                        communicationSettings.RS485Address = _item.Value.ToString();
                        communication.RS485Address = communicationSettings.RS485Address;
                    }
                }
                // Waits half a second between the write and the first resumed poll.
                ELLATRO.Utility.TimeHelper.Delay(500, false);
                ResumePolling();
                isWritingConfig = false;
            }
        }

        /// <summary>
        /// Serializes the BldData built from the controls and adds the checksum of those bytes at
        /// the end. The drive receives the payload followed by two checksum bytes.
        /// </summary>
        private System.Collections.Generic.List<byte> BuildConfigPackage()
        {
            System.Collections.Generic.List<byte> data
                = new System.Collections.Generic.List<byte>();
            BldData bldData = BuildBldData();
            // The empty list created above is replaced here. A null result from SerializeBldData
            // makes the whole method return null.
            data = SerializeBldData(bldData);
            if (data != null)
            {
                // The checksum covers only the serialized bytes, and Value2ByteList turns it into
                // exactly two bytes.
                data.AddRange(
                    ByteHelper.Value2ByteList(
                        ComputeChecksum(data), //Calculate CRC value here
                        2)); //crc bytes
            }
            else
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// 计算CRC
        /// </summary>
        /// <param name="data"></param>
        /// <returns>CRC</returns>
        private int ComputeChecksum(System.Collections.Generic.List<byte> data)
        {
            // Adds up every byte value as an int. With the byte counts used here the sum stays far
            // below int.MaxValue.
            int checksum = 0;
            for (int i = 0; i < data.Count; i++)
            {
                checksum = checksum + Convert.ToInt32(data[i]);
            }
            //溢出处理

            checksum = checksum % 0xFFFF;
            //取反处理
            checksum = 0xFFFF - checksum;//相反数加FFFF
            return checksum;
        }


        /// <summary>
        /// Switches the drive into download mode and sends the package in one command. The call
        /// returns true only if the first reply byte is the download acknowledge, and the caller
        /// must exit ACL mode afterwards.
        /// </summary>
        private bool SendConfigPackage(System.Collections.Generic.List<byte> data)
        {
            bool result = false;
            // Waits 100 ms after the progress bar update before the ACL traffic starts.
            System.Threading.Thread.Sleep(100);
            #region Write to driver

            EnterAclMode();
            communication.ExecuteACLCommand(AppConst.REMOTE_MODE_DOWNLOAD_BLD, 0);
            System.Collections.Generic.List<byte> dataReturned =
                communication.ExecuteCommand(data.ToArray(), 1, 2500);
            // An empty reply counts as a failure just like a wrong first byte. Only a confirmed
            // write clears configModified, so unsent changes stay marked.
            if (dataReturned.Count > 0 && dataReturned[0] == AppConst.Download_ACK)
            {
                result = true;
                configModified = false;
            }
            else
            {
                MessageBox.Show(
                    Language.GetMessage(AppMsgConst.MSG_DOWNLOAD_WARNING_ERROR),
                    Language.GetMessage(AppMsgConst.MSG_ER_TITLE));
            }
            #endregion


            return result;
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbtn_OpenFile_Click(object sender, EventArgs e)
        {
            // Lets the user pick an XML file, reads it into BldData or BldDataOld, and fills the
            // controls from it. Any exception from loading or parsing is shown together with its
            // stack trace.
            try
            {
                using OpenFileDialog od = new OpenFileDialog();
                od.FileName = "";
                od.Filter = "xml(*.xml)|*.xml";
                od.FilterIndex = 1;
                od.InitialDirectory = string.Empty;
                if (od.ShowDialog() == DialogResult.OK)
                {
                    // Covers a file removed between choosing it and this check. Nothing on the
                    // form changes in that case.
                    if (!File.Exists(od.FileName))
                    {
                        string msg = Language.GetMessage(AppMsgConst.MSG_OPENFILE_WARNING_NOT_EXIST);
                        string caption = Language.GetMessage(AppMsgConst.MSG_OPENFILE_WARNING_ERROR);
                        MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        return;
                    }
                    // Files that pass the dialog filter but lack the expected extension are
                    // ignored without a message.
                    if (od.FileName.EndsWith(AppConst.XML_FILE_EXTENSION, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Set before parsing. This is the flag that lets WriteConfig write file
                        // data without a prior read from the drive.
                        isClosing = true;
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, XmlDocument does not fetch external DTDs or entities
                        // that the file refers to.
                        doc.XmlResolver = null;
                        doc.Load(od.FileName);
                        object configData = LoadConfigDataInfoFromXmlDocument(doc);//加载XML文件
                        // Range checks stay off while the controls are filled, and they are turned
                        // on again only after a successful load.
                        rangeChecksEnabled = false;
                        if (configData != null)
                        {
                            // Matches the choice made in LoadConfigDataInfoFromXmlDocument, which
                            // set both isNewFirmwareFormat and FileDriveVersion from the same
                            // ModelCode. The cast therefore fits the object that was built there.
                            // An empty version is read as BldData in both places.
                            if (isNewFirmwareFormat
                                || string.IsNullOrEmpty(AppSettings.FileDriveVersion))
                                LoadBldData((BldData)configData, true);
                            else
                            {
                                LoadBldDataOld((BldDataOld)configData);
                            }
                        }
                        else
                        {
                            // When loading fails, rangeChecksEnabled stays false and isClosing stays
                            // true until the next WriteConfig.
                            return;
                        }
                        // A loaded file counts as unsaved work until it is written to the drive.
                        configModified = true;
                        rangeChecksEnabled = true;

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(AppMsgConst.MSG_OPENFILE_WARNING_ERROR + ex.Message + ex.StackTrace);
            }

        }
        /// <summary>
        /// 加载XML文件
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <returns>配置数据对象</returns>
        public object LoadConfigDataInfoFromXmlDocument(XmlDocument doc)
        {
            object configDataInfo = null;
            try
            {
                //建立读取XML的方法
                PropertyInfo[] infos = null;
                XmlElement root = doc.DocumentElement;
                if (root == null)
                {
                    MessageBox.Show(AppMsgConst.MSG_NO_BUFFER_VALUE);
                }
                XmlNode configFileNode = null;
                configFileNode = root.SelectSingleNode("ProductInformation/ModelCode");
                string firmwareVersion = string.Empty;
                if (configFileNode != null)
                {
                    firmwareVersion = Convert.ToString(configFileNode.InnerText);
                }
                // Stored globally so the open handler can repeat the same format decision when it
                // casts the result.
                AppSettings.FileDriveVersion = firmwareVersion;
                // The version is checked with an ordinal string comparison, not a numeric one, so
                // "10" sorts below "9". A missing ModelCode node leaves firmwareVersion empty,
                // and the empty-version branches below then treat the file as new format.
                isNewFirmwareFormat = firmwareVersion.ToUpper().CompareTo(
                    AppConst.DEFAULT_VERSION) > 0;
                // Uses the same string comparison against PE_DEFAULT_VERSION. An empty version
                // compares below any non-empty constant, which makes both flags false. That is why
                // the branches below test for the empty string on their own.
                isFileLaterThanH = firmwareVersion.ToUpper().CompareTo(
                   AppConst.PE_DEFAULT_VERSION) > 0;
                configFileNode = root.SelectSingleNode("ProductInformation/ModelIndex");
                if (configFileNode != null
                    && configFileNode.InnerText != string.Empty)
                {
                    // The model index must be an integer. Any other text throws, and the catch
                    // below turns that into a null result.
                    int operatingModel = Convert.ToInt32(configFileNode.InnerText);
                    //update UI.
                    ComboBoxHelper.ShowDefaultValue(deviceComboBox, operatingModel.ToString());
                }
                // The property list decides which XML nodes are read, so it must come from the
                // same class as the instance that is created.
                if (isNewFirmwareFormat || string.IsNullOrEmpty(firmwareVersion))
                {
                    configDataInfo = new BldData();
                    infos = typeof(BldData).GetProperties();
                }
                else
                {
                    configDataInfo = new BldDataOld();
                    infos = typeof(BldDataOld).GetProperties();
                }
                // An empty version picks the same enum as a file later than the H threshold.
                if (isFileLaterThanH || string.IsNullOrEmpty(firmwareVersion))
                    input5Settings.EnumInputOption = typeof(InputoptionX5_ThanHFirmware);
                else
                {
                    input5Settings.EnumInputOption = typeof(InputoptionX5);
                }
                // For each public property, the node ParameterConfigurationInformation/<property
                // name> is looked up. Missing nodes leave the property at its default value.
                // Properties whose type is not in the list below are skipped. A node whose text
                // does not convert throws, and the whole load fails.
                foreach (PropertyInfo info in infos)
                {
                    configFileNode = root.SelectSingleNode("ParameterConfigurationInformation/" + info.Name);
                    if (configFileNode != null)
                    {
                        //根据类型来解析
                        if (info.PropertyType.Equals(typeof(byte)))
                        {
                            info.SetValue(configDataInfo, Convert.ToByte(configFileNode.InnerText), null);
                        }
                        else if (info.PropertyType.Equals(typeof(int)))
                        {
                            info.SetValue(configDataInfo, Convert.ToInt32(configFileNode.InnerText), null);
                        }
                        else if (info.PropertyType.Equals(typeof(uint)))
                        {
                            info.SetValue(configDataInfo, Convert.ToUInt32(configFileNode.InnerText), null);
                        }
                        else if (info.PropertyType.Equals(typeof(double)))
                        {
                            info.SetValue(configDataInfo, Convert.ToDouble(configFileNode.InnerText), null);
                        }
                        else if (info.PropertyType.Equals(typeof(decimal)))
                        {
                            info.SetValue(configDataInfo, Convert.ToDecimal(configFileNode.InnerText), null);
                        }
                        else if (info.PropertyType.Equals(typeof(string)))
                        {
                            info.SetValue(configDataInfo, Convert.ToString(configFileNode.InnerText), null);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(AppMsgConst.MSG_OPENFILE_WARNING_ERROR + ex.Message + ex.StackTrace);
                // Any failure returns null. The open handler then stops without filling the
                // controls.
                configDataInfo = null;
            }
            return configDataInfo;
        }

        /// <summary>
        /// Shows the printer dialog for the shared printDocument and prints only after OK. Errors
        /// thrown while printing are reported in a localized message box instead of being passed
        /// up.
        /// </summary>
        private void OnPrintRequested(object sender, EventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = printDocument;
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    printDocument.Print();
                }
                catch (Exception ex)
                {
                    string caption = Language.GetMessage(AppMsgConst.MSG_SAVEDATA_WARNING_PRINT_ERROR);
                    MessageBox.Show(ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Draws one page of text lines with a 15-unit line spacing: the product name at Y=0, then
        /// after a double gap the product version at 30, the save date at 45, the application
        /// version at 60, the driver version at 75 and the driver ID at 90. HasMorePages is never
        /// set, so the job ends after this page.
        /// </summary>
        private void PrintReportPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            int controlModeIndex = this.controlModeList.SelectedIndex;
            // deviceComboBox must have a selected ComboBoxItem whose Value converts to an int.
            // Otherwise this line throws while the page is printing.
            int operatorModel = Convert.ToInt32(((ComboBoxItem)this.deviceComboBox.SelectedItem).Value);

            using Font Head = new Font("Arial", 9);
            Brush nomalBrush = Brushes.Black;
            Pen nomalPen = Pens.Black;
            int lineSpacing = 15;//打印内容行距

            String begin = "";

            PointF textPosition = new PointF(0, 0);
            e.Graphics.DrawString(
                begin + Application.ProductName,
                Head,
                nomalBrush,
                textPosition);
            // The double step leaves a blank line between the product name and the details below
            // it.
            textPosition.Y += lineSpacing * 2;
            e.Graphics.DrawString(
                begin +
                Language.GetMessage(PrintInfoConst.C_PRODUCT_VERSION),
                Head,
                nomalBrush,
                textPosition);
            textPosition.Y += lineSpacing;
            e.Graphics.DrawString(
                 begin +
                Language.GetMessage(PrintInfoConst.C_SAVE_DATE),
                Head,
                nomalBrush,
                textPosition);
            textPosition.Y += lineSpacing;
            e.Graphics.DrawString(
                begin +
                Language.GetMessage(PrintInfoConst.C_APPLICATION_VERSION) + Application.ProductVersion,
                Head,
                nomalBrush,
                textPosition);
            textPosition.Y += lineSpacing;
            e.Graphics.DrawString(
                begin + Language.GetMessage(PrintInfoConst.C_DRIVER_VERSION) +
                this.driveVersionBox.Text,
                Head,
                nomalBrush,
                textPosition);
            textPosition.Y += lineSpacing;
            e.Graphics.DrawString(
                begin + Language.GetMessage(PrintInfoConst.C_DRIVER_ID) +
                ((ComboBoxItem)this.deviceComboBox.SelectedItem).Text,
                Head,
                nomalBrush,
                textPosition);
            textPosition.Y += lineSpacing;
            BldData bldData = BuildBldData();
            textPosition.Y += lineSpacing * 2;
        }

        /// <summary>
        /// Each pole count from 1 to 7 has its own enum of tach pulse choices, and both outputs get
        /// the same enum so that they offer the same list. Any other pole count leaves the previous
        /// enum in place. The change marks the configuration as modified even when no case matches.
        /// </summary>
        private void OnPoleCountChanged(object sender, System.EventArgs e)
        {
            int poleCount = (int)poleCountBox.Value;
            configModified = true;
            switch (poleCount)
            {

                case 1:


                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts1);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts1);


                    break;
                case 2:


                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts2);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts2);

                    break;
                case 3:

                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts3);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts3);

                    break;

                case 4:

                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts4);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts4);
                    break;
                case 5:
                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts5);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts5);
                    break;
                case 6:

                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts6);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts6);
                    break;
                case 7:

                    firstOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts7);
                    secondOutputSettings.EnumTachOutOption = typeof(TarchOutPulseForPoleCounts7);
                    break;

                default: break;
            }
        }

        /// <summary>
        /// One handler serves both output controls and finds which one changed from the sender. Its
        /// tach settings are shown only while the output option is TachOut. A sender that is not an
        /// OutputSettings is ignored.
        /// </summary>
        private void OnOutputOptionChanged(object sender, System.EventArgs e)
        {
            ELLATRO.WinControl.OutputSettings outputSettings = sender as ELLATRO.WinControl.OutputSettings;
            if (outputSettings != null)
            {
                configModified = true;
                if ((OutputOption)outputSettings.OutputOption == OutputOption.TachOut)
                {
                    outputSettings.TachOutVisible = true;
                }
                else
                {
                    outputSettings.TachOutVisible = false;
                }
            }
        }

        /// <summary>
        /// The two outputs always share one tach option. The value is copied only when the two
        /// differ, so if setting it raises the other handler, that handler finds the values equal
        /// and the exchange stops. tachPulseCount is worked out again afterwards.
        /// </summary>
        private void OnFirstTachOutChanged(object sender, EventArgs e)
        {
            configModified = true;
            if (secondOutputSettings.TachOutOption != firstOutputSettings.TachOutOption)
            {
                secondOutputSettings.TachOutOption = firstOutputSettings.TachOutOption;
            }
            UpdateTachPulseCount((int)poleCountBox.Value);
        }

        /// <summary>
        /// Reads the first output's option through the enum that belongs to the pole count, and
        /// stores its numeric value as tachPulseCount. Since both outputs are kept equal, the first
        /// one stands for both. Pole counts outside 1..7 leave tachPulseCount unchanged.
        /// </summary>
        private void UpdateTachPulseCount(int poleCount)
        {
            switch (poleCount)
            {
                case 1:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts1)firstOutputSettings.TachOutOption;
                    break;
                case 2:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts2)firstOutputSettings.TachOutOption;
                    break;
                case 3:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts3)firstOutputSettings.TachOutOption;
                    break;

                case 4:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts4)firstOutputSettings.TachOutOption;
                    break;
                case 5:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts5)firstOutputSettings.TachOutOption;
                    break;
                case 6:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts6)firstOutputSettings.TachOutOption;
                    break;
                case 7:
                    tachPulseCount = (int)(TarchOutPulseForPoleCounts7)firstOutputSettings.TachOutOption;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Mirror of OnFirstTachOutChanged with the copy running the other way. This handler does
        /// not set configModified.
        /// </summary>
        private void OnSecondTachOutChanged(object sender, EventArgs e)
        {
            if (firstOutputSettings.TachOutOption != secondOutputSettings.TachOutOption)
            {
                firstOutputSettings.TachOutOption = secondOutputSettings.TachOutOption;
            }
            UpdateTachPulseCount((int)poleCountBox.Value);
        }

        /// <summary>
        /// After the user confirms, sends the two commands, locks most of the form, and waits about
        /// 21 seconds (210 steps of 100 ms) while the progress bar advances. It then sends the
        /// second command again, reads the parameters back and checks the hall readings. The whole
        /// run is skipped while firmwareCheckEnabled is false.
        /// </summary>
        private void RunTestSequence(object sender, EventArgs e)
        {
            try
            {
                if (!firmwareCheckEnabled) return;
                string msg = Language.GetMessage(AppMsgConst.MSG_PE_VALUE);
                string title = Language.GetMessage(AppMsgConst.MSG_PE_VALUE_TITLE);
                DialogResult rs = MessageBox.Show(
                    msg,
                    title,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning);
                if (rs == DialogResult.OK)
                {
                    PausePolling();
                    progressBar.Position = 0;
                    progressBar.PositionMin = 0;
                    progressBar.PositionMax = 210;
                    // Both commands use the same prefix constant and are formatted with
                    // addressPrefix, so they reach the drive at the current address. They are sent
                    // 100 ms apart, in this order.
                    communication.ExecuteSCLCommand(string.Format(
                       AppConst.GENERAL_VENDOR_SPECIAL_CMD_5 + POLECOUNTS_AFTER_PE, addressPrefix));
                    TimeHelper.Delay(100, false);
                    communication.ExecuteSCLCommand(string.Format(
                       AppConst.GENERAL_VENDOR_SPECIAL_CMD_5 + POLECOUNTS_PRE_PE, addressPrefix));
                    //Disable the buttons
                    openButton.Enabled = false;
                    saveToolButton.Enabled = false;
                    autoTuneButton.Enabled = false;
                    mainTabs.Enabled = false;

                    writeButton.Enabled = false;
                    readButton.Enabled = false;
                    ShowServoOffState();
                    // The progress bar range was set to 0..210 just above, so each step moves it
                    // by one position.
                    for (int i = 0; i < 210; i++)
                    {
                        progressBar.Position = i;
                        TimeHelper.Delay(100, true);
                    }
                    //Enable the buttons
                    openButton.Enabled = true;
                    saveToolButton.Enabled = true;
                    autoTuneButton.Enabled = true;
                    mainTabs.Enabled = true;

                    communication.ExecuteSCLCommand(string.Format(AppConst.GENERAL_VENDOR_SPECIAL_CMD_5 + POLECOUNTS_PRE_PE, addressPrefix));
                    TimeHelper.Delay(100, false);

                    // Reading the parameters refreshes the hall angle and sector boxes with the
                    // values the drive measured, and ValidateHallSensors checks those new values.
                    ReadParameters(null, null);
                    ValidateHallSensors();
                    mainTabs.Enabled = true;
                    progressBar.Position = 0;
                    progressBar.PositionMin = 0;
                    // The bar range is reset to 0..200 after the test's temporary 0..210 range.
                    progressBar.PositionMax = 200;
                    progressBar.Refresh();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                ResumePolling();
            }
        }


        /// <summary>
        /// Runs three checks in order and stops at the first one that fails, showing a single
        /// message for it. First the six clockwise hall angles must be evenly spaced, then the six
        /// counter-clockwise angles must be, and finally the six sector values must match the
        /// sector pattern. When all three pass, nothing is shown.
        /// </summary>
        private void ValidateHallSensors()
        {
            List<int> list = new List<int>();
            list.Add(Convert.ToInt32(this.hallAngleCw1Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCw2Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCw3Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCw4Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCw5Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCw6Box.Value));
            // The limits 85.5 and 256.5 allow integer gaps from 86 to 256 inclusive on the
            // 1024-count circle used by IsSpacingValid.
            if (!IsSpacingValid(list, 85.5, 256.5))
            {
                string msg = Language.GetMessage(AppMsgConst.MSG_ER);
                string title = Language.GetMessage(AppMsgConst.MSG_ER_TITLE);
                MessageBox.Show(msg, title);
                return;
            }
            list.Clear();
            list.Add(Convert.ToInt32(this.hallAngleCcw1Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCcw2Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCcw3Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCcw4Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCcw5Box.Value));
            list.Add(Convert.ToInt32(this.hallAngleCcw6Box.Value));

            if (!IsSpacingValid(list, 85.5, 256.5))
            {

                string msg = Language.GetMessage(AppMsgConst.MSG_ER);
                string title = Language.GetMessage(AppMsgConst.MSG_ER_TITLE);
                MessageBox.Show(msg, title);
                return;
            }
            list.Clear();
            list.Add(Convert.ToInt32(this.hallSector1Box.Value));
            list.Add(Convert.ToInt32(this.hallSector2Box.Value));
            list.Add(Convert.ToInt32(this.hallSector3Box.Value));
            list.Add(Convert.ToInt32(this.hallSector4Box.Value));
            list.Add(Convert.ToInt32(this.hallSector5Box.Value));
            list.Add(Convert.ToInt32(this.hallSector6Box.Value));
            // Sector values fail with a different message (MSG_ER_TRANS) from the angle checks.
            if (!MatchesHallPattern(list, AppConst.HallSelectorConst))
            {
                string msg = Language.GetMessage(AppMsgConst.MSG_ER_TRANS);
                string title = Language.GetMessage(AppMsgConst.MSG_ER_TITLE);
                MessageBox.Show(msg, title);
                return;
            }
        }


        /// <summary>
        /// Treats the values as positions on a circle of 1024 counts and checks each step to the
        /// next value, plus the step from the last value back to the first, against the inclusive
        /// limits. A value lower than the one before it adds 1024, so 1000 followed by 100 gives a
        /// step of 124. Example: 0, 171, 341, 512, 683, 853 gives steps of 171, 170, 171, 171, 170
        /// and a closing step of 0+1024−853=171, so the result is true. An empty list returns
        /// false. A single value or two equal neighbours give a step of 0 and fail whenever minVal
        /// is above 0.
        /// </summary>
        private bool IsSpacingValid(List<int> list, double minVal, double maxVal)
        {
            bool result = false;
            int gap = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (i < list.Count - 1)
                {
                    if (list[i + 1] < list[i])
                    {
                        gap = list[i + 1] + 1024 - list[i];
                    }
                    else
                    {
                        gap = list[i + 1] - list[i];
                    }
                    if (gap >= minVal && gap <= maxVal)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
                else
                {
                    // The closing step goes from the last value to the first, so the wrap adds
                    // 1024 when the first value is the smaller one.
                    if (list[0] < list[list.Count - 1])
                    {
                        gap = list[0] + 1024 - list[list.Count - 1];
                    }
                    else
                    {
                        gap = list[0] - list[list.Count - 1];
                    }
                    if (gap >= minVal && gap <= maxVal)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// true=相邻两项之和排序后与给定序列一致，false=不一致
        /// </summary>
        /// <param name="values"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private bool MatchesHallPattern(List<int> values, List<int> pattern)
        {
            bool result = false;
            // Adds each value to the next one, and the last value to the first, then sorts the
            // sums before comparing them. Because of the sort, the match does not depend on which
            // value starts the list. Example: 1, 3, 2, 6, 4, 5 gives the sums 4, 5, 8, 10, 9, 6,
            // which sort to 4, 5, 6, 8, 9, 10, and those must equal the first six pattern items.
            List<int> sums = new List<int>();
            for (int i = 0; i < values.Count; i++)
            {
                if (i < values.Count - 1)
                {
                    int sum = 0;
                    sum = values[i] + values[i + 1];
                    sums.Add(sum);
                }
                else
                {
                    int sum = 0;
                    sum = values[values.Count - 1] + values[0];
                    sums.Add(sum);
                }
            }
            sums.Sort();
            // pattern must be sorted ascending and hold at least values.Count items, or the indexing
            // throws. Extra items in pattern are ignored, and an empty values returns false.
            for (int i = 0; i < sums.Count; i++)
            {
                if (sums[i] == pattern[i])
                {
                    result = true;
                }
                else
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
        #endregion
    }
}
