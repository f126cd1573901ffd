/*
 * Converts drive settings between the form's controls, a BldData model and a flat byte list for
 * the drive. BuildBldData reads the controls into a new BldData. It validates the motor name and
 * protocol selection and stores accelerations ×6, velocities ×240 and currents ×100, so a max
 * current of 2.5 becomes 250. SerializeBldData and DeserializeBldData walk the properties of
 * BldData or BldDataOld, chosen by AppSettings.FirmwareIsLaterThanG. Each property that carries a
 * DataDifinitionAttribute is written or read as ByteCount big-endian bytes, divided or multiplied
 * by Ratio, in the order GetProperties returns them. The firmware flag must therefore be the same
 * when bytes are produced and when they are parsed, or the layouts will not line up.
 */
using ELLATRO.BLDConfigurator.Model;
using System;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.Globalization;
using ELLATRO.Utility;
using System.Windows.Forms;
using System.Collections.Generic;
using ELLATRO.Communication;
using System.Data;
using ELLATRO.BLDConfigurator.BLL;
using ELLATRO.ControlHelper;
using System.Linq;
using System.Reflection;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public partial class MainForm : Form
    {
        #region 從屏幕獲取數據模型
        /// <summary>
        /// 從屏幕獲取數據模型
        /// </summary>
        /// <returns></returns>
        BldData BuildBldData()
        {
            BldData data = new BldData();

            #region ---2011年4月18日 修改---

            // The motor name source is chosen by which radio is checked. If neither radio is
            // checked, MotorName and MotorFlag keep BldData's defaults.
            if (this.catalogueMotorRadio.Checked)
            {
                // Trimming means a name of only spaces also counts as empty. The method then shows
                // an error and returns null, so callers must treat null as "do not proceed".
                if (this.motorNameCombo.Text.Trim() == string.Empty)
                {
                    string msg = Language.GetMessage("S039");
                    string title = Language.GetMessage("S040");
                    MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }

                // Unlike the custom branch, the catalogue name is stored untrimmed. MotorFlag 1
                // marks a catalogue motor and 0 marks a custom one.
                data.MotorName = motorNameCombo.Text;
                data.MotorFlag = 1;
            }
            else if (this.customNameRadio.Checked)
            {

                data.MotorFlag = 0;

                // An empty custom name is not rejected. It is replaced with a fixed placeholder
                // name so the string field is never blank.
                if (this.motorNameBox.Text.Trim().Length == 0)
                {
                    data.MotorName = "No Motor Selection";
                }
                else
                {
                    data.MotorName = this.motorNameBox.Text.Trim();
                }
            }

            #endregion

            // The node ID comes from a numeric box and is converted to int.
            data.CanOpenNodeID = Convert.ToInt32(this.canOpenNodeIdBox.Value);
            // The baud rate is stored as the combo's position, not its text, so reordering the
            // combo's items changes what is sent. The value is -1 when nothing is selected.
            data.CanOpenBaudRate = this.canOpenBaudRateCombo.SelectedIndex;
            // CANopen mode is always written as 0, whatever the form shows.
            data.CanOpenMode = 0;
            //1
            data.CurrentGain = this.currentGainBar.Value;
            //2
            data.CurrentIntegGain = this.currentIntegralGainBar.Value;
            //3
            data.VelocityModeGain = this.velocityModeGainBar.Value;
            //4
            data.VelocityModeIntegGain = this.velocityModeIntegralGainBar.Value;
            //5
            data.VelocityFeedfwd = this.velocityFeedforwardBar.Value;
            //6
            data.OutputPolarity = Convert.ToInt32(this.outputPolarityList.SelectedValue);
            //7
            data.CurrentClipingGain = this.currentClippingGainBar.Value;
            //8
            data.MaxAccel = this.maxAccelEditor.Value * 6.0;
            //9 
            data.ControlMode = this.controlModeList.SelectedIndex;
            //10
            data.AnalogFilterFrequency = this.analogFilterFrequencyBox.Value;
            //11
            data.MaxCurrent = this.maxCurrentBox.Value * 100.0;
            //12
            data.PeakCurrent = this.peakCurrentBox.Value * 100.0;
            //13
            data.JogVelocity = this.jogVelocityEditor.Value * 240.0;
            //14
            data.JogAccel = this.jogAccelEditor.Value * 6.0;
            //15
            data.JogDecel = this.jogDecelEditor.Value * 6.0;
            //16
            data.PoleCount = (int)this.poleCountBox.Value;
            //17
            data.CurrentFliterFrequency = this.currentFilterFrequencyBar.Value;
            //18
            data.CurrentFilterGain = this.currentFilterGainBar.Value;

            #region---2012年3月30日 修改---

            // ControlMode was first set from the list's SelectedIndex. Here SelectedValue is read
            // instead, and for the four Modbus/SCL modes ControlMode is overwritten and
            // OperationMode is set. Any other mode keeps the index and leaves OperationMode at its
            // default.
            var controlMode = Convert.ToInt32(this.controlModeList.SelectedValue);

            // The two values are mapped independently. Velocity gives ControlMode 10 and IO gives
            // 11, while Modbus gives OperationMode 8 and SCL gives 2. For example, SCLIOMode
            // yields ControlMode 11 and OperationMode 2.
            if (controlMode == (int)AppEnum.ControlMode.ModbusVelocity)
            {
                data.ControlMode = 10;
                data.OperationMode = 8;
            }
            else if (controlMode == (int)AppEnum.ControlMode.ModbusIOMode)
            {
                data.ControlMode = 11;
                data.OperationMode = 8;
            }
            else if (controlMode == (int)AppEnum.ControlMode.SCLVelocity)
            {
                data.ControlMode = 10;
                data.OperationMode = 2;
            }
            else if (controlMode == (int)AppEnum.ControlMode.SCLIOMode)
            {
                data.ControlMode = 11;
                data.OperationMode = 2;
            }

            #endregion

            // 协议类型


            if ((ComboBoxItem)this.baudRateComboBox.SelectedItem == null)
            {
                // A missing protocol selection aborts with null but, unlike the motor name check,
                // shows no message.
                return null;
            }

            // The protocol number is the combo position plus one, so the first item is sent as 1.
            data.Protocol = Convert.ToUInt32(this.baudRateComboBox.SelectedIndex + 1);

            // Both output options pass through the enum type and back to int unchanged.
            // Out-of-range values are not rejected here.
            var option = (AppEnum.OutputOption)this.firstOutputSettings.OutputOption;
            data.OutputOption1 = (int)option;

            option = (AppEnum.OutputOption)this.secondOutputSettings.OutputOption;
            data.OutputOption2 = (int)option;

            // The current-loop choice is taken from the list's bound value, not its index.
            data.CurrentSetFlag = Convert.ToInt32(this.currentLoopList.SelectedValue);

            //20
            data.VelocitySetting1 = this.velocitySetting1Editor.Value * 240.0;
            //21
            data.VelocitySetting2 = this.velocitySetting2Editor.Value * 240.0;
            //22
            data.VelocitySetting3 = this.velocitySetting3Editor.Value * 240.0;
            //23
            data.VelocitySetting4 = this.velocitySetting4Editor.Value * 240.0;
            //24
            data.VelocitySetting5 = this.velocitySetting5Editor.Value * 240.0;
            //25
            data.VelocitySetting6 = this.velocitySetting6Editor.Value * 240.0;
            //26
            data.VelocitySetting7 = this.velocitySetting7Editor.Value * 240.0;
            //27
            data.VelocitySetting8 = this.velocitySetting8Editor.Value * 240.0;
            //28
            data.InputOption1 = (int)AppEnum.InputoptionX1.Direction;
            //29
            data.InputOption2 = (int)AppEnum.InputoptionX2.StopMode;
            //30
            data.InputOption3 = (int)AppEnum.InputoptionX3.EnableOrDisable;
            //31
            data.InputOption4 = (int)AppEnum.InputoptionX4.SpeedSet;
            //32
            data.ChangeMotorDirection = this.reverseDirectionRadio.Checked ? 0 : 1;

            //33
            if (AppSettings.FirmwareIsLaterThanH || !firmwareCheckEnabled)
            {
                // On later firmware, or when the firmware check is off, input 5 is always a stop
                // input. StopMovingPlority records whether it acts when closed or when open. If
                // the setting matches neither choice, both fields keep their defaults.
                if ((AppEnum.InputoptionX5_ThanHFirmware)this.input5Settings.InputOption == AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenClosed)
                {
                    data.InputOption5 = (int)AppEnum.InputoptionX5.StopMoving;
                    data.StopMovingPlority = (int)AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenClosed;
                }
                else if ((AppEnum.InputoptionX5_ThanHFirmware)this.input5Settings.InputOption == AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen)
                {
                    data.InputOption5 = (int)AppEnum.InputoptionX5.StopMoving;
                    data.StopMovingPlority = (int)AppEnum.InputoptionX5_ThanHFirmware.StopMovingWhenOpen;
                }
            }
            else
            {
                // Older firmware gets the plain stop option with no polarity field set.
                data.InputOption5 = (int)AppEnum.InputoptionX5.StopMoving;
            }
            //34
            data.InputOption6 = (int)AppEnum.InputoptionX6.M0;
            //35
            data.InputOption7 = (int)AppEnum.InputoptionX7.M1;
            //36
            data.InputOption8 = (int)AppEnum.InputoptionX8.M2;
            //37
            data.AnalogVelocityScale = this.analogVelocityScaleEditor.Value * 240.0;
            //38


            #region---2012年5月20日 修改---
            data.TarchOutCount = tachPulseCount;
            #endregion

            //39

            #region --- 2011年4月27日 修改---

            data.VelocityErrorRange = this.velocityErrorRangeEditor.Value * 240.0;

            // The RS-485 group is written only when an item is selected. Otherwise Group keeps
            // BldData's default.
            ComboBoxItem groupItem = (ComboBoxItem)this.rs485GroupCombo.SelectedItem;

            if (groupItem != null)
            {
                data.Group = Convert.ToByte(groupItem.Value);
            }


            // The address is taken from the combo only for an RS-485 drive that has no hardware
            // address switch. Every other drive sends address 0.
            if (!AppSettings.CurrentSelectedDriveInfo.HaveRS485AddressSwitch_YN && AppSettings.CurrentSelectedDriveInfo.RS485Drive_YN)
            {
                ComboBoxItem item = (ComboBoxItem)this.rs485AddressComboBox.SelectedItem;

                // With no selection, Address keeps its default rather than falling back to 0.
                if (item != null)
                {
                    data.Address = Convert.ToByte(item.Value);
                }
            }
            else
            {
                data.Address = 0;
            }
            #endregion

            //40
            data.AnalogVelocityOffset = this.analogVelocityOffsetBox.Value;
            //41
            data.AnalogVelocityDeadband = this.analogVelocityDeadbandBox.Value;
            //42
            data.MotorRatedCurrent = this.motorRatedCurrentBox.Value * 100.0;
            //43
            data.MotorMaxCurrent = this.motorMaxCurrentBox.Value * 100.0;
            //44
            data.MotorRatedSpeed = this.motorRatedSpeedEditor.Value * 240.0;
            //45
            data.MotorMaxSpeed = this.motorMaxSpeedEditor.Value * 240.0;
            //46
            data.WaveSpeed = Convert.ToInt32(this.waveSpeedList.SelectedValue) * 240;
            //47
            data.MotorWeakenCurrent = Convert.ToInt32(this.fluxWeakeningCurrentBox.Value);
            //48
            data.MotorWeakenGain = Convert.ToInt32(this.fluxWeakeningGainBox.Value);
            //49
            data.MotorWeakenIntegGain = Convert.ToInt32(this.fluxWeakeningIntegralGainBox.Value);
            //50
            data.WindWiring = Convert.ToUInt32(this.windWiringBox.Value);
            //51
            data.HallAngleCW1 = Convert.ToUInt32(this.hallAngleCw1Box.Value);
            //52
            data.HallAngleCW2 = Convert.ToUInt32(this.hallAngleCw2Box.Value);
            //53
            data.HallAngleCW3 = Convert.ToUInt32(this.hallAngleCw3Box.Value);
            //54
            data.HallAngleCW4 = Convert.ToUInt32(this.hallAngleCw4Box.Value);
            //55
            data.HallAngleCW5 = Convert.ToUInt32(this.hallAngleCw5Box.Value);
            //56
            data.HallAngleCW6 = Convert.ToUInt32(this.hallAngleCw6Box.Value);
            //57
            data.HallAngleCCW1 = Convert.ToUInt32(this.hallAngleCcw1Box.Value);
            //58
            data.HallAngleCCW2 = Convert.ToUInt32(this.hallAngleCcw2Box.Value);
            //59
            data.HallAngleCCW3 = Convert.ToUInt32(this.hallAngleCcw3Box.Value);
            //60
            data.HallAngleCCW4 = Convert.ToUInt32(this.hallAngleCcw4Box.Value);
            //61
            data.HallAngleCCW5 = Convert.ToUInt32(this.hallAngleCcw5Box.Value);
            //62
            data.HallAngleCCW6 = Convert.ToUInt32(this.hallAngleCcw6Box.Value);
            //63
            data.HallSector1 = Convert.ToUInt32(this.hallSector1Box.Value);
            //64
            data.HallSector2 = Convert.ToUInt32(this.hallSector2Box.Value);
            //65
            data.HallSector3 = Convert.ToUInt32(this.hallSector3Box.Value);
            //66
            data.HallSector4 = Convert.ToUInt32(this.hallSector4Box.Value);
            //67
            data.HallSector5 = Convert.ToUInt32(this.hallSector5Box.Value);
            //68
            data.HallSector6 = Convert.ToUInt32(this.hallSector6Box.Value);
            // Reaching this return means both validation checks passed. The model is fully
            // populated apart from the cases noted above where defaults are kept.
            return data;
        }

        #endregion

        #region ---2011年6月15日---
        /// <summary>
        /// 轉化數據模型爲字節集合
        /// </summary>
        /// <returns></returns>
        List<Byte> SerializeBldData(object data)
        {
            List<byte> bytes = new List<byte>();

            PropertyInfo[] propertyInfos = null;

            object typedData = null;

            // The firmware flag decides which model type is expected. The caller must pass a
            // BldData when the flag is set and a BldDataOld otherwise, or the cast throws
            // InvalidCastException. A null argument passes the cast and leads to the null return
            // below.
            if (AppSettings.FirmwareIsLaterThanG)
            {
                typedData = (BldData)data;
                propertyInfos = typeof(BldData).GetProperties();
            }
            else
            {
                typedData = (BldDataOld)data;
                propertyInfos = typeof(BldDataOld).GetProperties();
            }



            if (typedData != null)
            {
                foreach (var propertyDescriptor in propertyInfos)
                {
                    // Only properties with exactly one DataDifinitionAttribute take part. All
                    // other properties contribute no bytes.
                    DataDifinitionAttribute[] attributes = (DataDifinitionAttribute[])propertyDescriptor.GetCustomAttributes(typeof(DataDifinitionAttribute), false);

                    if (attributes.Length == 1)
                    {
                        // The value is read from the argument itself. typedData refers to the same
                        // object and serves only as the type and null check.
                        object val = propertyDescriptor.GetValue(data, null);
                        if (val == null)
                        {

                            // Any attributed property that is null aborts the whole conversion
                            // with null, not a partial list. Only reference-typed properties such
                            // as strings can hit this.
                            return null;
                        }
                        if (propertyDescriptor.PropertyType.Equals(typeof(System.String)))
                        {
                            // String fields go through ByteHelper.String2ByteList with the
                            // declared ByteCount and are not scaled by Ratio.
                            bytes.AddRange(ByteHelper.String2ByteList(val.ToString(), attributes[0].ByteCount));
                        }
                        else
                        {
                            // Numeric values are divided by Ratio to get the device's raw units.
                            // For example, a model velocity of 2400 with Ratio 240 is sent as 10.
                            double value = Convert.ToDouble(val) / attributes[0].Ratio;


                            if (propertyDescriptor.PropertyType.Equals(typeof(byte)))
                            {
                                // Convert.ToByte rounds to the nearest integer and throws
                                // OverflowException outside 0–255.
                                byte bValue = Convert.ToByte(value);

                                if (attributes[0].ByteCount == 1)
                                {
                                    bytes.Add(bValue);
                                }
                                else if (attributes[0].ByteCount == 2)
                                {
                                    // Wider fields are big-endian, so the byte value goes last
                                    // after zero padding.
                                    bytes.Add(0);
                                    bytes.Add(bValue);
                                }
                                else if (attributes[0].ByteCount == 4)
                                {
                                    bytes.Add(0);
                                    bytes.Add(0);
                                    bytes.Add(0);
                                    bytes.Add(bValue);
                                }
                            }
                            else if (propertyDescriptor.PropertyType.Equals(typeof(int)))
                            {
                                #region 修改时解决的bug
                                // Convert.ToInt32 rounds the scaled value to the nearest integer
                                // (midpoints to even) and throws OverflowException outside the int
                                // range.
                                int iValue = Convert.ToInt32(value);

                                if (attributes[0].ByteCount == 1)
                                {
                                    bytes.Add(Convert.ToByte(iValue));
                                }
                                else if (attributes[0].ByteCount == 2)
                                {
                                    // Negative two-byte values are sent as 16-bit two's
                                    // complement. For example, -5 becomes 65531, which is sent as
                                    // 0xFF, 0xFB. DeserializeBldData reverses this for values ≥
                                    // 32768.
                                    if (iValue < 0)
                                    {
                                        iValue = iValue + 65536;
                                    }
                                    // The high byte is written first, then the low byte. For
                                    // example, 1000 gives 3 and 232.
                                    bytes.Add((byte)(iValue / 256));
                                    bytes.Add((byte)(iValue % 256));
                                }
                                else if (attributes[0].ByteCount == 4)
                                {
                                    // The four-byte form writes two zero bytes followed by the
                                    // same high/low pair as the two-byte form. It has no negative
                                    // adjustment.
                                    bytes.Add(0);
                                    bytes.Add(0);
                                    bytes.Add((byte)(iValue / 256));
                                    bytes.Add((byte)(iValue % 256));
                                }
                                #endregion
                            }
                            else if (propertyDescriptor.PropertyType.Equals(typeof(UInt32)))
                            {
                                // Unsigned fields use the same big-endian layout as int but have
                                // no sign handling.
                                var uValue = Convert.ToUInt32(value);

                                #region---2012年4月14日 修改---

                                if (attributes[0].ByteCount == 1)
                                {
                                    bytes.Add(Convert.ToByte(uValue));
                                }
                                else if (attributes[0].ByteCount == 2)
                                {
                                    bytes.Add((byte)(uValue / 256));
                                    bytes.Add((byte)(uValue % 256));
                                }
                                else if (attributes[0].ByteCount == 4)
                                {
                                    bytes.Add(0);
                                    bytes.Add(0);
                                    bytes.Add((byte)(uValue / 256));
                                    bytes.Add((byte)(uValue % 256));
                                }
                                #endregion
                            }
                            else if (propertyDescriptor.PropertyType.Equals(typeof(Double)) || propertyDescriptor.PropertyType.Equals(typeof(decimal)))
                            {
                                

                                #region---2012年3月30日 修改---
                                // The scaled value is rounded to an integer for one- and two-byte
                                // fields. For example, 1000.4 becomes 1000 and is sent as 3, 232.
                                if (attributes[0].ByteCount == 1)
                                {
                                    bytes.Add(Convert.ToByte(value));
                                }
                                else if (attributes[0].ByteCount == 2)
                                {
                                    bytes.Add((byte)(Convert.ToInt32(value) / 256));
                                    bytes.Add((byte)(Convert.ToInt32(value) % 256));
                                }
                                else if (attributes[0].ByteCount == 4)
                                {
                                    // Only doubles and decimals get a true four-byte encoding,
                                    // which is done by ByteHelper.Value2ByteList.
                                    bytes.AddRange(ByteHelper.Value2ByteList(value, 4));
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            else
            {
                return null;
            }

            // Attributed properties whose type or ByteCount matches none of the branches above add
            // nothing to the list.
            return bytes;
        }
        #endregion

        #region UInt32轉字節集合
        /// <summary>
        /// UInt32類型的低位字節轉爲BigEndian的字節集合。
        /// </summary>
        List<Byte> UintToByteList(uint paramValue, int byteCount)
        {
            List<Byte> data = new List<byte>();

            // BitConverter returns the four bytes in host order. On little-endian hosts
            // (BitConverter.IsLittleEndian) the lowest byte comes first.
            byte[] bytes = System.BitConverter.GetBytes(paramValue);

            data.AddRange(bytes);
            // This keeps the first byteCount bytes, which are the low-order ones on a
            // little-endian host. byteCount must be between 0 and 4, or RemoveRange throws.
            data.RemoveRange(byteCount, 4 - byteCount);
            // Reversing puts the high byte first. For example, 0x00012345 with byteCount 2 gives
            // [0x45,0x23] after trimming and [0x23,0x45] after reversing.
            data.Reverse();

            return data;

        }
        #endregion


        #region---2012年9月20日 更改---

        /// <summary>
        /// 從讀取的的字節中轉換爲對象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        object DeserializeBldData(List<Byte> data)
        {
            object result = null;
            PropertyInfo[] propertyInfos = null;
            // The same firmware flag as in SerializeBldData selects the model and property order.
            // The result is returned as object, and the caller must cast it to the matching type.
            if (AppSettings.FirmwareIsLaterThanG)
            {
                result = new BldData();
                propertyInfos = typeof(BldData).GetProperties();
            }
            else
            {
                result = new BldDataOld();
                propertyInfos = typeof(BldDataOld).GetProperties();
            }

            // i is the running byte offset into data. It advances by ByteCount for every
            // attributed property, including ones whose type matches no branch, so later fields
            // stay aligned.
            int i = 0;
            foreach (var propertyDescriptor in propertyInfos)
            {
                // Properties without exactly one attribute consume no bytes, which matches how
                // SerializeBldData skips them.
                DataDifinitionAttribute[] attributes = (DataDifinitionAttribute[])propertyDescriptor.GetCustomAttributes(typeof(DataDifinitionAttribute), false);

                if (attributes.Length == 1)
                {
                    #region---2012年4月14日 修改---
                    if (propertyDescriptor.PropertyType.Equals(typeof(byte)))
                    {
                        if (attributes[0].ByteCount == 1)
                        {
                            // Multiplying by Ratio undoes the division done during serialization.
                            // For example, raw 10 with Ratio 240 gives 2400.
                            propertyDescriptor.SetValue(result, Convert.ToByte(attributes[0].Ratio * data[i]), null);
                        }
                        else if (attributes[0].ByteCount == 2)
                        {
                            // For a two-byte byte field only the low byte at i+1 is read. The
                            // leading byte is ignored.
                            propertyDescriptor.SetValue(result, Convert.ToByte(attributes[0].Ratio * data[i + 1]), null);
                        }
                    }
                    else if (propertyDescriptor.PropertyType.Equals(typeof(int)))
                    {
                        if (attributes[0].ByteCount == 1)
                        {
                            propertyDescriptor.SetValue(result, Convert.ToInt32(attributes[0].Ratio * data[i]), null);
                        }
                        else if (attributes[0].ByteCount == 2)
                        {
                            // A raw 16-bit value of 32768 or more is read as negative two's
                            // complement. For example, 0xFF 0xFB gives 65531 - 65536 = -5 before
                            // scaling.
                            if ((data[i] * 256 + data[i + 1]) >= 32768)
                            {
                                propertyDescriptor.SetValue(result, Convert.ToInt32(attributes[0].Ratio * (data[i] * 256 + data[i + 1] - 65536)), null);
                            }
                            else
                            {
                                propertyDescriptor.SetValue(result, Convert.ToInt32(attributes[0].Ratio * (data[i] * 256 + data[i + 1])), null);
                            }

                        }
                    }
                    else if (propertyDescriptor.PropertyType.Equals(typeof(UInt32)))
                    {
                        if (attributes[0].ByteCount == 1)
                        {
                            propertyDescriptor.SetValue(result, Convert.ToUInt32(attributes[0].Ratio * data[i]), null);
                        }
                        else if (attributes[0].ByteCount == 2)
                        {
                            // Unsigned two-byte fields are combined big-endian with no sign
                            // adjustment.
                            propertyDescriptor.SetValue(result, Convert.ToUInt32(attributes[0].Ratio * (data[i] * 256 + data[i + 1])), null);
                        }
                    }

                    else if (propertyDescriptor.PropertyType.Equals(typeof(double)) || propertyDescriptor.PropertyType.Equals(typeof(decimal)))
                    {
                        if (attributes[0].ByteCount == 1)
                        {
                            propertyDescriptor.SetValue(result, Convert.ToDouble(attributes[0].Ratio * data[i]), null);
                        }
                        else if (attributes[0].ByteCount == 2)
                        {
                            propertyDescriptor.SetValue(result, Convert.ToDouble(attributes[0].Ratio * (data[i] * 256 + data[i + 1])), null);
                        }
                        else if (attributes[0].ByteCount == 4)
                        {
                            // The first byte is cast to uint so that shifting it by 24 cannot
                            // produce a negative int. For example, 00 01 86 A0 gives 100000.
                            propertyDescriptor.SetValue(result, Convert.ToDouble(attributes[0].Ratio * (((uint)data[i] << 24) + (data[i + 1] << 16) + (data[i + 2] << 8) + data[i + 3])), null);
                        }
                    }
                    #endregion

                    //主機器型式（電動機參數名称）
                    else if (propertyDescriptor.PropertyType.Equals(typeof(string)))
                    {
                        // Each byte becomes one char in the range U+0000–U+00FF. Padding bytes are
                        // kept as part of the string.
                        System.Text.StringBuilder str = new System.Text.StringBuilder();
                        for (int k = 0; k < attributes[0].ByteCount; k++)
                        {
                            str.Append((char)data[i + k]);
                        }
                        propertyDescriptor.SetValue(result, str.ToString(), null);
                    }

                    // The offset moves by the declared width regardless of the branch taken. data
                    // must hold at least the sum of all ByteCounts, or the indexer throws
                    // ArgumentOutOfRangeException.
                    i += attributes[0].ByteCount;
                }
            }
            // Properties not covered by a branch keep the defaults of the newly created model.
            return result;
        }

        #endregion
    }
}
