/*
 * Configures a drive from a Windows form, talking to it over a shared communication object.
 * BindEnumToControl fills the selectors and status lists from AppEnum types and sets their
 * defaults. ConnectDrive queries the drive for its version and model, stores firmware flags in
 * AppSettings and looks up the drive's info, which sets firmwareCheckEnabled and so decides
 * whether controls are enabled. BindEnumToControl's input 4 and input 5 choices read
 * firmwareCheckEnabled and AppSettings.FirmwareIsLaterThanH, so running it after ConnectDrive
 * gives the firmware-specific option sets. Received bytes are pulled by PollReceivedData and
 * handed to the UI thread, where ProcessReceivedData aligns them with TrimReceiveBuffer and
 * consumes them in three-byte frames.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;

using System.Resources;

using ELLATRO.Communication;
using ELLATRO.ControlHelper;
using ELLATRO.WinControl;
using ELLATRO.Utility;
using ELLATRO.Globalization;
using ELLATRO.BLDConfigurator.BLL;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.BLDConfigurator.Model;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public partial class MainForm : Form
    {
        private bool isLoaded;
        /// <summary>
        /// Set to true by ConnectDrive only when a drive info lookup succeeds, and set to false
        /// when that method throws. It selects the input 4 and input 5 option sets and is passed to
        /// SetControlsEnabled.
        /// </summary>
        private bool firmwareCheckEnabled;
        private bool configModified;
        private bool isDataReady;
        private bool isClosing;
        private bool baudRateFound;
        private DateTime lastPollTime;
        private bool isAutoRefresh;
        private System.Threading.Thread scriptThread;
        private bool isScriptRunning;
        private bool isNewFirmwareFormat;
        private bool isFileLaterThanH;
        private bool isWritingConfig;
        private bool isPolling;

        /// <summary>
        /// Values sent after AppConst.GENERAL_VENDOR_SPECIAL_CMD_5: one starts the hall sensor test,
        /// the other ends it.
        /// </summary>
        private const string POLECOUNTS_AFTER_PE = "1";
        private const string POLECOUNTS_PRE_PE = "0";
        private System.ComponentModel.IContainer components;
        private Panel topPanel;
        private PictureBox brandLogo;
        private Button writeButton;
        private PictureBox statusIcon;
        private PictureBox driveImage;
        private Button readButton;
        private Button servoOffButton;
        private Button stopButton;
        private PictureBox wiringDiagram;
        private PictureBox panelImage;
        private PictureBox diagramImage;
        private PictureBox helpImage;
        private Label speedLabel;
        private Label positionLabel;
        private Label versionLabel;
        private TabControl mainTabs;
        private TabPage basicTab;
        private TabPage advancedTab;
        private GroupBox motorGroup;
        private GroupBox speedGroup;
        private VelocityEditor jogVelocityEditor;
        private GroupBox accelGroup;
        private MyNumericUpDown analogFilterFrequencyBox;
        private GroupBox limitGroup;
        private Label minLimitLabel;
        private Label maxLimitLabel;
        private MyNumericUpDown peakCurrentBox;
        private Label torqueLabel;
        private Label currentLabel;
        private MyNumericUpDown maxCurrentBox;
        private Label holdLabel;
        private MyNumericUpDown poleCountBox;
        private RadioButtonList waveSpeedList;
        private TextBox driveVersionBox;
        private ComboBox deviceComboBox;
        private Label versionCaption;
        private Label controlModeCaption;
        private RadioButtonList controlModeList;
        private GroupBox encoderGroup;
        private Label encoderLabel1;
        private Label encoderLabel2;
        private Label encoderLabel3;
        private Label encoderLabel4;
        private Label encoderLabel5;
        private GroupBox protectionGroup;
        private Label overTempLabel;
        private Label overVoltLabel;
        private Label underVoltLabel;
        private Label stallLabel;
        private Label faultLabel;
        private Button servoOnButton;
        private ToolStrip toolBar;
        private ToolStripButton openButton;
        private ToolStripButton saveToolButton;
        private ToolStripButton printButton;
        private ToolStripSeparator separator1;
        private ToolStripButton resetToolButton;
        private ToolStripButton disconnectToolButton;
        private ToolStripButton alarmHistoryToolButton;
        private ToolStripButton aboutToolButton;
        private ToolStripSeparator separator2;
        private ToolStripSplitButton languageSplitButton;
        private ToolStripMenuItem englishMenuItem;
        private ToolStripMenuItem chineseMenuItem;
        private ToolStripSeparator separator3;
        private ToolStripButton exitToolButton;
        private ToolStripButton scriptToolButton;
        private ToolStripSeparator separator4;
        private XpProgressBar progressBar;
        private GroupBox statusGroup;
        private ImageList servoOnImages;
        private ImageList largeIcons;
        private Label unitLabel1;
        private Label unitLabel2;
        private System.Drawing.Printing.PrintDocument printDocument;
        private Label noteLabel;
        private Label hintLabel;
        private Label infoLabel;
        private GroupBox advancedGroup;
        private Label gainLabel;
        private Label inertiaLabel;
        private Label filterLabel;
        private Label dampingLabel;
        private Label kpLabel;
        private Label kiLabel;
        private Label kdLabel;
        private VelocityEditor velocitySetting8Editor;
        private VelocityEditor velocitySetting6Editor;
        private VelocityEditor velocitySetting7Editor;
        private VelocityEditor velocitySetting5Editor;
        private VelocityEditor velocitySetting4Editor;
        private VelocityEditor velocitySetting3Editor;
        private VelocityEditor velocitySetting2Editor;
        private Label rampLabel;
        private VelocityEditor velocitySetting1Editor;
        private GroupBox accelerationGroup;
        private AccelerationEditor maxAccelEditor;
        private GroupBox decelGroup;
        private Label decelLabel;
        private VelocityEditor analogVelocityScaleEditor;
        private Label jerkLabel;
        private Label sCurveLabel;
        private Label timeLabel;
        private MyNumericUpDown motorMaxCurrentBox;
        private VelocityEditor motorRatedSpeedEditor;
        private Label endSpeedLabel;
        private GroupBox positionGroup;
        private Label targetPosLabel;
        private Label stepLabel;
        private Label homeOffsetLabel;
        private Label backlashLabel;
        private Label gearRatioLabel;
        private Label resolutionLabel;
        private Label countLabel;
        private MyNumericUpDown windWiringBox;
        private System.Windows.Forms.Timer pollTimer;
        private VelocityEditor motorMaxSpeedEditor;
        private Label peakSpeedLabel;
        private Label ratedSpeedLabel;
        private MyNumericUpDown motorRatedCurrentBox;
        private Label polesLabel;
        private GroupBox tuningGroup;
        private Button autoTuneButton;
        private GroupBox scriptGroup;
        private Label scriptLabel;
        private NumericTrackBar currentFilterFrequencyBar;
        private Label speedTrackLabel;
        private Label torqueTrackLabel;
        private Label currentTrackLabel;
        private NumericTrackBar currentClippingGainBar;
        private NumericTrackBar velocityModeIntegralGainBar;
        private NumericTrackBar velocityModeGainBar;
        private Label filterTrackLabel;
        private NumericTrackBar currentFilterGainBar;
        private Label gainTrackLabel;
        private Label inertiaTrackLabel;
        private NumericTrackBar currentIntegralGainBar;
        private NumericTrackBar currentGainBar;
        private VelocityEditor velocityErrorRangeEditor;
        private Label nominalSpeedLabel;
        private AccelerationEditor jogDecelEditor;
        private AccelerationEditor jogAccelEditor;
        private MyNumericUpDown hallAngleCw6Box;
        private MyNumericUpDown hallAngleCw5Box;
        private MyNumericUpDown hallAngleCw4Box;
        private MyNumericUpDown hallAngleCw3Box;
        private MyNumericUpDown hallAngleCw2Box;
        private MyNumericUpDown hallAngleCw1Box;
        private MyNumericUpDown hallAngleCcw6Box;
        private MyNumericUpDown hallAngleCcw1Box;
        private MyNumericUpDown hallAngleCcw5Box;
        private MyNumericUpDown hallAngleCcw2Box;
        private MyNumericUpDown hallAngleCcw4Box;
        private MyNumericUpDown hallAngleCcw3Box;
        private GroupBox passwordGroup;
        private TextBox motorNameBox;
        private GroupBox portGroup;
        private ComboBox motorNameCombo;
        private RadioButton customNameRadio;
        private RadioButton catalogueMotorRadio;
        private GroupBox baudGroup;
        private GroupBox modbusGroup;
        private SCLScript sclScript;
        private GroupBox terminalGroup;
        private GroupBox driveInfoGroup;
        private PictureBox connectIcon;
        private StatusList outStatusList;
        private Label outStatusLabel;
        private GroupBox alarmGroup;
        private PictureBox alarmIcon;
        private Label alarmLabel;
        private StatusList inputStatusList;
        private GroupBox statusListGroup;
        private GroupBox driveStatusGroup;
        private StatusList driveStatusList;
        private SCLTerminal sclTerminal;
        private StatusList alarmStatusList;
        private CommunicationSettingsEx communicationSettings;
        private Label commLabel;
        private ComboBox rs485GroupCombo;
        private Label baudLabel;
        private Label parityLabel;
        private Label stopBitsLabel;
        private Label dataBitsLabel;
        private MyNumericUpDown analogVelocityDeadbandBox;
        private MyNumericUpDown analogVelocityOffsetBox;
        private MyNumericUpDown hallSector6Box;
        private MyNumericUpDown hallSector1Box;
        private MyNumericUpDown hallSector3Box;
        private MyNumericUpDown hallSector5Box;
        private MyNumericUpDown hallSector4Box;
        private MyNumericUpDown hallSector2Box;
        private Label addressLabel;
        private NumericTrackBar velocityFeedforwardBar;
        private GroupBox modeGroup;
        private RadioButtonList currentLoopList;
        private MyNumericUpDown fluxWeakeningIntegralGainBox;
        private MyNumericUpDown fluxWeakeningGainBox;
        private MyNumericUpDown fluxWeakeningCurrentBox;
        private Label loopGainLabel;
        private Label loopLimitLabel;
        private Label loopDelayLabel;
        private PictureBox modeIcon;
        private GroupBox baudRateGroup;
        private ComboBox baudRateComboBox;
        private Label baudRateLabel;
        private GroupBox directionGroup;
        private RadioButton normalDirectionRadio;
        private RadioButton reverseDirectionRadio;
        private Button helpButton;
        private ToolStripButton reconnectToolButton;
        private ToolStripSeparator separator5;
        private TabControl inputTabs;
        private TabPage inputTab;
        private InputSettings input4Settings;
        private InputSettings input3Settings;
        private InputSettings input2Settings;
        private InputSettings input8Settings;
        private InputSettings input7Settings;
        private InputSettings input6Settings;
        private InputSettings input5Settings;
        private InputSettings input1Settings;
        private Label input1Label;
        private Label input2Label;
        private Label input3Label;
        private Label input4Label;
        private Label input5Label;
        private Label input6Label;
        private Label input7Label;
        private Label input8Label;
        private TabPage outputTab;
        private OutputSettings secondOutputSettings;
        private OutputSettings firstOutputSettings;
        private RadioButtonList outputPolarityList;
        private Label polarityLabel;
        private Label outputLabel;
        private Label tachLabel;
        private GroupBox tachGroup;
        private ComboBox rs485AddressComboBox;
        private GroupBox pulseGroup;
        private MyNumericUpDown canOpenNodeIdBox;
        private CheckBox hexCheck;
        private GroupBox commGroup;
        private ComboBox canOpenBaudRateCombo;

        #region 1. 事件处理   

        //绑定枚举到UI控件
        public void BindEnumToControl()
        {
            // Binds the baud rate enum to the combo box and selects its first entry as the
            // default.
            ComboBoxHelper.BindComboBox(this.baudRateComboBox, typeof(AppEnum.BaudRate));
            this.baudRateComboBox.SelectedIndex = 0;
            // Each RadioButtonList gets a DataTable built from the enum's descriptions, and
            // DataBind must follow the DataSource assignment for the items to appear.
            controlModeList.DataSource = EnumDescription.Enum2Datatable(typeof(AppEnum.ControlMode));
            controlModeList.DataBind();
            waveSpeedList.DataSource = EnumDescription.Enum2Datatable(typeof(AppEnum.WaveSpeed));
            waveSpeedList.DataBind();
            outputPolarityList.DataSource = EnumDescription.Enum2Datatable(typeof(AppEnum.OutputPolarity));
            outputPolarityList.DataBind();
            currentLoopList.DataSource = EnumDescription.Enum2Datatable(typeof(AppEnum.CurrentControlLoop));
            currentLoopList.DataBind();

            // Selections use the enum's integer value as a string, e.g. SquareWave is chosen by
            // its underlying int converted to text, the same form used for control mode below.
            waveSpeedList.SelectedValue = ((int)AppEnum.WaveSpeed.SquareWave).ToString();

            outputPolarityList.SelectedValue = ((int)AppEnum.OutputPolarity.OutLowLevel).ToString();

            // Each input's option type must be set before its InputOption, because the default
            // assigned later has to belong to that enum type.
            input1Settings.EnumInputOption = typeof(AppEnum.InputoptionX1);
            input2Settings.EnumInputOption = typeof(AppEnum.InputoptionX2);
            input3Settings.EnumInputOption = typeof(AppEnum.InputoptionX3);
            // The BLDH option set for input 4 is used only when a drive has been confirmed and
            // IsBldhModel is true; in every other case the standard X4 set is used. The type is
            // assigned only when it differs from the current one.
            if (firmwareCheckEnabled && IsBldhModel())
            {
                if (IsBldhModel())
                {
                    if (input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4_BLDH))
                    {
                        input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4_BLDH);
                    }
                }
                else
                {
                    if (input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4))
                    {
                        input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4);
                    }
                }

            }
            else
            {
                if (input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4))
                {
                    input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4);
                }
            }

            // Input 5 gets the later-than-H option set when the firmware is newer than H, or when
            // no drive has been confirmed yet. Only confirmed older firmware gets the original set
            // with StopMoving as its default.
            if (AppSettings.FirmwareIsLaterThanH || !firmwareCheckEnabled)
            {
                input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5_ThanHFirmware);
                input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
            }
            else
            {
                input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5);
                input5Settings.InputOption = AppEnum.InputoptionX5.StopMoving;
            }

            input6Settings.EnumInputOption = typeof(AppEnum.InputoptionX6);
            input7Settings.EnumInputOption = typeof(AppEnum.InputoptionX7);
            input8Settings.EnumInputOption = typeof(AppEnum.InputoptionX8);

            input1Settings.InputOption = AppEnum.InputoptionX1.Direction;
            input2Settings.InputOption = AppEnum.InputoptionX2.StopMode;
            input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
            // The default for input 4 depends on which enum type was installed above: SpeedSet for
            // the standard set, NotUsed for the BLDH set.
            if (input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4))
            {
                input4Settings.InputOption = AppEnum.InputoptionX4.SpeedSet;
            }
            else if (input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4_BLDH))
            {
                input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
            }


            input6Settings.InputOption = AppEnum.InputoptionX6.M0;
            input7Settings.InputOption = AppEnum.InputoptionX7.M1;
            input8Settings.InputOption = AppEnum.InputoptionX8.M2;

            firstOutputSettings.EnumOutputOption = typeof(AppEnum.OutputOption);
            secondOutputSettings.EnumOutputOption = typeof(AppEnum.OutputOption);
            // Both outputs use the tach pulse options for pole count 3, with PulsesPR18
            // preselected. Output 2 defaults to TachOut, so only its tach selector is shown, and
            // the brake option is hidden on both outputs.
            firstOutputSettings.EnumTachOutOption = typeof(AppEnum.TarchOutPulseForPoleCounts3);
            secondOutputSettings.EnumTachOutOption = typeof(AppEnum.TarchOutPulseForPoleCounts3);
            firstOutputSettings.OutputOption = AppEnum.OutputOption.Fault;
            secondOutputSettings.OutputOption = AppEnum.OutputOption.TachOut;
            secondOutputSettings.TachOutVisible = true;
            firstOutputSettings.TachOutOption = AppEnum.TarchOutPulseForPoleCounts3.PulsesPR18;
            secondOutputSettings.TachOutOption = AppEnum.TarchOutPulseForPoleCounts3.PulsesPR18;
            firstOutputSettings.BrakeOutVisible = false;
            secondOutputSettings.BrakeOutVisible = false;
            // SCL velocity is the default control mode until a drive is read.
            controlModeList.SelectedValue = ((int)AppEnum.ControlMode.SCLVelocity).ToString();

            // Each status list is given the enum whose members it displays.
            driveStatusList.EnumStatusList = typeof(AppEnum.DriveStatus);
            inputStatusList.EnumStatusList = typeof(AppEnum.InputStatus);
            outStatusList.EnumStatusList = typeof(AppEnum.OutStatus);
            alarmStatusList.EnumStatusList = typeof(AppEnum.AlarmCode);
        }

        #region --查询设备信息 ConnectDrive

        private void ConnectDrive(bool isAutoConnect)
        {
            try
            {
                // The drive is taken out of ACL mode before the identification query is sent.
                if (AppSettings.IsACLMode)
                {
                    ExitAclMode();

                }
                string command = string.Empty;
                // In test mode the query is built without the address prefix. Otherwise
                // addressPrefix is placed into the command template.
                if (AppSettings.IsTestMode)
                    command = string.Format(StringTable.Instance.GetText(1930), new object[0]);
                else
                    command = string.Format(StringTable.Instance.GetText(1938),
                        addressPrefix);
                string resp = CommunicationHelper.ExecuteSCLCommandWithResponse(communication, command);
                // The response is parsed by position: characters 0–3 are the version, 4–6 are the
                // drive number and an optional character 7 is the axis letter. Responses shorter
                // than 7 characters change nothing, and the finally block still runs.
                if (resp.Length >= 7)
                {
                    // A separator string is inserted after the first character of the
                    // four-character version, and the result is shown and stored in AppSettings.
                    string version = resp.Substring(0, 4).Insert(1, StringTable.Instance.GetText(1952));
                    // Convert.ToInt32 throws on non-numeric characters, which sends control to the
                    // catch block. For example, "012" gives drive 12.
                    int iDrive = Convert.ToInt32(resp.Substring(4, 3));
                    int iAxis = 0;
                    driveVersionBox.Text = version;
                    AppSettings.ConnectedDriveVersion = version;
                    if (resp.Length >= 8)
                        iAxis = resp.Substring(7, 1)[0] - 65 + 1;
                    // The firmware flags come from culture-sensitive string comparisons on the
                    // upper-cased version. The later-than-G and later-than-H flags need a strictly
                    // greater version, while Modbus support also accepts an equal one.
                    AppSettings.FirmwareIsLaterThanG = version.ToUpper().
                        CompareTo(StringTable.Instance.GetText(1958))
                        > 0;
                    AppSettings.FirmwareIsLaterThanH = version.ToUpper()
                        .CompareTo(StringTable.Instance.GetText(1972)) > 0;

                    AppSettings.FirmwareIsSupportModbus = version.ToUpper()
                        .CompareTo(StringTable.Instance.GetText(1986)) >= 0;

                    BLLDriveInfo bllDriveInfo = new BLLDriveInfo();
                    string strError = string.Empty;
                    // A null result leaves firmwareCheckEnabled as it was. A non-null result sets
                    // it to true and selects the matching device entry.
                    AppSettings.CurrentConnectedDriveInfo = bllDriveInfo.GetDriveInfo(string.Empty, iDrive, iAxis, ref strError);

                    if (AppSettings.CurrentConnectedDriveInfo != null)
                    {
                        firmwareCheckEnabled = true;
                        // The device combo key is iDrive * 100 + iAxis; for example, drive 12 on
                        // axis 2 gives "1202".
                        ComboBoxHelper.ShowDefaultValue(this.deviceComboBox, (iDrive * 100 + iAxis).ToString());
                    }

                    // Control mode items 1 and 3 are disabled for firmware without Modbus support.
                    // They are enabled again otherwise, so a later connection to newer firmware
                    // restores them.
                    if (!AppSettings.FirmwareIsSupportModbus)
                    {
                        controlModeList.SetItemEnable(1, false);
                        controlModeList.SetItemEnable(3, false);
                    }
                    else
                    {
                        controlModeList.SetItemEnable(1, true);
                        controlModeList.SetItemEnable(3, true);
                    }

                    // Applies the same input 5 rule as BindEnumToControl, and also disables the
                    // input 5 editor for confirmed firmware that is not later than H.
                    if (AppSettings.FirmwareIsLaterThanH || !firmwareCheckEnabled)
                    {
                        input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5_ThanHFirmware);
                        input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                        input5Settings.Enabled = true;
                    }
                    else
                    {
                        input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5);
                        input5Settings.InputOption = AppEnum.InputoptionX5.StopMoving;
                        input5Settings.Enabled = false;
                    }



                }
            }
            catch
            {
                // Any failure, such as a communication error or a non-numeric drive number, clears
                // the version and device selection and turns the firmware check off.
                driveVersionBox.Clear();
                deviceComboBox.SelectedIndex = -1;
                firmwareCheckEnabled = false;
            }
            finally
            {
                // Runs on every path, so the enabled state of the controls always follows the
                // final value of firmwareCheckEnabled.
                SetControlsEnabled(firmwareCheckEnabled);

            }
        }



        #endregion

        /// <summary>
        /// Code 1 shows the advanced group and code 2 hides it. Any other value leaves the
        /// visibility unchanged.
        /// </summary>
        private void SetAdvancedGroupVisible(int visibilityCode)
        {
            if (visibilityCode == 1)
            {
                advancedGroup.Visible = true;

            }
            else if (visibilityCode == 2)
            {
                advancedGroup.Visible = false;
            }

        }


        /// <summary>
        /// 校验数据2个字节
        /// </summary>
        private void TrimReceiveBuffer(List<byte> buffer)
        {//校验已经接收到的数据

            // A frame start is accepted only when the first byte is at least 200 and the second is
            // at most 127. Leading bytes are dropped until that holds; for example, [5, 210, 40,
            // 7] becomes [210, 40, 7].
            if (buffer.Count >= 3)
            {//如果数据大于3个字节，就需要检验是否为数据起始位起始
                while ((buffer[0] < 200) || (buffer[1] > 127))
                {//如果不对，则丢掉第一个字节（错误的数据）
                    buffer.RemoveAt(0);
                    // Stop once fewer than three bytes remain, because the loop reads buffer[1] and a
                    // full frame can no longer be checked. Bytes left behind are kept, so they can
                    // join data from the next poll.
                    if (buffer.Count < 3)
                        break;
                }
            }

        }


        /// <summary>
        /// 处理串口接收到的数据
        /// </summary>
        private void PollReceivedData(Object state)
        {
                // Reads the communication object's received buffer and, if it holds bytes, passes
                // it to ProcessReceivedData on the UI thread.
                List<byte> recBuf = communication.ReceivedBuf;

                if (recBuf != null && recBuf.Count > 0)
                {
                    try
                    {
                        // Invoke runs ProcessReceivedData on the form's thread and blocks until it
                        // returns. This keeps ReceiveBytes and the controls touched from that
                        // thread only.
                        BufferHandler handler = new BufferHandler(ProcessReceivedData);
                        this.Invoke(handler, new object[] { recBuf });
                    }
                    catch
                    {
                    }
                }         
        }

        /// <summary>
        /// ReceiveBytes persists between calls, so a partial frame left by one poll is completed by
        /// bytes from the next.
        /// </summary>
        private void ProcessReceivedData(List<byte> newBytes)
        {
            ReceiveBytes.AddRange(newBytes);
            // The buffer is aligned once, before the loop. Frames after the first are then taken
            // as consecutive three-byte groups without realigning.
            TrimReceiveBuffer(ReceiveBytes);

            while (ReceiveBytes.Count >= 3)
            {
                // A frame whose first byte is 0xff, which passes the alignment test because 255 is
                // at least 200, triggers an SCL command. It then calls OnCommunicationTypeChanged
                // with a null sender and null arguments.
                if (ReceiveBytes[0] == 0xff)
                {
                    communication.ExecuteSCLCommand(StringTable.Instance.GetText(2000));
                    OnCommunicationTypeChanged(null, null);
                }

                // Each pass consumes exactly one three-byte frame, and any remainder of fewer than
                // three bytes waits for the next call.
                ReceiveBytes.RemoveRange(0, 3);
            }
        }

        #endregion   

    }
}
