/*
 * Copies a drive configuration record into the main form's editors so that settings read from the
 * drive or from a file can be shown and edited. There is one loader per record layout. Each loader
 * divides raw integer fields by fixed factors to get display values, picks list entries from
 * numeric codes, and derives the control mode and the input assignments from the stored mode
 * numbers. LoadBldData also checks AppSettings for the selected drive, Modbus support and firmware
 * level. LoadBldDataOld reads fewer fields and only ever selects SCL modes. Both loaders pass
 * tach-output counts to SetTachOutOption, which reads the count through an enum chosen by pole
 * count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Windows.Forms;

using ELLATRO.BLDConfigurator.BLL;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.BLDConfigurator.Model;
using ELLATRO.Communication;
using ELLATRO.ControlHelper;
using ELLATRO.WinControl;
using ELLATRO.Utility;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public partial class MainForm : Form
    {
        private int tachPulseCount = 18;

        private bool rangeChecksEnabled = true;

        /// <summary>
        /// Built from the shared CommunicationFactory instance as a serial-port channel. Field
        /// initializers run before the constructor body, so this channel exists before
        /// InitializeComponent is called.
        /// </summary>
        private ICommunication communication = CommunicationFactory.GetInstance().CreateCommunication(CommunicationFactory.CommunicationType.SerialPort);

        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it work before
        /// anything assigns it.
        /// </summary>
        private string addressPrefix = string.Empty;

        /// <summary>
        /// Byte buffer that is created empty along with the form.
        /// </summary>
        private List<byte> ReceiveBytes = new List<byte>();

        /// <summary>
        /// The default save name is read from the string table while the form is being constructed,
        /// so StringTable.Instance must be usable before any MainForm is created.
        /// </summary>
        private string saveFileName = StringTable.Instance.GetText(2208);

        /// <summary>
        /// The pending command, last response and last error all start as empty strings rather than
        /// null.
        /// </summary>
        private string PendingCommand = string.Empty;

        private string LastResponse = string.Empty;

        private string LastError = string.Empty;

        public MainForm()
        {
            // Creates the designer controls. Every loader below writes into these controls, so the
            // loaders can only run after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the form from the current data layout. isFromFile only changes how input 5 is set
        /// up; every other field is loaded the same way.
        /// </summary>
        private void LoadBldData(BldData bldData, bool isFromFile)
        {
            // Any exception in the load ends up in the message box below. Controls written before
            // the failure keep their new values, so the form can be left partly loaded.
            try
            {
                // A null record is ignored without any message, and the form stays as it was.
                if (bldData != null)
                {
                    this.canOpenNodeIdBox.Value = bldData.CanOpenNodeID;
                    // The stored baud rate is used directly as a list index. A value outside the
                    // combo's item range makes the SelectedIndex setter throw, and the catch below
                    // reports it.
                    this.canOpenBaudRateCombo.SelectedIndex = bldData.CanOpenBaudRate;
                    // Velocity fields are divided by 240.0, so the fraction is kept. For example,
                    // a raw 2400 shows as 10.0 and a raw 300 shows as 1.25.
                    this.jogVelocityEditor.Value = bldData.JogVelocity / 240.0;
                    // Acceleration and deceleration fields use a divisor of 6.0. A raw 600 shows
                    // as 100.0 and a raw 9 shows as 1.5.
                    this.jogAccelEditor.Value = bldData.JogAccel / 6.0;
                    this.jogDecelEditor.Value = bldData.JogDecel / 6.0;
                    this.maxAccelEditor.Value = bldData.MaxAccel / 6.0;
                    this.velocityErrorRangeEditor.Value = bldData.VelocityErrorRange / 240.0;
                    // The filter frequency is copied as stored, with no scaling.
                    this.analogFilterFrequencyBox.Value = bldData.AnalogFilterFrequency;
                    this.analogVelocityScaleEditor.Value = bldData.AnalogVelocityScale / 240.0;
                    // The gain bars, current filter bars and feedforward bar take the stored
                    // values unscaled.
                    this.velocityModeGainBar.Value = bldData.VelocityModeGain;
                    this.velocityModeIntegralGainBar.Value = bldData.VelocityModeIntegGain;
                    this.currentGainBar.Value = bldData.CurrentGain;
                    this.currentIntegralGainBar.Value = bldData.CurrentIntegGain;
                    this.currentFilterFrequencyBar.Value = bldData.CurrentFliterFrequency;
                    this.currentClippingGainBar.Value = bldData.CurrentClipingGain;
                    this.currentFilterGainBar.Value = bldData.CurrentFilterGain;
                    this.velocityFeedforwardBar.Value = bldData.VelocityFeedfwd;
                    // The eight preset velocities use the same 240 divisor as the jog velocity.
                    this.velocitySetting1Editor.Value = bldData.VelocitySetting1 / 240.0;
                    this.velocitySetting2Editor.Value = bldData.VelocitySetting2 / 240.0;
                    this.velocitySetting3Editor.Value = bldData.VelocitySetting3 / 240.0;
                    this.velocitySetting4Editor.Value = bldData.VelocitySetting4 / 240.0;
                    this.velocitySetting5Editor.Value = bldData.VelocitySetting5 / 240.0;
                    this.velocitySetting6Editor.Value = bldData.VelocitySetting6 / 240.0;
                    this.velocitySetting7Editor.Value = bldData.VelocitySetting7 / 240.0;
                    this.velocitySetting8Editor.Value = bldData.VelocitySetting8 / 240.0;
                    // The analog offset and deadband are copied unscaled.
                    this.analogVelocityOffsetBox.Value = bldData.AnalogVelocityOffset;
                    this.analogVelocityDeadbandBox.Value = bldData.AnalogVelocityDeadband;
                    // Group goes through a one-element byte array and comes back as its decimal
                    // text, which is the same text that Group.ToString() gives.
                    byte[] groupBytes = new byte[]
                    {
                        bldData.Group
                    };
                    ComboBoxHelper.ShowDefaultValue(this.rs485GroupCombo, groupBytes[0].ToString());
                    // Address is passed as decimal text in the same way as the group.
                    ComboBoxHelper.ShowDefaultValue(this.rs485AddressComboBox, bldData.Address.ToString());
                    // The record's address goes into the communication settings, and the group
                    // list is shown, only when the drive is flagged as RS-485 and has no address
                    // switch. Otherwise both are left as they were.
                    if (AppSettings.CurrentSelectedDriveInfo.RS485Drive_YN && !AppSettings.CurrentSelectedDriveInfo.HaveRS485AddressSwitch_YN)
                    {
                        this.communicationSettings.RS485Address = bldData.Address.ToString();
                        this.rs485GroupCombo.Visible = true;
                    }
                    // controlMode 10 selects a velocity entry and 11 through 14 select an I/O
                    // entry. operationMode 8 on Modbus-capable firmware picks the Modbus entries;
                    // anything else picks the SCL entries.
                    int controlMode = bldData.ControlMode;
                    int operationMode = bldData.OperationMode;
                    int stopMovingPlority = bldData.StopMovingPlority;
                    // With operationMode 8 and Modbus support, a controlMode outside 10 to 14
                    // matches neither inner branch, and the SCL branches are skipped too, so the
                    // mode list and inputs keep their previous values. Example: operationMode 8
                    // with controlMode 12 selects ModbusIOMode; operationMode 3 with controlMode
                    // 12 selects SCLIOMode.
                    if (operationMode == 8 && AppSettings.FirmwareIsSupportModbus)
                    {
                        if (controlMode == 10)
                        {
                            // SelectedValue is given the enum member's number as text, so the
                            // selection only takes effect if the list's values are that same text.
                            this.controlModeList.SelectedValue = ((int)AppEnum.ControlMode.ModbusVelocity).ToString();
                            this.input1Settings.InputOption = AppEnum.InputoptionX1.NotUsed;
                            this.input2Settings.InputOption = AppEnum.InputoptionX2.NotUsed;
                            this.input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
                            // Input 4 has two option sets. A value is written only into the set
                            // the control already uses; the set is never switched here, so if the
                            // control holds neither type, input 4 is left untouched.
                            if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4))
                            {
                                this.input4Settings.InputOption = AppEnum.InputoptionX4.NotUsed;
                            }
                            else if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4_BLDH))
                            {
                                this.input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
                            }
                            this.input6Settings.InputOption = AppEnum.InputoptionX6.NotUsed;
                            this.input7Settings.InputOption = AppEnum.InputoptionX7.NotUsed;
                            this.input8Settings.InputOption = AppEnum.InputoptionX8.NotUsed;
                        }
                        else if (controlMode >= 11 && controlMode <= 14)
                        {
                            // In I/O mode, inputs 1 and 2 get Direction and StopMode, input 3
                            // stays EnableOrDisable, and inputs 6 to 8 get M0 to M2.
                            this.controlModeList.SelectedValue = ((int)AppEnum.ControlMode.ModbusIOMode).ToString();
                            this.input1Settings.InputOption = AppEnum.InputoptionX1.Direction;
                            this.input2Settings.InputOption = AppEnum.InputoptionX2.StopMode;
                            this.input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
                            if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4))
                            {
                                // Only the standard input 4 set gets SpeedSet in I/O mode.
                                this.input4Settings.InputOption = AppEnum.InputoptionX4.SpeedSet;
                            }
                            else if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4_BLDH))
                            {
                                // The BLDH set gets NotUsed for input 4 even in I/O mode.
                                this.input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
                            }
                            this.input6Settings.InputOption = AppEnum.InputoptionX6.M0;
                            this.input7Settings.InputOption = AppEnum.InputoptionX7.M1;
                            this.input8Settings.InputOption = AppEnum.InputoptionX8.M2;
                        }
                    }
                    else if (controlMode == 10)
                    {
                        // Without Modbus, or with any other operation mode, the same input
                        // assignments are made, but with the SCL entries of the mode list.
                        this.controlModeList.SelectedValue = ((int)AppEnum.ControlMode.SCLVelocity).ToString();
                        this.input1Settings.InputOption = AppEnum.InputoptionX1.NotUsed;
                        this.input2Settings.InputOption = AppEnum.InputoptionX2.NotUsed;
                        this.input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
                        if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4))
                        {
                            this.input4Settings.InputOption = AppEnum.InputoptionX4.NotUsed;
                        }
                        else if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4_BLDH))
                        {
                            this.input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
                        }
                        this.input6Settings.InputOption = AppEnum.InputoptionX6.NotUsed;
                        this.input7Settings.InputOption = AppEnum.InputoptionX7.NotUsed;
                        this.input8Settings.InputOption = AppEnum.InputoptionX8.NotUsed;
                    }
                    else if (controlMode >= 11 && controlMode <= 14)
                    {
                        this.controlModeList.SelectedValue = ((int)AppEnum.ControlMode.SCLIOMode).ToString();
                        this.input1Settings.InputOption = AppEnum.InputoptionX1.Direction;
                        this.input2Settings.InputOption = AppEnum.InputoptionX2.StopMode;
                        this.input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
                        if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4))
                        {
                            this.input4Settings.InputOption = AppEnum.InputoptionX4.SpeedSet;
                        }
                        else if (this.input4Settings.EnumInputOption == typeof(AppEnum.InputoptionX4_BLDH))
                        {
                            this.input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
                        }
                        this.input6Settings.InputOption = AppEnum.InputoptionX6.M0;
                        this.input7Settings.InputOption = AppEnum.InputoptionX7.M1;
                        this.input8Settings.InputOption = AppEnum.InputoptionX8.M2;
                    }
                    // For data read from the drive, input 5 is editable when the firmware is later than H
                    // or the firmware check is off. For file data, it is editable while reading
                    // from the drive or when no file drive version is set. Otherwise input 5 is
                    // fixed to StopMoving and disabled.
                    if (!isFromFile)
                    {
                        if (AppSettings.FirmwareIsLaterThanH || !this.firmwareCheckEnabled)
                        {
                            // The option type is set before the value, so the control already
                            // holds the later-firmware option set when InputOption is assigned.
                            this.input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5_ThanHFirmware);
                            // A stored StopMoving is split by stopMovingPlority. If it equals
                            // StopMovingWhenOpen's number the result is StopMovingWhenOpen; any
                            // other number gives StopMovingWhenClosed. Any stored option other
                            // than StopMoving falls back to StopMovingWhenOpen.
                            if (bldData.InputOption5 == (int)AppEnum.InputoptionX5.StopMoving)
                            {
                                if (stopMovingPlority == (int)AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen)
                                {
                                    this.input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                                }
                                else
                                {
                                    this.input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenClosed;
                                }
                            }
                            else
                            {
                                this.input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                            }
                            this.input5Settings.Enabled = true;
                        }
                        else
                        {
                            // Firmware not later than H with the check on: the plain option set,
                            // fixed to StopMoving and locked.
                            this.input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5);
                            this.input5Settings.InputOption = AppEnum.InputoptionX5.StopMoving;
                            this.input5Settings.Enabled = false;
                        }
                    }
                    else if (this.isFileLaterThanH || string.IsNullOrEmpty(AppSettings.FileDriveVersion))
                    {
                        // File data uses the same mapping as drive data above, but the decision
                        // depends on the file's version state instead of the connected firmware.
                        this.input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5_ThanHFirmware);
                        if (bldData.InputOption5 == (int)AppEnum.InputoptionX5.StopMoving)
                        {
                            if (stopMovingPlority == (int)AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen)
                            {
                                this.input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                            }
                            else
                            {
                                this.input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenClosed;
                            }
                        }
                        else
                        {
                            this.input5Settings.InputOption = AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                        }
                        this.input5Settings.Enabled = true;
                    }
                    else
                    {
                        this.input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5);
                        this.input5Settings.InputOption = AppEnum.InputoptionX5.StopMoving;
                        this.input5Settings.Enabled = false;
                    }
                    // ChangeMotorDirection 0 checks the reverse radio and 1 checks the normal
                    // radio. Any other value sets both to false, leaving neither checked.
                    this.reverseDirectionRadio.Checked = (bldData.ChangeMotorDirection == 0);
                    this.normalDirectionRadio.Checked = (bldData.ChangeMotorDirection == 1);
                    // After a non-null load, inputs 1 to 4 and 6 to 8 are disabled whatever mode
                    // was chosen; only input 5 can end up enabled.
                    this.input1Settings.Enabled = false;
                    this.input2Settings.Enabled = false;
                    this.input3Settings.Enabled = false;
                    this.input4Settings.Enabled = false;
                    this.input6Settings.Enabled = false;
                    this.input7Settings.Enabled = false;
                    this.input8Settings.Enabled = false;
                    uint protocol = bldData.Protocol;
                    // Codes 1 to 5 map to index protocol minus one; 0 and anything from 6 up fall
                    // back to index 0. Because protocol is unsigned, these two tests cover every
                    // value outside 1 to 5. Example: protocol 3 selects index 2, protocol 9
                    // selects index 0, and protocols 1 and 0 both select index 0.
                    if (protocol == 0u || protocol >= 6u)
                    {
                        this.baudRateComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        this.baudRateComboBox.SelectedIndex = (int)(protocol - 1u);
                    }
                    int outputPolarity = bldData.OutputPolarity;
                    // Integer division by 240 truncates: a raw 480 gives 2 and a raw 479 gives 1.
                    // That truncated value is then compared with the SineWave code below.
                    int waveSpeed = bldData.WaveSpeed / 240;
                    int motorFlag = bldData.MotorFlag;
                    // CurrentSetFlag 0 selects the entry with the current loop; every other value
                    // selects the entry without it.
                    if (bldData.CurrentSetFlag == 0)
                    {
                        this.currentLoopList.SelectedValue = ((int)AppEnum.CurrentControlLoop.WithCurLoop).ToString();
                    }
                    else
                    {
                        this.currentLoopList.SelectedValue = ((int)AppEnum.CurrentControlLoop.WithoutCurLoop).ToString();
                    }
                    // Output options are cast straight from the stored integers. C# enum casts
                    // accept any int, so an unknown code still reaches the control as a number.
                    this.firstOutputSettings.OutputOption = (AppEnum.OutputOption)bldData.OutputOption1;
                    this.secondOutputSettings.OutputOption = (AppEnum.OutputOption)bldData.OutputOption2;
                    // SetTachOutOption is given the stored PoleCount directly, not the value read
                    // back from this box.
                    this.poleCountBox.Value = bldData.PoleCount;
                    // Each output set to TachOut gets the same shared TarchOutCount, read against
                    // the pole count. When both outputs are TachOut, both get that same count.
                    if (bldData.OutputOption1 == (int)AppEnum.OutputOption.TachOut)
                    {
                        this.SetTachOutOption(this.firstOutputSettings, bldData.TarchOutCount, bldData.PoleCount);
                    }
                    if (bldData.OutputOption2 == (int)AppEnum.OutputOption.TachOut)
                    {
                        this.SetTachOutOption(this.secondOutputSettings, bldData.TarchOutCount, bldData.PoleCount);
                    }
                    // OutputPolarity 0 selects OutHighLevel; any other value selects OutLowLevel.
                    if (outputPolarity == 0)
                    {
                        this.outputPolarityList.SelectedValue = ((int)AppEnum.OutputPolarity.OutHighLevel).ToString();
                    }
                    else
                    {
                        this.outputPolarityList.SelectedValue = ((int)AppEnum.OutputPolarity.OutLowLevel).ToString();
                    }
                    // MotorFlag 1 selects a catalogue motor and shows the trimmed name in the
                    // list. MotorFlag 0 selects a custom name and shows it untrimmed. Any other
                    // value changes neither the radios nor the name.
                    if (motorFlag == 1)
                    {
                        this.catalogueMotorRadio.Checked = true;
                        ComboBoxHelper.ShowDefaultText(this.motorNameCombo, bldData.MotorName.Trim());
                    }
                    else if (motorFlag == 0)
                    {
                        this.customNameRadio.Checked = true;
                        this.motorNameBox.Text = bldData.MotorName;
                    }
                    // Only the exact SineWave code selects sine wave; every other truncated value
                    // selects square wave.
                    if (waveSpeed == (int)AppEnum.WaveSpeed.SineWave)
                    {
                        this.waveSpeedList.SelectedValue = ((int)AppEnum.WaveSpeed.SineWave).ToString();
                    }
                    else
                    {
                        this.waveSpeedList.SelectedValue = ((int)AppEnum.WaveSpeed.SquareWave).ToString();
                    }
                    // Currents are divided by 100.0, so a raw 250 shows as 2.5. The same divisor
                    // applies to the max and peak currents at the end.
                    this.motorMaxCurrentBox.Value = bldData.MotorMaxCurrent / 100.0;
                    this.motorRatedCurrentBox.Value = bldData.MotorRatedCurrent / 100.0;
                    // Motor speeds use the same 240 divisor as the other velocity fields.
                    this.motorMaxSpeedEditor.Value = bldData.MotorMaxSpeed / 240.0;
                    this.motorRatedSpeedEditor.Value = bldData.MotorRatedSpeed / 240.0;
                    this.windWiringBox.Value = bldData.WindWiring;
                    // Hall sector and angle values and the flux-weakening settings are shown
                    // unscaled, only widened to double.
                    this.hallSector1Box.Value = (double)bldData.HallSector1;
                    this.hallSector2Box.Value = (double)bldData.HallSector2;
                    this.hallSector3Box.Value = (double)bldData.HallSector3;
                    this.hallSector4Box.Value = (double)bldData.HallSector4;
                    this.hallSector5Box.Value = (double)bldData.HallSector5;
                    this.hallSector6Box.Value = (double)bldData.HallSector6;
                    this.hallAngleCw1Box.Value = (double)bldData.HallAngleCW1;
                    this.hallAngleCw2Box.Value = (double)bldData.HallAngleCW2;
                    this.hallAngleCw3Box.Value = (double)bldData.HallAngleCW3;
                    this.hallAngleCw4Box.Value = (double)bldData.HallAngleCW4;
                    this.hallAngleCw5Box.Value = (double)bldData.HallAngleCW5;
                    this.hallAngleCw6Box.Value = (double)bldData.HallAngleCW6;
                    this.hallAngleCcw1Box.Value = (double)bldData.HallAngleCCW1;
                    this.hallAngleCcw2Box.Value = (double)bldData.HallAngleCCW2;
                    this.hallAngleCcw3Box.Value = (double)bldData.HallAngleCCW3;
                    this.hallAngleCcw4Box.Value = (double)bldData.HallAngleCCW4;
                    this.hallAngleCcw5Box.Value = (double)bldData.HallAngleCCW5;
                    this.hallAngleCcw6Box.Value = (double)bldData.HallAngleCCW6;
                    this.fluxWeakeningCurrentBox.Value = (double)bldData.MotorWeakenCurrent;
                    this.fluxWeakeningGainBox.Value = (double)bldData.MotorWeakenGain;
                    this.fluxWeakeningIntegralGainBox.Value = (double)bldData.MotorWeakenIntegGain;
                    this.maxCurrentBox.Value = bldData.MaxCurrent / 100.0;
                    this.peakCurrentBox.Value = bldData.PeakCurrent / 100.0;
                }
            }
            catch (Exception ex)
            {
                // The message joins the string-table prefix, the exception message and its stack
                // trace with no separators.
                MessageBox.Show(StringTable.Instance.GetText(2126) + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loader for the older record layout. It uses the same scaling and list mapping as
        /// LoadBldData but reads no CANopen, address, operation-mode or direction fields, so only
        /// SCL entries are ever selected. Input 5's enabled state follows FirmwareIsLaterThanH
        /// alone. Input 4's option set is chosen from IsBldhModel before a value is written.
        /// </summary>
        private void LoadBldDataOld(BldDataOld bldData)
        {
            // Failures show a different string-table prefix from LoadBldData's. As there, fields
            // written before the failure keep their new values.
            try
            {
                if (bldData != null)
                {
                    this.jogVelocityEditor.Value = bldData.JogVelocity / 240.0;
                    this.jogAccelEditor.Value = bldData.JogAccel / 6.0;
                    this.jogDecelEditor.Value = bldData.JogDecel / 6.0;
                    this.maxAccelEditor.Value = bldData.MaxAccel / 6.0;
                    this.velocityErrorRangeEditor.Value = bldData.VelocityErrorRange / 240.0;
                    this.analogFilterFrequencyBox.Value = bldData.AnalogFilterFrequency;
                    this.analogVelocityScaleEditor.Value = bldData.AnalogVelocityScale / 240.0;
                    this.velocityModeGainBar.Value = bldData.VelocityModeGain;
                    this.velocityModeIntegralGainBar.Value = bldData.VelocityModeIntegGain;
                    this.currentGainBar.Value = bldData.CurrentGain;
                    this.currentIntegralGainBar.Value = bldData.CurrentIntegGain;
                    this.currentFilterFrequencyBar.Value = bldData.CurrentFliterFrequency;
                    this.currentClippingGainBar.Value = bldData.CurrentClipingGain;
                    this.currentFilterGainBar.Value = bldData.CurrentFilterGain;
                    this.velocityFeedforwardBar.Value = bldData.VelocityFeedfwd;
                    this.velocitySetting1Editor.Value = bldData.VelocitySetting1 / 240.0;
                    this.velocitySetting2Editor.Value = bldData.VelocitySetting2 / 240.0;
                    this.velocitySetting3Editor.Value = bldData.VelocitySetting3 / 240.0;
                    this.velocitySetting4Editor.Value = bldData.VelocitySetting4 / 240.0;
                    this.velocitySetting5Editor.Value = bldData.VelocitySetting5 / 240.0;
                    this.velocitySetting6Editor.Value = bldData.VelocitySetting6 / 240.0;
                    this.velocitySetting7Editor.Value = bldData.VelocitySetting7 / 240.0;
                    this.velocitySetting8Editor.Value = bldData.VelocitySetting8 / 240.0;
                    this.analogVelocityOffsetBox.Value = bldData.AnalogVelocityOffset;
                    this.analogVelocityDeadbandBox.Value = bldData.AnalogVelocityDeadband;
                    byte[] groupBytes = new byte[]
                    {
                        bldData.Group
                    };
                    // Only the group is loaded here. The RS-485 address, the communication
                    // settings and the group list's visibility are left as they were.
                    ComboBoxHelper.ShowDefaultValue(this.rs485GroupCombo, groupBytes[0].ToString());
                    int controlMode = bldData.ControlMode;
                    if (controlMode == 10)
                    {
                        this.controlModeList.SelectedValue = ((int)AppEnum.ControlMode.SCLVelocity).ToString();
                        this.input1Settings.InputOption = AppEnum.InputoptionX1.NotUsed;
                        this.input2Settings.InputOption = AppEnum.InputoptionX2.NotUsed;
                        this.input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
                        // The input 4 option set is chosen from IsBldhModel and switched if it
                        // differs, so a value is always written. LoadBldData, by contrast, writes
                        // only into the set already in place.
                        if (!this.IsBldhModel())
                        {
                            if (this.input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4))
                            {
                                this.input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4);
                            }
                            this.input4Settings.InputOption = AppEnum.InputoptionX4.NotUsed;
                        }
                        else
                        {
                            if (this.input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4_BLDH))
                            {
                                this.input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4_BLDH);
                            }
                            this.input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
                        }
                        // Input 5 is switched to the plain option set and set to NotUsed in
                        // velocity mode. stopMovingPlority plays no part for this layout.
                        this.input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5);
                        this.input5Settings.InputOption = AppEnum.InputoptionX5.NotUsed;
                        this.input6Settings.InputOption = AppEnum.InputoptionX6.NotUsed;
                        this.input7Settings.InputOption = AppEnum.InputoptionX7.NotUsed;
                        this.input8Settings.InputOption = AppEnum.InputoptionX8.NotUsed;
                    }
                    else if (controlMode >= 11 && controlMode <= 14)
                    {
                        this.controlModeList.SelectedValue = ((int)AppEnum.ControlMode.SCLIOMode).ToString();
                        this.input1Settings.InputOption = AppEnum.InputoptionX1.Direction;
                        this.input2Settings.InputOption = AppEnum.InputoptionX2.StopMode;
                        this.input3Settings.InputOption = AppEnum.InputoptionX3.EnableOrDisable;
                        if (!this.IsBldhModel())
                        {
                            if (this.input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4))
                            {
                                this.input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4);
                            }
                            this.input4Settings.InputOption = AppEnum.InputoptionX4.SpeedSet;
                        }
                        else
                        {
                            if (this.input4Settings.EnumInputOption != typeof(AppEnum.InputoptionX4_BLDH))
                            {
                                this.input4Settings.EnumInputOption = typeof(AppEnum.InputoptionX4_BLDH);
                            }
                            this.input4Settings.InputOption = AppEnum.InputoptionX4_BLDH.NotUsed;
                        }
                        this.input5Settings.EnumInputOption = typeof(AppEnum.InputoptionX5);
                        // In I/O mode, input 5 is fixed to StopMoving from the plain option set,
                        // whatever the firmware level.
                        this.input5Settings.InputOption = AppEnum.InputoptionX5.StopMoving;
                        this.input6Settings.InputOption = AppEnum.InputoptionX6.M0;
                        this.input7Settings.InputOption = AppEnum.InputoptionX7.M1;
                        this.input8Settings.InputOption = AppEnum.InputoptionX8.M2;
                    }
                    this.input1Settings.Enabled = false;
                    this.input2Settings.Enabled = false;
                    this.input3Settings.Enabled = false;
                    this.input4Settings.Enabled = false;
                    // The firmware check flag and the file version that LoadBldData consults have
                    // no effect here.
                    this.input5Settings.Enabled = AppSettings.FirmwareIsLaterThanH;
                    this.input6Settings.Enabled = false;
                    this.input7Settings.Enabled = false;
                    this.input8Settings.Enabled = false;
                    uint protocol = bldData.Protocol;
                    // Same protocol-to-index mapping as LoadBldData: protocol 4 selects index 3,
                    // and 0 or 6 and above select index 0.
                    if (protocol == 0u || protocol >= 6u)
                    {
                        this.baudRateComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        this.baudRateComboBox.SelectedIndex = (int)(protocol - 1u);
                    }
                    int outputPolarity = bldData.OutputPolarity;
                    // The same truncating division as LoadBldData, with the result compared
                    // against the SineWave code.
                    int waveSpeed = bldData.WaveSpeed / 240;
                    int motorFlag = bldData.MotorFlag;
                    int currentSetFlag = bldData.CurrentSetFlag;
                    this.poleCountBox.Value = bldData.PoleCount;
                    if (currentSetFlag == 0)
                    {
                        this.currentLoopList.SelectedValue = ((int)AppEnum.CurrentControlLoop.WithCurLoop).ToString();
                    }
                    else
                    {
                        this.currentLoopList.SelectedValue = ((int)AppEnum.CurrentControlLoop.WithoutCurLoop).ToString();
                    }
                    this.firstOutputSettings.OutputOption = (AppEnum.OutputOption)bldData.OutputOption1;
                    this.secondOutputSettings.OutputOption = (AppEnum.OutputOption)bldData.OutputOption2;
                    // Tach handling is the same as in LoadBldData: the shared count is read
                    // against the stored pole count.
                    if (bldData.OutputOption1 == (int)AppEnum.OutputOption.TachOut)
                    {
                        this.SetTachOutOption(this.firstOutputSettings, bldData.TarchOutCount, bldData.PoleCount);
                    }
                    if (bldData.OutputOption2 == (int)AppEnum.OutputOption.TachOut)
                    {
                        this.SetTachOutOption(this.secondOutputSettings, bldData.TarchOutCount, bldData.PoleCount);
                    }
                    if (outputPolarity == 0)
                    {
                        this.outputPolarityList.SelectedValue = ((int)AppEnum.OutputPolarity.OutHighLevel).ToString();
                    }
                    else
                    {
                        this.outputPolarityList.SelectedValue = ((int)AppEnum.OutputPolarity.OutLowLevel).ToString();
                    }
                    if (motorFlag == 1)
                    {
                        this.catalogueMotorRadio.Checked = true;
                        ComboBoxHelper.ShowDefaultText(this.motorNameCombo, bldData.MotorName.Trim());
                    }
                    else if (motorFlag == 0)
                    {
                        this.customNameRadio.Checked = true;
                        this.motorNameBox.Text = bldData.MotorName;
                    }
                    if (waveSpeed == (int)AppEnum.WaveSpeed.SineWave)
                    {
                        this.waveSpeedList.SelectedValue = ((int)AppEnum.WaveSpeed.SineWave).ToString();
                    }
                    else
                    {
                        this.waveSpeedList.SelectedValue = ((int)AppEnum.WaveSpeed.SquareWave).ToString();
                    }
                    // The same divisors as LoadBldData: 100.0 for currents and 240.0 for speeds.
                    this.motorMaxCurrentBox.Value = bldData.MotorMaxCurrent / 100.0;
                    this.motorRatedCurrentBox.Value = bldData.MotorRatedCurrent / 100.0;
                    this.motorMaxSpeedEditor.Value = bldData.MotorMaxSpeed / 240.0;
                    this.motorRatedSpeedEditor.Value = bldData.MotorRatedSpeed / 240.0;
                    this.windWiringBox.Value = bldData.WindWiring;
                    this.hallSector1Box.Value = (double)bldData.HallSector1;
                    this.hallSector2Box.Value = (double)bldData.HallSector2;
                    this.hallSector3Box.Value = (double)bldData.HallSector3;
                    this.hallSector4Box.Value = (double)bldData.HallSector4;
                    this.hallSector5Box.Value = (double)bldData.HallSector5;
                    this.hallSector6Box.Value = (double)bldData.HallSector6;
                    this.hallAngleCw1Box.Value = (double)bldData.HallAngleCW1;
                    this.hallAngleCw2Box.Value = (double)bldData.HallAngleCW2;
                    this.hallAngleCw3Box.Value = (double)bldData.HallAngleCW3;
                    this.hallAngleCw4Box.Value = (double)bldData.HallAngleCW4;
                    this.hallAngleCw5Box.Value = (double)bldData.HallAngleCW5;
                    this.hallAngleCw6Box.Value = (double)bldData.HallAngleCW6;
                    this.hallAngleCcw1Box.Value = (double)bldData.HallAngleCCW1;
                    this.hallAngleCcw2Box.Value = (double)bldData.HallAngleCCW2;
                    this.hallAngleCcw3Box.Value = (double)bldData.HallAngleCCW3;
                    this.hallAngleCcw4Box.Value = (double)bldData.HallAngleCCW4;
                    this.hallAngleCcw5Box.Value = (double)bldData.HallAngleCCW5;
                    this.hallAngleCcw6Box.Value = (double)bldData.HallAngleCCW6;
                    this.fluxWeakeningCurrentBox.Value = (double)bldData.MotorWeakenCurrent;
                    this.fluxWeakeningGainBox.Value = (double)bldData.MotorWeakenGain;
                    this.fluxWeakeningIntegralGainBox.Value = (double)bldData.MotorWeakenIntegGain;
                    this.maxCurrentBox.Value = bldData.MaxCurrent / 100.0;
                    this.peakCurrentBox.Value = bldData.PeakCurrent / 100.0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.Instance.GetText(2170) + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads tachOutCount through the enum that matches poleCount 1 to 7; for example,
        /// poleCount 4 casts the count to TarchOutPulseForPoleCounts4. The casts accept any int, so
        /// a count that is not a member of the chosen enum is still passed on as a number.
        /// </summary>
        private void SetTachOutOption(OutputSettings outputsetting, int tachOutCount, int poleCount)
        {
            switch (poleCount)
            {
                case 1:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts1)tachOutCount;
                    break;
                case 2:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts2)tachOutCount;
                    break;
                case 3:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts3)tachOutCount;
                    break;
                case 4:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts4)tachOutCount;
                    break;
                case 5:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts5)tachOutCount;
                    break;
                case 6:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts6)tachOutCount;
                    break;
                case 7:
                    outputsetting.TachOutOption = (AppEnum.TarchOutPulseForPoleCounts7)tachOutCount;
                    break;
                // Pole counts of 0, below 0 or above 7 set nothing, so the output keeps whatever
                // tach option it had.
                default:
                    break;
            }
        }
    }
}
