namespace ELLATRO.BLDConfigurator.AppMain
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ELLATRO.BLDConfigurator.AppMain.Properties;
    using ELLATRO.BLDConfigurator.Common;
    using ELLATRO.WinControl;

    public partial class MainForm
    {
        /// <summary>
        /// Creates the window's controls and joins each to its handler. The captions come from the
        /// language files, looked up by each control's name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolBar = new ToolStrip();
            this.openButton = new ToolStripButton();
            this.saveToolButton = new ToolStripButton();
            this.printButton = new ToolStripButton();
            this.separator1 = new ToolStripSeparator();
            this.reconnectToolButton = new ToolStripButton();
            this.resetToolButton = new ToolStripButton();
            this.alarmHistoryToolButton = new ToolStripButton();
            this.scriptToolButton = new ToolStripButton();
            this.separator2 = new ToolStripSeparator();
            this.languageSplitButton = new ToolStripSplitButton();
            this.englishMenuItem = new ToolStripMenuItem();
            this.chineseMenuItem = new ToolStripMenuItem();
            this.aboutToolButton = new ToolStripButton();
            this.driveInfoGroup = new GroupBox();
            this.brandLogo = new PictureBox();
            this.diagramImage = new PictureBox();
            this.infoLabel = new Label();
            this.deviceComboBox = new ComboBox();
            this.versionCaption = new Label();
            this.driveVersionBox = new TextBox();
            this.baudRateGroup = new GroupBox();
            this.baudRateLabel = new Label();
            this.baudRateComboBox = new ComboBox();
            this.commLabel = new Label();
            this.rs485GroupCombo = new ComboBox();
            this.addressLabel = new Label();
            this.rs485AddressComboBox = new ComboBox();
            this.readButton = new Button();
            this.writeButton = new Button();
            this.autoTuneButton = new Button();
            this.servoOnButton = new Button();
            this.servoOffButton = new Button();
            this.stopButton = new Button();
            this.driveStatusGroup = new GroupBox();
            this.driveStatusList = new StatusList();
            this.statusGroup = new GroupBox();
            this.alarmStatusList = new StatusList();
            this.statusListGroup = new GroupBox();
            this.inputStatusList = new StatusList();
            this.outStatusLabel = new Label();
            this.outStatusList = new StatusList();
            this.communicationSettings = new CommunicationSettingsEx();
            this.mainTabs = new TabControl();
            this.basicTab = new TabPage();
            this.advancedTab = new TabPage();
            this.motorGroup = new GroupBox();
            this.catalogueMotorRadio = new RadioButton();
            this.motorNameCombo = new ComboBox();
            this.customNameRadio = new RadioButton();
            this.motorNameBox = new TextBox();
            this.portGroup = new GroupBox();
            this.polesLabel = new Label();
            this.poleCountBox = new MyNumericUpDown();
            this.currentLabel = new Label();
            this.motorRatedCurrentBox = new MyNumericUpDown();
            this.torqueLabel = new Label();
            this.motorMaxCurrentBox = new MyNumericUpDown();
            this.ratedSpeedLabel = new Label();
            this.motorRatedSpeedEditor = new VelocityEditor();
            this.peakSpeedLabel = new Label();
            this.motorMaxSpeedEditor = new VelocityEditor();
            this.stepLabel = new Label();
            this.windWiringBox = new MyNumericUpDown();
            this.loopDelayLabel = new Label();
            this.fluxWeakeningCurrentBox = new MyNumericUpDown();
            this.loopLimitLabel = new Label();
            this.fluxWeakeningGainBox = new MyNumericUpDown();
            this.loopGainLabel = new Label();
            this.fluxWeakeningIntegralGainBox = new MyNumericUpDown();
            this.limitGroup = new GroupBox();
            this.minLimitLabel = new Label();
            this.maxCurrentBox = new MyNumericUpDown();
            this.maxLimitLabel = new Label();
            this.peakCurrentBox = new MyNumericUpDown();
            this.modeGroup = new GroupBox();
            this.controlModeCaption = new Label();
            this.controlModeList = new RadioButtonList();
            this.noteLabel = new Label();
            this.currentLoopList = new RadioButtonList();
            this.sCurveLabel = new Label();
            this.waveSpeedList = new RadioButtonList();
            this.directionGroup = new GroupBox();
            this.normalDirectionRadio = new RadioButton();
            this.reverseDirectionRadio = new RadioButton();
            this.alarmGroup = new GroupBox();
            this.alarmLabel = new Label();
            this.analogVelocityScaleEditor = new VelocityEditor();
            this.homeOffsetLabel = new Label();
            this.analogVelocityOffsetBox = new MyNumericUpDown();
            this.backlashLabel = new Label();
            this.analogVelocityDeadbandBox = new MyNumericUpDown();
            this.filterLabel = new Label();
            this.analogFilterFrequencyBox = new MyNumericUpDown();
            this.speedGroup = new GroupBox();
            this.speedLabel = new Label();
            this.jogVelocityEditor = new VelocityEditor();
            this.rampLabel = new Label();
            this.maxAccelEditor = new AccelerationEditor();
            this.decelLabel = new Label();
            this.jogAccelEditor = new AccelerationEditor();
            this.jerkLabel = new Label();
            this.jogDecelEditor = new AccelerationEditor();
            this.nominalSpeedLabel = new Label();
            this.velocityErrorRangeEditor = new VelocityEditor();
            this.advancedGroup = new GroupBox();
            this.kdLabel = new Label();
            this.velocitySetting1Editor = new VelocityEditor();
            this.gainLabel = new Label();
            this.velocitySetting2Editor = new VelocityEditor();
            this.inertiaLabel = new Label();
            this.velocitySetting3Editor = new VelocityEditor();
            this.dampingLabel = new Label();
            this.velocitySetting4Editor = new VelocityEditor();
            this.timeLabel = new Label();
            this.velocitySetting5Editor = new VelocityEditor();
            this.countLabel = new Label();
            this.velocitySetting6Editor = new VelocityEditor();
            this.resolutionLabel = new Label();
            this.velocitySetting7Editor = new VelocityEditor();
            this.targetPosLabel = new Label();
            this.velocitySetting8Editor = new VelocityEditor();
            this.inputTabs = new TabControl();
            this.inputTab = new TabPage();
            this.outputTab = new TabPage();
            this.input1Label = new Label();
            this.input1Settings = new InputSettings();
            this.input2Label = new Label();
            this.input2Settings = new InputSettings();
            this.input3Label = new Label();
            this.input3Settings = new InputSettings();
            this.input4Label = new Label();
            this.input4Settings = new InputSettings();
            this.input5Label = new Label();
            this.input5Settings = new InputSettings();
            this.input6Label = new Label();
            this.input6Settings = new InputSettings();
            this.input7Label = new Label();
            this.input7Settings = new InputSettings();
            this.input8Label = new Label();
            this.input8Settings = new InputSettings();
            this.tachGroup = new GroupBox();
            this.outputLabel = new Label();
            this.firstOutputSettings = new OutputSettings();
            this.tachLabel = new Label();
            this.secondOutputSettings = new OutputSettings();
            this.polarityLabel = new Label();
            this.outputPolarityList = new RadioButtonList();
            this.pulseGroup = new GroupBox();
            this.canOpenNodeIdBox = new MyNumericUpDown();
            this.hexCheck = new CheckBox();
            this.commGroup = new GroupBox();
            this.canOpenBaudRateCombo = new ComboBox();
            this.encoderGroup = new GroupBox();
            this.encoderLabel1 = new Label();
            this.hallAngleCw1Box = new MyNumericUpDown();
            this.hallAngleCw2Box = new MyNumericUpDown();
            this.hallAngleCw3Box = new MyNumericUpDown();
            this.hallAngleCw4Box = new MyNumericUpDown();
            this.hallAngleCw5Box = new MyNumericUpDown();
            this.hallAngleCw6Box = new MyNumericUpDown();
            this.encoderLabel2 = new Label();
            this.hallAngleCcw1Box = new MyNumericUpDown();
            this.hallAngleCcw2Box = new MyNumericUpDown();
            this.hallAngleCcw3Box = new MyNumericUpDown();
            this.hallAngleCcw4Box = new MyNumericUpDown();
            this.hallAngleCcw5Box = new MyNumericUpDown();
            this.hallAngleCcw6Box = new MyNumericUpDown();
            this.encoderLabel3 = new Label();
            this.hallSector1Box = new MyNumericUpDown();
            this.hallSector2Box = new MyNumericUpDown();
            this.hallSector3Box = new MyNumericUpDown();
            this.hallSector4Box = new MyNumericUpDown();
            this.hallSector5Box = new MyNumericUpDown();
            this.hallSector6Box = new MyNumericUpDown();
            this.tuningGroup = new GroupBox();
            this.gainTrackLabel = new Label();
            this.currentGainBar = new NumericTrackBar();
            this.inertiaTrackLabel = new Label();
            this.currentIntegralGainBar = new NumericTrackBar();
            this.speedTrackLabel = new Label();
            this.velocityModeGainBar = new NumericTrackBar();
            this.torqueTrackLabel = new Label();
            this.velocityModeIntegralGainBar = new NumericTrackBar();
            this.currentTrackLabel = new Label();
            this.velocityFeedforwardBar = new NumericTrackBar();
            this.kpLabel = new Label();
            this.currentClippingGainBar = new NumericTrackBar();
            this.filterTrackLabel = new Label();
            this.currentFilterFrequencyBar = new NumericTrackBar();
            this.kiLabel = new Label();
            this.currentFilterGainBar = new NumericTrackBar();
            this.terminalGroup = new GroupBox();
            this.sclTerminal = new SCLTerminal();
            this.scriptGroup = new GroupBox();
            this.sclScript = new SCLScript();
            this.progressBar = new XpProgressBar();
            this.servoOnImages = new ImageList(this.components);
            this.largeIcons = new ImageList(this.components);
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.languageSplitButton.DropDownItems.AddRange(new ToolStripItem[] { this.englishMenuItem, this.chineseMenuItem });
            this.toolBar.Items.AddRange(new ToolStripItem[] { this.openButton, this.saveToolButton, this.printButton, this.separator1, this.reconnectToolButton, this.resetToolButton, this.alarmHistoryToolButton, this.scriptToolButton, this.separator2, this.languageSplitButton, this.aboutToolButton });
            this.toolBar.Name = nameof(this.toolBar);
            this.openButton.Name = nameof(this.openButton);
            this.saveToolButton.Name = nameof(this.saveToolButton);
            this.printButton.Name = nameof(this.printButton);
            this.reconnectToolButton.Name = nameof(this.reconnectToolButton);
            this.resetToolButton.Name = nameof(this.resetToolButton);
            this.alarmHistoryToolButton.Name = nameof(this.alarmHistoryToolButton);
            this.scriptToolButton.Name = nameof(this.scriptToolButton);
            this.languageSplitButton.Name = nameof(this.languageSplitButton);
            this.englishMenuItem.Name = nameof(this.englishMenuItem);
            this.chineseMenuItem.Name = nameof(this.chineseMenuItem);
            this.aboutToolButton.Name = nameof(this.aboutToolButton);
            this.languageSplitButton.ButtonClick += (sender, e) => this.languageSplitButton.ShowDropDown();
            this.openButton.Click += new EventHandler(this.tsbtn_OpenFile_Click);
            this.saveToolButton.Click += new EventHandler(this.OnSaveConfigClick);
            this.printButton.Click += new EventHandler(this.OnPrintRequested);
            this.reconnectToolButton.Click += new EventHandler(this.OnReconnect);
            this.resetToolButton.Click += new EventHandler(this.OnResetClick);
            this.alarmHistoryToolButton.Click += new EventHandler(this.ShowAlarmHistory);
            this.scriptToolButton.Click += new EventHandler(this.OpenScriptForm);
            this.englishMenuItem.Click += new EventHandler(this.SelectFirstLanguage);
            this.chineseMenuItem.Click += new EventHandler(this.SelectSecondLanguage);
            this.aboutToolButton.Click += new EventHandler(this.ShowAboutDialog);
            // 
            // drive, its link and its commands
            // 
            Place(this, this.driveInfoGroup, nameof(this.driveInfoGroup), 6, 30, 300, 118);
            Place(this.driveInfoGroup, this.brandLogo, nameof(this.brandLogo), 10, 20, 40, 40);
            Place(this.driveInfoGroup, this.infoLabel, nameof(this.infoLabel), 58, 18, 232, 17);
            Place(this.driveInfoGroup, this.deviceComboBox, nameof(this.deviceComboBox), 58, 36, 232, 23);
            Place(this.driveInfoGroup, this.versionCaption, nameof(this.versionCaption), 58, 66, 110, 17);
            Place(this.driveInfoGroup, this.driveVersionBox, nameof(this.driveVersionBox), 58, 84, 110, 23);
            Place(this.driveInfoGroup, this.diagramImage, nameof(this.diagramImage), 180, 64, 110, 46);
            this.brandLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.diagramImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.deviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.deviceComboBox.SelectedIndexChanged += new EventHandler(this.OnDriveSelected);
            this.driveVersionBox.ReadOnly = true;
            Place(this, this.baudRateGroup, nameof(this.baudRateGroup), 6, 152, 300, 108);
            AddRow(this.baudRateGroup, 0, this.baudRateLabel, nameof(this.baudRateLabel), 130, this.baudRateComboBox, nameof(this.baudRateComboBox), 150);
            AddRow(this.baudRateGroup, 1, this.commLabel, nameof(this.commLabel), 130, this.rs485GroupCombo, nameof(this.rs485GroupCombo), 150);
            AddRow(this.baudRateGroup, 2, this.addressLabel, nameof(this.addressLabel), 130, this.rs485AddressComboBox, nameof(this.rs485AddressComboBox), 150);
            this.baudRateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.rs485GroupCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.rs485AddressComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Place(this, this.readButton, nameof(this.readButton), 6, 266, 96, 36);
            Place(this, this.writeButton, nameof(this.writeButton), 108, 266, 96, 36);
            Place(this, this.autoTuneButton, nameof(this.autoTuneButton), 210, 266, 96, 36);
            Place(this, this.servoOnButton, nameof(this.servoOnButton), 6, 306, 96, 36);
            Place(this, this.servoOffButton, nameof(this.servoOffButton), 108, 306, 96, 36);
            Place(this, this.stopButton, nameof(this.stopButton), 210, 306, 96, 36);
            this.servoOnButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.servoOffButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.readButton.Click += new EventHandler(this.ReadParameters);
            this.writeButton.Click += new EventHandler(this.WriteConfig);
            this.autoTuneButton.Click += new EventHandler(this.RunTestSequence);
            this.servoOnButton.Click += new EventHandler(this.OnServoOnClick);
            this.servoOffButton.Click += new EventHandler(this.OnServoOffClick);
            this.stopButton.Click += new EventHandler(this.OnStopCommandClick);
            this.servoOnImages.Images.AddRange(new Image[] { Resources.PlayGreen, Resources.PlayGray });
            this.largeIcons.Images.AddRange(new Image[] { Resources.PauseGreen, Resources.PauseGray });
            // 
            // status lights
            // 
            Place(this, this.driveStatusGroup, nameof(this.driveStatusGroup), 6, 348, 300, 90);
            Place(this.driveStatusGroup, this.driveStatusList, nameof(this.driveStatusList), 8, 18, 284, 66);
            Place(this, this.statusGroup, nameof(this.statusGroup), 6, 442, 300, 156);
            Place(this.statusGroup, this.alarmStatusList, nameof(this.alarmStatusList), 8, 18, 284, 132);
            Place(this, this.statusListGroup, nameof(this.statusListGroup), 6, 602, 300, 160);
            Place(this.statusListGroup, this.inputStatusList, nameof(this.inputStatusList), 8, 18, 284, 88);
            Place(this.statusListGroup, this.outStatusLabel, nameof(this.outStatusLabel), 8, 110, 284, 17);
            Place(this.statusListGroup, this.outStatusList, nameof(this.outStatusList), 8, 130, 284, 24);
            // 
            // communicationSettings, the tabs, the terminal and the script
            // 
            Place(this, this.communicationSettings, nameof(this.communicationSettings), 312, 30, 922, 30);
            Place(this, this.mainTabs, nameof(this.mainTabs), 312, 62, 922, 500);
            this.mainTabs.TabPages.AddRange(new TabPage[] { this.basicTab, this.advancedTab });
            this.basicTab.Name = nameof(this.basicTab);
            this.advancedTab.Name = nameof(this.advancedTab);
            Place(this, this.terminalGroup, nameof(this.terminalGroup), 312, 566, 460, 196);
            Place(this.terminalGroup, this.sclTerminal, nameof(this.sclTerminal), 8, 18, 444, 172);
            Place(this, this.scriptGroup, nameof(this.scriptGroup), 778, 566, 456, 196);
            Place(this.scriptGroup, this.sclScript, nameof(this.sclScript), 8, 18, 440, 172);
            Place(this, this.progressBar, nameof(this.progressBar), 6, 768, 1228, 18);
            this.sclTerminal.CommandKeyDown += new KeyEventHandler(this.OnCommandKeyDown);
            this.sclScript.RunClick += new EventHandler(this.OnRunScriptClick);
            // 
            // basicTab: the motor, its data and limits, the control mode, the speeds and the
            // analogue input
            // 
            Place(this.basicTab, this.motorGroup, nameof(this.motorGroup), 6, 6, 300, 80);
            Place(this.motorGroup, this.catalogueMotorRadio, nameof(this.catalogueMotorRadio), 10, 20, 128, 22);
            Place(this.motorGroup, this.motorNameCombo, nameof(this.motorNameCombo), 140, 19, 150, 23);
            Place(this.motorGroup, this.customNameRadio, nameof(this.customNameRadio), 10, 48, 128, 22);
            Place(this.motorGroup, this.motorNameBox, nameof(this.motorNameBox), 140, 47, 150, 23);
            this.catalogueMotorRadio.Checked = true;
            this.motorNameCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.motorNameBox.Enabled = false;
            this.catalogueMotorRadio.CheckedChanged += new EventHandler(this.OnMotorSourceChanged);
            this.motorNameCombo.SelectedIndexChanged += new EventHandler(this.OnMotorSelected);
            Place(this.basicTab, this.portGroup, nameof(this.portGroup), 6, 90, 300, 270);
            AddRow(this.portGroup, 0, this.polesLabel, nameof(this.polesLabel), 160, this.poleCountBox, nameof(this.poleCountBox), 120);
            AddRow(this.portGroup, 1, this.currentLabel, nameof(this.currentLabel), 160, this.motorRatedCurrentBox, nameof(this.motorRatedCurrentBox), 120);
            AddRow(this.portGroup, 2, this.torqueLabel, nameof(this.torqueLabel), 160, this.motorMaxCurrentBox, nameof(this.motorMaxCurrentBox), 120);
            AddRow(this.portGroup, 3, this.ratedSpeedLabel, nameof(this.ratedSpeedLabel), 160, this.motorRatedSpeedEditor, nameof(this.motorRatedSpeedEditor), 120);
            AddRow(this.portGroup, 4, this.peakSpeedLabel, nameof(this.peakSpeedLabel), 160, this.motorMaxSpeedEditor, nameof(this.motorMaxSpeedEditor), 120);
            AddRow(this.portGroup, 5, this.stepLabel, nameof(this.stepLabel), 160, this.windWiringBox, nameof(this.windWiringBox), 120);
            AddRow(this.portGroup, 6, this.loopDelayLabel, nameof(this.loopDelayLabel), 160, this.fluxWeakeningCurrentBox, nameof(this.fluxWeakeningCurrentBox), 120);
            AddRow(this.portGroup, 7, this.loopLimitLabel, nameof(this.loopLimitLabel), 160, this.fluxWeakeningGainBox, nameof(this.fluxWeakeningGainBox), 120);
            AddRow(this.portGroup, 8, this.loopGainLabel, nameof(this.loopGainLabel), 160, this.fluxWeakeningIntegralGainBox, nameof(this.fluxWeakeningIntegralGainBox), 120);
            this.portGroup.Enabled = false;
            this.poleCountBox.DecimalPlaces = 0;
            this.poleCountBox.Maximum = 7;
            this.motorRatedCurrentBox.Maximum = AppConst.Bld10MaxCurrent * 2;
            this.motorMaxCurrentBox.Maximum = AppConst.Bld10MaxCurrent * 2;
            this.windWiringBox.DecimalPlaces = 0;
            this.windWiringBox.Maximum = 255;
            this.fluxWeakeningCurrentBox.DecimalPlaces = 0;
            this.fluxWeakeningCurrentBox.Maximum = short.MaxValue;
            this.fluxWeakeningGainBox.DecimalPlaces = 0;
            this.fluxWeakeningGainBox.Maximum = short.MaxValue;
            this.fluxWeakeningIntegralGainBox.DecimalPlaces = 0;
            this.fluxWeakeningIntegralGainBox.Maximum = short.MaxValue;
            this.poleCountBox.ValueChanged += new EventHandler(this.OnPoleCountChanged);
            this.motorRatedCurrentBox.ValueChanged += new EventHandler(this.OnCurrentLimitChanged);
            this.motorMaxCurrentBox.ValueChanged += new EventHandler(this.OnPrimaryLimitChanged);
            this.motorRatedSpeedEditor.ValueChanged += new EventHandler(this.OnMaxVelocityChanged);
            this.motorMaxSpeedEditor.ValueChanged += new EventHandler(this.OnSpeedAtMaxCurrentChanged);
            Place(this.basicTab, this.limitGroup, nameof(this.limitGroup), 6, 364, 300, 76);
            AddRow(this.limitGroup, 0, this.minLimitLabel, nameof(this.minLimitLabel), 160, this.maxCurrentBox, nameof(this.maxCurrentBox), 120);
            AddRow(this.limitGroup, 1, this.maxLimitLabel, nameof(this.maxLimitLabel), 160, this.peakCurrentBox, nameof(this.peakCurrentBox), 120);
            this.maxCurrentBox.Maximum = AppConst.Bld10MaxCurrent;
            this.peakCurrentBox.Maximum = AppConst.Bld10MaxCurrent * 2;
            this.maxCurrentBox.ValueChanged += new EventHandler(this.OnRatedCurrentChanged);
            this.peakCurrentBox.ValueChanged += new EventHandler(this.OnRatedCurrentTwiceChanged);
            Place(this.basicTab, this.modeGroup, nameof(this.modeGroup), 312, 6, 290, 250);
            Place(this.modeGroup, this.controlModeCaption, nameof(this.controlModeCaption), 10, 18, 270, 17);
            Place(this.modeGroup, this.controlModeList, nameof(this.controlModeList), 10, 36, 270, 96);
            Place(this.modeGroup, this.noteLabel, nameof(this.noteLabel), 10, 136, 270, 17);
            Place(this.modeGroup, this.currentLoopList, nameof(this.currentLoopList), 10, 154, 270, 44);
            Place(this.modeGroup, this.sCurveLabel, nameof(this.sCurveLabel), 10, 200, 270, 17);
            Place(this.modeGroup, this.waveSpeedList, nameof(this.waveSpeedList), 10, 218, 270, 26);
            this.controlModeList.SelectedIndexChanged += new EventHandler(this.OnControlModeChanged);
            Place(this.basicTab, this.directionGroup, nameof(this.directionGroup), 312, 260, 290, 72);
            Place(this.directionGroup, this.normalDirectionRadio, nameof(this.normalDirectionRadio), 10, 20, 270, 22);
            Place(this.directionGroup, this.reverseDirectionRadio, nameof(this.reverseDirectionRadio), 10, 44, 270, 22);
            this.normalDirectionRadio.Checked = true;
            this.normalDirectionRadio.CheckedChanged += new EventHandler(this.SendEnableCommand);
            Place(this.basicTab, this.alarmGroup, nameof(this.alarmGroup), 312, 336, 290, 130);
            AddRow(this.alarmGroup, 0, this.alarmLabel, nameof(this.alarmLabel), 150, this.analogVelocityScaleEditor, nameof(this.analogVelocityScaleEditor), 120);
            AddRow(this.alarmGroup, 1, this.homeOffsetLabel, nameof(this.homeOffsetLabel), 150, this.analogVelocityOffsetBox, nameof(this.analogVelocityOffsetBox), 120);
            AddRow(this.alarmGroup, 2, this.backlashLabel, nameof(this.backlashLabel), 150, this.analogVelocityDeadbandBox, nameof(this.analogVelocityDeadbandBox), 120);
            AddRow(this.alarmGroup, 3, this.filterLabel, nameof(this.filterLabel), 150, this.analogFilterFrequencyBox, nameof(this.analogFilterFrequencyBox), 120);
            this.analogVelocityOffsetBox.Maximum = 10;
            this.analogVelocityDeadbandBox.Maximum = 10;
            this.analogFilterFrequencyBox.DecimalPlaces = 0;
            this.analogFilterFrequencyBox.Maximum = 2000;
            Place(this.basicTab, this.speedGroup, nameof(this.speedGroup), 608, 6, 300, 160);
            AddRow(this.speedGroup, 0, this.speedLabel, nameof(this.speedLabel), 160, this.jogVelocityEditor, nameof(this.jogVelocityEditor), 120);
            AddRow(this.speedGroup, 1, this.rampLabel, nameof(this.rampLabel), 160, this.maxAccelEditor, nameof(this.maxAccelEditor), 120);
            AddRow(this.speedGroup, 2, this.decelLabel, nameof(this.decelLabel), 160, this.jogAccelEditor, nameof(this.jogAccelEditor), 120);
            AddRow(this.speedGroup, 3, this.jerkLabel, nameof(this.jerkLabel), 160, this.jogDecelEditor, nameof(this.jogDecelEditor), 120);
            AddRow(this.speedGroup, 4, this.nominalSpeedLabel, nameof(this.nominalSpeedLabel), 160, this.velocityErrorRangeEditor, nameof(this.velocityErrorRangeEditor), 120);
            Place(this.basicTab, this.advancedGroup, nameof(this.advancedGroup), 608, 170, 300, 242);
            AddRow(this.advancedGroup, 0, this.kdLabel, nameof(this.kdLabel), 160, this.velocitySetting1Editor, nameof(this.velocitySetting1Editor), 120);
            AddRow(this.advancedGroup, 1, this.gainLabel, nameof(this.gainLabel), 160, this.velocitySetting2Editor, nameof(this.velocitySetting2Editor), 120);
            AddRow(this.advancedGroup, 2, this.inertiaLabel, nameof(this.inertiaLabel), 160, this.velocitySetting3Editor, nameof(this.velocitySetting3Editor), 120);
            AddRow(this.advancedGroup, 3, this.dampingLabel, nameof(this.dampingLabel), 160, this.velocitySetting4Editor, nameof(this.velocitySetting4Editor), 120);
            AddRow(this.advancedGroup, 4, this.timeLabel, nameof(this.timeLabel), 160, this.velocitySetting5Editor, nameof(this.velocitySetting5Editor), 120);
            AddRow(this.advancedGroup, 5, this.countLabel, nameof(this.countLabel), 160, this.velocitySetting6Editor, nameof(this.velocitySetting6Editor), 120);
            AddRow(this.advancedGroup, 6, this.resolutionLabel, nameof(this.resolutionLabel), 160, this.velocitySetting7Editor, nameof(this.velocitySetting7Editor), 120);
            AddRow(this.advancedGroup, 7, this.targetPosLabel, nameof(this.targetPosLabel), 160, this.velocitySetting8Editor, nameof(this.velocitySetting8Editor), 120);
            // 
            // advancedTab: the inputs and outputs, CANopen, the hall sensors and the tuning gains
            // 
            Place(this.advancedTab, this.inputTabs, nameof(this.inputTabs), 6, 6, 440, 290);
            this.inputTabs.TabPages.AddRange(new TabPage[] { this.inputTab, this.outputTab });
            this.inputTab.Name = nameof(this.inputTab);
            this.outputTab.Name = nameof(this.outputTab);
            AddRow(this.inputTab, 0, this.input1Label, nameof(this.input1Label), 140, this.input1Settings, nameof(this.input1Settings), 270);
            AddRow(this.inputTab, 1, this.input2Label, nameof(this.input2Label), 140, this.input2Settings, nameof(this.input2Settings), 270);
            AddRow(this.inputTab, 2, this.input3Label, nameof(this.input3Label), 140, this.input3Settings, nameof(this.input3Settings), 270);
            AddRow(this.inputTab, 3, this.input4Label, nameof(this.input4Label), 140, this.input4Settings, nameof(this.input4Settings), 270);
            AddRow(this.inputTab, 4, this.input5Label, nameof(this.input5Label), 140, this.input5Settings, nameof(this.input5Settings), 270);
            AddRow(this.inputTab, 5, this.input6Label, nameof(this.input6Label), 140, this.input6Settings, nameof(this.input6Settings), 270);
            AddRow(this.inputTab, 6, this.input7Label, nameof(this.input7Label), 140, this.input7Settings, nameof(this.input7Settings), 270);
            AddRow(this.inputTab, 7, this.input8Label, nameof(this.input8Label), 140, this.input8Settings, nameof(this.input8Settings), 270);
            Place(this.outputTab, this.tachGroup, nameof(this.tachGroup), 6, 6, 420, 200);
            Place(this.tachGroup, this.outputLabel, nameof(this.outputLabel), 10, 20, 400, 17);
            Place(this.tachGroup, this.firstOutputSettings, nameof(this.firstOutputSettings), 10, 38, 400, 23);
            Place(this.tachGroup, this.tachLabel, nameof(this.tachLabel), 10, 68, 400, 17);
            Place(this.tachGroup, this.secondOutputSettings, nameof(this.secondOutputSettings), 10, 86, 400, 23);
            Place(this.tachGroup, this.polarityLabel, nameof(this.polarityLabel), 10, 118, 400, 17);
            Place(this.tachGroup, this.outputPolarityList, nameof(this.outputPolarityList), 10, 136, 400, 48);
            this.firstOutputSettings.OutputOptionChanged += new EventHandler(this.OnOutputOptionChanged);
            this.secondOutputSettings.OutputOptionChanged += new EventHandler(this.OnOutputOptionChanged);
            this.firstOutputSettings.TachOutOptionChanged += new EventHandler(this.OnFirstTachOutChanged);
            this.secondOutputSettings.TachOutOptionChanged += new EventHandler(this.OnSecondTachOutChanged);
            Place(this.advancedTab, this.pulseGroup, nameof(this.pulseGroup), 6, 300, 216, 56);
            Place(this.pulseGroup, this.canOpenNodeIdBox, nameof(this.canOpenNodeIdBox), 10, 22, 110, 23);
            Place(this.pulseGroup, this.hexCheck, nameof(this.hexCheck), 128, 22, 80, 22);
            this.canOpenNodeIdBox.DecimalPlaces = 0;
            this.canOpenNodeIdBox.Maximum = 127;
            this.hexCheck.CheckedChanged += new EventHandler(this.OnHexCheckChanged);
            Place(this.advancedTab, this.commGroup, nameof(this.commGroup), 230, 300, 216, 56);
            Place(this.commGroup, this.canOpenBaudRateCombo, nameof(this.canOpenBaudRateCombo), 10, 22, 196, 23);
            this.canOpenBaudRateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            Place(this.advancedTab, this.encoderGroup, nameof(this.encoderGroup), 452, 6, 456, 112);
            MyNumericUpDown[][] hallBoxes =
            {
                new[] { this.hallAngleCw1Box, this.hallAngleCw2Box, this.hallAngleCw3Box, this.hallAngleCw4Box, this.hallAngleCw5Box, this.hallAngleCw6Box },
                new[] { this.hallAngleCcw1Box, this.hallAngleCcw2Box, this.hallAngleCcw3Box, this.hallAngleCcw4Box, this.hallAngleCcw5Box, this.hallAngleCcw6Box },
                new[] { this.hallSector1Box, this.hallSector2Box, this.hallSector3Box, this.hallSector4Box, this.hallSector5Box, this.hallSector6Box }
            };
            string[][] hallNames =
            {
                new[] { nameof(this.hallAngleCw1Box), nameof(this.hallAngleCw2Box), nameof(this.hallAngleCw3Box), nameof(this.hallAngleCw4Box), nameof(this.hallAngleCw5Box), nameof(this.hallAngleCw6Box) },
                new[] { nameof(this.hallAngleCcw1Box), nameof(this.hallAngleCcw2Box), nameof(this.hallAngleCcw3Box), nameof(this.hallAngleCcw4Box), nameof(this.hallAngleCcw5Box), nameof(this.hallAngleCcw6Box) },
                new[] { nameof(this.hallSector1Box), nameof(this.hallSector2Box), nameof(this.hallSector3Box), nameof(this.hallSector4Box), nameof(this.hallSector5Box), nameof(this.hallSector6Box) }
            };
            Label[] hallLabels = { this.encoderLabel1, this.encoderLabel2, this.encoderLabel3 };
            for (int row = 0; row < 3; row++)
            {
                Place(this.encoderGroup, hallLabels[row], "encoderLabel" + (row + 1), 10, 24 + row * 27, 120, 17);
                for (int column = 0; column < 6; column++)
                {
                    Place(this.encoderGroup, hallBoxes[row][column], hallNames[row][column], 134 + column * 52, 21 + row * 27, 50, 23);
                    hallBoxes[row][column].DecimalPlaces = 0;
                    hallBoxes[row][column].Maximum = row < 2 ? 1023 : 7;
                }
            }
            Place(this.advancedTab, this.tuningGroup, nameof(this.tuningGroup), 452, 122, 456, 250);
            AddRow(this.tuningGroup, 0, this.gainTrackLabel, nameof(this.gainTrackLabel), 180, this.currentGainBar, nameof(this.currentGainBar), 250);
            AddRow(this.tuningGroup, 1, this.inertiaTrackLabel, nameof(this.inertiaTrackLabel), 180, this.currentIntegralGainBar, nameof(this.currentIntegralGainBar), 250);
            AddRow(this.tuningGroup, 2, this.speedTrackLabel, nameof(this.speedTrackLabel), 180, this.velocityModeGainBar, nameof(this.velocityModeGainBar), 250);
            AddRow(this.tuningGroup, 3, this.torqueTrackLabel, nameof(this.torqueTrackLabel), 180, this.velocityModeIntegralGainBar, nameof(this.velocityModeIntegralGainBar), 250);
            AddRow(this.tuningGroup, 4, this.currentTrackLabel, nameof(this.currentTrackLabel), 180, this.velocityFeedforwardBar, nameof(this.velocityFeedforwardBar), 250);
            AddRow(this.tuningGroup, 5, this.kpLabel, nameof(this.kpLabel), 180, this.currentClippingGainBar, nameof(this.currentClippingGainBar), 250);
            AddRow(this.tuningGroup, 6, this.filterTrackLabel, nameof(this.filterTrackLabel), 180, this.currentFilterFrequencyBar, nameof(this.currentFilterFrequencyBar), 250);
            AddRow(this.tuningGroup, 7, this.kiLabel, nameof(this.kiLabel), 180, this.currentFilterGainBar, nameof(this.currentFilterGainBar), 250);
            this.tuningGroup.Visible = false;
            // 
            // pollTimer, printDocument
            // 
            this.pollTimer.Interval = 1000;
            this.pollTimer.Tick += new EventHandler(this.OnPollTimerTick);
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintReportPage);
            // 
            // MainForm
            // 
            this.ClientSize = new Size(1240, 792);
            this.Controls.Add(this.toolBar);
            this.Name = nameof(MainForm);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.OnFormLoad);
            this.FormClosing += new FormClosingEventHandler(this.ConfirmExit);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static void Place(Control parent, Control control, string name, int x, int y, int width, int height)
        {
            control.Name = name;
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
        }

        /// <summary>
        /// One row of a group: the caption on the left, the value it names on its right.
        /// </summary>
        private static void AddRow(Control parent, int row, Label label, string labelName, int labelWidth, Control value, string valueName, int valueWidth)
        {
            Place(parent, label, labelName, 10, 24 + row * 27, labelWidth, 17);
            Place(parent, value, valueName, 14 + labelWidth, 21 + row * 27, valueWidth, 23);
        }

        /// <summary>
        /// Opens the drive's fault history over the window's link.
        /// </summary>
        private void ShowAlarmHistory(object sender, EventArgs e)
        {
            AlarmHistory form = new AlarmHistory(this.communication);
            form.EnumAlarmDescription = typeof(AppEnum.AlarmCode);
            form.ShowDialog(this);
        }
    }
}
