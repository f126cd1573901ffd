/*
 * Tests the configurator's main window end to end against a simulated drive reached over a serial
 * port. MainFormFixture builds the window once per test class and points its port box at the
 * DriveStandIn's port before showing it, so the window's start talks to that drive. Each test
 * reaches private controls, fields and methods by name through the Get, Set, Call and C helpers,
 * which go through Ui against the one shared window. Control work runs inside Ui.Run; anything
 * that may raise a message box runs inside Ui.Answer, which returns the texts it saw. The window,
 * its link, the drive and the static AppSettings are shared, so each test restores what it
 * changes, mostly in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ELLATRO.BLDConfigurator.AppMain;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.BLDConfigurator.Model;
using ELLATRO.Communication;
using ELLATRO.ControlHelper;
using ELLATRO.Globalization;
using ELLATRO.WinControl;
using Xunit;
using static ELLATRO.BLDConfigurator.Common.AppEnum;
using Light = ELLATRO.WinControl.StatusList.StatusColor;

namespace ELLATROBLDConfigurator.Tests
{
    /// <summary>
    /// The main window, built and shown as Program.Main does (no argument: ELLATRO), with the
    /// drive stand-in's path committed in its port box so that its start opens the stand-in. Its
    /// start block is OldBlock. Shared by the tests: each puts back what it changes.
    /// </summary>
    public sealed class MainFormFixture : IDisposable
    {
        /// <summary>
        /// The input word the drive reports. 0x25 is 37, binary 100101, so the script test expects
        /// the DGI reply 0000000000100101, and the input lights follow the same bits.
        /// </summary>
        public const int Inputs = 0x25;
        /// <summary>
        /// GetTempFileName creates the file empty; the constructor fills it with the start block,
        /// and it is deleted on Dispose or when construction fails.
        /// </summary>
        private readonly string blockFile = Path.GetTempFileName();

        public MainFormFixture()
        {
            // Written before the drive starts, because the drive's arguments name this file.
            File.WriteAllBytes(this.blockFile, OldBlock());
            // The const int is concatenated as decimal, so the arguments read "--inputs 37 --block
            // " followed by the temp path.
            this.Drive = new DriveStandIn("--inputs " + Inputs + " --block " + this.blockFile);
            try
            {
                // The window and its controls are created through Ui.Run, and every later touch of
                // them also goes through Ui.
                Ui.Run(() =>
                {
                    this.Form = new MainForm();
                    ComboBox port = Ui.Find<ComboBox>(this.Form, "commSettingsPortBox");
                    port.Text = this.Drive.PortName;
                    // Setting Text alone does not commit the port; the protected OnLeave is
                    // invoked as when focus leaves the box, so the window takes the port before
                    // Show starts it.
                    Ui.Call(port, "OnLeave", EventArgs.Empty);
                });
                // Show runs the window's start, which opens the link. Any message box it raises is
                // answered OK, and its text is kept for the first test, which expects none.
                this.StartMessages = Ui.Answer(DialogResult.OK, () => this.Form.Show());
                Ui.Run(() =>
                {
                    // Read only after Show, because the start changes the link's rate when it
                    // finds the drive's rate.
                    this.StartBaud = this.Link.BaudRate;
                    this.StartBaudText = ((ComboBox)Ui.Get(this.Form, "baudRateComboBox")).Text;
                    this.StartDrives = ((ComboBox)Ui.Get(this.Form, "deviceComboBox")).Items.Count;
                });
            }
            catch
            {
                // Without a window no Dispose follows: stop the stand-in here.
                this.Drive.Dispose();
                File.Delete(this.blockFile);
                throw;
            }
        }

        /// <summary>
        /// Kept for the whole class; the RS-485 test sends it STOP and CONT through Signal.
        /// </summary>
        public DriveStandIn Drive { get; }

        public MainForm Form { get; private set; }

        /// <summary>
        /// Texts of the message boxes raised while the window was shown.
        /// </summary>
        public List<string> StartMessages { get; }

        public int StartBaud { get; private set; }

        public string StartBaudText { get; private set; }

        /// <summary>
        /// Number of entries in the drive list after start; the first test expects six.
        /// </summary>
        public int StartDrives { get; private set; }

        public ICommunication Link
        {
            // Read from the window's private field on every use rather than cached, because the
            // read test swaps that field for a second link for a while.
            get { return (ICommunication)Ui.Get(this.Form, "communication"); }
        }

        /// <summary>
        /// The stand-in's start block in the old (182-byte) layout: a custom motor TESTMOTOR, I/O
        /// control (11), jog 4800 (20 rps), 4 poles, hall angle CW1 100.
        /// </summary>
        public static byte[] OldBlock()
        {
            // Offset and value pairs: 72 gets 11, 80 gets 4800 (0x12 0xC0), 86 gets 4 and 146 gets
            // 100. The read test shows the jog as 20, that is 4800 / 240, the same scale as
            // WaveSpeed 4 * 240 and jog 7200 read as 30.
            return Block(182, 0, "TESTMOTOR", 72, 11, 80, 4800, 86, 4, 146, 100);
        }

        /// <summary>
        /// A block of size bytes: the motor name (padded with blanks, as the program pads it) at
        /// nameAt, then offset and 16-bit value pairs, high byte first.
        /// </summary>
        public static byte[] Block(int size, int nameAt, string name, params int[] words)
        {
            // A new array is all zeros, so any field not listed reads 0.
            byte[] block = new byte[size];
            // The name takes 54 bytes from nameAt, blank-padded. A name longer than 54 characters
            // is copied whole, and CopyTo throws if it runs past the array.
            Encoding.ASCII.GetBytes(name.PadRight(54)).CopyTo(block, nameAt);
            // words is read in pairs, so it must have an even length; an odd one fails on words[i
            // + 1].
            for (int i = 0; i < words.Length; i += 2)
            {
                // High byte first: 4800 becomes 0x12 at the offset and 0xC0 after it. The casts
                // keep the low bits, so a negative value is stored in two's complement; -300 gives
                // 0xFE 0xD4, as the serializer test expects.
                block[words[i]] = (byte)(words[i + 1] >> 8);
                block[words[i] + 1] = (byte)words[i + 1];
            }
            return block;
        }

        /// <summary>
        /// The block followed by its checksum, as a download sends it and an upload returns it.
        /// </summary>
        public static List<byte> WithChecksum(byte[] block)
        {
            // Modulo binds before subtraction: the checksum is 0xFFFF minus (byte sum mod 0xFFFF).
            // For {1, 2} that is 0xFFFF - 3 = 0xFFFC, and when the sum is a multiple of 0xFFFF it
            // is 0xFFFF.
            int sum = 0xFFFF - block.Sum(b => b) % 0xFFFF;
            // Two checksum bytes, high first, follow the block, so the 182-byte block becomes the
            // 184 bytes that the "! ac;BL*" reads ask for.
            return block.Concat(new[] { (byte)(sum >> 8), (byte)sum }).ToList();
        }

        public void Dispose()
        {
            // Polling and the link's reader thread use the link: stop both before the window goes.
            // A poll tick pumps messages, so this work may run inside one: close the link after it.
            Ui.Run(() =>
            {
                // Removal needs a delegate equal to the one attached: same target window, same
                // private method, built here by reflection.
                System.Windows.Forms.Timer poll = (System.Windows.Forms.Timer)Ui.Get(this.Form, "pollTimer");
                poll.Tick -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), this.Form, typeof(MainForm).GetMethod("OnPollTimerTick", BindingFlags.Instance | BindingFlags.NonPublic));
                poll.Stop();
            });
            // Gives a tick already under way, and any link work it started, time to end before the
            // link is closed.
            Thread.Sleep(300);
            Ui.Run(() => this.Link.Close());
            Thread.Sleep(300);
            Ui.Run(() =>
            {
                // Without taking ConfirmExit off FormClosing, the closes below would ask for
                // confirmation, as the closing test shows they do.
                MethodInfo confirm = typeof(MainForm).GetMethod("ConfirmExit", BindingFlags.Instance | BindingFlags.NonPublic);
                this.Form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), this.Form, confirm);
                // Copied to an array first, because each Close removes the form from
                // Application.OpenForms while it is being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    form.Close();
                }
                this.Form.Dispose();
            });
            // The drive process goes last, once nothing in the window uses the link.
            this.Drive.Dispose();
            File.Delete(this.blockFile);
        }
    }

    /// <summary>
    /// xUnit creates the fixture once for the class and runs the class's tests one at a time, so
    /// the single window is never used by two tests at once.
    /// </summary>
    public class MainFormTests : IClassFixture<MainFormFixture>
    {
        private readonly MainFormFixture fixture;

        public MainFormTests(MainFormFixture fixture)
        {
            this.fixture = fixture;
        }

        private MainForm Main
        {
            get { return this.fixture.Form; }
        }

        private ICommunication Link
        {
            get { return this.fixture.Link; }
        }

        [Fact]
        public void StartLoadsTheDriveListAndFindsTheDrivesBaudRate()
        {
            Assert.Empty(this.fixture.StartMessages);
            // The drive list is filled during start, before any test changes anything.
            Assert.Equal(6, this.fixture.StartDrives);
            // The drive's rate must differ from 9600; otherwise an unchanged default link rate
            // would pass the next check without any rate search.
            Assert.NotEqual(9600, DriveStandIn.Baud);
            Assert.Equal(DriveStandIn.Baud, this.fixture.StartBaud);
            Assert.Equal(DriveStandIn.Baud.ToString(), this.fixture.StartBaudText);
        }

        [Fact]
        public void DriveModelDecidesInputsLinkCanOpenAndCurrentMaxima()
        {
            try
            {
                // No motor chosen: a chosen one's data, applied again, would set the current maxima.
                Ui.Run(() => this.C<ComboBox>("motorNameCombo").SelectedIndex = -1);
                // For BLD10-485 the input tab is removed, the control mode list goes to its first
                // entry, the link becomes RS-485 with address prefix "0", and the current maxima
                // become 10 and 20.
                this.SelectDrive("BLD10-485");
                Ui.Run(() =>
                {
                    Assert.False(this.C<TabControl>("inputTabs").TabPages.Contains(this.C<TabPage>("inputTab")));
                    Assert.Equal(0, this.C<RadioButtonList>("controlModeList").SelectedIndex);
                    Assert.True(this.C<ComboBox>("rs485AddressComboBox").Enabled);
                    Assert.Equal(CommunicationSettingsEx.EnumCommunicationTypeEx.RS485, this.C<CommunicationSettingsEx>("communicationSettings").CommunicationType);
                    Assert.Equal("0", this.Get("addressPrefix"));
                    Assert.Equal(10, this.C<MyNumericUpDown>("maxCurrentBox").Maximum);
                    Assert.Equal(20, this.C<MyNumericUpDown>("peakCurrentBox").Maximum);
                });
                this.SelectDrive("BLD10-CAN");
                Ui.Run(() =>
                {
                    // The second main tab is shown first, because WinForms reports Visible as
                    // false for any control whose parent page is not shown.
                    this.C<TabControl>("mainTabs").SelectedIndex = 1;
                    Assert.True(this.C<GroupBox>("pulseGroup").Visible && this.C<GroupBox>("commGroup").Visible);
                    Assert.False(this.C<GroupBox>("tachGroup").Visible);
                    // On the CAN model the address box lists CANopen baud rates, one item for each
                    // CANOpenBaudRate value.
                    Assert.Equal(Enum.GetValues(typeof(CANOpenBaudRate)).Length, this.C<ComboBox>("rs485AddressComboBox").Items.Count);
                });
                this.SelectDrive("BLD05");
                Ui.Run(() =>
                {
                    // On BLD05 the input tab comes back, the pulse group hides, the address box is
                    // disabled and the maxima drop to 5 and 10.
                    Assert.True(this.C<TabControl>("inputTabs").TabPages.Contains(this.C<TabPage>("inputTab")));
                    Assert.False(this.C<GroupBox>("pulseGroup").Visible);
                    Assert.False(this.C<ComboBox>("rs485AddressComboBox").Enabled);
                    Assert.Equal(5, this.C<MyNumericUpDown>("maxCurrentBox").Maximum);
                    Assert.Equal(10, this.C<MyNumericUpDown>("peakCurrentBox").Maximum);
                });
            }
            finally
            {
                // Going back to RS-232 can raise message boxes, so the restore is wrapped in
                // Ui.Answer, which answers them OK.
                Ui.Answer(DialogResult.OK, () =>
                {
                    this.C<TabControl>("mainTabs").SelectedIndex = 0;
                    this.C<CommunicationSettingsEx>("communicationSettings").CommunicationType = CommunicationSettingsEx.EnumCommunicationTypeEx.RS232;
                });
            }
        }

        [Fact]
        public void MotorFromTheListFillsItsDataAndACustomNameOpensTheData()
        {
            this.SelectDrive("BLD10");
            Ui.Run(() =>
            {
                ComboBox motors = this.C<ComboBox>("motorNameCombo");
                this.C<RadioButton>("catalogueMotorRadio").Checked = true;
                // The list is cleared first so that choosing the motor by its text changes the
                // selection even if it was chosen already.
                motors.SelectedIndex = -1;
                ComboBoxHelper.ShowDefaultText(motors, "BLM090-200");
                // BLM090-200 gives the numbers in order: 4 poles, 8 A rated, 16 A max, then speeds
                // and field weakening values; the drive current box holds 8 with maximum 8, and
                // the peak box 16.
                Assert.Equal(new double[] { 4, 8, 16, 40, 50, 4, 25, 12, 8, 8, 16 }, new[]
                {
                    "poleCountBox", "motorRatedCurrentBox", "motorMaxCurrentBox", "motorMaxSpeedEditor", "motorRatedSpeedEditor", "fluxWeakeningCurrentBox",
                    "fluxWeakeningGainBox", "fluxWeakeningIntegralGainBox", "maxCurrentBox", "maxCurrentBox.Maximum", "peakCurrentBox",
                }.Select(this.Value));
                // With a catalogue motor the motor's port group is disabled; choosing a custom
                // name enables it and the name box, and disables the motor list.
                Assert.False(this.C<GroupBox>("portGroup").Enabled);

                this.C<RadioButton>("customNameRadio").Checked = true;
                Assert.True(this.C<GroupBox>("portGroup").Enabled && this.C<TextBox>("motorNameBox").Enabled);
                Assert.False(motors.Enabled);
                // The catalogue choice is put back for the tests that follow.
                this.C<RadioButton>("catalogueMotorRadio").Checked = true;
            });
        }

        [Fact]
        public void ControlModeSetsTheInputsOnBld10AndBld10N()
        {
            this.SelectDrive("BLD10");
            Ui.Run(() =>
            {
                // On BLD10 velocity mode leaves only X3 in use, as enable; I/O mode gives each
                // input its role, including X5, which is checked only on this model.
                this.Mode(ControlMode.SCLVelocity);
                // The arrays are compared as objects, so each entry must match both the enum type
                // and its value.
                Assert.Equal(new object[] { InputoptionX1.NotUsed, InputoptionX2.NotUsed, InputoptionX3.EnableOrDisable, InputoptionX4.NotUsed, InputoptionX6.NotUsed, InputoptionX7.NotUsed, InputoptionX8.NotUsed }, this.Inputs(1, 2, 3, 4, 6, 7, 8));
                this.Mode(ControlMode.SCLIOMode);
                Assert.Equal(new object[] { InputoptionX1.Direction, InputoptionX2.StopMode, InputoptionX3.EnableOrDisable, InputoptionX4.SpeedSet, InputoptionX5_ThanHFirmware.StopMovingWhenOpen, InputoptionX6.M0, InputoptionX7.M1, InputoptionX8.M2 }, this.Inputs(1, 2, 3, 4, 5, 6, 7, 8));
            });
            // BLD10-N reads X4 through its own enum type, InputoptionX4_BLDH, and is compared only
            // on inputs 1, 4 and 6.
            this.SelectDrive("BLD10-N");
            Ui.Run(() =>
            {
                this.Mode(ControlMode.ModbusIOMode);
                Assert.Equal(new object[] { InputoptionX1.Direction, InputoptionX4_BLDH.NotUsed, InputoptionX6.M0 }, this.Inputs(1, 4, 6));
                this.Mode(ControlMode.ModbusVelocity);
                Assert.Equal(new object[] { InputoptionX1.NotUsed, InputoptionX4_BLDH.NotUsed, InputoptionX6.NotUsed }, this.Inputs(1, 4, 6));
            });
        }

        [Fact]
        public void PoleCountChoosesTheTachPulsesBothOutputsShare()
        {
            this.SelectDrive("BLD10");
            Ui.Run(() =>
            {
                OutputSettings first = this.C<OutputSettings>("firstOutputSettings"), second = this.C<OutputSettings>("secondOutputSettings");
                // Zero first so that setting 1 in the loop is a change and rebuilds the tach
                // choices.
                this.C<MyNumericUpDown>("poleCountBox").Value = 0;
                // The enum for each pole count from 1 to 7; pulses[poles - 1] is the one expected
                // for that count.
                Type[] pulses = { typeof(TarchOutPulseForPoleCounts1), typeof(TarchOutPulseForPoleCounts2), typeof(TarchOutPulseForPoleCounts3), typeof(TarchOutPulseForPoleCounts4), typeof(TarchOutPulseForPoleCounts5), typeof(TarchOutPulseForPoleCounts6), typeof(TarchOutPulseForPoleCounts7) };
                for (int poles = 1; poles <= 7; poles++)
                {
                    this.C<MyNumericUpDown>("poleCountBox").Value = poles;
                    Array choices = Enum.GetValues(pulses[poles - 1]);
                    // The second output's tach list holds exactly that enum's values, in their
                    // order.
                    Assert.Equal(choices.Cast<object>(), ((ComboBox)Ui.Get(second, "tachOutBox")).Items.Cast<ComboBoxItem>().Select(item => item.Value));
                    // Setting the first output's tach choice, here the last one, sets the second
                    // output's to the same value, and the window's tachPulseCount to its integer
                    // value.
                    first.TachOutOption = choices.GetValue(choices.Length - 1);
                    Assert.Equal(first.TachOutOption, second.TachOutOption);
                    Assert.Equal(Convert.ToInt32(first.TachOutOption), this.Get("tachPulseCount"));
                    // The same holds in the other direction, here with the second choice.
                    second.TachOutOption = choices.GetValue(1);
                    Assert.Equal(second.TachOutOption, first.TachOutOption);
                    Assert.Equal(Convert.ToInt32(choices.GetValue(1)), this.Get("tachPulseCount"));
                }

                // The tach choice is shown for an output set to the tach signal only.
                this.C<TabControl>("mainTabs").SelectedIndex = 1;
                // The output page must be the shown one for the Visible checks below to mean
                // anything.
                this.C<TabControl>("inputTabs").SelectedTab = this.C<TabPage>("outputTab");
                ComboBox tach = (ComboBox)Ui.Get(first, "tachOutBox");
                first.OutputOption = OutputOption.TachOut;
                Assert.True(tach.Visible);
                first.OutputOption = OutputOption.Fault;
                Assert.False(tach.Visible);
                // Both tab controls go back to their first pages.
                this.C<TabControl>("inputTabs").SelectedIndex = 0;
                this.C<TabControl>("mainTabs").SelectedIndex = 0;
            });
        }

        [Fact]
        public void CurrentsAndSpeedsAreKeptInOrder()
        {
            Ui.Run(() =>
            {
                MyNumericUpDown rated = this.C<MyNumericUpDown>("motorRatedCurrentBox"), peak = this.C<MyNumericUpDown>("motorMaxCurrentBox");
                MyNumericUpDown current = this.C<MyNumericUpDown>("maxCurrentBox"), limit = this.C<MyNumericUpDown>("peakCurrentBox");
                // Rated at 0 first so that the peak value of 8 is accepted.
                rated.Value = 0;
                peak.Value = 8;
                // Rated 12 is held at the peak 8. The drive current's maximum follows the rated
                // current (8), and the peak limit's maximum is twice that (16).
                rated.Value = 12;
                Assert.Equal(new double[] { 8, 8, 16 }, new[] { rated.Value, current.Maximum, limit.Maximum });
                // A peak of 5 below the rated 8 is not taken: peak stays 8, and the drive current
                // reads 8.
                peak.Value = 5;
                Assert.Equal(new double[] { 8, 8 }, new[] { peak.Value, current.Value });
                current.Maximum = 10;
                // Even with its maximum raised to 10, the drive current set to 10 reads 8.
                current.Value = 10;
                Assert.Equal(8, current.Value);
                current.Value = 3;
                // The peak limit cannot go below the drive current: with the current at 3, a limit
                // of 1 reads 3.
                limit.Value = 1;
                Assert.Equal(3, limit.Value);

                VelocityEditor atRated = this.C<VelocityEditor>("motorRatedSpeedEditor"), atPeak = this.C<VelocityEditor>("motorMaxSpeedEditor");
                atPeak.Value = 0;
                // With rated speed at 30, the max speed set to 40 reads 30, and the rated speed
                // set to 20 then reads 30: each editor is held at the other's value in these two
                // moves.
                atRated.Value = 30;
                atPeak.Value = 40;
                Assert.Equal(30, atPeak.Value);
                atRated.Value = 20;
                Assert.Equal(30, atRated.Value);
            });
        }

        [Fact]
        public void ParameterBlockLayoutAndRoundTripInBothFirmwareGenerations()
        {
            try
            {
                Ui.Run(() =>
                {
                    // One value for each field the assertions look at; the other BldData members
                    // keep their defaults.
                    BldData data = new BldData { MotorName = "M1", MotorFlag = 1, CurrentGain = -300, JogVelocity = 4800, PoleCount = 4, AnalogVelocityOffset = 1.5, WaveSpeed = 4 * 240, HallSector6 = 5, CanOpenNodeID = 9, InputOption5 = 10, Address = 0x31 };
                    // The static firmware flag picks the layout, so it is set before each
                    // serialize and reset in finally.
                    AppSettings.FirmwareIsLaterThanG = false;
                    List<byte> old = (List<byte>)this.Call("SerializeBldData", data);
                    // The old layout is AppConst.UpDownDataLength_OldVersion long and starts with
                    // the 54-byte blank-padded name.
                    Assert.Equal(AppConst.UpDownDataLength_OldVersion, old.Count);
                    Assert.Equal("M1".PadRight(54), Encoding.ASCII.GetString(old.Take(54).ToArray()));
                    // MotorFlag 1 is 0x00 0x01 and CurrentGain -300 is 0xFE 0xD4, two's complement
                    // high byte first.
                    Assert.Equal(new byte[] { 0, 1, 0xFE, 0xD4 }, old.Skip(54).Take(4));
                    // Jog 4800 is 0x12 0xC0 at offset 80; after four zero bytes the pole count 4
                    // is at 86.
                    Assert.Equal(new byte[] { 0x12, 0xC0, 0, 0, 0, 0, 0, 4 }, old.Skip(80).Take(8));
                    // AnalogVelocityOffset 1.5 is stored as 150, and WaveSpeed 960 as 4 at 136,
                    // that is 960 / 240.
                    Assert.Equal(new byte[] { 0, 150 }, old.Skip(124).Take(2));
                    Assert.Equal(new byte[] { 0, 4 }, old.Skip(136).Take(2));
                    // HallSector6 takes the last two bytes, from 180 to the end.
                    Assert.Equal(new byte[] { 0, 5 }, old.Skip(180));
                    BldDataOld back = (BldDataOld)this.Call("DeserializeBldData", old);
                    // Compared as objects, so the types matter too: the jog comes back as a double
                    // and the sector as uint.
                    Assert.Equal(new object[] { "M1", 1, -300, 4800.0, 4, 1.5, 960, 5u }, new object[] { back.MotorName.Trim(), back.MotorFlag, back.CurrentGain, back.JogVelocity, back.PoleCount, back.AnalogVelocityOffset, back.WaveSpeed, back.HallSector6 });

                    // The later firmware's block: its own fields come first, the old block after them.
                    AppSettings.FirmwareIsLaterThanG = true;
                    List<byte> later = (List<byte>)this.Call("SerializeBldData", data);
                    Assert.Equal(AppConst.UpDownDataLength, later.Count);
                    // Later-only fields: node id 9 in bytes 0 and 1, input option 5 (10) in byte
                    // 12, address 0x31 in bytes 18 and 19.
                    Assert.Equal(new byte[] { 0, 9, 10, 0, 0x31 }, later.Take(2).Concat(later.Skip(12).Take(1)).Concat(later.Skip(18).Take(2)));
                    // Bytes from 20 on equal the old block, so the later block has 20 + 182 = 202
                    // bytes.
                    Assert.Equal(old, later.Skip(20));
                    BldData again = (BldData)this.Call("DeserializeBldData", later);
                    Assert.Equal(new object[] { 9, 10, (byte)0x31, -300, 4800.0 }, new object[] { again.CanOpenNodeID, again.InputOption5, again.Address, again.CurrentGain, again.JogVelocity });

                    // The window's checksum matches the fixture's: 0xFFFF - 3 for {1, 2}.
                    Assert.Equal(0xFFFC, this.Call("ComputeChecksum", new List<byte> { 1, 2 }));
                    // 300 * 255 = 76500, 76500 mod 65535 = 10965, so the sum is 65535 - 10965 =
                    // 54570.
                    Assert.Equal(0xFFFF - 300 * 255 % 0xFFFF, this.Call("ComputeChecksum", Enumerable.Repeat((byte)255, 300).ToList()));
                });
            }
            finally
            {
                // Put back even when an assertion fails, because later tests read the flag.
                AppSettings.FirmwareIsLaterThanG = false;
            }
        }

        [Fact]
        public void ReadingTheDriveLoadsAGoodBlockAndRejectsAShortOrBadOne()
        {
            this.SelectDrive("BLD10");
            // The fixture's old block is read with no message box.
            Assert.Empty(Ui.Answer(DialogResult.OK, this.Read));
            Ui.Run(() =>
            {
                // The block's name TESTMOTOR loads as a custom name.
                Assert.True(this.C<RadioButton>("customNameRadio").Checked);
                Assert.Equal("TESTMOTOR", this.C<TextBox>("motorNameBox").Text.Trim());
                // Control mode 11 from offset 72 selects I/O mode.
                Assert.Equal(((int)ControlMode.SCLIOMode).ToString(), this.C<RadioButtonList>("controlModeList").SelectedValue);
                // Jog 4800 shows as 20, then 4 poles and a CW1 hall angle of 100, all from
                // OldBlock.
                Assert.Equal(new double[] { 20, 4, 100 }, new[] { "jogVelocityEditor", "poleCountBox", "hallAngleCw1Box" }.Select(this.Value));
            });
            string title = Language.GetMessage("AppFormTitleFloat1");
            try
            {
                AppSettings.FirmwareIsLaterThanG = true;
                // Expecting the later firmware, the 184-byte reply is reported with the expected
                // length 204, that is 202 plus two checksum bytes.
                Assert.Equal(new[] { string.Format(Language.GetMessage("ContentMessageFloat5"), 184, 204) }, Ui.Answer(DialogResult.OK, this.Read));

                // A drive with the later firmware's block: good as such, a checksum error when read as the old one.
                string file = Path.GetTempFileName();
                // The later layout shifts the old one by 20: name at 20, node id 9 at 0, control
                // mode 10 at 92 (72 + 20), jog 7200 at 100 (80 + 20).
                File.WriteAllBytes(file, MainFormFixture.Block(202, 20, "NEWMOTOR", 0, 9, 92, 10, 100, 7200));
                // A second serial link to a second drive process; the window's own link is kept to
                // be put back.
                ICommunication link = CommunicationFactory.GetInstance().CreateCommunication(CommunicationFactory.CommunicationType.SerialPort), own = this.Link;
                using (DriveStandIn later = new DriveStandIn("--block " + file))
                {
                    link.Address = later.PortName;
                    link.BaudRate = DriveStandIn.Baud;
                    link.Open();
                    // The window's private link field is replaced, so its reads go to the second
                    // drive.
                    Ui.Run(() => Ui.Set(this.Main, "communication", link));
                    try
                    {
                        Assert.Empty(Ui.Answer(DialogResult.OK, this.Read));
                        Ui.Run(() =>
                        {
                            // Node id 9 and jog 7200 / 240 = 30 are loaded, and mode 10 selects
                            // velocity mode.
                            Assert.Equal(new double[] { 9, 30 }, new[] { "canOpenNodeIdBox", "jogVelocityEditor" }.Select(this.Value));
                            Assert.Equal("NEWMOTOR", this.C<TextBox>("motorNameBox").Text.Trim());
                            Assert.Equal(((int)ControlMode.SCLVelocity).ToString(), this.C<RadioButtonList>("controlModeList").SelectedValue);
                        });
                        AppSettings.FirmwareIsLaterThanG = false;
                        // The same block read as the old layout ends with the message for a bad
                        // checksum.
                        Assert.Equal(new[] { Language.GetMessage("ContentMessageFloat6") }, Ui.Answer(DialogResult.OK, this.Read));
                    }
                    finally
                    {
                        // The window's own link goes back before the second one is closed and its
                        // file deleted.
                        Ui.Run(() => Ui.Set(this.Main, "communication", own));
                        link.Close();
                        File.Delete(file);
                    }
                }
            }
            finally
            {
                AppSettings.FirmwareIsLaterThanG = false;
            }
        }

        [Fact]
        public void WriteStopsAtAnotherDriveModelAndADownloadIsAcknowledgedOrRefused()
        {
            // The connected drive info is static and is changed below, so it is kept for the
            // finally block.
            var connected = AppSettings.CurrentConnectedDriveInfo;
            CommunicationSettingsEx settings = null;
            try
            {
                // An RS-485 drive whose address is set by the program: the write gives it address 1.
                this.SelectDrive("BLD10-485");
                Ui.Run(() =>
                {
                    settings = this.C<CommunicationSettingsEx>("communicationSettings");
                    this.C<RadioButton>("customNameRadio").Checked = true;
                    this.C<TextBox>("motorNameBox").Text = "WRITTEN";
                    this.SetNumbers(1);
                    ComboBoxHelper.ShowDefaultText(this.C<ComboBox>("rs485AddressComboBox"), "1");
                    // The write is tried with the window's isDataReady set true.
                    this.Set("isDataReady", true);
                });
                // The selected BLD10-485 differs from the drive recognised at start, so the write
                // stops with this one message.
                List<string> seen = Ui.Answer(DialogResult.OK, () => this.Call("WriteConfig", this.C<Button>("writeButton"), EventArgs.Empty));
                Assert.Equal(new[] { Language.GetMessage(AppMsgConst.MSG_SAVEDATA_CAN_NOT_LOAD_DATA_TO_OTHER_DRIVER) }, seen);

                // Beyond the drive recognition: the connected drive is the chosen one.
                AppSettings.CurrentConnectedDriveInfo = AppSettings.CurrentSelectedDriveInfo;
                Assert.Empty(Ui.Answer(DialogResult.OK, () => this.Call("WriteConfig", this.C<Button>("writeButton"), EventArgs.Empty)));
                List<byte> written = null;
                Ui.Run(() =>
                {
                    // The write has set address 1 in the settings, in the prefix used for commands
                    // and on the link.
                    Assert.Equal(new[] { "1", "1", "1" }, new[] { settings.RS485Address, this.Get("addressPrefix"), this.Link.RS485Address });
                    // Reads back the 184 bytes of block and checksum the drive now holds.
                    written = this.Link.ExecuteACLCommand("! ac;BL*", 184);
                    Assert.Equal("WRITTEN".PadRight(54), Encoding.ASCII.GetString(written.Take(54).ToArray()));
                    // What the drive holds is exactly what the window builds as its package.
                    Assert.Equal(this.Call("BuildConfigPackage"), written);
                    // Zeroes every number so that the read below has to bring them back.
                    this.SetNumbers(0);
                });

                // Read back, the drive's block shows the same configuration.
                Assert.Empty(Ui.Answer(DialogResult.OK, this.Read));
                Ui.Run(() => Assert.Equal(written, this.Call("BuildConfigPackage")));

                List<byte> start = MainFormFixture.WithChecksum(MainFormFixture.OldBlock());
                // Byte 183 is the last checksum byte; flipping its lowest bit makes the checksum
                // wrong, so the download returns false with the warning.
                start[183] ^= 1;
                bool sent = true;
                seen = Ui.Answer(DialogResult.OK, () => sent = (bool)this.Call("SendConfigPackage", start));
                Assert.False(sent);
                Assert.Equal(new[] { Language.GetMessage(AppMsgConst.MSG_DOWNLOAD_WARNING_ERROR) }, seen);
            }
            finally
            {
                AppSettings.CurrentConnectedDriveInfo = connected;
                Ui.Answer(DialogResult.OK, () =>
                {
                    // The drive gets its start block back, and must accept it, before the window
                    // leaves ACL mode and returns to address 0 and RS-232.
                    Assert.True((bool)this.Call("SendConfigPackage", MainFormFixture.WithChecksum(MainFormFixture.OldBlock())));
                    this.Call("ExitAclMode");
                    settings.RS485Address = "0";
                    settings.CommunicationType = CommunicationSettingsEx.EnumCommunicationTypeEx.RS232;
                });
            }
        }

        [Fact]
        public void SavedConfigurationOpensAgainWithTheSameValues()
        {
            this.SelectDrive("BLD10");
            Ui.Run(() =>
            {
                this.C<RadioButton>("customNameRadio").Checked = true;
                this.C<TextBox>("motorNameBox").Text = "XMLMOTOR";
                this.Mode(ControlMode.SCLIOMode);
                this.SetNumbers(1);
                // BldData built from the window as it stands.
                BldData saved = (BldData)this.Call("BuildBldData");
                XmlDocument file = new XmlDocument();
                // Reparsed from its text, so the load below sees what a saved file would hold.
                file.LoadXml(this.Main.BuildConfigurationXmlDocument(saved).OuterXml);
                // The document root has two children: product information, then parameter
                // configuration.
                Assert.Equal(new[] { "ProductInformation", "ParameterConfigurationInformation" }, file.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name));

                // Another drive, name and numbers, so the load has to overwrite each of them.
                ComboBoxHelper.ShowDefaultText(this.C<ComboBox>("deviceComboBox"), "BLD05");
                this.C<TextBox>("motorNameBox").Text = "OTHER";
                this.SetNumbers(0);
                object opened = this.Main.LoadConfigDataInfoFromXmlDocument(file);
                // Describe compares the public properties by name and text, so saved and loaded
                // data must agree on all of them.
                Assert.Equal(Describe(saved), Describe(opened));

                // Loaded as the open button does: without the clamps.
                this.Set("rangeChecksEnabled", false);
                this.Call("LoadBldData", opened, true);
                this.Set("rangeChecksEnabled", true);
                // The file's drive model and motor name come back along with every number.
                Assert.Equal("BLD10", this.C<ComboBox>("deviceComboBox").Text);
                Assert.Equal("XMLMOTOR", this.C<TextBox>("motorNameBox").Text);
                Assert.Equal(Describe(saved), Describe(this.Call("BuildBldData")));
            });
        }

        [Fact]
        public void OpenButtonLoadsAFileByItsVersionAndNothingFromABadOne()
        {
            this.SelectDrive("BLD10");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                Ui.Run(() =>
                {
                    this.C<RadioButton>("customNameRadio").Checked = true;
                    this.C<TextBox>("motorNameBox").Text = "XMLMOTOR";
                    this.Mode(ControlMode.SCLIOMode);
                    this.SetNumbers(1);
                    XmlDocument file = this.Main.BuildConfigurationXmlDocument((BldData)this.Call("BuildBldData"));
                    // old.xml carries a model code, and new.xml is the same document without one.
                    file.SelectSingleNode("//ModelCode").InnerText = "1.00A";
                    file.Save(Path.Combine(folder, "old.xml"));
                    file.SelectSingleNode("//ProductInformation").RemoveChild(file.SelectSingleNode("//ModelCode"));
                    file.Save(Path.Combine(folder, "new.xml"));
                    // bad.xml has a jog value that is not a number.
                    file.SelectSingleNode("//JogVelocity").InnerText = "fast";
                    file.Save(Path.Combine(folder, "bad.xml"));
                    this.SetNumbers(0);
                });

                // A file without a version is the later format, whatever was opened before it.
                Assert.Empty(this.Open(Path.Combine(folder, "old.xml")));
                Assert.Empty(this.Open(Path.Combine(folder, "new.xml")));
                // The CANopen node id has a nonzero value after the file without a version is
                // opened, so its later-format field was read.
                Ui.Run(() => Assert.NotEqual(0, this.C<MyNumericUpDown>("canOpenNodeIdBox").Value));

                Ui.Run(() => this.SetNumbers(0));
                // The bad file gives exactly one message, and the node id stays at the 0 set
                // before it: nothing is loaded.
                Assert.Single(this.Open(Path.Combine(folder, "bad.xml")));
                Ui.Run(() => Assert.Equal(0, this.C<MyNumericUpDown>("canOpenNodeIdBox").Value));
            }
            finally
            {
                // An open leaves these set until the next write.
                Ui.Run(() =>
                {
                    // Turned back to the values the other tests start from.
                    this.Set("rangeChecksEnabled", true);
                    this.Set("isClosing", false);
                });
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HallAnglesMustBeEvenlySpacedAndSectorsFollowThePattern()
        {
            Ui.Run(() =>
            {
                // Gaps of 170 or 171 between angles pass with the bounds 85.5 and 256.5; the
                // second set starts at 1000 and wraps to 147.
                Assert.True(this.Spacing(0, 171, 341, 512, 683, 853));
                Assert.True(this.Spacing(1000, 147, 318, 488, 659, 829));
                // A last angle of 1000 leaves a gap of 317 after 683 and fails, and an empty list
                // fails too.
                Assert.False(this.Spacing(0, 171, 341, 512, 683, 1000));
                Assert.False(this.Spacing());
                // The order 1, 3, 2, 6, 4, 5 matches HallSelectorConst; 1 to 6 in order does not.
                Assert.True((bool)this.Call("MatchesHallPattern", new List<int> { 1, 3, 2, 6, 4, 5 }, AppConst.HallSelectorConst));
                Assert.False((bool)this.Call("MatchesHallPattern", new List<int> { 1, 2, 3, 4, 5, 6 }, AppConst.HallSelectorConst));
                // Good angles with sectors 1 to 6 in order: the check shows MSG_ER_TRANS.
                this.Hall("hallAngleCw1Box", "hallAngleCw2Box", "hallAngleCw3Box", "hallAngleCw4Box", "hallAngleCw5Box", "hallAngleCw6Box", 0, 171, 341, 512, 683, 853);
                this.Hall("hallAngleCcw1Box", "hallAngleCcw2Box", "hallAngleCcw3Box", "hallAngleCcw4Box", "hallAngleCcw5Box", "hallAngleCcw6Box", 0, 171, 341, 512, 683, 853);
                this.Hall("hallSector1Box", "hallSector2Box", "hallSector3Box", "hallSector4Box", "hallSector5Box", "hallSector6Box", 1, 2, 3, 4, 5, 6);
            });
            Assert.Equal(new[] { Language.GetMessage(AppMsgConst.MSG_ER_TRANS) }, Ui.Answer(DialogResult.OK, () => this.Call("ValidateHallSensors")));
            // With the sectors in the pattern's order no message follows.
            Ui.Run(() => this.Hall("hallSector1Box", "hallSector2Box", "hallSector3Box", "hallSector4Box", "hallSector5Box", "hallSector6Box", 1, 3, 2, 6, 4, 5));
            Assert.Empty(Ui.Answer(DialogResult.OK, () => this.Call("ValidateHallSensors")));
            // CW6 at 600 falls below CW5 at 683, so the angle check shows MSG_ER.
            Ui.Run(() => this.C<MyNumericUpDown>("hallAngleCw6Box").Value = 600);
            Assert.Equal(new[] { Language.GetMessage(AppMsgConst.MSG_ER) }, Ui.Answer(DialogResult.OK, () => this.Call("ValidateHallSensors")));
        }

        [Fact]
        public void PollingLightsTheDrivesStatusAndInputs()
        {
            Ui.Run(() =>
            {
                this.C<TabControl>("mainTabs").SelectedIndex = 0;
                // One tick is run by hand with the firmware check on, then the flag goes off and
                // polling is paused, so no timer tick changes the lights afterwards.
                this.Set("firmwareCheckEnabled", true);
                try
                {
                    this.Call("OnPollTimerTick", this.Get("pollTimer"), EventArgs.Empty);
                }
                finally
                {
                    this.Set("firmwareCheckEnabled", false);
                    this.Call("PausePolling");
                }
            });
            Light g = Light.Green, s = Light.Silver, y = Light.Yellow;
            // The masks 1, 4, 32, 64, 512 light the five lights in turn: status 0x0205 the first, second and fifth.
            Assert.Equal(new[] { g, g, s, s, g }, this.Lights("driveStatusList"));
            // Inputs 0x25 read as bits: a closed input is silver; the outputs read them the other way round.
            Assert.Equal(new[] { s, g, s, g, g, s, g, g }, this.Lights("inputStatusList"));
            Assert.Equal(new[] { g, s }, this.Lights("outStatusList"));
            // The same reply read as hex, 0x100101, lights mask 256 (the sixth) of masks 8, 16, ... 16384.
            Assert.Equal(new[] { s, s, s, s, s, y, s, s, s, s, s, s }, this.Lights("alarmStatusList"));
        }

        [Fact]
        public void TerminalShowsTheReplyEscapeClearsAndThePasswordTogglesTuning()
        {
            Ui.Run(() =>
            {
                // The history is cleared and the link's input emptied so that only this command
                // and its reply appear.
                SCLTerminal terminal = this.C<SCLTerminal>("sclTerminal");
                TextBox history = Ui.Find<TextBox>(terminal, "sclTerminalHistoryBox");
                terminal.ClearHistory();
                this.Link.DiscardInBuffer();
                terminal.Command = " ASR ";
                this.Call("OnCommandKeyDown", terminal, new KeyEventArgs(Keys.Return));
                // The command is shown as typed, spaces included, followed by the status in four
                // hex digits.
                Assert.Equal(new[] { " ASR ", DriveStandIn.Status.ToString("X4") }, history.Lines.Take(2));
                // Return clears the command box, and Escape clears the history.
                Assert.Empty(terminal.Command);
                this.Call("OnCommandKeyDown", terminal, new KeyEventArgs(Keys.Escape));
                Assert.Empty(history.Text);

                // The tuning group sits on the second main tab, which must be shown for Visible to
                // be true.
                this.C<TabControl>("mainTabs").SelectedIndex = 1;
                GroupBox tuning = this.C<GroupBox>("tuningGroup");
                foreach (bool shown in new[] { true, false })
                {
                    // The password entered twice shows the tuning group, then hides it again.
                    terminal.Command = AppConst.SupperPassword;
                    this.Call("OnCommandKeyDown", terminal, new KeyEventArgs(Keys.Return));
                    Assert.Equal(shown, tuning.Visible);
                }
                this.C<TabControl>("mainTabs").SelectedIndex = 0;
                terminal.ClearHistory();
            });
        }

        [Fact]
        public void ScriptSendsItsLinesWaitsOnDelayLinesAndLoopsUntilClickedAgain()
        {
            TextBox history = null;
            CheckBox loop = null;
            Ui.Run(() =>
            {
                history = Ui.Find<TextBox>(this.Main, "sclTerminalHistoryBox");
                loop = Ui.Find<CheckBox>(this.Main, "sclScriptLoopCheck");
                history.Clear();
                // Script lines: ASR, then %400, which waits 400 ms, then DGI.
                Ui.Find<TextBox>(this.Main, "sclScriptBox").Text = "ASR\r\n%400\r\nDGI";
                this.Link.DiscardInBuffer();
            });
            // Taken before the run so the wait can be measured.
            DateTime start = DateTime.Now;
            this.ClickRun();
            Assert.True(Ui.WaitFor(() => !(bool)this.Get("isScriptRunning")));
            // The whole run takes at least the 400 ms of the delay line.
            Assert.True(DateTime.Now - start >= TimeSpan.FromMilliseconds(400));
            try
            {
                Ui.Run(() =>
                {
                    // Blank lines are skipped. DGI answers the input word as 16 binary digits, so
                    // 0x25 is 0000000000100101.
                    Assert.Equal(new[] { "ASR", DriveStandIn.Status.ToString("X4"), "DGI", Convert.ToString(MainFormFixture.Inputs, 2).PadLeft(16, '0') }, history.Lines.Where(line => line.Length > 0));
                    loop.Checked = true;
                });
                this.ClickRun();
                // With loop checked, the script runs until DGI has been sent at least three times.
                Assert.True(Ui.WaitFor(() => history.Lines.Count(line => line == "DGI") >= 3));
                this.ClickRun();
                // The second click stops the loop: the flag clears and the script thread ends.
                Assert.True(Ui.WaitFor(() => !(bool)this.Get("isScriptRunning") && !((Thread)this.Get("scriptThread")).IsAlive));
            }
            finally
            {
                Ui.Run(() =>
                {
                    loop.Checked = false;
                    history.Clear();
                    // Leaves the script controls disabled, with loop off and the history empty.
                    this.Call("SetControlsEnabled", false);
                });
            }
        }

        [Fact]
        public void FaultHistoryWindowShowsTheDrivesFaults()
        {
            byte[] codes = null;
            // The callback reads the fault codes from the window while it is open; Ui.Answer
            // records the window by its type name.
            List<string> seen = Ui.Answer(DialogResult.OK, () => this.Call("ShowAlarmHistory", null, EventArgs.Empty), window => codes = ((ELLATRO.WinControl.AlarmHistory)Ui.Get(window, "alarmHistory")).AlarmCodeHistory);
            Assert.Equal(new[] { typeof(ELLATRO.BLDConfigurator.AppMain.AlarmHistory).Name }, seen);
            // The drive's faults are followed by 13 zero bytes.
            Assert.Equal(DriveStandIn.Faults.Concat(new byte[13]), codes);
        }

        [Fact]
        public void LanguageSwitchRelabelsTheWindow()
        {
            try
            {
                Ui.Run(() =>
                {
                    this.Call("SelectSecondLanguage", null, EventArgs.Empty);
                    // The second language is Chinese: the read button reads 读取 and the setting is
                    // zh-CN.
                    Assert.Equal("读取", this.C<Button>("readButton").Text);
                    Assert.Equal("zh-CN", AppSettings.CurrentLanguage);
                });
            }
            finally
            {
                // The first language is restored even if an assertion fails; the button then reads
                // Read.
                Ui.Run(() => this.Call("SelectFirstLanguage", null, EventArgs.Empty));
            }
            Ui.Run(() => Assert.Equal("Read", this.C<Button>("readButton").Text));
        }

        [Fact]
        public void ClosingAsksAndNoKeepsTheWindowOpen()
        {
            // Closing asks once; answered No, the window stays visible and undisposed.
            List<string> seen = Ui.Answer(DialogResult.No, () => this.Main.Close());
            Assert.Single(seen);
            Assert.True(Ui.Run(() => this.Main.Visible && !this.Main.IsDisposed));
        }

        [Fact]
        public void ServoButtonsShowTheServoStateAndStopLeavesTheLinkInStep()
        {
            Ui.Run(() =>
            {
                // Each button's image comes from one of these lists, so solid colors make the
                // shown image readable from a pixel.
                ImageList on = (ImageList)this.Get("servoOnImages"), off = (ImageList)this.Get("largeIcons");
                Image[] kept = on.Images.Cast<Image>().Concat(off.Images.Cast<Image>()).ToArray();
                on.Images.Clear();
                off.Images.Clear();
                // Servo-on images red and blue, the others lime and yellow.
                on.Images.AddRange(new[] { Solid(Color.Red), Solid(Color.Blue) });
                off.Images.AddRange(new[] { Solid(Color.Lime), Solid(Color.Yellow) });
                try
                {
                    this.Call("OnServoOnClick", this.C<Button>("servoOnButton"), EventArgs.Empty);
                    // Servo on shows red on the on button and yellow on the off button; servo off
                    // shows blue and lime.
                    Assert.Equal(new[] { Color.Red.ToArgb(), Color.Yellow.ToArgb() }, this.ButtonColors());
                    this.Call("OnServoOffClick", this.C<Button>("servoOffButton"), EventArgs.Empty);
                    Assert.Equal(new[] { Color.Blue.ToArgb(), Color.Lime.ToArgb() }, this.ButtonColors());
                    this.Call("OnStopCommandClick", this.C<Button>("stopButton"), EventArgs.Empty);
                    // After stop the link still answers ASR with the status, so no reply is left
                    // waiting on it.
                    Assert.Equal(DriveStandIn.Status.ToString("X4"), CommunicationHelper.ExecuteSCLCommandWithResponse(this.Link, "ASR"));
                }
                finally
                {
                    on.Images.Clear();
                    off.Images.Clear();
                    // The original images go back in their original order, two in each list.
                    on.Images.AddRange(kept.Take(2).ToArray());
                    off.Images.AddRange(kept.Skip(2).ToArray());
                }
            });
        }

        [Fact]
        public void FactoryRestoreBringsBackTheDrivesStartBlock()
        {
            this.SelectDrive("BLD10");
            // The drive first gets a block named CHANGED with every other value 0.
            Ui.Answer(DialogResult.OK, () => Assert.True((bool)this.Call("SendConfigPackage", MainFormFixture.WithChecksum(MainFormFixture.Block(182, 0, "CHANGED")))));
            // The jog is zeroed so its value after the restore comes from the drive.
            Ui.Run(() => this.C<VelocityEditor>("jogVelocityEditor").Value = 0);
            List<string> seen = Ui.Answer(DialogResult.OK, () => this.Call("OnResetClick", null, EventArgs.Empty));
            // The restore ends with this one message.
            Assert.Equal(new[] { Language.GetMessage("ContentMessageFloat32") }, seen);
            Ui.Run(() =>
            {
                // The jog reads 20 again, and the drive holds the start block and its checksum.
                Assert.Equal(20, this.C<VelocityEditor>("jogVelocityEditor").Value);
                Assert.Equal(MainFormFixture.WithChecksum(MainFormFixture.OldBlock()), this.Link.ExecuteACLCommand("! ac;BL*", 184));
            });
        }

        [Fact]
        public void AutoEnableSetsTheDrivesRegister()
        {
            foreach (string radio in new[] { "reverseDirectionRadio", "normalDirectionRadio" })
            {
                // Each direction radio is clicked, and 300 ms pass before the drive's register is
                // read.
                Ui.Run(() => this.C<RadioButton>(radio).PerformClick());
                Thread.Sleep(300);
                Ui.Run(() =>
                {
                    this.Link.DiscardInBuffer();
                    // Normal direction sets SCL_AUTO_EN to 0001, reverse to 0000.
                    Assert.Equal(radio == "normalDirectionRadio" ? "0001" : "0000", CommunicationHelper.ExecuteSCLCommandWithResponse(this.Link, "SCL_AUTO_EN"));
                });
            }
        }

        [Fact]
        public void ScriptWindowOpensOnce()
        {
            Ui.Run(() =>
            {
                ToolStripItem button = this.C<ToolStrip>("toolBar").Items["scriptToolButton"];
                // The second click does not open a second script window.
                button.PerformClick();
                button.PerformClick();
                ScriptForm[] windows = Application.OpenForms.OfType<ScriptForm>().ToArray();
                Assert.Single(windows);
                Func<string, bool> shown = name => windows[0].Controls.Find(name, true).Single().Visible;
                // In the script window the box and its load, save and clear buttons show; run and
                // loop stay hidden.
                Assert.Equal(new[] { true, true, true, true, false, false }, new[] { "sclScriptBox", "sclScriptLoadButton", "sclScriptSaveButton", "sclScriptClearButton", "sclScriptRunButton", "sclScriptLoopCheck" }.Select(shown));
                windows[0].Close();
            });
        }

        [Fact]
        public void Rs485LinkAddressAndReconnect()
        {
            CommunicationSettingsEx settings = null;
            Ui.Run(() => settings = this.C<CommunicationSettingsEx>("communicationSettings"));
            try
            {
                // RS-485 gives address prefix "0", shows the group list and keeps the drive's
                // rate.
                Ui.Answer(DialogResult.OK, () => settings.CommunicationType = CommunicationSettingsEx.EnumCommunicationTypeEx.RS485);
                Ui.Run(() =>
                {
                    Assert.Equal("0", this.Get("addressPrefix"));
                    Assert.True(this.C<ComboBox>("rs485GroupCombo").Visible);
                    Assert.Equal(DriveStandIn.Baud, this.Link.BaudRate);
                    // The status is asked with the 0 address prefix.
                    Assert.Equal(DriveStandIn.Status.ToString("X4"), CommunicationHelper.ExecuteSCLCommandWithResponse(this.Link, "0ASR"));
                });
                Ui.Answer(DialogResult.OK, () => settings.RS485Address = "1");
                Ui.Run(() =>
                {
                    Assert.Equal(new object[] { "1", "1" }, new[] { this.Get("addressPrefix"), this.Link.RS485Address });
                    // After address 1 is set, "1ASR" is expected to give an empty reply.
                    Assert.Empty(CommunicationHelper.ExecuteSCLCommandWithResponse(this.Link, "1ASR"));
                });

                // A drive that stops answering: no rate answers, and the port is back at the first rate.
                this.fixture.Drive.Signal("STOP");
                try
                {
                    // Address 2 makes the window look for the drive's rate again, and no rate
                    // answers.
                    Ui.Answer(DialogResult.OK, () => settings.RS485Address = "2");
                }
                finally
                {
                    this.fixture.Drive.Signal("CONT");
                }
                // No rate answered, so the link is left at 9600.
                Ui.Run(() => Assert.Equal(9600, this.Link.BaudRate));
            }
            finally
            {
                Ui.Answer(DialogResult.OK, () => settings.RS485Address = "0");
                Ui.Answer(DialogResult.OK, () => settings.CommunicationType = CommunicationSettingsEx.EnumCommunicationTypeEx.RS232);
            }
            // Back on RS-232, commands carry no address prefix.
            Ui.Run(() => Assert.Equal(string.Empty, this.Get("addressPrefix")));

            // Reconnect raises no message and opens the link at the drive's rate, where ASR is
            // answered.
            Assert.Empty(Ui.Answer(DialogResult.OK, () => this.C<ToolStrip>("toolBar").Items["reconnectToolButton"].PerformClick()));
            Ui.Run(() =>
            {
                Assert.True(this.Link.IsOpen);
                Assert.Equal(DriveStandIn.Baud, this.Link.BaudRate);
                Assert.Equal(DriveStandIn.Status.ToString("X4"), CommunicationHelper.ExecuteSCLCommandWithResponse(this.Link, "ASR"));
            });
        }

        [Fact]
        public void ReceivedBytesAreTakenInFramesStartingAtAHighByte()
        {
            Ui.Run(() =>
            {
                // The window's private receive buffer, emptied before each case.
                List<byte> received = (List<byte>)this.Get("ReceiveBytes");
                received.Clear();
                // {5, 210, 40, 7, 220, 1} leaves {220, 1}, and a later {3} leaves the buffer
                // empty.
                this.Call("ProcessReceivedData", new List<byte> { 5, 210, 40, 7, 220, 1 });
                Assert.Equal(new byte[] { 220, 1 }, received);
                this.Call("ProcessReceivedData", new List<byte> { 3 });
                Assert.Empty(received);
                List<byte> bytes = new List<byte> { 5, 6, 201, 200, 9 };
                // Trimming {5, 6, 201, 200, 9} leaves {200, 9}.
                this.Call("TrimReceiveBuffer", bytes);
                Assert.Equal(new byte[] { 200, 9 }, bytes);
            });
        }

        [Fact]
        public void ReportPageIsDrawn()
        {
            this.SelectDrive("BLD10");
            List<string> seen = Ui.Answer(DialogResult.OK, () =>
            {
                this.C<RadioButton>("customNameRadio").Checked = true;
                // The page is drawn on a white 500 by 120 bitmap.
                using (Bitmap page = new Bitmap(500, 120))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    Rectangle bounds = new Rectangle(0, 0, 500, 120);
                    // PrintReportPage is called with the window's printDocument and a 500 by 120
                    // area.
                    this.Call("PrintReportPage", this.Get("printDocument"), new PrintPageEventArgs(graphics, bounds, bounds, null));
                    // One line of text in each 15-point step after the title's double step.
                    foreach (int top in new[] { 0, 30, 45, 60, 75, 90 })
                    {
                        // In each band of 12 rows from top, at least one pixel must be darker than
                        // brightness 0.5; the last band ends at row 101.
                        Assert.Contains(Enumerable.Range(0, 500 * 12), i => page.GetPixel(i % 500, top + i / 500).GetBrightness() < 0.5);
                    }
                }
                this.C<RadioButton>("catalogueMotorRadio").Checked = true;
            });
            Assert.Empty(seen);
        }

        [Fact]
        public void AboutShowsTheCompanysWindow()
        {
            ToolStripItem about = Ui.Run(() => this.C<ToolStrip>("toolBar").Items["aboutToolButton"]);
            try
            {
                // With the ELLATRO flag the about button opens AboutFormELLATRO; with AMP it opens
                // AboutFormAMP.
                Assert.Equal(new[] { nameof(AboutFormELLATRO) }, Ui.Answer(DialogResult.OK, about.PerformClick));
                AppSettings.CurrentCompanyFlag = CompanyFlag.AMP;
                Assert.Equal(new[] { nameof(AboutFormAMP) }, Ui.Answer(DialogResult.OK, about.PerformClick));
            }
            finally
            {
                // The company flag is static and goes back to ELLATRO.
                AppSettings.CurrentCompanyFlag = CompanyFlag.ELLATRO;
            }
        }

        [Fact]
        public void InputOutputSettingsWindowShows()
        {
            Ui.Run(() =>
            {
                using (InputOutputSettingsForm window = new InputOutputSettingsForm())
                {
                    window.Show();
                    Assert.True(window.Visible);
                    // The I/O settings window opens with two tab pages.
                    Assert.Equal(2, ((TabControl)Ui.Get(window, "tabControl")).TabPages.Count);
                    window.Close();
                }
            });
        }

        /// <summary>
        /// Each property of the data as name=value.
        /// </summary>
        private static IEnumerable<string> Describe(object data)
        {
            // Values are compared as name=value text, so equal text passes even when the types
            // differ.
            return data.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(data));
        }

        /// <summary>
        /// Gives every number box, editor and track bar of the window its own value from first on
        /// (or 0 for 0), within its maximum, with the clamps off as while a block is loaded.
        /// </summary>
        private void SetNumbers(int first)
        {
            // Range checks are off while values are set and on again afterwards.
            this.Set("rangeChecksEnabled", false);
            foreach (FieldInfo field in typeof(MainForm).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // Every private instance field of the window is read; only number editors and
                // numeric track bars are given values.
                object control = field.GetValue(this.Main);
                PropertyInfo value = control is NumberEditor || control is NumericTrackBar ? control.GetType().GetProperty("Value") : null;
                if (value != null)
                {
                    // Converted to the type of the control's Value property.
                    value.SetValue(control, Convert.ChangeType(first, value.PropertyType));
                    // From 1 the values count up 1, 2, 3 and so on; from 0 every value is 0.
                    first += first > 0 ? 1 : 0;
                }
            }
            this.Set("rangeChecksEnabled", true);
        }

        private static Image Solid(Color color)
        {
            // A 16 by 16 bitmap filled with one color.
            Bitmap image = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(color);
            }
            return image;
        }

        private int[] ButtonColors()
        {
            // Reads each servo button's image color at the center pixel (8, 8).
            return new[] { "servoOnButton", "servoOffButton" }.Select(name => ((Bitmap)this.C<Button>(name).Image).GetPixel(8, 8).ToArgb()).ToArray();
        }

        private Light[] Lights(string name)
        {
            // Copies the StatusList's private colors list to an array on the UI thread.
            return Ui.Run(() => ((List<Light>)Ui.Get(this.C<StatusList>(name), "colors")).ToArray());
        }

        private bool Spacing(params int[] angles)
        {
            // The two bounds, 85.5 and 256.5, are passed to IsSpacingValid as they stand.
            return (bool)this.Call("IsSpacingValid", angles.ToList(), 85.5, 256.5);
        }

        private void Hall(params object[] boxesThenValues)
        {
            // Takes six control names, then six int values, in the same order.
            for (int i = 0; i < 6; i++)
            {
                this.C<MyNumericUpDown>((string)boxesThenValues[i]).Value = (int)boxesThenValues[i + 6];
            }
        }

        private void Mode(ControlMode mode)
        {
            RadioButtonList list = this.C<RadioButtonList>("controlModeList");
            // Cleared first so that choosing the current mode again still counts as a change.
            list.SelectedIndex = -1;
            list.SelectedValue = ((int)mode).ToString();
        }

        private object[] Inputs(params int[] numbers)
        {
            // Reads the option of each numbered input control, from input1Settings on.
            return numbers.Select(n => this.C<InputSettings>("input" + n + "Settings").InputOption).ToArray();
        }

        /// <summary>
        /// Chooses the drive model by its name, as the user does in the drive list (anew when it
        /// is chosen already).
        /// </summary>
        private void SelectDrive(string name)
        {
            // Choosing a drive must raise no message box.
            Assert.Empty(Ui.Answer(DialogResult.OK, () =>
            {
                // Clears the list first so that choosing the same model again still counts as a
                // change.
                this.C<ComboBox>("deviceComboBox").SelectedIndex = -1;
                ComboBoxHelper.ShowDefaultText(this.C<ComboBox>("deviceComboBox"), name);
            }));
        }

        /// <summary>
        /// Opens the file with the open button, typed into the file dialog as the user does;
        /// returns the texts of the message boxes that follow.
        /// </summary>
        private List<string> Open(string path)
        {
            // Message boxes are answered OK; the callback fills in the file dialog.
            List<string> seen = Ui.Answer(DialogResult.OK, () => this.C<ToolStrip>("toolBar").Items["openButton"].PerformClick(), dialog =>
            {
                // A window without msgbox_text is taken to be the file dialog.
                if (Ui.Get(dialog, "msgbox_text") == null)
                {
                    List<Control> all = new List<Control>();
                    // The list grows while it is walked, so every nested control is reached; at -1
                    // the dialog's own children are added.
                    for (int i = -1; i < all.Count; i++)
                    {
                        all.AddRange((i < 0 ? dialog : all[i]).Controls.Cast<Control>());
                    }
                    // The one editable combo box is the file name box.
                    all.OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    all.OfType<Button>().First(button => button.Text.Contains("Open")).PerformClick();
                }
            });
            // The first text seen is the file dialog's, so it is dropped.
            return seen.Skip(1).ToList();
        }

        private void ClickRun()
        {
            Ui.Run(() => this.Call("OnRunScriptClick", this.C<SCLScript>("sclScript"), EventArgs.Empty));
        }

        private void Read()
        {
            // Runs the window's read handler as the read button would.
            this.Call("ReadParameters", this.C<Button>("readButton"), EventArgs.Empty);
        }

        /// <summary>
        /// The value of a number box or editor of the window; "box.Maximum" gives its maximum.
        /// </summary>
        private double Value(string name)
        {
            // For "maxCurrentBox.Maximum" the parts are maxCurrentBox and Maximum; a plain name
            // reads Value.
            string[] parts = name.Split('.');
            object control = this.Get(parts[0]);
            return Convert.ToDouble(control.GetType().GetProperty(parts.Length > 1 ? parts[1] : "Value").GetValue(control));
        }

        /// <summary>
        /// Gets a private field of the window by name, cast to T.
        /// </summary>
        private T C<T>(string name)
        {
            return (T)this.Get(name);
        }

        private object Get(string name)
        {
            return Ui.Get(this.Main, name);
        }

        private void Set(string name, object value)
        {
            Ui.Set(this.Main, name, value);
        }

        private object Call(string name, params object[] args)
        {
            return Ui.Call(this.Main, name, args);
        }
    }
}
