/*
 * Exercises three controls without a form: selection and per-item enabling in RadioButtonList,
 * OutputSettings raising its change event only for a new value, and MyNumericUpDown clamping to
 * Maximum.
 */
using System.Linq;
using System.Windows.Forms;
using ELLATRO.BLDConfigurator.Common;
using ELLATRO.ControlHelper;
using ELLATRO.WinControl;
using Xunit;

namespace ELLATROBLDConfigurator.Tests
{
    public class ControlTests
    {
        [Fact]
        public void RadioButtonListSelectsByValueAndDisablesOneItem()
        {
            // Empty members make DataBind fall back to EnumDescription's text and value columns.
            RadioButtonList list = new RadioButtonList { DisplayMember = "", ValueMember = "" };
            list.DataSource = EnumDescription.Enum2Datatable(typeof(AppEnum.ControlMode));
            list.DataBind();
            int changes = 0;
            list.SelectedIndexChanged += (sender, e) => changes++;
            list.SelectedValue = ((int)AppEnum.ControlMode.SCLIOMode).ToString();
            // SCLIOMode is expected to be the third row of ControlMode, and choosing it by value
            // raises SelectedIndexChanged exactly once.
            Assert.Equal(2, list.SelectedIndex);
            Assert.Equal(1, changes);
            list.SetItemEnable(1, false);
            // The buttons live in the list's first child, its panel; disabling item 1 leaves item
            // 2 checked.
            RadioButton[] buttons = list.Controls[0].Controls.Cast<RadioButton>().ToArray();
            Assert.Equal(new[] { true, false, true, true }, buttons.Select(b => b.Enabled));
            Assert.True(buttons[2].Checked);
        }

        [Fact]
        public void OutputSettingsRaisesTachOutChangeOnlyOnANewValue()
        {
            OutputSettings output = new OutputSettings();
            output.EnumTachOutOption = typeof(AppEnum.TarchOutPulseForPoleCounts3);
            int changes = 0;
            output.TachOutOptionChanged += (sender, e) => changes++;
            output.TachOutOption = AppEnum.TarchOutPulseForPoleCounts3.PulsesPR18;
            output.TachOutOption = AppEnum.TarchOutPulseForPoleCounts3.PulsesPR18;
            Assert.Equal(1, changes);
            output.TachOutOption = AppEnum.TarchOutPulseForPoleCounts3.PulsesPR9;
            Assert.Equal(2, changes);
        }

        [Fact]
        public void MyNumericUpDownClampsToMaximum()
        {
            MyNumericUpDown box = new MyNumericUpDown { Maximum = 3.5 };
            box.Value = 10;
            Assert.Equal(3.5, box.Value);
            // Lowering Maximum below the current Value is expected to pull Value down to the new
            // limit.
            box.Maximum = 2;
            Assert.Equal(2, box.Value);
        }
    }
}
