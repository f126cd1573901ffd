/*
 * Builds a window with two tabs: the first holds eight InputSettings editors in two columns of
 * four, each beside a label, and the second holds two OutputSettings editors under a
 * RadioButtonList with labels. Every control name and caption is looked up from StringTable by
 * numeric key. The form has no logic beyond building and disposing these controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ELLATRO.WinControl;
using ELLATRO.Utility;
using ELLATRO.ControlHelper;
using ELLATRO.BLDConfigurator.Common;

namespace ELLATRO.BLDConfigurator.AppMain
{
    public class InputOutputSettingsForm : Form
    {
        private IContainer components;
        private TabControl tabControl;
        private TabPage tabPageInput;
        private InputSettings inputSettings4;
        private InputSettings inputSettings3;
        private InputSettings inputSettings2;
        private InputSettings inputSettings8;
        private InputSettings inputSettings7;
        private InputSettings inputSettings6;
        private InputSettings inputSettings5;
        private InputSettings inputSettings1;
        private Label labelInput8;
        private Label labelInput7;
        private Label labelInput6;
        private Label labelInput5;
        private Label labelInput4;
        private Label labelInput3;
        private Label labelInput2;
        private Label labelInput1;
        private TabPage tabPageOutput;
        private OutputSettings outputSettings2;
        private OutputSettings outputSettings1;
        private RadioButtonList radioButtonList;
        private Label labelOutput2;
        private Label labelOutput1;
        private Label labelSelection;

        public InputOutputSettingsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the form, tab control and both pages while children are added and
        /// placed, then resumed with PerformLayout on each page so the positions are applied once.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl = new TabControl();
            tabPageInput = new TabPage();
            tabPageOutput = new TabPage();
            inputSettings4 = new InputSettings();
            inputSettings3 = new InputSettings();
            inputSettings2 = new InputSettings();
            inputSettings8 = new InputSettings();
            inputSettings7 = new InputSettings();
            inputSettings6 = new InputSettings();
            inputSettings5 = new InputSettings();
            inputSettings1 = new InputSettings();
            labelInput8 = new Label();
            labelInput7 = new Label();
            labelInput6 = new Label();
            labelInput5 = new Label();
            labelInput4 = new Label();
            labelInput3 = new Label();
            labelInput2 = new Label();
            labelInput1 = new Label();
            outputSettings2 = new OutputSettings();
            outputSettings1 = new OutputSettings();
            radioButtonList = new RadioButtonList();
            labelOutput2 = new Label();
            labelOutput1 = new Label();
            labelSelection = new Label();
            tabControl.SuspendLayout();
            tabPageInput.SuspendLayout();
            tabPageOutput.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageInput);
            tabControl.Controls.Add(tabPageOutput);
            tabControl.Location = new Point(88, 102);
            tabControl.Name = StringTable.Instance.GetText(866);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(702, 158);
            tabControl.TabIndex = 0;
            // 
            // tabPageInput
            // 
            tabPageInput.Controls.Add(inputSettings4);
            tabPageInput.Controls.Add(inputSettings3);
            tabPageInput.Controls.Add(inputSettings2);
            tabPageInput.Controls.Add(inputSettings8);
            tabPageInput.Controls.Add(inputSettings7);
            tabPageInput.Controls.Add(inputSettings6);
            tabPageInput.Controls.Add(inputSettings5);
            tabPageInput.Controls.Add(inputSettings1);
            tabPageInput.Controls.Add(labelInput8);
            tabPageInput.Controls.Add(labelInput7);
            tabPageInput.Controls.Add(labelInput6);
            tabPageInput.Controls.Add(labelInput5);
            tabPageInput.Controls.Add(labelInput4);
            tabPageInput.Controls.Add(labelInput3);
            tabPageInput.Controls.Add(labelInput2);
            tabPageInput.Controls.Add(labelInput1);
            tabPageInput.Location = new Point(4, 22);
            tabPageInput.Name = StringTable.Instance.GetText(882);
            tabPageInput.Padding = new Padding(3);
            tabPageInput.Size = new Size(694, 132);
            tabPageInput.TabIndex = 0;
            tabPageInput.Text = StringTable.Instance.GetText(902);
            tabPageInput.UseVisualStyleBackColor = true;
            // 
            // tabPageOutput
            // 
            tabPageOutput.Controls.Add(outputSettings2);
            tabPageOutput.Controls.Add(outputSettings1);
            tabPageOutput.Controls.Add(radioButtonList);
            tabPageOutput.Controls.Add(labelOutput2);
            tabPageOutput.Controls.Add(labelOutput1);
            tabPageOutput.Controls.Add(labelSelection);
            tabPageOutput.Location = new Point(4, 22);
            tabPageOutput.Name = StringTable.Instance.GetText(916);
            tabPageOutput.Padding = new Padding(3);
            tabPageOutput.Size = new Size(694, 132);
            tabPageOutput.TabIndex = 1;
            tabPageOutput.Text = StringTable.Instance.GetText(938);
            tabPageOutput.UseVisualStyleBackColor = true;
            // 
            // inputSettings4
            // 
            inputSettings4.ChangeSpeed = 5d;
            inputSettings4.ChangeSpeedMaximum = 100d;
            inputSettings4.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings4.EnumInputOption = null;
            inputSettings4.InputOption = null;
            inputSettings4.InputOptionBackColor = SystemColors.Window;
            inputSettings4.Location = new Point(83, 88);
            inputSettings4.Name = StringTable.Instance.GetText(954);
            inputSettings4.Size = new Size(257, 22);
            inputSettings4.TabIndex = 120;
            // 
            // inputSettings3
            // 
            inputSettings3.ChangeSpeed = 5d;
            inputSettings3.ChangeSpeedMaximum = 100d;
            inputSettings3.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings3.EnumInputOption = null;
            inputSettings3.InputOption = null;
            inputSettings3.InputOptionBackColor = SystemColors.Window;
            inputSettings3.Location = new Point(83, 61);
            inputSettings3.Name = StringTable.Instance.GetText(986);
            inputSettings3.Size = new Size(257, 22);
            inputSettings3.TabIndex = 121;
            // 
            // inputSettings2
            // 
            inputSettings2.ChangeSpeed = 5d;
            inputSettings2.ChangeSpeedMaximum = 100d;
            inputSettings2.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings2.EnumInputOption = null;
            inputSettings2.InputOption = null;
            inputSettings2.InputOptionBackColor = SystemColors.Window;
            inputSettings2.Location = new Point(83, 34);
            inputSettings2.Name = StringTable.Instance.GetText(1018);
            inputSettings2.Size = new Size(257, 22);
            inputSettings2.TabIndex = 122;
            // 
            // inputSettings8
            // 
            inputSettings8.ChangeSpeed = 5d;
            inputSettings8.ChangeSpeedMaximum = 100d;
            inputSettings8.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings8.EnumInputOption = null;
            inputSettings8.InputOption = null;
            inputSettings8.InputOptionBackColor = SystemColors.Window;
            inputSettings8.Location = new Point(425, 88);
            inputSettings8.Name = StringTable.Instance.GetText(1050);
            inputSettings8.Size = new Size(257, 22);
            inputSettings8.TabIndex = 123;
            // 
            // inputSettings7
            // 
            inputSettings7.ChangeSpeed = 5d;
            inputSettings7.ChangeSpeedMaximum = 100d;
            inputSettings7.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings7.EnumInputOption = null;
            inputSettings7.InputOption = null;
            inputSettings7.InputOptionBackColor = SystemColors.Window;
            inputSettings7.Location = new Point(425, 61);
            inputSettings7.Name = StringTable.Instance.GetText(1082);
            inputSettings7.Size = new Size(257, 22);
            inputSettings7.TabIndex = 124;
            // 
            // inputSettings6
            // 
            inputSettings6.ChangeSpeed = 5d;
            inputSettings6.ChangeSpeedMaximum = 100d;
            inputSettings6.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings6.EnumInputOption = null;
            inputSettings6.InputOption = null;
            inputSettings6.InputOptionBackColor = SystemColors.Window;
            inputSettings6.Location = new Point(425, 34);
            inputSettings6.Name = StringTable.Instance.GetText(1114);
            inputSettings6.Size = new Size(257, 22);
            inputSettings6.TabIndex = 125;
            // 
            // inputSettings5
            // 
            inputSettings5.ChangeSpeed = 5d;
            inputSettings5.ChangeSpeedMaximum = 100d;
            inputSettings5.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings5.EnumInputOption = null;
            inputSettings5.InputOption = null;
            inputSettings5.InputOptionBackColor = SystemColors.Window;
            inputSettings5.Location = new Point(425, 7);
            inputSettings5.Name = StringTable.Instance.GetText(1146);
            inputSettings5.Size = new Size(257, 22);
            inputSettings5.TabIndex = 126;
            // 
            // inputSettings1
            // 
            inputSettings1.ChangeSpeed = 5d;
            inputSettings1.ChangeSpeedMaximum = 100d;
            inputSettings1.ChangeSpeedTextAlign = HorizontalAlignment.Left;
            inputSettings1.EnumInputOption = null;
            inputSettings1.InputOption = null;
            inputSettings1.InputOptionBackColor = SystemColors.Window;
            inputSettings1.Location = new Point(83, 6);
            inputSettings1.Name = StringTable.Instance.GetText(1178);
            inputSettings1.Size = new Size(257, 22);
            inputSettings1.TabIndex = 127;
            // 
            // labelInput8
            // 
            labelInput8.AutoSize = true;
            labelInput8.Location = new Point(356, 92);
            labelInput8.Name = StringTable.Instance.GetText(1210);
            labelInput8.Size = new Size(59, 12);
            labelInput8.TabIndex = 112;
            labelInput8.Text = StringTable.Instance.GetText(1236);
            // 
            // labelInput7
            // 
            labelInput7.AutoSize = true;
            labelInput7.Location = new Point(356, 64);
            labelInput7.Name = StringTable.Instance.GetText(1258);
            labelInput7.Size = new Size(59, 12);
            labelInput7.TabIndex = 113;
            labelInput7.Text = StringTable.Instance.GetText(1284);
            // 
            // labelInput6
            // 
            labelInput6.AutoSize = true;
            labelInput6.Location = new Point(356, 37);
            labelInput6.Name = StringTable.Instance.GetText(1306);
            labelInput6.Size = new Size(59, 12);
            labelInput6.TabIndex = 114;
            labelInput6.Text = StringTable.Instance.GetText(1332);
            // 
            // labelInput5
            // 
            labelInput5.AutoSize = true;
            labelInput5.Location = new Point(356, 10);
            labelInput5.Name = StringTable.Instance.GetText(1354);
            labelInput5.Size = new Size(59, 12);
            labelInput5.TabIndex = 115;
            labelInput5.Text = StringTable.Instance.GetText(1380);
            // 
            // labelInput4
            // 
            labelInput4.AutoSize = true;
            labelInput4.Location = new Point(9, 92);
            labelInput4.Name = StringTable.Instance.GetText(1402);
            labelInput4.Size = new Size(59, 12);
            labelInput4.TabIndex = 116;
            labelInput4.Text = StringTable.Instance.GetText(1428);
            // 
            // labelInput3
            // 
            labelInput3.AutoSize = true;
            labelInput3.Location = new Point(9, 64);
            labelInput3.Name = StringTable.Instance.GetText(1450);
            labelInput3.Size = new Size(59, 12);
            labelInput3.TabIndex = 117;
            labelInput3.Text = StringTable.Instance.GetText(1476);
            // 
            // labelInput2
            // 
            labelInput2.AutoSize = true;
            labelInput2.Location = new Point(9, 37);
            labelInput2.Name = StringTable.Instance.GetText(1498);
            labelInput2.Size = new Size(59, 12);
            labelInput2.TabIndex = 118;
            labelInput2.Text = StringTable.Instance.GetText(1524);
            // 
            // labelInput1
            // 
            labelInput1.AutoSize = true;
            labelInput1.Location = new Point(9, 10);
            labelInput1.Name = StringTable.Instance.GetText(1546);
            labelInput1.Size = new Size(59, 12);
            labelInput1.TabIndex = 119;
            labelInput1.Text = StringTable.Instance.GetText(1572);
            // 
            // outputSettings2
            // 
            outputSettings2.BrakeDelay = 0;
            outputSettings2.BrakeEngage = 0;
            outputSettings2.EnumOutputOption = null;
            outputSettings2.EnumTachOutOption = null;
            outputSettings2.Location = new Point(84, 73);
            outputSettings2.MotionCounts = 2;
            outputSettings2.Name = StringTable.Instance.GetText(1594);
            outputSettings2.OutputOption = null;
            outputSettings2.OutputOptionBackColor = SystemColors.Window;
            outputSettings2.Size = new Size(417, 23);
            outputSettings2.TabIndex = 117;
            outputSettings2.TachOutOption = null;
            // 
            // outputSettings1
            // 
            outputSettings1.BrakeDelay = 0;
            outputSettings1.BrakeEngage = 0;
            outputSettings1.EnumOutputOption = null;
            outputSettings1.EnumTachOutOption = null;
            outputSettings1.Location = new Point(84, 46);
            outputSettings1.MotionCounts = 2;
            outputSettings1.Name = StringTable.Instance.GetText(1628);
            outputSettings1.OutputOption = null;
            outputSettings1.OutputOptionBackColor = SystemColors.Window;
            outputSettings1.Size = new Size(417, 23);
            outputSettings1.TabIndex = 118;
            outputSettings1.TachOutOption = null;
            // 
            // radioButtonList
            // 
            radioButtonList.BackColor = Color.Transparent;
            radioButtonList.DisplayMember = StringTable.Instance.GetText(1662);
            radioButtonList.Location = new Point(94, 11);
            radioButtonList.Name = StringTable.Instance.GetText(1692);
            radioButtonList.SelectedIndex = -1;
            radioButtonList.SelectedItemColor = Color.Empty;
            radioButtonList.SelectedText = "";
            radioButtonList.SelectedValue = "";
            radioButtonList.Size = new Size(75, 21);
            radioButtonList.TabIndex = 113;
            radioButtonList.ValueMember = StringTable.Instance.GetText(1732);
            // 
            // labelOutput2
            // 
            labelOutput2.AutoSize = true;
            labelOutput2.Location = new Point(8, 74);
            labelOutput2.Name = StringTable.Instance.GetText(1758);
            labelOutput2.Size = new Size(65, 12);
            labelOutput2.TabIndex = 114;
            labelOutput2.Text = StringTable.Instance.GetText(1786);
            // 
            // labelOutput1
            // 
            labelOutput1.AutoSize = true;
            labelOutput1.Location = new Point(8, 46);
            labelOutput1.Name = StringTable.Instance.GetText(1810);
            labelOutput1.Size = new Size(65, 12);
            labelOutput1.TabIndex = 115;
            labelOutput1.Text = StringTable.Instance.GetText(1838);
            // 
            // labelSelection
            // 
            labelSelection.AutoSize = true;
            labelSelection.BackColor = Color.Transparent;
            labelSelection.Location = new Point(8, 14);
            labelSelection.Name = StringTable.Instance.GetText(1862);
            labelSelection.Size = new Size(77, 12);
            labelSelection.TabIndex = 116;
            labelSelection.Text = StringTable.Instance.GetText(1888);
            // 
            // InputOutputSettingsForm
            // 
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1042, 612);
            Controls.Add(tabControl);
            Name = StringTable.Instance.GetText(1916);
            Text = StringTable.Instance.GetText(1916);
            tabControl.ResumeLayout(false);
            tabPageInput.ResumeLayout(false);
            tabPageInput.PerformLayout();
            tabPageOutput.ResumeLayout(false);
            tabPageOutput.PerformLayout();
            ResumeLayout(false);
        }
    }
}
