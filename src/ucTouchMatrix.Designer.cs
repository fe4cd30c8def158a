using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls.UI.Docking;

namespace RenveLix;

public partial class ucTouchMatrix : UserControl
{
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.
	//Do not modify it using the code editor.
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		containerTouch = new Telerik.WinControls.UI.RadSplitContainer();
		spLeft = new Telerik.WinControls.UI.SplitPanel();
		flpLeft = new System.Windows.Forms.FlowLayoutPanel();
		flpNotes = new System.Windows.Forms.FlowLayoutPanel();
		lbNotes = new System.Windows.Forms.Label();
		tbNotes = new Telerik.WinControls.UI.RadTextBoxControl();
		flpSettings = new System.Windows.Forms.FlowLayoutPanel();
		label2 = new System.Windows.Forms.Label();
		flpTouchMatrixOptions = new System.Windows.Forms.FlowLayoutPanel();
		label1 = new System.Windows.Forms.Label();
		nudMessageSyncChannel = new System.Windows.Forms.NumericUpDown();
		rbMatrixModeNormal = new System.Windows.Forms.RadioButton();
		rbMatrixModeSlave = new System.Windows.Forms.RadioButton();
		rbMatrixModeMatrix = new System.Windows.Forms.RadioButton();
		lblJBTargetDisplay = new System.Windows.Forms.Label();
		nudTargetDisplay = new System.Windows.Forms.NumericUpDown();
		flpDisplayOrientation = new System.Windows.Forms.FlowLayoutPanel();
		lblTouchDisplayOrient = new System.Windows.Forms.Label();
		rbOrientation1 = new System.Windows.Forms.RadioButton();
		rbOrientation2 = new System.Windows.Forms.RadioButton();
		rbOrientation0 = new System.Windows.Forms.RadioButton();
		flpAdvSettings = new System.Windows.Forms.FlowLayoutPanel();
		lbAdvSettings = new System.Windows.Forms.Label();
		gbAdvanced = new System.Windows.Forms.GroupBox();
		flpTouchAdvancedOptions = new System.Windows.Forms.FlowLayoutPanel();
		lblTouchMessageID = new System.Windows.Forms.Label();
		tbVersion = new System.Windows.Forms.TextBox();
		lblTouchSecurity = new System.Windows.Forms.Label();
		nudCode = new System.Windows.Forms.NumericUpDown();
		lblTouchBeepInterval = new System.Windows.Forms.Label();
		nudBeep = new System.Windows.Forms.NumericUpDown();
		lblTouchBeepInterval2 = new System.Windows.Forms.Label();
		lblTouchControllerBright = new System.Windows.Forms.Label();
		nudBright = new System.Windows.Forms.NumericUpDown();
		lblDayBright = new System.Windows.Forms.Label();
		nudDayBright = new System.Windows.Forms.NumericUpDown();
		lblNightBright = new System.Windows.Forms.Label();
		nudNightBright = new System.Windows.Forms.NumericUpDown();
		lblBootHold = new System.Windows.Forms.Label();
		nudBootHold = new System.Windows.Forms.NumericUpDown();
		lblBootUnits = new System.Windows.Forms.Label();
		lblBootImage = new System.Windows.Forms.Label();
		btLoadPic = new System.Windows.Forms.Button();
		lblVoltageAddr = new System.Windows.Forms.Label();
		nudTouchVoltageSourceAddr = new System.Windows.Forms.NumericUpDown();
		nudTouchVoltageBitOffset = new System.Windows.Forms.NumericUpDown();
		lblVoltageBit = new System.Windows.Forms.Label();
		Label40 = new System.Windows.Forms.Label();
		nudDataLossTimeoutTouch = new System.Windows.Forms.NumericUpDown();
		Label39 = new System.Windows.Forms.Label();
		Label38 = new System.Windows.Forms.Label();
		nudStatusMsgPeriodTouch = new System.Windows.Forms.NumericUpDown();
		Label37 = new System.Windows.Forms.Label();
		Label36 = new System.Windows.Forms.Label();
		nudStatusMsgHoldoffTouch = new System.Windows.Forms.NumericUpDown();
		Label35 = new System.Windows.Forms.Label();
		gbRemoteControls = new System.Windows.Forms.GroupBox();
		olvTouchAdvanced = new BrightIdeasSoftware.ObjectListView();
		cTFunction = new BrightIdeasSoftware.OLVColumn();
		cTAddress = new BrightIdeasSoftware.OLVColumn();
		cTInputs = new BrightIdeasSoftware.OLVColumn();
		btTouchDefaults = new System.Windows.Forms.Button();
		spRight = new Telerik.WinControls.UI.SplitPanel();
		panEditMessages = new System.Windows.Forms.Panel();
		lblTouchEditWarning = new System.Windows.Forms.Label();
		gbTouchEditMessage = new System.Windows.Forms.GroupBox();
		rtbEdit = new System.Windows.Forms.RichTextBox();
		chkSimulate = new System.Windows.Forms.CheckBox();
		btNewFrame = new System.Windows.Forms.Button();
		gbPreview = new System.Windows.Forms.GroupBox();
		picShow = new System.Windows.Forms.PictureBox();
		gbTouchCharacterSet = new System.Windows.Forms.GroupBox();
		lvCharacters = new System.Windows.Forms.ListView();
		gbTouchMessageList = new System.Windows.Forms.GroupBox();
		btEditChars = new System.Windows.Forms.Button();
		btClearAll = new System.Windows.Forms.Button();
		dgvMessages = new System.Windows.Forms.DataGridView();
		cNumber = new System.Windows.Forms.DataGridViewButtonColumn();
		cMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
		cRTF = new System.Windows.Forms.DataGridViewTextBoxColumn();
		btDeleteMessage = new System.Windows.Forms.Button();
		btMoveDown = new System.Windows.Forms.Button();
		btInsertMessage = new System.Windows.Forms.Button();
		btMoveUp = new System.Windows.Forms.Button();
		gbFrameOptions = new System.Windows.Forms.GroupBox();
		lblFrameNumber = new System.Windows.Forms.Label();
		numSpeed = new System.Windows.Forms.NumericUpDown();
		chkFlip = new System.Windows.Forms.CheckBox();
		Label27 = new System.Windows.Forms.Label();
		panAlign = new System.Windows.Forms.Panel();
		rbAlign2 = new System.Windows.Forms.RadioButton();
		rbAlign1 = new System.Windows.Forms.RadioButton();
		rbAlign0 = new System.Windows.Forms.RadioButton();
		Label28 = new System.Windows.Forms.Label();
		Label29 = new System.Windows.Forms.Label();
		lblScrollSpeed = new System.Windows.Forms.Label();
		numScrollSpeed = new System.Windows.Forms.NumericUpDown();
		panFrame = new System.Windows.Forms.Panel();
		rbFrame4 = new System.Windows.Forms.RadioButton();
		rbFrame3 = new System.Windows.Forms.RadioButton();
		rbFrame1 = new System.Windows.Forms.RadioButton();
		rbFrame0 = new System.Windows.Forms.RadioButton();
		rbFrame2 = new System.Windows.Forms.RadioButton();
		tmrSimulate = new System.Windows.Forms.Timer(components);
		tmrTooManyFrames = new System.Windows.Forms.Timer(components);
		((System.ComponentModel.ISupportInitialize)containerTouch).BeginInit();
		containerTouch.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)spLeft).BeginInit();
		spLeft.SuspendLayout();
		flpLeft.SuspendLayout();
		flpNotes.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)tbNotes).BeginInit();
		flpSettings.SuspendLayout();
		flpTouchMatrixOptions.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)nudMessageSyncChannel).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudTargetDisplay).BeginInit();
		flpDisplayOrientation.SuspendLayout();
		flpAdvSettings.SuspendLayout();
		gbAdvanced.SuspendLayout();
		flpTouchAdvancedOptions.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)nudCode).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudBeep).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudBright).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudDayBright).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudNightBright).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudBootHold).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudTouchVoltageSourceAddr).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudTouchVoltageBitOffset).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudDataLossTimeoutTouch).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudStatusMsgPeriodTouch).BeginInit();
		((System.ComponentModel.ISupportInitialize)nudStatusMsgHoldoffTouch).BeginInit();
		gbRemoteControls.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)olvTouchAdvanced).BeginInit();
		((System.ComponentModel.ISupportInitialize)spRight).BeginInit();
		spRight.SuspendLayout();
		panEditMessages.SuspendLayout();
		gbTouchEditMessage.SuspendLayout();
		gbPreview.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)picShow).BeginInit();
		gbTouchCharacterSet.SuspendLayout();
		gbTouchMessageList.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)dgvMessages).BeginInit();
		gbFrameOptions.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)numSpeed).BeginInit();
		panAlign.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)numScrollSpeed).BeginInit();
		panFrame.SuspendLayout();
		SuspendLayout();
		//
		//containerTouch
		//
		containerTouch.BackColor = SystemColors.ControlLightLight;
		containerTouch.Controls.Add(spLeft);
		containerTouch.Controls.Add(spRight);
		containerTouch.Dock = DockStyle.Fill;
		containerTouch.EnableCollapsing = true;
		containerTouch.Location = new System.Drawing.Point(0, 0);
		containerTouch.Name = "containerTouch";
		//
		//containerTouch.RootElement
		//
		containerTouch.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
		containerTouch.RootElement.MinSize = new System.Drawing.Size(0, 0);
		containerTouch.Size = new System.Drawing.Size(1081, 651);
		containerTouch.SplitterWidth = 10;
		containerTouch.TabIndex = 17;
		containerTouch.TabStop = false;
		containerTouch.UseSplitterButtons = true;
		//
		//spLeft
		//
		spLeft.AutoScroll = true;
		spLeft.BackColor = SystemColors.Control;
		spLeft.Controls.Add(flpLeft);
		spLeft.Location = new System.Drawing.Point(0, 0);
		spLeft.Name = "spLeft";
		//
		//spLeft.RootElement
		//
		spLeft.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
		spLeft.RootElement.MinSize = new System.Drawing.Size(0, 1040);
		spLeft.Size = new System.Drawing.Size(330, 651);
		//
		//spLeft.SizeInfo
		//
		spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(330, 0);
		spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.2981395f, 0f);
		spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(330, 0);
		spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
		spLeft.SizeInfo.SizeMode = SplitPanelSizeMode.Absolute;
		spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(37, 0);
		spLeft.TabIndex = 0;
		spLeft.TabStop = false;
		spLeft.Text = "SplitPanel19";
		((Telerik.WinControls.UI.SplitPanelElement)spLeft.GetChildAt(0)).AutoSize = false;
		((Telerik.WinControls.UI.SplitPanelElement)spLeft.GetChildAt(0)).Padding = new System.Windows.Forms.Padding(3);
		//
		//flpLeft
		//
		flpLeft.AutoSize = true;
		flpLeft.Controls.Add(flpNotes);
		flpLeft.Controls.Add(flpSettings);
		flpLeft.Controls.Add(flpAdvSettings);
		flpLeft.Dock = DockStyle.Top;
		flpLeft.FlowDirection = FlowDirection.TopDown;
		flpLeft.Location = new System.Drawing.Point(0, 0);
		flpLeft.Margin = new System.Windows.Forms.Padding(0);
		flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
		flpLeft.Name = "flpLeft";
		flpLeft.Size = new System.Drawing.Size(310, 1139);
		flpLeft.TabIndex = 44;
		flpLeft.WrapContents = false;
		//
		//flpNotes
		//
		flpNotes.AutoSize = true;
		flpNotes.Controls.Add(lbNotes);
		flpNotes.Controls.Add(tbNotes);
		flpNotes.FlowDirection = FlowDirection.TopDown;
		flpNotes.Location = new System.Drawing.Point(0, 0);
		flpNotes.Margin = new System.Windows.Forms.Padding(0);
		flpNotes.MaximumSize = new System.Drawing.Size(310, 0);
		flpNotes.Name = "flpNotes";
		flpNotes.Size = new System.Drawing.Size(310, 44);
		flpNotes.TabIndex = 29;
		flpNotes.WrapContents = false;
		//
		//lbNotes
		//
		lbNotes.BackColor = SystemColors.ControlDark;
		lbNotes.Font = new System.Drawing.Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbNotes.ForeColor = Color.White;
		lbNotes.Location = new System.Drawing.Point(0, 0);
		lbNotes.Margin = new System.Windows.Forms.Padding(0);
		lbNotes.Name = "lbNotes";
		lbNotes.Size = new System.Drawing.Size(310, 21);
		lbNotes.TabIndex = 11;
		lbNotes.Text = "Notes";
		lbNotes.TextAlign = ContentAlignment.MiddleCenter;
		//
		//tbNotes
		//
		tbNotes.AcceptsReturn = true;
		tbNotes.AutoSize = true;
		tbNotes.BackColor = Color.Transparent;
		tbNotes.EnableAnalytics = false;
		tbNotes.Location = new System.Drawing.Point(3, 24);
		tbNotes.MaximumSize = new System.Drawing.Size(294, 0);
		tbNotes.MinimumSize = new System.Drawing.Size(294, 10);
		tbNotes.Multiline = true;
		tbNotes.Name = "tbNotes";
		tbNotes.NullText = "Type notes here...";
		//
		//tbNotes.RootElement
		//
		tbNotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 24, 294, 10);
		tbNotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
		tbNotes.RootElement.MinSize = new System.Drawing.Size(294, 10);
		tbNotes.ShowNullText = true;
		tbNotes.Size = new System.Drawing.Size(294, 17);
		tbNotes.TabIndex = 0;
		//
		//tbNotes.GetChildAt(0)
		//
		((Telerik.WinControls.UI.RadTextBoxControlElement)tbNotes.GetChildAt(0)).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
		((Telerik.WinControls.UI.RadTextBoxControlElement)tbNotes.GetChildAt(0)).BorderWidth = 0f;
		((Telerik.WinControls.UI.RadTextBoxControlElement)tbNotes.GetChildAt(0)).BackColor = Color.Transparent;
		//
		//flpSettings
		//
		flpSettings.AutoSize = true;
		flpSettings.Controls.Add(label2);
		flpSettings.Controls.Add(flpTouchMatrixOptions);
		flpSettings.FlowDirection = FlowDirection.TopDown;
		flpSettings.Location = new System.Drawing.Point(0, 50);
		flpSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
		flpSettings.MaximumSize = new System.Drawing.Size(310, 0);
		flpSettings.Name = "flpSettings";
		flpSettings.Size = new System.Drawing.Size(310, 232);
		flpSettings.TabIndex = 30;
		flpSettings.WrapContents = false;
		//
		//label2
		//
		label2.BackColor = SystemColors.ControlDark;
		label2.Font = new System.Drawing.Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
		label2.ForeColor = Color.White;
		label2.Location = new System.Drawing.Point(0, 0);
		label2.Margin = new System.Windows.Forms.Padding(0);
		label2.Name = "label2";
		label2.Size = new System.Drawing.Size(310, 21);
		label2.TabIndex = 11;
		label2.Text = "Settings";
		label2.TextAlign = ContentAlignment.MiddleCenter;
		//
		//flpTouchMatrixOptions
		//
		flpTouchMatrixOptions.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		flpTouchMatrixOptions.AutoSize = true;
		flpTouchMatrixOptions.Controls.Add(label1);
		flpTouchMatrixOptions.Controls.Add(nudMessageSyncChannel);
		flpTouchMatrixOptions.Controls.Add(rbMatrixModeNormal);
		flpTouchMatrixOptions.Controls.Add(rbMatrixModeSlave);
		flpTouchMatrixOptions.Controls.Add(rbMatrixModeMatrix);
		flpTouchMatrixOptions.Controls.Add(lblJBTargetDisplay);
		flpTouchMatrixOptions.Controls.Add(nudTargetDisplay);
		flpTouchMatrixOptions.Controls.Add(flpDisplayOrientation);
		flpTouchMatrixOptions.Location = new System.Drawing.Point(3, 24);
		flpTouchMatrixOptions.Name = "flpTouchMatrixOptions";
		flpTouchMatrixOptions.Padding = new System.Windows.Forms.Padding(3);
		flpTouchMatrixOptions.Size = new System.Drawing.Size(304, 205);
		flpTouchMatrixOptions.TabIndex = 14;
		//
		//label1
		//
		label1.Location = new System.Drawing.Point(6, 9);
		label1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(150, 17);
		label1.TabIndex = 13;
		label1.Text = "Message Sync Channel:";
		//
		//nudMessageSyncChannel
		//
		nudMessageSyncChannel.Location = new System.Drawing.Point(162, 6);
		nudMessageSyncChannel.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
		nudMessageSyncChannel.Name = "nudMessageSyncChannel";
		nudMessageSyncChannel.Size = new System.Drawing.Size(61, 20);
		nudMessageSyncChannel.TabIndex = 12;
		//
		//rbMatrixModeNormal
		//
		rbMatrixModeNormal.AutoSize = true;
		rbMatrixModeNormal.Location = new System.Drawing.Point(6, 32);
		rbMatrixModeNormal.Name = "rbMatrixModeNormal";
		rbMatrixModeNormal.Size = new System.Drawing.Size(242, 17);
		rbMatrixModeNormal.TabIndex = 6;
		rbMatrixModeNormal.TabStop = true;
		rbMatrixModeNormal.Text = "NORMAL mode (external messages source)";
		rbMatrixModeNormal.UseVisualStyleBackColor = true;
		//
		//rbMatrixModeSlave
		//
		rbMatrixModeSlave.AutoSize = true;
		rbMatrixModeSlave.Location = new System.Drawing.Point(6, 55);
		rbMatrixModeSlave.Name = "rbMatrixModeSlave";
		rbMatrixModeSlave.Size = new System.Drawing.Size(203, 17);
		rbMatrixModeSlave.TabIndex = 8;
		rbMatrixModeSlave.TabStop = true;
		rbMatrixModeSlave.Text = "SLAVE mode (copy another display)";
		rbMatrixModeSlave.UseVisualStyleBackColor = true;
		//
		//rbMatrixModeMatrix
		//
		rbMatrixModeMatrix.AutoSize = true;
		rbMatrixModeMatrix.Location = new System.Drawing.Point(6, 78);
		rbMatrixModeMatrix.Name = "rbMatrixModeMatrix";
		rbMatrixModeMatrix.Size = new System.Drawing.Size(245, 17);
		rbMatrixModeMatrix.TabIndex = 7;
		rbMatrixModeMatrix.TabStop = true;
		rbMatrixModeMatrix.Text = "MATRIX only mode (use internal messages) ";
		rbMatrixModeMatrix.UseVisualStyleBackColor = true;
		//
		//lblJBTargetDisplay
		//
		lblJBTargetDisplay.Location = new System.Drawing.Point(6, 104);
		lblJBTargetDisplay.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblJBTargetDisplay.Name = "lblJBTargetDisplay";
		lblJBTargetDisplay.Size = new System.Drawing.Size(150, 15);
		lblJBTargetDisplay.TabIndex = 9;
		lblJBTargetDisplay.Text = "Pelmetro DNA Address:";
		//
		//nudTargetDisplay
		//
		flpTouchMatrixOptions.SetFlowBreak(nudTargetDisplay, true);
		nudTargetDisplay.Hexadecimal = true;
		nudTargetDisplay.Location = new System.Drawing.Point(162, 101);
		nudTargetDisplay.Maximum = new decimal(new int[] { 542, 0, 0, 0 });
		nudTargetDisplay.Minimum = new decimal(new int[] { 528, 0, 0, 0 });
		nudTargetDisplay.Name = "nudTargetDisplay";
		nudTargetDisplay.Size = new System.Drawing.Size(61, 20);
		nudTargetDisplay.TabIndex = 1;
		nudTargetDisplay.Value = new decimal(new int[] { 528, 0, 0, 0 });
		nudTargetDisplay.Validating += NudTargetDisplay_Validating;
		//
		//flpDisplayOrientation
		//
		flpDisplayOrientation.AutoSize = true;
		flpDisplayOrientation.Controls.Add(lblTouchDisplayOrient);
		flpDisplayOrientation.Controls.Add(rbOrientation1);
		flpDisplayOrientation.Controls.Add(rbOrientation2);
		flpDisplayOrientation.Controls.Add(rbOrientation0);
		flpDisplayOrientation.Dock = DockStyle.Bottom;
		flpDisplayOrientation.Location = new System.Drawing.Point(3, 127);
		flpDisplayOrientation.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
		flpDisplayOrientation.MaximumSize = new System.Drawing.Size(270, 0);
		flpDisplayOrientation.Name = "flpDisplayOrientation";
		flpDisplayOrientation.Size = new System.Drawing.Size(249, 72);
		flpDisplayOrientation.TabIndex = 0;
		//
		//lblTouchDisplayOrient
		//
		lblTouchDisplayOrient.Location = new System.Drawing.Point(3, 6);
		lblTouchDisplayOrient.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblTouchDisplayOrient.Name = "lblTouchDisplayOrient";
		lblTouchDisplayOrient.Size = new System.Drawing.Size(150, 15);
		lblTouchDisplayOrient.TabIndex = 35;
		lblTouchDisplayOrient.Text = "Display Orientation:";
		//
		//rbOrientation1
		//
		rbOrientation1.AutoSize = true;
		rbOrientation1.Checked = true;
		rbOrientation1.Location = new System.Drawing.Point(159, 4);
		rbOrientation1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
		rbOrientation1.Name = "rbOrientation1";
		rbOrientation1.Size = new System.Drawing.Size(62, 17);
		rbOrientation1.TabIndex = 17;
		rbOrientation1.TabStop = true;
		rbOrientation1.Text = "Normal";
		rbOrientation1.UseVisualStyleBackColor = true;
		//
		//rbOrientation2
		//
		rbOrientation2.AutoSize = true;
		flpDisplayOrientation.SetFlowBreak(rbOrientation2, true);
		rbOrientation2.Location = new System.Drawing.Point(3, 28);
		rbOrientation2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
		rbOrientation2.Name = "rbOrientation2";
		rbOrientation2.Padding = new System.Windows.Forms.Padding(156, 0, 0, 0);
		rbOrientation2.Size = new System.Drawing.Size(223, 17);
		rbOrientation2.TabIndex = 18;
		rbOrientation2.Text = "Inverted";
		rbOrientation2.UseVisualStyleBackColor = true;
		//
		//rbOrientation0
		//
		rbOrientation0.AutoSize = true;
		rbOrientation0.Location = new System.Drawing.Point(3, 52);
		rbOrientation0.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
		rbOrientation0.Name = "rbOrientation0";
		rbOrientation0.Padding = new System.Windows.Forms.Padding(156, 0, 0, 0);
		rbOrientation0.Size = new System.Drawing.Size(243, 17);
		rbOrientation0.TabIndex = 16;
		rbOrientation0.Text = "Auto-Detect";
		rbOrientation0.UseVisualStyleBackColor = true;
		//
		//flpAdvSettings
		//
		flpAdvSettings.AutoSize = true;
		flpAdvSettings.Controls.Add(lbAdvSettings);
		flpAdvSettings.Controls.Add(gbAdvanced);
		flpAdvSettings.Controls.Add(gbRemoteControls);
		flpAdvSettings.Controls.Add(btTouchDefaults);
		flpAdvSettings.FlowDirection = FlowDirection.TopDown;
		flpAdvSettings.Location = new System.Drawing.Point(0, 288);
		flpAdvSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
		flpAdvSettings.MaximumSize = new System.Drawing.Size(310, 0);
		flpAdvSettings.Name = "flpAdvSettings";
		flpAdvSettings.Size = new System.Drawing.Size(310, 851);
		flpAdvSettings.TabIndex = 0;
		flpAdvSettings.WrapContents = false;
		//
		//lbAdvSettings
		//
		lbAdvSettings.BackColor = SystemColors.ControlDark;
		lbAdvSettings.Font = new System.Drawing.Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbAdvSettings.ForeColor = Color.White;
		lbAdvSettings.Location = new System.Drawing.Point(0, 0);
		lbAdvSettings.Margin = new System.Windows.Forms.Padding(0);
		lbAdvSettings.Name = "lbAdvSettings";
		lbAdvSettings.Size = new System.Drawing.Size(310, 21);
		lbAdvSettings.TabIndex = 0;
		lbAdvSettings.Text = "Advanced Settings";
		lbAdvSettings.TextAlign = ContentAlignment.MiddleCenter;
		//
		//gbAdvanced
		//
		gbAdvanced.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		gbAdvanced.AutoSize = true;
		gbAdvanced.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		gbAdvanced.Controls.Add(flpTouchAdvancedOptions);
		gbAdvanced.Location = new System.Drawing.Point(3, 24);
		gbAdvanced.Name = "gbAdvanced";
		gbAdvanced.Size = new System.Drawing.Size(304, 378);
		gbAdvanced.TabIndex = 42;
		gbAdvanced.TabStop = false;
		gbAdvanced.Text = "Advanced Options";
		//
		//flpTouchAdvancedOptions
		//
		flpTouchAdvancedOptions.AutoSize = true;
		flpTouchAdvancedOptions.Controls.Add(lblTouchMessageID);
		flpTouchAdvancedOptions.Controls.Add(tbVersion);
		flpTouchAdvancedOptions.Controls.Add(lblTouchSecurity);
		flpTouchAdvancedOptions.Controls.Add(nudCode);
		flpTouchAdvancedOptions.Controls.Add(lblTouchBeepInterval);
		flpTouchAdvancedOptions.Controls.Add(nudBeep);
		flpTouchAdvancedOptions.Controls.Add(lblTouchBeepInterval2);
		flpTouchAdvancedOptions.Controls.Add(lblTouchControllerBright);
		flpTouchAdvancedOptions.Controls.Add(nudBright);
		flpTouchAdvancedOptions.Controls.Add(lblDayBright);
		flpTouchAdvancedOptions.Controls.Add(nudDayBright);
		flpTouchAdvancedOptions.Controls.Add(lblNightBright);
		flpTouchAdvancedOptions.Controls.Add(nudNightBright);
		flpTouchAdvancedOptions.Controls.Add(lblBootHold);
		flpTouchAdvancedOptions.Controls.Add(nudBootHold);
		flpTouchAdvancedOptions.Controls.Add(lblBootUnits);
		flpTouchAdvancedOptions.Controls.Add(lblBootImage);
		flpTouchAdvancedOptions.Controls.Add(btLoadPic);
		flpTouchAdvancedOptions.Controls.Add(lblVoltageAddr);
		flpTouchAdvancedOptions.Controls.Add(nudTouchVoltageSourceAddr);
		flpTouchAdvancedOptions.Controls.Add(nudTouchVoltageBitOffset);
		flpTouchAdvancedOptions.Controls.Add(lblVoltageBit);
		flpTouchAdvancedOptions.Controls.Add(Label40);
		flpTouchAdvancedOptions.Controls.Add(nudDataLossTimeoutTouch);
		flpTouchAdvancedOptions.Controls.Add(Label39);
		flpTouchAdvancedOptions.Controls.Add(Label38);
		flpTouchAdvancedOptions.Controls.Add(nudStatusMsgPeriodTouch);
		flpTouchAdvancedOptions.Controls.Add(Label37);
		flpTouchAdvancedOptions.Controls.Add(Label36);
		flpTouchAdvancedOptions.Controls.Add(nudStatusMsgHoldoffTouch);
		flpTouchAdvancedOptions.Controls.Add(Label35);
		flpTouchAdvancedOptions.Dock = DockStyle.Fill;
		flpTouchAdvancedOptions.Location = new System.Drawing.Point(3, 18);
		flpTouchAdvancedOptions.Name = "flpTouchAdvancedOptions";
		flpTouchAdvancedOptions.Size = new System.Drawing.Size(298, 357);
		flpTouchAdvancedOptions.TabIndex = 42;
		//
		//lblTouchMessageID
		//
		lblTouchMessageID.Location = new System.Drawing.Point(3, 6);
		lblTouchMessageID.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblTouchMessageID.MinimumSize = new System.Drawing.Size(100, 0);
		lblTouchMessageID.Name = "lblTouchMessageID";
		lblTouchMessageID.Size = new System.Drawing.Size(116, 13);
		lblTouchMessageID.TabIndex = 33;
		lblTouchMessageID.Text = "Message ID:";
		lblTouchMessageID.Visible = false;
		//
		//tbVersion
		//
		flpTouchAdvancedOptions.SetFlowBreak(tbVersion, true);
		tbVersion.Location = new System.Drawing.Point(125, 3);
		tbVersion.MaxLength = 10;
		tbVersion.Name = "tbVersion";
		tbVersion.Size = new System.Drawing.Size(100, 20);
		tbVersion.TabIndex = 9;
		tbVersion.Visible = false;
		//
		//lblTouchSecurity
		//
		lblTouchSecurity.Location = new System.Drawing.Point(3, 32);
		lblTouchSecurity.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblTouchSecurity.MinimumSize = new System.Drawing.Size(100, 0);
		lblTouchSecurity.Name = "lblTouchSecurity";
		lblTouchSecurity.Size = new System.Drawing.Size(116, 13);
		lblTouchSecurity.TabIndex = 39;
		lblTouchSecurity.Text = "Security code:";
		//
		//nudCode
		//
		flpTouchAdvancedOptions.SetFlowBreak(nudCode, true);
		nudCode.Location = new System.Drawing.Point(125, 29);
		nudCode.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
		nudCode.Name = "nudCode";
		nudCode.Size = new System.Drawing.Size(100, 20);
		nudCode.TabIndex = 10;
		//
		//lblTouchBeepInterval
		//
		lblTouchBeepInterval.AutoSize = true;
		lblTouchBeepInterval.Location = new System.Drawing.Point(3, 58);
		lblTouchBeepInterval.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblTouchBeepInterval.MinimumSize = new System.Drawing.Size(155, 0);
		lblTouchBeepInterval.Name = "lblTouchBeepInterval";
		lblTouchBeepInterval.Size = new System.Drawing.Size(155, 13);
		lblTouchBeepInterval.TabIndex = 22;
		lblTouchBeepInterval.Text = "Reminder beep interval:";
		//
		//nudBeep
		//
		nudBeep.Location = new System.Drawing.Point(164, 55);
		nudBeep.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
		nudBeep.Name = "nudBeep";
		nudBeep.Size = new System.Drawing.Size(61, 20);
		nudBeep.TabIndex = 12;
		//
		//lblTouchBeepInterval2
		//
		lblTouchBeepInterval2.AutoSize = true;
		flpTouchAdvancedOptions.SetFlowBreak(lblTouchBeepInterval2, true);
		lblTouchBeepInterval2.Location = new System.Drawing.Point(231, 58);
		lblTouchBeepInterval2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblTouchBeepInterval2.Name = "lblTouchBeepInterval2";
		lblTouchBeepInterval2.Size = new System.Drawing.Size(28, 13);
		lblTouchBeepInterval2.TabIndex = 23;
		lblTouchBeepInterval2.Text = "secs";
		//
		//lblTouchControllerBright
		//
		lblTouchControllerBright.AutoSize = true;
		lblTouchControllerBright.Location = new System.Drawing.Point(3, 84);
		lblTouchControllerBright.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblTouchControllerBright.MinimumSize = new System.Drawing.Size(155, 0);
		lblTouchControllerBright.Name = "lblTouchControllerBright";
		lblTouchControllerBright.Size = new System.Drawing.Size(155, 13);
		lblTouchControllerBright.TabIndex = 24;
		lblTouchControllerBright.Text = "Controller brightness:";
		//
		//nudBright
		//
		flpTouchAdvancedOptions.SetFlowBreak(nudBright, true);
		nudBright.Location = new System.Drawing.Point(164, 81);
		nudBright.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
		nudBright.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		nudBright.Name = "nudBright";
		nudBright.Size = new System.Drawing.Size(61, 20);
		nudBright.TabIndex = 13;
		nudBright.Value = new decimal(new int[] { 5, 0, 0, 0 });
		//
		//lblDayBright
		//
		lblDayBright.AutoSize = true;
		lblDayBright.Location = new System.Drawing.Point(3, 110);
		lblDayBright.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblDayBright.MinimumSize = new System.Drawing.Size(155, 0);
		lblDayBright.Name = "lblDayBright";
		lblDayBright.Size = new System.Drawing.Size(155, 13);
		lblDayBright.TabIndex = 26;
		lblDayBright.Text = "Display brightness (day):";
		//
		//nudDayBright
		//
		flpTouchAdvancedOptions.SetFlowBreak(nudDayBright, true);
		nudDayBright.Location = new System.Drawing.Point(164, 107);
		nudDayBright.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
		nudDayBright.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		nudDayBright.Name = "nudDayBright";
		nudDayBright.Size = new System.Drawing.Size(61, 20);
		nudDayBright.TabIndex = 14;
		nudDayBright.Value = new decimal(new int[] { 10, 0, 0, 0 });
		//
		//lblNightBright
		//
		lblNightBright.AutoSize = true;
		lblNightBright.Location = new System.Drawing.Point(3, 136);
		lblNightBright.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblNightBright.MinimumSize = new System.Drawing.Size(155, 0);
		lblNightBright.Name = "lblNightBright";
		lblNightBright.Size = new System.Drawing.Size(155, 13);
		lblNightBright.TabIndex = 28;
		lblNightBright.Text = "Display brightness (night):";
		//
		//nudNightBright
		//
		flpTouchAdvancedOptions.SetFlowBreak(nudNightBright, true);
		nudNightBright.Location = new System.Drawing.Point(164, 133);
		nudNightBright.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
		nudNightBright.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		nudNightBright.Name = "nudNightBright";
		nudNightBright.Size = new System.Drawing.Size(61, 20);
		nudNightBright.TabIndex = 15;
		nudNightBright.Value = new decimal(new int[] { 1, 0, 0, 0 });
		//
		//lblBootHold
		//
		lblBootHold.Location = new System.Drawing.Point(3, 162);
		lblBootHold.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblBootHold.Name = "lblBootHold";
		lblBootHold.Size = new System.Drawing.Size(155, 13);
		lblBootHold.TabIndex = 8;
		lblBootHold.Text = "Boot screen hold time:";
		//
		//nudBootHold
		//
		nudBootHold.DecimalPlaces = 1;
		nudBootHold.Location = new System.Drawing.Point(164, 159);
		nudBootHold.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
		nudBootHold.Name = "nudBootHold";
		nudBootHold.Size = new System.Drawing.Size(61, 20);
		nudBootHold.TabIndex = 19;
		//
		//lblBootUnits
		//
		lblBootUnits.AutoSize = true;
		flpTouchAdvancedOptions.SetFlowBreak(lblBootUnits, true);
		lblBootUnits.Location = new System.Drawing.Point(231, 162);
		lblBootUnits.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblBootUnits.Name = "lblBootUnits";
		lblBootUnits.Size = new System.Drawing.Size(28, 13);
		lblBootUnits.TabIndex = 24;
		lblBootUnits.Text = "secs";
		//
		//lblBootImage
		//
		lblBootImage.Anchor = AnchorStyles.Left;
		lblBootImage.Location = new System.Drawing.Point(3, 210);
		lblBootImage.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblBootImage.Name = "lblBootImage";
		lblBootImage.Size = new System.Drawing.Size(86, 20);
		lblBootImage.TabIndex = 40;
		lblBootImage.Text = "Boot Image:";
		//
		//btLoadPic
		//
		btLoadPic.Anchor = AnchorStyles.Left;
		btLoadPic.FlatAppearance.BorderSize = 0;
		btLoadPic.FlatStyle = FlatStyle.Flat;
		flpTouchAdvancedOptions.SetFlowBreak(btLoadPic, true);
		btLoadPic.Location = new System.Drawing.Point(95, 185);
		btLoadPic.Name = "btLoadPic";
		btLoadPic.Size = new System.Drawing.Size(129, 65);
		btLoadPic.TabIndex = 10;
		btLoadPic.UseVisualStyleBackColor = true;
		//
		//lblVoltageAddr
		//
		lblVoltageAddr.Location = new System.Drawing.Point(3, 259);
		lblVoltageAddr.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblVoltageAddr.Name = "lblVoltageAddr";
		lblVoltageAddr.Size = new System.Drawing.Size(97, 13);
		lblVoltageAddr.TabIndex = 0;
		lblVoltageAddr.Text = "Voltage Address:";
		//
		//nudTouchVoltageSourceAddr
		//
		nudTouchVoltageSourceAddr.Hexadecimal = true;
		nudTouchVoltageSourceAddr.Location = new System.Drawing.Point(106, 256);
		nudTouchVoltageSourceAddr.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
		nudTouchVoltageSourceAddr.Name = "nudTouchVoltageSourceAddr";
		nudTouchVoltageSourceAddr.Size = new System.Drawing.Size(66, 20);
		nudTouchVoltageSourceAddr.TabIndex = 21;
		//
		//nudTouchVoltageBitOffset
		//
		nudTouchVoltageBitOffset.Location = new System.Drawing.Point(178, 256);
		nudTouchVoltageBitOffset.Maximum = new decimal(new int[] { 48, 0, 0, 0 });
		nudTouchVoltageBitOffset.Name = "nudTouchVoltageBitOffset";
		nudTouchVoltageBitOffset.Size = new System.Drawing.Size(47, 20);
		nudTouchVoltageBitOffset.TabIndex = 22;
		//
		//lblVoltageBit
		//
		lblVoltageBit.AutoSize = true;
		flpTouchAdvancedOptions.SetFlowBreak(lblVoltageBit, true);
		lblVoltageBit.Location = new System.Drawing.Point(231, 259);
		lblVoltageBit.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		lblVoltageBit.Name = "lblVoltageBit";
		lblVoltageBit.Size = new System.Drawing.Size(47, 13);
		lblVoltageBit.TabIndex = 1;
		lblVoltageBit.Text = "hid | bit";
		//
		//Label40
		//
		Label40.Location = new System.Drawing.Point(3, 285);
		Label40.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		Label40.Name = "Label40";
		Label40.Size = new System.Drawing.Size(155, 13);
		Label40.TabIndex = 0;
		Label40.Text = "Data Loss Timeout:";
		//
		//nudDataLossTimeoutTouch
		//
		nudDataLossTimeoutTouch.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
		nudDataLossTimeoutTouch.Location = new System.Drawing.Point(164, 282);
		nudDataLossTimeoutTouch.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
		nudDataLossTimeoutTouch.Name = "nudDataLossTimeoutTouch";
		nudDataLossTimeoutTouch.Size = new System.Drawing.Size(61, 20);
		nudDataLossTimeoutTouch.TabIndex = 2;
		nudDataLossTimeoutTouch.Tag = "100";
		//
		//Label39
		//
		Label39.AutoSize = true;
		flpTouchAdvancedOptions.SetFlowBreak(Label39, true);
		Label39.Location = new System.Drawing.Point(231, 285);
		Label39.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		Label39.Name = "Label39";
		Label39.Size = new System.Drawing.Size(21, 13);
		Label39.TabIndex = 2;
		Label39.Text = "ms";
		//
		//Label38
		//
		Label38.Location = new System.Drawing.Point(3, 311);
		Label38.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		Label38.Name = "Label38";
		Label38.Size = new System.Drawing.Size(155, 13);
		Label38.TabIndex = 3;
		Label38.Text = "Status Msg Period:";
		//
		//nudStatusMsgPeriodTouch
		//
		nudStatusMsgPeriodTouch.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
		nudStatusMsgPeriodTouch.Location = new System.Drawing.Point(164, 308);
		nudStatusMsgPeriodTouch.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
		nudStatusMsgPeriodTouch.Name = "nudStatusMsgPeriodTouch";
		nudStatusMsgPeriodTouch.Size = new System.Drawing.Size(61, 20);
		nudStatusMsgPeriodTouch.TabIndex = 3;
		nudStatusMsgPeriodTouch.Tag = "100";
		//
		//Label37
		//
		Label37.AutoSize = true;
		flpTouchAdvancedOptions.SetFlowBreak(Label37, true);
		Label37.Location = new System.Drawing.Point(231, 311);
		Label37.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		Label37.Name = "Label37";
		Label37.Size = new System.Drawing.Size(21, 13);
		Label37.TabIndex = 7;
		Label37.Text = "ms";
		//
		//Label36
		//
		Label36.Location = new System.Drawing.Point(3, 337);
		Label36.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
		Label36.Name = "Label36";
		Label36.Size = new System.Drawing.Size(155, 13);
		Label36.TabIndex = 5;
		Label36.Text = "Status Msg Holdoff:";
		//
		//nudStatusMsgHoldoffTouch
		//
		nudStatusMsgHoldoffTouch.Increment = new decimal(new int[] { 10, 0, 0, 0 });
		nudStatusMsgHoldoffTouch.Location = new System.Drawing.Point(164, 334);
		nudStatusMsgHoldoffTouch.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
		nudStatusMsgHoldoffTouch.Name = "nudStatusMsgHoldoffTouch";
		nudStatusMsgHoldoffTouch.Size = new System.Drawing.Size(61, 20);
		nudStatusMsgHoldoffTouch.TabIndex = 4;
		nudStatusMsgHoldoffTouch.Tag = "10";
		nudStatusMsgHoldoffTouch.Value = new decimal(new int[] { 50, 0, 0, 0 });
		//
		//Label35
		//
		Label35.AutoSize = true;
		flpTouchAdvancedOptions.SetFlowBreak(Label35, true);
		Label35.Location = new System.Drawing.Point(231, 337);
		Label35.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
		Label35.Name = "Label35";
		Label35.Size = new System.Drawing.Size(21, 13);
		Label35.TabIndex = 8;
		Label35.Text = "ms";
		//
		//gbRemoteControls
		//
		gbRemoteControls.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		gbRemoteControls.Controls.Add(olvTouchAdvanced);
		gbRemoteControls.Location = new System.Drawing.Point(3, 408);
		gbRemoteControls.Name = "gbRemoteControls";
		gbRemoteControls.Padding = new System.Windows.Forms.Padding(10);
		gbRemoteControls.Size = new System.Drawing.Size(304, 411);
		gbRemoteControls.TabIndex = 40;
		gbRemoteControls.TabStop = false;
		gbRemoteControls.Text = "X";
		//
		//olvTouchAdvanced
		//
		olvTouchAdvanced.AllColumns.Add(cTFunction);
		olvTouchAdvanced.AllColumns.Add(cTAddress);
		olvTouchAdvanced.AllColumns.Add(cTInputs);
		olvTouchAdvanced.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
		olvTouchAdvanced.CellEditUseWholeCell = false;
		olvTouchAdvanced.Columns.AddRange(new ColumnHeader[] { cTFunction, cTAddress, cTInputs });
		olvTouchAdvanced.Cursor = Cursors.Default;
		olvTouchAdvanced.Dock = DockStyle.Fill;
		olvTouchAdvanced.FullRowSelect = true;
		olvTouchAdvanced.GridLines = true;
		olvTouchAdvanced.HasCollapsibleGroups = false;
		olvTouchAdvanced.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		olvTouchAdvanced.HideSelection = false;
		olvTouchAdvanced.Location = new System.Drawing.Point(10, 25);
		olvTouchAdvanced.MaximumSize = new System.Drawing.Size(300, 365);
		olvTouchAdvanced.Name = "olvTouchAdvanced";
		olvTouchAdvanced.SelectAllOnControlA = false;
		olvTouchAdvanced.SelectColumnsMenuStaysOpen = false;
		olvTouchAdvanced.SelectColumnsOnRightClick = false;
		olvTouchAdvanced.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
		olvTouchAdvanced.ShowFilterMenuOnRightClick = false;
		olvTouchAdvanced.ShowGroups = false;
		olvTouchAdvanced.Size = new System.Drawing.Size(284, 365);
		olvTouchAdvanced.TabIndex = 24;
		olvTouchAdvanced.UseCellFormatEvents = true;
		olvTouchAdvanced.UseCompatibleStateImageBehavior = false;
		olvTouchAdvanced.View = View.Details;
		//
		//cTFunction
		//
		cTFunction.AspectName = "Name";
		cTFunction.AspectToStringFormat = "";
		cTFunction.FillsFreeSpace = true;
		cTFunction.Groupable = false;
		cTFunction.Hideable = false;
		cTFunction.IsEditable = false;
		cTFunction.MinimumWidth = 90;
		cTFunction.Sortable = false;
		cTFunction.Text = "Function";
		cTFunction.Width = 90;
		//
		//cTAddress
		//
		cTAddress.AspectName = "AddrDisp";
		cTAddress.AspectToStringFormat = "{0:X3}";
		cTAddress.FillsFreeSpace = true;
		cTAddress.HeaderTextAlign = HorizontalAlignment.Center;
		cTAddress.Sortable = false;
		cTAddress.Text = "Addr";
		cTAddress.TextAlign = HorizontalAlignment.Center;
		cTAddress.Width = 30;
		//
		//cTInputs
		//
		cTInputs.AspectName = "Inputs";
		cTInputs.HeaderTextAlign = HorizontalAlignment.Center;
		cTInputs.MinimumWidth = 110;
		cTInputs.Text = "Inputs";
		cTInputs.TextAlign = HorizontalAlignment.Center;
		cTInputs.Width = 110;
		//
		//btTouchDefaults
		//
		btTouchDefaults.Anchor = AnchorStyles.Top;
		btTouchDefaults.Location = new System.Drawing.Point(94, 825);
		btTouchDefaults.Name = "btTouchDefaults";
		btTouchDefaults.Size = new System.Drawing.Size(121, 23);
		btTouchDefaults.TabIndex = 43;
		btTouchDefaults.Text = "Reset to Defaults...";
		btTouchDefaults.UseVisualStyleBackColor = true;
		//
		//spRight
		//
		spRight.BackColor = SystemColors.ControlLightLight;
		spRight.Controls.Add(panEditMessages);
		spRight.Location = new System.Drawing.Point(340, 0);
		spRight.Name = "spRight";
		spRight.Padding = new System.Windows.Forms.Padding(3);
		//
		//spRight.RootElement
		//
		spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(340, 0, 200, 200);
		spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
		spRight.Size = new System.Drawing.Size(741, 651);
		//
		//spRight.SizeInfo
		//
		spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.2172093f, 0f);
		spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(-37, 0);
		spRight.TabIndex = 1;
		spRight.TabStop = false;
		spRight.Text = "SplitPanel20";
		//
		//panEditMessages
		//
		panEditMessages.Controls.Add(lblTouchEditWarning);
		panEditMessages.Controls.Add(gbTouchEditMessage);
		panEditMessages.Controls.Add(gbPreview);
		panEditMessages.Controls.Add(gbTouchCharacterSet);
		panEditMessages.Controls.Add(gbTouchMessageList);
		panEditMessages.Controls.Add(gbFrameOptions);
		panEditMessages.Dock = DockStyle.Fill;
		panEditMessages.Location = new System.Drawing.Point(3, 3);
		panEditMessages.Name = "panEditMessages";
		panEditMessages.Size = new System.Drawing.Size(735, 645);
		panEditMessages.TabIndex = 25;
		//
		//lblTouchEditWarning
		//
		lblTouchEditWarning.AutoSize = true;
		lblTouchEditWarning.Location = new System.Drawing.Point(20, 20);
		lblTouchEditWarning.Name = "lblTouchEditWarning";
		lblTouchEditWarning.Size = new System.Drawing.Size(402, 26);
		lblTouchEditWarning.TabIndex = 16;
		lblTouchEditWarning.Text = "The Matrix Display has no internal messages when in Normal or Slave modes.\r\nEdit the messages in the TOUCH controller instead.\r\n";
		//
		//gbTouchEditMessage
		//
		gbTouchEditMessage.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		gbTouchEditMessage.Controls.Add(rtbEdit);
		gbTouchEditMessage.Controls.Add(chkSimulate);
		gbTouchEditMessage.Controls.Add(btNewFrame);
		gbTouchEditMessage.Location = new System.Drawing.Point(8, 241);
		gbTouchEditMessage.Name = "gbTouchEditMessage";
		gbTouchEditMessage.Size = new System.Drawing.Size(537, 68);
		gbTouchEditMessage.TabIndex = 34;
		gbTouchEditMessage.TabStop = false;
		gbTouchEditMessage.Text = "Edit Selected Message:";
		//
		//rtbEdit
		//
		rtbEdit.AcceptsTab = true;
		rtbEdit.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		rtbEdit.BackColor = Color.White;
		rtbEdit.BorderStyle = BorderStyle.FixedSingle;
		rtbEdit.DetectUrls = false;
		rtbEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
		rtbEdit.ForeColor = Color.Black;
		rtbEdit.HideSelection = false;
		rtbEdit.Location = new System.Drawing.Point(13, 21);
		rtbEdit.Name = "rtbEdit";
		rtbEdit.ScrollBars = RichTextBoxScrollBars.ForcedHorizontal;
		rtbEdit.Size = new System.Drawing.Size(418, 38);
		rtbEdit.TabIndex = 30;
		rtbEdit.Text = "";
		rtbEdit.WordWrap = false;
		rtbEdit.ZoomFactor = 2f;
		//
		//chkSimulate
		//
		chkSimulate.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
		chkSimulate.Appearance = Appearance.Button;
		chkSimulate.Location = new System.Drawing.Point(438, 13);
		chkSimulate.Name = "chkSimulate";
		chkSimulate.Size = new System.Drawing.Size(85, 23);
		chkSimulate.TabIndex = 16;
		chkSimulate.Text = "Preview";
		chkSimulate.TextAlign = ContentAlignment.MiddleCenter;
		chkSimulate.UseVisualStyleBackColor = true;
		//
		//btNewFrame
		//
		btNewFrame.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
		btNewFrame.Location = new System.Drawing.Point(437, 38);
		btNewFrame.Name = "btNewFrame";
		btNewFrame.Size = new System.Drawing.Size(85, 24);
		btNewFrame.TabIndex = 33;
		btNewFrame.Text = "New Frame";
		btNewFrame.UseVisualStyleBackColor = true;
		//
		//gbPreview
		//
		gbPreview.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		gbPreview.Controls.Add(picShow);
		gbPreview.Location = new System.Drawing.Point(8, 7);
		gbPreview.Name = "gbPreview";
		gbPreview.Size = new System.Drawing.Size(721, 166);
		gbPreview.TabIndex = 37;
		gbPreview.TabStop = false;
		gbPreview.Text = "Preview";
		//
		//picShow
		//
		picShow.Anchor = AnchorStyles.Top;
		picShow.BackColor = Color.Black;
		picShow.Location = new System.Drawing.Point(52, 9);
		picShow.Name = "picShow";
		picShow.Size = new System.Drawing.Size(618, 151);
		picShow.TabIndex = 15;
		picShow.TabStop = false;
		//
		//gbTouchCharacterSet
		//
		gbTouchCharacterSet.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right));
		gbTouchCharacterSet.Controls.Add(lvCharacters);
		gbTouchCharacterSet.Location = new System.Drawing.Point(551, 241);
		gbTouchCharacterSet.Name = "gbTouchCharacterSet";
		gbTouchCharacterSet.Size = new System.Drawing.Size(178, 401);
		gbTouchCharacterSet.TabIndex = 45;
		gbTouchCharacterSet.TabStop = false;
		gbTouchCharacterSet.Text = "Character set";
		//
		//lvCharacters
		//
		lvCharacters.Activation = ItemActivation.OneClick;
		lvCharacters.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		lvCharacters.BackColor = Color.White;
		lvCharacters.FullRowSelect = true;
		lvCharacters.HideSelection = false;
		lvCharacters.Location = new System.Drawing.Point(6, 19);
		lvCharacters.MultiSelect = false;
		lvCharacters.Name = "lvCharacters";
		lvCharacters.Size = new System.Drawing.Size(166, 372);
		lvCharacters.TabIndex = 26;
		lvCharacters.TileSize = new System.Drawing.Size(150, 26);
		lvCharacters.UseCompatibleStateImageBehavior = false;
		lvCharacters.View = View.Tile;
		//
		//gbTouchMessageList
		//
		gbTouchMessageList.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
		gbTouchMessageList.Controls.Add(btEditChars);
		gbTouchMessageList.Controls.Add(btClearAll);
		gbTouchMessageList.Controls.Add(dgvMessages);
		gbTouchMessageList.Controls.Add(btDeleteMessage);
		gbTouchMessageList.Controls.Add(btMoveDown);
		gbTouchMessageList.Controls.Add(btInsertMessage);
		gbTouchMessageList.Controls.Add(btMoveUp);
		gbTouchMessageList.Location = new System.Drawing.Point(8, 315);
		gbTouchMessageList.Name = "gbTouchMessageList";
		gbTouchMessageList.Size = new System.Drawing.Size(537, 327);
		gbTouchMessageList.TabIndex = 46;
		gbTouchMessageList.TabStop = false;
		gbTouchMessageList.Text = "Message list:";
		//
		//btEditChars
		//
		btEditChars.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
		btEditChars.Location = new System.Drawing.Point(438, 284);
		btEditChars.Name = "btEditChars";
		btEditChars.Size = new System.Drawing.Size(84, 23);
		btEditChars.TabIndex = 43;
		btEditChars.Text = "Edit Chars...";
		btEditChars.UseVisualStyleBackColor = true;
		//
		//btClearAll
		//
		btClearAll.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
		btClearAll.Location = new System.Drawing.Point(438, 254);
		btClearAll.Name = "btClearAll";
		btClearAll.Size = new System.Drawing.Size(84, 23);
		btClearAll.TabIndex = 44;
		btClearAll.Text = "Clear All...";
		btClearAll.UseVisualStyleBackColor = true;
		//
		//dgvMessages
		//
		dgvMessages.AllowUserToAddRows = false;
		dgvMessages.AllowUserToDeleteRows = false;
		dgvMessages.AllowUserToResizeColumns = false;
		dgvMessages.AllowUserToResizeRows = false;
		dgvMessages.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
		dgvMessages.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		dgvMessages.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
		dgvMessages.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		dgvMessages.Columns.AddRange(new DataGridViewColumn[] { cNumber, cMessage, cRTF });
		dgvMessages.Location = new System.Drawing.Point(13, 19);
		dgvMessages.MultiSelect = false;
		dgvMessages.Name = "dgvMessages";
		dgvMessages.ReadOnly = true;
		dgvMessages.RowHeadersVisible = false;
		dgvMessages.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		dgvMessages.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		dgvMessages.Size = new System.Drawing.Size(418, 288);
		dgvMessages.TabIndex = 38;
		//
		//cNumber
		//
		cNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		cNumber.HeaderText = "Index";
		cNumber.Name = "cNumber";
		cNumber.ReadOnly = true;
		cNumber.Resizable = DataGridViewTriState.True;
		cNumber.Width = 41;
		//
		//cMessage
		//
		cMessage.HeaderText = "Message";
		cMessage.Name = "cMessage";
		cMessage.ReadOnly = true;
		cMessage.SortMode = DataGridViewColumnSortMode.NotSortable;
		//
		//cRTF
		//
		cRTF.HeaderText = "RTF";
		cRTF.Name = "cRTF";
		cRTF.ReadOnly = true;
		cRTF.Visible = false;
		//
		//btDeleteMessage
		//
		btDeleteMessage.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
		btDeleteMessage.Location = new System.Drawing.Point(438, 47);
		btDeleteMessage.Name = "btDeleteMessage";
		btDeleteMessage.Size = new System.Drawing.Size(84, 23);
		btDeleteMessage.TabIndex = 40;
		btDeleteMessage.Text = "De&lete...";
		btDeleteMessage.UseVisualStyleBackColor = true;
		//
		//btMoveDown
		//
		btMoveDown.Anchor = AnchorStyles.Right;
		btMoveDown.Location = new System.Drawing.Point(437, 167);
		btMoveDown.Name = "btMoveDown";
		btMoveDown.Size = new System.Drawing.Size(84, 23);
		btMoveDown.TabIndex = 41;
		btMoveDown.Text = "Move Down";
		btMoveDown.UseVisualStyleBackColor = true;
		//
		//btInsertMessage
		//
		btInsertMessage.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
		btInsertMessage.Location = new System.Drawing.Point(438, 18);
		btInsertMessage.Name = "btInsertMessage";
		btInsertMessage.Size = new System.Drawing.Size(84, 23);
		btInsertMessage.TabIndex = 36;
		btInsertMessage.Text = "&New message";
		btInsertMessage.UseVisualStyleBackColor = true;
		//
		//btMoveUp
		//
		btMoveUp.Anchor = AnchorStyles.Right;
		btMoveUp.Location = new System.Drawing.Point(437, 137);
		btMoveUp.Name = "btMoveUp";
		btMoveUp.Size = new System.Drawing.Size(84, 23);
		btMoveUp.TabIndex = 42;
		btMoveUp.Text = "Move Up";
		btMoveUp.UseVisualStyleBackColor = true;
		//
		//gbFrameOptions
		//
		gbFrameOptions.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		gbFrameOptions.Controls.Add(lblFrameNumber);
		gbFrameOptions.Controls.Add(numSpeed);
		gbFrameOptions.Controls.Add(chkFlip);
		gbFrameOptions.Controls.Add(Label27);
		gbFrameOptions.Controls.Add(panAlign);
		gbFrameOptions.Controls.Add(Label28);
		gbFrameOptions.Controls.Add(Label29);
		gbFrameOptions.Controls.Add(lblScrollSpeed);
		gbFrameOptions.Controls.Add(numScrollSpeed);
		gbFrameOptions.Controls.Add(panFrame);
		gbFrameOptions.Location = new System.Drawing.Point(8, 179);
		gbFrameOptions.Name = "gbFrameOptions";
		gbFrameOptions.Size = new System.Drawing.Size(721, 56);
		gbFrameOptions.TabIndex = 44;
		gbFrameOptions.TabStop = false;
		gbFrameOptions.Text = "Frame options";
		//
		//lblFrameNumber
		//
		lblFrameNumber.AutoSize = true;
		lblFrameNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lblFrameNumber.Location = new System.Drawing.Point(7, 26);
		lblFrameNumber.Name = "lblFrameNumber";
		lblFrameNumber.Size = new System.Drawing.Size(52, 13);
		lblFrameNumber.TabIndex = 42;
		lblFrameNumber.Text = "Frame 2";
		//
		//numSpeed
		//
		numSpeed.DecimalPlaces = 1;
		numSpeed.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
		numSpeed.Location = new System.Drawing.Point(489, 26);
		numSpeed.Maximum = new decimal(new int[] { 250, 0, 0, 131072 });
		numSpeed.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
		numSpeed.Name = "numSpeed";
		numSpeed.Size = new System.Drawing.Size(47, 20);
		numSpeed.TabIndex = 32;
		numSpeed.Value = new decimal(new int[] { 8, 0, 0, 65536 });
		//
		//chkFlip
		//
		chkFlip.Appearance = Appearance.Button;
		chkFlip.Image = Properties.Resources.FlipHorizontalHS;
		chkFlip.Location = new System.Drawing.Point(387, 23);
		chkFlip.Name = "chkFlip";
		chkFlip.Size = new System.Drawing.Size(24, 24);
		chkFlip.TabIndex = 37;
		chkFlip.UseVisualStyleBackColor = true;
		//
		//Label27
		//
		Label27.AutoSize = true;
		Label27.BackColor = SystemColors.ControlLightLight;
		Label27.Location = new System.Drawing.Point(479, 0);
		Label27.Name = "Label27";
		Label27.Size = new System.Drawing.Size(71, 13);
		Label27.TabIndex = 41;
		Label27.Text = "Display Time";
		//
		//panAlign
		//
		panAlign.Controls.Add(rbAlign2);
		panAlign.Controls.Add(rbAlign1);
		panAlign.Controls.Add(rbAlign0);
		panAlign.Location = new System.Drawing.Point(285, 16);
		panAlign.Name = "panAlign";
		panAlign.Size = new System.Drawing.Size(100, 35);
		panAlign.TabIndex = 35;
		//
		//rbAlign2
		//
		rbAlign2.Appearance = Appearance.Button;
		rbAlign2.Image = Properties.Resources.AlignTableCellMiddleRightHS;
		rbAlign2.Location = new System.Drawing.Point(72, 6);
		rbAlign2.Name = "rbAlign2";
		rbAlign2.Size = new System.Drawing.Size(24, 24);
		rbAlign2.TabIndex = 25;
		rbAlign2.TextAlign = ContentAlignment.MiddleCenter;
		rbAlign2.UseVisualStyleBackColor = true;
		//
		//rbAlign1
		//
		rbAlign1.Appearance = Appearance.Button;
		rbAlign1.Image = Properties.Resources.AlignTableCellMiddleCenterHS;
		rbAlign1.Location = new System.Drawing.Point(42, 6);
		rbAlign1.Name = "rbAlign1";
		rbAlign1.Size = new System.Drawing.Size(24, 24);
		rbAlign1.TabIndex = 24;
		rbAlign1.TextAlign = ContentAlignment.MiddleCenter;
		rbAlign1.UseVisualStyleBackColor = true;
		//
		//rbAlign0
		//
		rbAlign0.Appearance = Appearance.Button;
		rbAlign0.Checked = true;
		rbAlign0.Image = Properties.Resources.AlignTableCellMiddleLeftJustHS;
		rbAlign0.Location = new System.Drawing.Point(12, 6);
		rbAlign0.Name = "rbAlign0";
		rbAlign0.Size = new System.Drawing.Size(24, 24);
		rbAlign0.TabIndex = 23;
		rbAlign0.TabStop = true;
		rbAlign0.TextAlign = ContentAlignment.MiddleCenter;
		rbAlign0.UseVisualStyleBackColor = true;
		//
		//Label28
		//
		Label28.AutoSize = true;
		Label28.BackColor = SystemColors.ControlLightLight;
		Label28.Location = new System.Drawing.Point(323, 0);
		Label28.Name = "Label28";
		Label28.Size = new System.Drawing.Size(69, 13);
		Label28.TabIndex = 40;
		Label28.Text = "Justification";
		//
		//Label29
		//
		Label29.AutoSize = true;
		Label29.BackColor = SystemColors.ControlLightLight;
		Label29.Location = new System.Drawing.Point(151, 0);
		Label29.Name = "Label29";
		Label29.Size = new System.Drawing.Size(52, 13);
		Label29.TabIndex = 39;
		Label29.Text = "Scrolling";
		//
		//lblScrollSpeed
		//
		lblScrollSpeed.AutoSize = true;
		lblScrollSpeed.BackColor = SystemColors.ControlLightLight;
		lblScrollSpeed.Location = new System.Drawing.Point(605, 0);
		lblScrollSpeed.Name = "lblScrollSpeed";
		lblScrollSpeed.Size = new System.Drawing.Size(69, 13);
		lblScrollSpeed.TabIndex = 38;
		lblScrollSpeed.Text = "Scroll speed";
		lblScrollSpeed.TextAlign = ContentAlignment.TopRight;
		//
		//numScrollSpeed
		//
		numScrollSpeed.DecimalPlaces = 2;
		numScrollSpeed.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
		numScrollSpeed.Location = new System.Drawing.Point(614, 26);
		numScrollSpeed.Maximum = new decimal(new int[] { 50, 0, 0, 131072 });
		numScrollSpeed.Name = "numScrollSpeed";
		numScrollSpeed.Size = new System.Drawing.Size(47, 20);
		numScrollSpeed.TabIndex = 37;
		//
		//panFrame
		//
		panFrame.Controls.Add(rbFrame4);
		panFrame.Controls.Add(rbFrame3);
		panFrame.Controls.Add(rbFrame1);
		panFrame.Controls.Add(rbFrame0);
		panFrame.Controls.Add(rbFrame2);
		panFrame.Location = new System.Drawing.Point(95, 16);
		panFrame.Name = "panFrame";
		panFrame.Size = new System.Drawing.Size(159, 35);
		panFrame.TabIndex = 30;
		//
		//rbFrame4
		//
		rbFrame4.Appearance = Appearance.Button;
		rbFrame4.Image = Properties.Resources.RightArrowShort_Green;
		rbFrame4.Location = new System.Drawing.Point(130, 6);
		rbFrame4.Name = "rbFrame4";
		rbFrame4.Size = new System.Drawing.Size(24, 24);
		rbFrame4.TabIndex = 25;
		rbFrame4.TextAlign = ContentAlignment.MiddleCenter;
		rbFrame4.UseVisualStyleBackColor = true;
		//
		//rbFrame3
		//
		rbFrame3.Appearance = Appearance.Button;
		rbFrame3.Image = Properties.Resources.LeftArrowShort_Green;
		rbFrame3.Location = new System.Drawing.Point(101, 6);
		rbFrame3.Name = "rbFrame3";
		rbFrame3.Size = new System.Drawing.Size(24, 24);
		rbFrame3.TabIndex = 24;
		rbFrame3.TextAlign = ContentAlignment.MiddleCenter;
		rbFrame3.UseVisualStyleBackColor = true;
		//
		//rbFrame1
		//
		rbFrame1.Appearance = Appearance.Button;
		rbFrame1.Image = Properties.Resources.Up_Green;
		rbFrame1.Location = new System.Drawing.Point(43, 6);
		rbFrame1.Name = "rbFrame1";
		rbFrame1.Size = new System.Drawing.Size(24, 24);
		rbFrame1.TabIndex = 22;
		rbFrame1.TextAlign = ContentAlignment.MiddleCenter;
		rbFrame1.UseVisualStyleBackColor = true;
		//
		//rbFrame0
		//
		rbFrame0.Appearance = Appearance.Button;
		rbFrame0.Checked = true;
		rbFrame0.Location = new System.Drawing.Point(4, 6);
		rbFrame0.Name = "rbFrame0";
		rbFrame0.Size = new System.Drawing.Size(34, 24);
		rbFrame0.TabIndex = 23;
		rbFrame0.TabStop = true;
		rbFrame0.Text = "Off";
		rbFrame0.TextAlign = ContentAlignment.MiddleCenter;
		rbFrame0.UseVisualStyleBackColor = true;
		//
		//rbFrame2
		//
		rbFrame2.Appearance = Appearance.Button;
		rbFrame2.Image = Properties.Resources.Down_Green;
		rbFrame2.Location = new System.Drawing.Point(72, 6);
		rbFrame2.Name = "rbFrame2";
		rbFrame2.Size = new System.Drawing.Size(24, 24);
		rbFrame2.TabIndex = 21;
		rbFrame2.TextAlign = ContentAlignment.MiddleCenter;
		rbFrame2.UseVisualStyleBackColor = true;
		//
		//ucTouchMatrix
		//
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(containerTouch);
		Name = "ucTouchMatrix";
		Size = new System.Drawing.Size(1081, 651);
		((System.ComponentModel.ISupportInitialize)containerTouch).EndInit();
		containerTouch.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)spLeft).EndInit();
		spLeft.ResumeLayout(false);
		spLeft.PerformLayout();
		flpLeft.ResumeLayout(false);
		flpLeft.PerformLayout();
		flpNotes.ResumeLayout(false);
		flpNotes.PerformLayout();
		((System.ComponentModel.ISupportInitialize)tbNotes).EndInit();
		flpSettings.ResumeLayout(false);
		flpSettings.PerformLayout();
		flpTouchMatrixOptions.ResumeLayout(false);
		flpTouchMatrixOptions.PerformLayout();
		((System.ComponentModel.ISupportInitialize)nudMessageSyncChannel).EndInit();
		((System.ComponentModel.ISupportInitialize)nudTargetDisplay).EndInit();
		flpDisplayOrientation.ResumeLayout(false);
		flpDisplayOrientation.PerformLayout();
		flpAdvSettings.ResumeLayout(false);
		flpAdvSettings.PerformLayout();
		gbAdvanced.ResumeLayout(false);
		gbAdvanced.PerformLayout();
		flpTouchAdvancedOptions.ResumeLayout(false);
		flpTouchAdvancedOptions.PerformLayout();
		((System.ComponentModel.ISupportInitialize)nudCode).EndInit();
		((System.ComponentModel.ISupportInitialize)nudBeep).EndInit();
		((System.ComponentModel.ISupportInitialize)nudBright).EndInit();
		((System.ComponentModel.ISupportInitialize)nudDayBright).EndInit();
		((System.ComponentModel.ISupportInitialize)nudNightBright).EndInit();
		((System.ComponentModel.ISupportInitialize)nudBootHold).EndInit();
		((System.ComponentModel.ISupportInitialize)nudTouchVoltageSourceAddr).EndInit();
		((System.ComponentModel.ISupportInitialize)nudTouchVoltageBitOffset).EndInit();
		((System.ComponentModel.ISupportInitialize)nudDataLossTimeoutTouch).EndInit();
		((System.ComponentModel.ISupportInitialize)nudStatusMsgPeriodTouch).EndInit();
		((System.ComponentModel.ISupportInitialize)nudStatusMsgHoldoffTouch).EndInit();
		gbRemoteControls.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)olvTouchAdvanced).EndInit();
		((System.ComponentModel.ISupportInitialize)spRight).EndInit();
		spRight.ResumeLayout(false);
		panEditMessages.ResumeLayout(false);
		panEditMessages.PerformLayout();
		gbTouchEditMessage.ResumeLayout(false);
		gbPreview.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)picShow).EndInit();
		gbTouchCharacterSet.ResumeLayout(false);
		gbTouchMessageList.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)dgvMessages).EndInit();
		gbFrameOptions.ResumeLayout(false);
		gbFrameOptions.PerformLayout();
		((System.ComponentModel.ISupportInitialize)numSpeed).EndInit();
		panAlign.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)numScrollSpeed).EndInit();
		panFrame.ResumeLayout(false);
		ResumeLayout(false);
	}
}
