namespace RenveLix
{
    partial class ucJbox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.containerJBox = new Telerik.WinControls.UI.RadSplitContainer();
            this.SplitPanel17 = new Telerik.WinControls.UI.SplitPanel();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.tbJBnotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.SplitPanel18 = new Telerik.WinControls.UI.SplitPanel();
            this.gbJBoxAdvanced = new System.Windows.Forms.GroupBox();
            this.btJboxDefaults = new System.Windows.Forms.Button();
            this.GroupBox5 = new System.Windows.Forms.GroupBox();
            this.FlowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.Label10 = new System.Windows.Forms.Label();
            this.nuddataLossTimeout = new System.Windows.Forms.NumericUpDown();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.nudStatusMsgPeriod = new System.Windows.Forms.NumericUpDown();
            this.Label15 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.nudStatusMsgHoldoff = new System.Windows.Forms.NumericUpDown();
            this.Label16 = new System.Windows.Forms.Label();
            this.Label14 = new System.Windows.Forms.Label();
            this.Label17 = new System.Windows.Forms.Label();
            this.nudSyncHoldoff = new System.Windows.Forms.NumericUpDown();
            this.gbDoorSwitch = new System.Windows.Forms.GroupBox();
            this.cbJBdoorSwitchInputBit = new System.Windows.Forms.ComboBox();
            this.Label91 = new System.Windows.Forms.Label();
            this.nudJBdoorSwitchTimeout = new System.Windows.Forms.NumericUpDown();
            this.Label87 = new System.Windows.Forms.Label();
            this.Label34 = new System.Windows.Forms.Label();
            this.olvJBoxPortInfo = new BrightIdeasSoftware.ObjectListView();
            this.cJBName = new BrightIdeasSoftware.OLVColumn();
            this.cJBAddr = new BrightIdeasSoftware.OLVColumn();
            this.cJBinputs = new BrightIdeasSoftware.OLVColumn();
            this.cJBStatus = new BrightIdeasSoftware.OLVColumn();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.PictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.containerJBox)).BeginInit();
            this.containerJBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel17)).BeginInit();
            this.SplitPanel17.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbJBnotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel18)).BeginInit();
            this.SplitPanel18.SuspendLayout();
            this.gbJBoxAdvanced.SuspendLayout();
            this.GroupBox5.SuspendLayout();
            this.FlowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuddataLossTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStatusMsgPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStatusMsgHoldoff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncHoldoff)).BeginInit();
            this.gbDoorSwitch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudJBdoorSwitchTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvJBoxPortInfo)).BeginInit();
            this.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // containerJBox
            // 
            this.containerJBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.containerJBox.Controls.Add(this.SplitPanel17);
            this.containerJBox.Controls.Add(this.SplitPanel18);
            this.containerJBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerJBox.Location = new System.Drawing.Point(0, 0);
            this.containerJBox.Name = "containerJBox";
            // 
            // 
            // 
            this.containerJBox.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.containerJBox.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.containerJBox.Size = new System.Drawing.Size(955, 549);
            this.containerJBox.SplitterWidth = 6;
            this.containerJBox.TabIndex = 8;
            this.containerJBox.TabStop = false;
            // 
            // SplitPanel17
            // 
            this.SplitPanel17.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SplitPanel17.Controls.Add(this.GroupBox3);
            this.SplitPanel17.Location = new System.Drawing.Point(0, 0);
            this.SplitPanel17.Name = "SplitPanel17";
            this.SplitPanel17.Padding = new System.Windows.Forms.Padding(3);
            // 
            // 
            // 
            this.SplitPanel17.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.SplitPanel17.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.SplitPanel17.Size = new System.Drawing.Size(288, 549);
            this.SplitPanel17.SizeInfo.AbsoluteSize = new System.Drawing.Size(288, 200);
            this.SplitPanel17.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.SplitPanel17.TabIndex = 0;
            this.SplitPanel17.TabStop = false;
            this.SplitPanel17.Text = "SplitPanel17";
            // 
            // GroupBox3
            // 
            this.GroupBox3.Controls.Add(this.tbJBnotes);
            this.GroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupBox3.Location = new System.Drawing.Point(3, 3);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Padding = new System.Windows.Forms.Padding(10);
            this.GroupBox3.Size = new System.Drawing.Size(282, 543);
            this.GroupBox3.TabIndex = 24;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "Notes";
            // 
            // tbJBnotes
            // 
            this.tbJBnotes.AcceptsReturn = true;
            this.tbJBnotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbJBnotes.Location = new System.Drawing.Point(10, 25);
            this.tbJBnotes.Multiline = true;
            this.tbJBnotes.Name = "tbJBnotes";
            this.tbJBnotes.Size = new System.Drawing.Size(262, 508);
            this.tbJBnotes.TabIndex = 0;
            this.tbJBnotes.ThemeName = "Office2013Light";
            this.tbJBnotes.TextChanged += new System.EventHandler(this.somethingChanged);
            // 
            // SplitPanel18
            // 
            this.SplitPanel18.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SplitPanel18.Controls.Add(this.gbJBoxAdvanced);
            this.SplitPanel18.Controls.Add(this.gbDoorSwitch);
            this.SplitPanel18.Controls.Add(this.olvJBoxPortInfo);
            this.SplitPanel18.Controls.Add(this.Panel1);
            this.SplitPanel18.Location = new System.Drawing.Point(293, 0);
            this.SplitPanel18.Name = "SplitPanel18";
            this.SplitPanel18.Padding = new System.Windows.Forms.Padding(3);
            // 
            // 
            // 
            this.SplitPanel18.RootElement.ControlBounds = new System.Drawing.Rectangle(293, 0, 200, 200);
            this.SplitPanel18.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.SplitPanel18.Size = new System.Drawing.Size(662, 549);
            this.SplitPanel18.TabIndex = 1;
            this.SplitPanel18.TabStop = false;
            this.SplitPanel18.Text = "SplitPanel18";
            // 
            // gbJBoxAdvanced
            // 
            this.gbJBoxAdvanced.Controls.Add(this.btJboxDefaults);
            this.gbJBoxAdvanced.Controls.Add(this.GroupBox5);
            this.gbJBoxAdvanced.Controls.Add(this.Label14);
            this.gbJBoxAdvanced.Controls.Add(this.Label17);
            this.gbJBoxAdvanced.Controls.Add(this.nudSyncHoldoff);
            this.gbJBoxAdvanced.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbJBoxAdvanced.Location = new System.Drawing.Point(3, 352);
            this.gbJBoxAdvanced.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.gbJBoxAdvanced.Name = "gbJBoxAdvanced";
            this.gbJBoxAdvanced.Size = new System.Drawing.Size(656, 190);
            this.gbJBoxAdvanced.TabIndex = 8;
            this.gbJBoxAdvanced.TabStop = false;
            this.gbJBoxAdvanced.Text = "Advanced Options";
            // 
            // btJboxDefaults
            // 
            this.btJboxDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btJboxDefaults.Location = new System.Drawing.Point(512, 144);
            this.btJboxDefaults.Name = "btJboxDefaults";
            this.btJboxDefaults.Size = new System.Drawing.Size(121, 23);
            this.btJboxDefaults.TabIndex = 10;
            this.btJboxDefaults.Text = "Reset to Defaults...";
            this.btJboxDefaults.UseVisualStyleBackColor = true;
            this.btJboxDefaults.Click += new System.EventHandler(this.BtJboxDefaults_Click);
            // 
            // GroupBox5
            // 
            this.GroupBox5.Controls.Add(this.FlowLayoutPanel2);
            this.GroupBox5.Location = new System.Drawing.Point(18, 28);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Padding = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this.GroupBox5.Size = new System.Drawing.Size(339, 109);
            this.GroupBox5.TabIndex = 1;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = "Communications Settings";
            // 
            // FlowLayoutPanel2
            // 
            this.FlowLayoutPanel2.Controls.Add(this.Label10);
            this.FlowLayoutPanel2.Controls.Add(this.nuddataLossTimeout);
            this.FlowLayoutPanel2.Controls.Add(this.Label11);
            this.FlowLayoutPanel2.Controls.Add(this.Label12);
            this.FlowLayoutPanel2.Controls.Add(this.nudStatusMsgPeriod);
            this.FlowLayoutPanel2.Controls.Add(this.Label15);
            this.FlowLayoutPanel2.Controls.Add(this.Label13);
            this.FlowLayoutPanel2.Controls.Add(this.nudStatusMsgHoldoff);
            this.FlowLayoutPanel2.Controls.Add(this.Label16);
            this.FlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayoutPanel2.Location = new System.Drawing.Point(3, 24);
            this.FlowLayoutPanel2.Name = "FlowLayoutPanel2";
            this.FlowLayoutPanel2.Size = new System.Drawing.Size(333, 82);
            this.FlowLayoutPanel2.TabIndex = 0;
            // 
            // Label10
            // 
            this.Label10.Location = new System.Drawing.Point(3, 6);
            this.Label10.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(130, 15);
            this.Label10.TabIndex = 0;
            this.Label10.Text = "Data Loss Timeout:";
            // 
            // nuddataLossTimeout
            // 
            this.nuddataLossTimeout.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nuddataLossTimeout.Location = new System.Drawing.Point(139, 3);
            this.nuddataLossTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nuddataLossTimeout.Name = "nuddataLossTimeout";
            this.nuddataLossTimeout.Size = new System.Drawing.Size(61, 20);
            this.nuddataLossTimeout.TabIndex = 1;
            this.nuddataLossTimeout.Tag = "100";
            this.nuddataLossTimeout.ValueChanged += new System.EventHandler(this.somethingChanged);
            this.nuddataLossTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingNUD);
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.FlowLayoutPanel2.SetFlowBreak(this.Label11, true);
            this.Label11.Location = new System.Drawing.Point(206, 6);
            this.Label11.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(21, 13);
            this.Label11.TabIndex = 2;
            this.Label11.Text = "ms";
            // 
            // Label12
            // 
            this.Label12.Location = new System.Drawing.Point(3, 32);
            this.Label12.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(130, 15);
            this.Label12.TabIndex = 3;
            this.Label12.Text = "Status Msg Period:";
            // 
            // nudStatusMsgPeriod
            // 
            this.nudStatusMsgPeriod.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudStatusMsgPeriod.Location = new System.Drawing.Point(139, 29);
            this.nudStatusMsgPeriod.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudStatusMsgPeriod.Name = "nudStatusMsgPeriod";
            this.nudStatusMsgPeriod.Size = new System.Drawing.Size(61, 20);
            this.nudStatusMsgPeriod.TabIndex = 4;
            this.nudStatusMsgPeriod.Tag = "100";
            this.nudStatusMsgPeriod.ValueChanged += new System.EventHandler(this.somethingChanged);
            this.nudStatusMsgPeriod.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingNUD);
            // 
            // Label15
            // 
            this.Label15.AutoSize = true;
            this.FlowLayoutPanel2.SetFlowBreak(this.Label15, true);
            this.Label15.Location = new System.Drawing.Point(206, 32);
            this.Label15.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(21, 13);
            this.Label15.TabIndex = 7;
            this.Label15.Text = "ms";
            // 
            // Label13
            // 
            this.Label13.Location = new System.Drawing.Point(3, 58);
            this.Label13.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(130, 15);
            this.Label13.TabIndex = 5;
            this.Label13.Text = "Status Msg Holdoff:";
            // 
            // nudStatusMsgHoldoff
            // 
            this.nudStatusMsgHoldoff.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudStatusMsgHoldoff.Location = new System.Drawing.Point(139, 55);
            this.nudStatusMsgHoldoff.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudStatusMsgHoldoff.Name = "nudStatusMsgHoldoff";
            this.nudStatusMsgHoldoff.Size = new System.Drawing.Size(61, 20);
            this.nudStatusMsgHoldoff.TabIndex = 6;
            this.nudStatusMsgHoldoff.Tag = "10";
            this.nudStatusMsgHoldoff.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudStatusMsgHoldoff.ValueChanged += new System.EventHandler(this.somethingChanged);
            this.nudStatusMsgHoldoff.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingNUD);
            // 
            // Label16
            // 
            this.Label16.AutoSize = true;
            this.FlowLayoutPanel2.SetFlowBreak(this.Label16, true);
            this.Label16.Location = new System.Drawing.Point(206, 58);
            this.Label16.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label16.Name = "Label16";
            this.Label16.Size = new System.Drawing.Size(21, 13);
            this.Label16.TabIndex = 8;
            this.Label16.Text = "ms";
            // 
            // Label14
            // 
            this.Label14.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label14.Location = new System.Drawing.Point(24, 149);
            this.Label14.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(130, 15);
            this.Label14.TabIndex = 3;
            this.Label14.Text = "Port 1.6 Sync Holdoff:";
            // 
            // Label17
            // 
            this.Label17.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label17.AutoSize = true;
            this.Label17.Location = new System.Drawing.Point(227, 151);
            this.Label17.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(21, 13);
            this.Label17.TabIndex = 9;
            this.Label17.Text = "ms";
            // 
            // nudSyncHoldoff
            // 
            this.nudSyncHoldoff.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nudSyncHoldoff.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudSyncHoldoff.Location = new System.Drawing.Point(160, 147);
            this.nudSyncHoldoff.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudSyncHoldoff.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudSyncHoldoff.Name = "nudSyncHoldoff";
            this.nudSyncHoldoff.Size = new System.Drawing.Size(61, 20);
            this.nudSyncHoldoff.TabIndex = 4;
            this.nudSyncHoldoff.Tag = "10";
            this.nudSyncHoldoff.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudSyncHoldoff.ValueChanged += new System.EventHandler(this.somethingChanged);
            this.nudSyncHoldoff.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingNUD);
            // 
            // gbDoorSwitch
            // 
            this.gbDoorSwitch.Controls.Add(this.cbJBdoorSwitchInputBit);
            this.gbDoorSwitch.Controls.Add(this.Label91);
            this.gbDoorSwitch.Controls.Add(this.nudJBdoorSwitchTimeout);
            this.gbDoorSwitch.Controls.Add(this.Label87);
            this.gbDoorSwitch.Controls.Add(this.Label34);
            this.gbDoorSwitch.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDoorSwitch.Location = new System.Drawing.Point(3, 247);
            this.gbDoorSwitch.Name = "gbDoorSwitch";
            this.gbDoorSwitch.Size = new System.Drawing.Size(656, 105);
            this.gbDoorSwitch.TabIndex = 9;
            this.gbDoorSwitch.TabStop = false;
            this.gbDoorSwitch.Text = "Door Switch Options";
            // 
            // cbJBdoorSwitchInputBit
            // 
            this.cbJBdoorSwitchInputBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbJBdoorSwitchInputBit.FormattingEnabled = true;
            this.cbJBdoorSwitchInputBit.Location = new System.Drawing.Point(160, 31);
            this.cbJBdoorSwitchInputBit.Name = "cbJBdoorSwitchInputBit";
            this.cbJBdoorSwitchInputBit.Size = new System.Drawing.Size(87, 21);
            this.cbJBdoorSwitchInputBit.TabIndex = 5;
            this.cbJBdoorSwitchInputBit.SelectedIndexChanged += new System.EventHandler(this.somethingChanged);
            // 
            // Label91
            // 
            this.Label91.AutoSize = true;
            this.Label91.Location = new System.Drawing.Point(227, 59);
            this.Label91.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label91.Name = "Label91";
            this.Label91.Size = new System.Drawing.Size(21, 13);
            this.Label91.TabIndex = 4;
            this.Label91.Text = "ms";
            // 
            // nudJBdoorSwitchTimeout
            // 
            this.nudJBdoorSwitchTimeout.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudJBdoorSwitchTimeout.Location = new System.Drawing.Point(160, 57);
            this.nudJBdoorSwitchTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudJBdoorSwitchTimeout.Name = "nudJBdoorSwitchTimeout";
            this.nudJBdoorSwitchTimeout.Size = new System.Drawing.Size(61, 20);
            this.nudJBdoorSwitchTimeout.TabIndex = 3;
            this.nudJBdoorSwitchTimeout.Tag = "100";
            this.nudJBdoorSwitchTimeout.Value = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.nudJBdoorSwitchTimeout.ValueChanged += new System.EventHandler(this.somethingChanged);
            this.nudJBdoorSwitchTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingNUD);
            // 
            // Label87
            // 
            this.Label87.AutoSize = true;
            this.Label87.Location = new System.Drawing.Point(24, 59);
            this.Label87.Name = "Label87";
            this.Label87.Size = new System.Drawing.Size(117, 13);
            this.Label87.TabIndex = 1;
            this.Label87.Text = "Door Switch Timeout:";
            // 
            // Label34
            // 
            this.Label34.AutoSize = true;
            this.Label34.Location = new System.Drawing.Point(24, 34);
            this.Label34.Name = "Label34";
            this.Label34.Size = new System.Drawing.Size(128, 13);
            this.Label34.TabIndex = 0;
            this.Label34.Text = "Door Switch Input Bit#:";
            // 
            // olvJBoxPortInfo
            // 
            this.olvJBoxPortInfo.AllColumns.Add(this.cJBName);
            this.olvJBoxPortInfo.AllColumns.Add(this.cJBAddr);
            this.olvJBoxPortInfo.AllColumns.Add(this.cJBinputs);
            this.olvJBoxPortInfo.AllColumns.Add(this.cJBStatus);
            this.olvJBoxPortInfo.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvJBoxPortInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cJBName,
            this.cJBAddr,
            this.cJBinputs,
            this.cJBStatus});
            this.olvJBoxPortInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvJBoxPortInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.olvJBoxPortInfo.FullRowSelect = true;
            this.olvJBoxPortInfo.HasCollapsibleGroups = false;
            this.olvJBoxPortInfo.Location = new System.Drawing.Point(3, 140);
            this.olvJBoxPortInfo.Margin = new System.Windows.Forms.Padding(3, 3, 3, 12);
            this.olvJBoxPortInfo.Name = "olvJBoxPortInfo";
            this.olvJBoxPortInfo.SelectAllOnControlA = false;
            this.olvJBoxPortInfo.SelectColumnsMenuStaysOpen = false;
            this.olvJBoxPortInfo.SelectColumnsOnRightClick = false;
            this.olvJBoxPortInfo.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.olvJBoxPortInfo.ShowFilterMenuOnRightClick = false;
            this.olvJBoxPortInfo.ShowGroups = false;
            this.olvJBoxPortInfo.ShowSortIndicators = false;
            this.olvJBoxPortInfo.Size = new System.Drawing.Size(656, 107);
            this.olvJBoxPortInfo.TabIndex = 5;
            this.olvJBoxPortInfo.UseCellFormatEvents = true;
            this.olvJBoxPortInfo.UseCompatibleStateImageBehavior = false;
            this.olvJBoxPortInfo.View = System.Windows.Forms.View.Details;
            // 
            // cJBName
            // 
            this.cJBName.AspectName = "Name";
            this.cJBName.Groupable = false;
            this.cJBName.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBName.Hideable = false;
            this.cJBName.IsEditable = false;
            this.cJBName.Searchable = false;
            this.cJBName.Sortable = false;
            this.cJBName.Text = " Function";
            this.cJBName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBName.Width = 120;
            // 
            // cJBAddr
            // 
            this.cJBAddr.AspectName = "AddrDisp";
            this.cJBAddr.AspectToStringFormat = "{0:X3}";
            this.cJBAddr.Groupable = false;
            this.cJBAddr.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBAddr.Hideable = false;
            this.cJBAddr.Searchable = false;
            this.cJBAddr.Sortable = false;
            this.cJBAddr.Text = "Addr";
            this.cJBAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cJBinputs
            // 
            this.cJBinputs.AspectName = "Inputs";
            this.cJBinputs.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBinputs.MinimumWidth = 120;
            this.cJBinputs.Text = "Inputs";
            this.cJBinputs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBinputs.Width = 120;
            // 
            // cJBStatus
            // 
            this.cJBStatus.AspectName = "ValueStatus";
            this.cJBStatus.AspectToStringFormat = "{0:X8}";
            this.cJBStatus.Groupable = false;
            this.cJBStatus.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBStatus.Searchable = false;
            this.cJBStatus.Sortable = false;
            this.cJBStatus.Text = "Status";
            this.cJBStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cJBStatus.Width = 80;
            // 
            // Panel1
            // 
            this.Panel1.Controls.Add(this.PictureBox3);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel1.Location = new System.Drawing.Point(3, 3);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(656, 137);
            this.Panel1.TabIndex = 7;
            // 
            // PictureBox3
            // 
            this.PictureBox3.BackgroundImage = global::RenveLix.Properties.Resources.jbox_ports;
            this.PictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBox3.Location = new System.Drawing.Point(0, 0);
            this.PictureBox3.Name = "PictureBox3";
            this.PictureBox3.Size = new System.Drawing.Size(324, 133);
            this.PictureBox3.TabIndex = 6;
            this.PictureBox3.TabStop = false;
            // 
            // ucJbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerJBox);
            this.Name = "ucJbox";
            this.Size = new System.Drawing.Size(955, 549);
            ((System.ComponentModel.ISupportInitialize)(this.containerJBox)).EndInit();
            this.containerJBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel17)).EndInit();
            this.SplitPanel17.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbJBnotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel18)).EndInit();
            this.SplitPanel18.ResumeLayout(false);
            this.gbJBoxAdvanced.ResumeLayout(false);
            this.gbJBoxAdvanced.PerformLayout();
            this.GroupBox5.ResumeLayout(false);
            this.FlowLayoutPanel2.ResumeLayout(false);
            this.FlowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuddataLossTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStatusMsgPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStatusMsgHoldoff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncHoldoff)).EndInit();
            this.gbDoorSwitch.ResumeLayout(false);
            this.gbDoorSwitch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudJBdoorSwitchTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvJBoxPortInfo)).EndInit();
            this.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadSplitContainer containerJBox;
        private Telerik.WinControls.UI.SplitPanel SplitPanel17;
        internal System.Windows.Forms.GroupBox GroupBox3;
        private Telerik.WinControls.UI.RadTextBoxControl tbJBnotes;
        private Telerik.WinControls.UI.SplitPanel SplitPanel18;
        internal System.Windows.Forms.GroupBox gbJBoxAdvanced;
        internal System.Windows.Forms.Button btJboxDefaults;
        internal System.Windows.Forms.GroupBox GroupBox5;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel2;
        internal System.Windows.Forms.Label Label10;
        internal System.Windows.Forms.NumericUpDown nuddataLossTimeout;
        internal System.Windows.Forms.Label Label11;
        internal System.Windows.Forms.Label Label12;
        internal System.Windows.Forms.NumericUpDown nudStatusMsgPeriod;
        internal System.Windows.Forms.Label Label15;
        internal System.Windows.Forms.Label Label13;
        internal System.Windows.Forms.NumericUpDown nudStatusMsgHoldoff;
        internal System.Windows.Forms.Label Label16;
        internal System.Windows.Forms.Label Label14;
        internal System.Windows.Forms.Label Label17;
        internal System.Windows.Forms.NumericUpDown nudSyncHoldoff;
        internal System.Windows.Forms.GroupBox gbDoorSwitch;
        internal System.Windows.Forms.ComboBox cbJBdoorSwitchInputBit;
        internal System.Windows.Forms.Label Label91;
        internal System.Windows.Forms.NumericUpDown nudJBdoorSwitchTimeout;
        internal System.Windows.Forms.Label Label87;
        internal System.Windows.Forms.Label Label34;
        internal BrightIdeasSoftware.ObjectListView olvJBoxPortInfo;
        internal BrightIdeasSoftware.OLVColumn cJBName;
        internal BrightIdeasSoftware.OLVColumn cJBAddr;
        internal BrightIdeasSoftware.OLVColumn cJBinputs;
        internal BrightIdeasSoftware.OLVColumn cJBStatus;
        internal System.Windows.Forms.Panel Panel1;
        internal System.Windows.Forms.PictureBox PictureBox3;
    }
}
