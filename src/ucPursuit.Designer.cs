using System.Windows.Forms;

namespace RenveLix {
    partial class ucPursuit : UserControl {

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.containerLightbar = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLeft = new Telerik.WinControls.UI.SplitPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            this.rtbPrice = new System.Windows.Forms.RichTextBox();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbNotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.flpAdvSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbAdvSettings = new System.Windows.Forms.Label();
            this.gbComms = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudLossAddr = new System.Windows.Forms.NumericUpDown();
            this.Label68 = new System.Windows.Forms.Label();
            this.nudLossTimeout = new System.Windows.Forms.NumericUpDown();
            this.Label65 = new System.Windows.Forms.Label();
            this.gbThermal = new System.Windows.Forms.GroupBox();
            this.TableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.nudTTT0 = new System.Windows.Forms.NumericUpDown();
            this.Label73 = new System.Windows.Forms.Label();
            this.Label75 = new System.Windows.Forms.Label();
            this.nudTTP2 = new System.Windows.Forms.NumericUpDown();
            this.Label76 = new System.Windows.Forms.Label();
            this.nudTTT2 = new System.Windows.Forms.NumericUpDown();
            this.Label77 = new System.Windows.Forms.Label();
            this.nudTTP1 = new System.Windows.Forms.NumericUpDown();
            this.nudTTP0 = new System.Windows.Forms.NumericUpDown();
            this.Label78 = new System.Windows.Forms.Label();
            this.nudTTT1 = new System.Windows.Forms.NumericUpDown();
            this.Label74 = new System.Windows.Forms.Label();
            this.nudHysterisis = new System.Windows.Forms.NumericUpDown();
            this.Label25 = new System.Windows.Forms.Label();
            this.nudPTFail = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudTDelay = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.gbAutoDim = new System.Windows.Forms.GroupBox();
            this.cbAutoDimEnabled = new System.Windows.Forms.CheckBox();
            this.Label92 = new System.Windows.Forms.Label();
            this.nudThresDelay = new System.Windows.Forms.NumericUpDown();
            this.Label71 = new System.Windows.Forms.Label();
            this.Label72 = new System.Windows.Forms.Label();
            this.nudThresDay = new System.Windows.Forms.NumericUpDown();
            this.nudThresNight = new System.Windows.Forms.NumericUpDown();
            this.gbPhotoCalib = new System.Windows.Forms.GroupBox();
            this.nudPhotoS = new System.Windows.Forms.NumericUpDown();
            this.Label62 = new System.Windows.Forms.Label();
            this.nudPhotoM = new System.Windows.Forms.NumericUpDown();
            this.nudPhotoO = new System.Windows.Forms.NumericUpDown();
            this.Label63 = new System.Windows.Forms.Label();
            this.Label64 = new System.Windows.Forms.Label();
            this.btPursuitReset = new System.Windows.Forms.Button();
            this.spRight = new Telerik.WinControls.UI.SplitPanel();
            this.rpvPursuitTabs = new Telerik.WinControls.UI.RadPageView();
            this.rpvpPursuitTabDesign = new Telerik.WinControls.UI.RadPageViewPage();
            this.scLightbar = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLightbarDesignPanel = new Telerik.WinControls.UI.SplitPanel();
            this.pbRender = new System.Windows.Forms.ProgressBar();
            this.cmbLightbars = new System.Windows.Forms.ComboBox();
            this.pbLightbar = new System.Windows.Forms.PictureBox();
            this.spLightbarPatternDataPanel = new Telerik.WinControls.UI.SplitPanel();
            this.rpvpPursuitTabManufacturing = new Telerik.WinControls.UI.RadPageViewPage();
            this.panManufacturing = new System.Windows.Forms.Panel();
            this.tcPursuitDrawingBOM = new Telerik.WinControls.UI.RadPageView();
            this.rpvBOMpreview = new Telerik.WinControls.UI.RadPageViewPage();
            this.pbPursuitDrawing = new System.Windows.Forms.PictureBox();
            this.rpvBOM = new Telerik.WinControls.UI.RadPageViewPage();
            this.dgvBOM = new System.Windows.Forms.DataGridView();
            this.cPursuitManNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cPursuitManQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cPursuitManPartNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cPursuitManDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cPursuitManPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbPmanufacturing = new System.Windows.Forms.GroupBox();
            this.lblLabourSrc = new System.Windows.Forms.Label();
            this.nudLabour = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.tbMountingKit = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbDesc = new System.Windows.Forms.TextBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.tbRevisionD = new System.Windows.Forms.TextBox();
            this.tbRev = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.tbLightbar = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.tbBOMadjust = new System.Windows.Forms.TextBox();
            this.lblBOMadjust = new System.Windows.Forms.Label();
            this.flpManufacturing = new System.Windows.Forms.FlowLayoutPanel();
            this.Label79 = new System.Windows.Forms.Label();
            this.Label81 = new System.Windows.Forms.Label();
            this.Label80 = new System.Windows.Forms.Label();
            this.Label24 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.tbPengineeringD = new System.Windows.Forms.TextBox();
            this.tbPengineering = new System.Windows.Forms.TextBox();
            this.cbPengineering = new System.Windows.Forms.CheckBox();
            this.Label19 = new System.Windows.Forms.Label();
            this.tbPproductionD = new System.Windows.Forms.TextBox();
            this.tbPproduction = new System.Windows.Forms.TextBox();
            this.cbPproduction = new System.Windows.Forms.CheckBox();
            this.Label22 = new System.Windows.Forms.Label();
            this.tbPsalesD = new System.Windows.Forms.TextBox();
            this.tbPsales = new System.Windows.Forms.TextBox();
            this.cbPsales = new System.Windows.Forms.CheckBox();
            this.Label23 = new System.Windows.Forms.Label();
            this.tbPreleasedD = new System.Windows.Forms.TextBox();
            this.tbPreleased = new System.Windows.Forms.TextBox();
            this.cbPreleased = new System.Windows.Forms.CheckBox();
            this.btExportBoM = new System.Windows.Forms.Button();
            this.btExportDrawing = new System.Windows.Forms.Button();
            this.cbBranding = new System.Windows.Forms.ComboBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.rpvpPursuitTabLogic = new Telerik.WinControls.UI.RadPageViewPage();
            this.txtPursuitNotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.tmrRedrawPeriodical = new System.Windows.Forms.Timer(this.components);
            this.cmsShellColours = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SmokeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BlueDarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AmberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SolarPVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiMatrixSep = new System.Windows.Forms.ToolStripSeparator();
            this.FrontMessageDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RedToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.AmberToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.RearMessageDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OffToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.RedToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.AmberToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiCableSep = new System.Windows.Forms.ToolStripSeparator();
            this.AutoDimToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.CableLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CableRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsHeadConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.UpperHeadTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmptyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAERedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAEBlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAEAmberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAEWhiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAEGreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAERedBlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAEAmberRedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SAEAmberBlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAmberWhite = new System.Windows.Forms.ToolStripMenuItem();
            this.ECEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LowerHeadTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.AmberToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.RedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.BlueToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.GreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SignLightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setChannelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patternPhaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.phase1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.phase2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.phase12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.containerLightbar)).BeginInit();
            this.containerLightbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.SuspendLayout();
            this.flpLeft.SuspendLayout();
            this.flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).BeginInit();
            this.flpAdvSettings.SuspendLayout();
            this.gbComms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLossAddr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLossTimeout)).BeginInit();
            this.gbThermal.SuspendLayout();
            this.TableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTT0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTP2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTP1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTP0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHysterisis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPTFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTDelay)).BeginInit();
            this.gbAutoDim.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThresDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThresDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThresNight)).BeginInit();
            this.gbPhotoCalib.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhotoS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhotoM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhotoO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).BeginInit();
            this.spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvPursuitTabs)).BeginInit();
            this.rpvPursuitTabs.SuspendLayout();
            this.rpvpPursuitTabDesign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scLightbar)).BeginInit();
            this.scLightbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLightbarDesignPanel)).BeginInit();
            this.spLightbarDesignPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLightbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLightbarPatternDataPanel)).BeginInit();
            this.rpvpPursuitTabManufacturing.SuspendLayout();
            this.panManufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcPursuitDrawingBOM)).BeginInit();
            this.tcPursuitDrawingBOM.SuspendLayout();
            this.rpvBOMpreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPursuitDrawing)).BeginInit();
            this.rpvBOM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBOM)).BeginInit();
            this.gbPmanufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLabour)).BeginInit();
            this.flpManufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPursuitNotes)).BeginInit();
            this.cmsShellColours.SuspendLayout();
            this.cmsHeadConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerLightbar
            // 
            this.containerLightbar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.containerLightbar.Controls.Add(this.spLeft);
            this.containerLightbar.Controls.Add(this.spRight);
            this.containerLightbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerLightbar.EnableCollapsing = true;
            this.containerLightbar.Location = new System.Drawing.Point(0, 0);
            this.containerLightbar.Name = "containerLightbar";
            // 
            // 
            // 
            this.containerLightbar.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.containerLightbar.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.containerLightbar.Size = new System.Drawing.Size(1031, 635);
            this.containerLightbar.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.containerLightbar.SplitterWidth = 10;
            this.containerLightbar.TabIndex = 0;
            this.containerLightbar.TabStop = false;
            this.containerLightbar.UseSplitterButtons = true;
            // 
            // spLeft
            // 
            this.spLeft.AutoScroll = true;
            this.spLeft.BackColor = System.Drawing.SystemColors.Control;
            this.spLeft.Controls.Add(this.flpLeft);
            this.spLeft.Location = new System.Drawing.Point(0, 0);
            this.spLeft.Name = "spLeft";
            // 
            // 
            // 
            this.spLeft.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.spLeft.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spLeft.Size = new System.Drawing.Size(310, 635);
            this.spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(311, 200);
            this.spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.1956097F, 0F);
            this.spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            this.spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            this.spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-89, 0);
            this.spLeft.TabIndex = 2;
            this.spLeft.TabStop = false;
            this.spLeft.Text = "splitPanel1";
            // 
            // flpLeft
            // 
            this.flpLeft.AutoSize = true;
            this.flpLeft.Controls.Add(this.flpNotes);
            this.flpLeft.Controls.Add(this.flpAdvSettings);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 628);
            this.flpLeft.TabIndex = 30;
            this.flpLeft.WrapContents = false;
            // 
            // flpNotes
            // 
            this.flpNotes.AutoSize = true;
            this.flpNotes.Controls.Add(this.rtbPrice);
            this.flpNotes.Controls.Add(this.lbNotes);
            this.flpNotes.Controls.Add(this.tbNotes);
            this.flpNotes.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpNotes.Location = new System.Drawing.Point(0, 0);
            this.flpNotes.Margin = new System.Windows.Forms.Padding(0);
            this.flpNotes.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpNotes.Name = "flpNotes";
            this.flpNotes.Size = new System.Drawing.Size(310, 67);
            this.flpNotes.TabIndex = 29;
            this.flpNotes.WrapContents = false;
            // 
            // rtbPrice
            // 
            this.rtbPrice.BackColor = System.Drawing.SystemColors.Control;
            this.rtbPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbPrice.Location = new System.Drawing.Point(3, 3);
            this.rtbPrice.Name = "rtbPrice";
            this.rtbPrice.ReadOnly = true;
            this.rtbPrice.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbPrice.Size = new System.Drawing.Size(300, 17);
            this.rtbPrice.TabIndex = 16;
            this.rtbPrice.Text = "Calculating...";
            // 
            // lbNotes
            // 
            this.lbNotes.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbNotes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNotes.ForeColor = System.Drawing.Color.White;
            this.lbNotes.Location = new System.Drawing.Point(0, 23);
            this.lbNotes.Margin = new System.Windows.Forms.Padding(0);
            this.lbNotes.Name = "lbNotes";
            this.lbNotes.Size = new System.Drawing.Size(310, 21);
            this.lbNotes.TabIndex = 11;
            this.lbNotes.Text = "Notes";
            this.lbNotes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbNotes
            // 
            this.tbNotes.AcceptsReturn = true;
            this.tbNotes.AutoSize = true;
            this.tbNotes.BackColor = System.Drawing.Color.Transparent;
            this.tbNotes.EnableAnalytics = false;
            this.tbNotes.Location = new System.Drawing.Point(3, 47);
            this.tbNotes.MaximumSize = new System.Drawing.Size(294, 0);
            this.tbNotes.MinimumSize = new System.Drawing.Size(294, 10);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.NullText = "Type notes here...";
            // 
            // 
            // 
            this.tbNotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 47, 294, 10);
            this.tbNotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
            this.tbNotes.RootElement.MinSize = new System.Drawing.Size(294, 10);
            this.tbNotes.ShowNullText = true;
            this.tbNotes.Size = new System.Drawing.Size(294, 17);
            this.tbNotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // flpAdvSettings
            // 
            this.flpAdvSettings.AutoSize = true;
            this.flpAdvSettings.Controls.Add(this.lbAdvSettings);
            this.flpAdvSettings.Controls.Add(this.gbComms);
            this.flpAdvSettings.Controls.Add(this.gbThermal);
            this.flpAdvSettings.Controls.Add(this.gbAutoDim);
            this.flpAdvSettings.Controls.Add(this.gbPhotoCalib);
            this.flpAdvSettings.Controls.Add(this.btPursuitReset);
            this.flpAdvSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpAdvSettings.Location = new System.Drawing.Point(0, 67);
            this.flpAdvSettings.Margin = new System.Windows.Forms.Padding(0);
            this.flpAdvSettings.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpAdvSettings.Name = "flpAdvSettings";
            this.flpAdvSettings.Size = new System.Drawing.Size(310, 561);
            this.flpAdvSettings.TabIndex = 0;
            this.flpAdvSettings.WrapContents = false;
            // 
            // lbAdvSettings
            // 
            this.lbAdvSettings.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbAdvSettings.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbAdvSettings.ForeColor = System.Drawing.Color.White;
            this.lbAdvSettings.Location = new System.Drawing.Point(0, 0);
            this.lbAdvSettings.Margin = new System.Windows.Forms.Padding(0);
            this.lbAdvSettings.Name = "lbAdvSettings";
            this.lbAdvSettings.Size = new System.Drawing.Size(310, 21);
            this.lbAdvSettings.TabIndex = 0;
            this.lbAdvSettings.Text = "Advanced Settings";
            this.lbAdvSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbComms
            // 
            this.gbComms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbComms.Controls.Add(this.label3);
            this.gbComms.Controls.Add(this.nudLossAddr);
            this.gbComms.Controls.Add(this.Label68);
            this.gbComms.Controls.Add(this.nudLossTimeout);
            this.gbComms.Controls.Add(this.Label65);
            this.gbComms.Location = new System.Drawing.Point(3, 24);
            this.gbComms.Name = "gbComms";
            this.gbComms.Size = new System.Drawing.Size(304, 75);
            this.gbComms.TabIndex = 25;
            this.gbComms.TabStop = false;
            this.gbComms.Text = "Communication Settings ";
            this.gbComms.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(45, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Reset on loss of data from";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nudLossAddr
            // 
            this.nudLossAddr.Hexadecimal = true;
            this.nudLossAddr.Location = new System.Drawing.Point(192, 21);
            this.nudLossAddr.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.nudLossAddr.Name = "nudLossAddr";
            this.nudLossAddr.Size = new System.Drawing.Size(66, 20);
            this.nudLossAddr.TabIndex = 9;
            this.nudLossAddr.Tag = "10";
            // 
            // Label68
            // 
            this.Label68.AutoSize = true;
            this.Label68.Location = new System.Drawing.Point(156, 49);
            this.Label68.Name = "Label68";
            this.Label68.Size = new System.Drawing.Size(31, 13);
            this.Label68.TabIndex = 0;
            this.Label68.Text = "after";
            this.Label68.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nudLossTimeout
            // 
            this.nudLossTimeout.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudLossTimeout.Location = new System.Drawing.Point(192, 47);
            this.nudLossTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudLossTimeout.Name = "nudLossTimeout";
            this.nudLossTimeout.Size = new System.Drawing.Size(66, 20);
            this.nudLossTimeout.TabIndex = 8;
            this.nudLossTimeout.Tag = "100";
            // 
            // Label65
            // 
            this.Label65.AutoSize = true;
            this.Label65.Location = new System.Drawing.Point(264, 51);
            this.Label65.Name = "Label65";
            this.Label65.Size = new System.Drawing.Size(21, 13);
            this.Label65.TabIndex = 6;
            this.Label65.Text = "ms";
            // 
            // gbThermal
            // 
            this.gbThermal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbThermal.Controls.Add(this.TableLayoutPanel6);
            this.gbThermal.Location = new System.Drawing.Point(3, 105);
            this.gbThermal.Name = "gbThermal";
            this.gbThermal.Size = new System.Drawing.Size(304, 200);
            this.gbThermal.TabIndex = 22;
            this.gbThermal.TabStop = false;
            this.gbThermal.Text = "Thermal Control";
            // 
            // TableLayoutPanel6
            // 
            this.TableLayoutPanel6.ColumnCount = 3;
            this.TableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.TableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.TableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.TableLayoutPanel6.Controls.Add(this.nudTTT0, 1, 1);
            this.TableLayoutPanel6.Controls.Add(this.Label73, 0, 1);
            this.TableLayoutPanel6.Controls.Add(this.Label75, 1, 0);
            this.TableLayoutPanel6.Controls.Add(this.nudTTP2, 2, 3);
            this.TableLayoutPanel6.Controls.Add(this.Label76, 0, 3);
            this.TableLayoutPanel6.Controls.Add(this.nudTTT2, 1, 3);
            this.TableLayoutPanel6.Controls.Add(this.Label77, 2, 0);
            this.TableLayoutPanel6.Controls.Add(this.nudTTP1, 2, 2);
            this.TableLayoutPanel6.Controls.Add(this.nudTTP0, 2, 1);
            this.TableLayoutPanel6.Controls.Add(this.Label78, 0, 2);
            this.TableLayoutPanel6.Controls.Add(this.nudTTT1, 1, 2);
            this.TableLayoutPanel6.Controls.Add(this.Label74, 0, 5);
            this.TableLayoutPanel6.Controls.Add(this.nudHysterisis, 1, 5);
            this.TableLayoutPanel6.Controls.Add(this.Label25, 0, 4);
            this.TableLayoutPanel6.Controls.Add(this.nudPTFail, 2, 4);
            this.TableLayoutPanel6.Controls.Add(this.label1, 0, 6);
            this.TableLayoutPanel6.Controls.Add(this.nudTDelay, 1, 6);
            this.TableLayoutPanel6.Controls.Add(this.label11, 2, 6);
            this.TableLayoutPanel6.Controls.Add(this.label10, 2, 5);
            this.TableLayoutPanel6.Location = new System.Drawing.Point(6, 19);
            this.TableLayoutPanel6.Name = "TableLayoutPanel6";
            this.TableLayoutPanel6.RowCount = 7;
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66833F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66833F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66833F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66833F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66833F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.65833F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TableLayoutPanel6.Size = new System.Drawing.Size(279, 173);
            this.TableLayoutPanel6.TabIndex = 12;
            // 
            // nudTTT0
            // 
            this.nudTTT0.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudTTT0.Location = new System.Drawing.Point(95, 28);
            this.nudTTT0.Name = "nudTTT0";
            this.nudTTT0.Size = new System.Drawing.Size(66, 20);
            this.nudTTT0.TabIndex = 1;
            // 
            // Label73
            // 
            this.Label73.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label73.AutoSize = true;
            this.Label73.Location = new System.Drawing.Point(3, 31);
            this.Label73.Name = "Label73";
            this.Label73.Size = new System.Drawing.Size(44, 13);
            this.Label73.TabIndex = 3;
            this.Label73.Text = "Level 1:";
            // 
            // Label75
            // 
            this.Label75.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label75.AutoSize = true;
            this.Label75.Location = new System.Drawing.Point(95, 6);
            this.Label75.Name = "Label75";
            this.Label75.Size = new System.Drawing.Size(48, 13);
            this.Label75.TabIndex = 8;
            this.Label75.Text = "Temp °C";
            // 
            // nudTTP2
            // 
            this.nudTTP2.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTTP2.Location = new System.Drawing.Point(188, 78);
            this.nudTTP2.Name = "nudTTP2";
            this.nudTTP2.Size = new System.Drawing.Size(66, 20);
            this.nudTTP2.TabIndex = 6;
            // 
            // Label76
            // 
            this.Label76.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label76.AutoSize = true;
            this.Label76.Location = new System.Drawing.Point(3, 81);
            this.Label76.Name = "Label76";
            this.Label76.Size = new System.Drawing.Size(44, 13);
            this.Label76.TabIndex = 7;
            this.Label76.Text = "Level 3:";
            // 
            // nudTTT2
            // 
            this.nudTTT2.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudTTT2.Location = new System.Drawing.Point(95, 78);
            this.nudTTT2.Name = "nudTTT2";
            this.nudTTT2.Size = new System.Drawing.Size(66, 20);
            this.nudTTT2.TabIndex = 5;
            // 
            // Label77
            // 
            this.Label77.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label77.AutoSize = true;
            this.Label77.Location = new System.Drawing.Point(188, 6);
            this.Label77.Name = "Label77";
            this.Label77.Size = new System.Drawing.Size(63, 13);
            this.Label77.TabIndex = 9;
            this.Label77.Text = "Intensity %";
            // 
            // nudTTP1
            // 
            this.nudTTP1.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTTP1.Location = new System.Drawing.Point(188, 53);
            this.nudTTP1.Name = "nudTTP1";
            this.nudTTP1.Size = new System.Drawing.Size(66, 20);
            this.nudTTP1.TabIndex = 4;
            // 
            // nudTTP0
            // 
            this.nudTTP0.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTTP0.Location = new System.Drawing.Point(188, 28);
            this.nudTTP0.Name = "nudTTP0";
            this.nudTTP0.Size = new System.Drawing.Size(66, 20);
            this.nudTTP0.TabIndex = 2;
            // 
            // Label78
            // 
            this.Label78.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label78.AutoSize = true;
            this.Label78.Location = new System.Drawing.Point(3, 56);
            this.Label78.Name = "Label78";
            this.Label78.Size = new System.Drawing.Size(44, 13);
            this.Label78.TabIndex = 5;
            this.Label78.Text = "Level 2:";
            // 
            // nudTTT1
            // 
            this.nudTTT1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudTTT1.Location = new System.Drawing.Point(95, 53);
            this.nudTTT1.Name = "nudTTT1";
            this.nudTTT1.Size = new System.Drawing.Size(66, 20);
            this.nudTTT1.TabIndex = 3;
            // 
            // Label74
            // 
            this.Label74.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label74.AutoSize = true;
            this.Label74.Location = new System.Drawing.Point(3, 131);
            this.Label74.Name = "Label74";
            this.Label74.Size = new System.Drawing.Size(61, 13);
            this.Label74.TabIndex = 10;
            this.Label74.Text = "Hysteresis:";
            // 
            // nudHysterisis
            // 
            this.nudHysterisis.Location = new System.Drawing.Point(95, 128);
            this.nudHysterisis.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudHysterisis.Name = "nudHysterisis";
            this.nudHysterisis.Size = new System.Drawing.Size(66, 20);
            this.nudHysterisis.TabIndex = 7;
            // 
            // Label25
            // 
            this.Label25.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label25.AutoSize = true;
            this.Label25.Location = new System.Drawing.Point(3, 106);
            this.Label25.Name = "Label25";
            this.Label25.Size = new System.Drawing.Size(52, 13);
            this.Label25.TabIndex = 12;
            this.Label25.Text = "No Data:";
            // 
            // nudPTFail
            // 
            this.nudPTFail.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudPTFail.Location = new System.Drawing.Point(188, 103);
            this.nudPTFail.Name = "nudPTFail";
            this.nudPTFail.Size = new System.Drawing.Size(66, 20);
            this.nudPTFail.TabIndex = 11;
            this.nudPTFail.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 155);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Time Delay:";
            // 
            // nudTDelay
            // 
            this.nudTDelay.Location = new System.Drawing.Point(95, 153);
            this.nudTDelay.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nudTDelay.Name = "nudTDelay";
            this.nudTDelay.Size = new System.Drawing.Size(66, 20);
            this.nudTDelay.TabIndex = 14;
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(188, 155);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(23, 13);
            this.label11.TabIndex = 16;
            this.label11.Text = "sec";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(188, 131);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(18, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "°C";
            // 
            // gbAutoDim
            // 
            this.gbAutoDim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAutoDim.Controls.Add(this.cbAutoDimEnabled);
            this.gbAutoDim.Controls.Add(this.Label92);
            this.gbAutoDim.Controls.Add(this.nudThresDelay);
            this.gbAutoDim.Controls.Add(this.Label71);
            this.gbAutoDim.Controls.Add(this.Label72);
            this.gbAutoDim.Controls.Add(this.nudThresDay);
            this.gbAutoDim.Controls.Add(this.nudThresNight);
            this.gbAutoDim.Location = new System.Drawing.Point(3, 311);
            this.gbAutoDim.Name = "gbAutoDim";
            this.gbAutoDim.Size = new System.Drawing.Size(304, 107);
            this.gbAutoDim.TabIndex = 23;
            this.gbAutoDim.TabStop = false;
            this.gbAutoDim.Text = "Auto Dimming Thresholds";
            // 
            // cbAutoDimEnabled
            // 
            this.cbAutoDimEnabled.BackColor = System.Drawing.Color.Transparent;
            this.cbAutoDimEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbAutoDimEnabled.Location = new System.Drawing.Point(192, 28);
            this.cbAutoDimEnabled.Name = "cbAutoDimEnabled";
            this.cbAutoDimEnabled.Size = new System.Drawing.Size(77, 17);
            this.cbAutoDimEnabled.TabIndex = 17;
            this.cbAutoDimEnabled.Text = "Enabled:";
            this.cbAutoDimEnabled.UseVisualStyleBackColor = false;
            // 
            // Label92
            // 
            this.Label92.AutoSize = true;
            this.Label92.Location = new System.Drawing.Point(14, 79);
            this.Label92.Name = "Label92";
            this.Label92.Size = new System.Drawing.Size(78, 13);
            this.Label92.TabIndex = 15;
            this.Label92.Text = "Time delay (s):";
            // 
            // nudThresDelay
            // 
            this.nudThresDelay.Location = new System.Drawing.Point(101, 77);
            this.nudThresDelay.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudThresDelay.Name = "nudThresDelay";
            this.nudThresDelay.Size = new System.Drawing.Size(66, 20);
            this.nudThresDelay.TabIndex = 16;
            this.nudThresDelay.Tag = "";
            // 
            // Label71
            // 
            this.Label71.AutoSize = true;
            this.Label71.Location = new System.Drawing.Point(14, 53);
            this.Label71.Name = "Label71";
            this.Label71.Size = new System.Drawing.Size(63, 13);
            this.Label71.TabIndex = 3;
            this.Label71.Text = "Night (lux):";
            // 
            // Label72
            // 
            this.Label72.AutoSize = true;
            this.Label72.Location = new System.Drawing.Point(14, 28);
            this.Label72.Name = "Label72";
            this.Label72.Size = new System.Drawing.Size(53, 13);
            this.Label72.TabIndex = 1;
            this.Label72.Text = "Day (lux):";
            // 
            // nudThresDay
            // 
            this.nudThresDay.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudThresDay.Location = new System.Drawing.Point(101, 26);
            this.nudThresDay.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nudThresDay.Name = "nudThresDay";
            this.nudThresDay.Size = new System.Drawing.Size(66, 20);
            this.nudThresDay.TabIndex = 13;
            this.nudThresDay.Tag = "10";
            // 
            // nudThresNight
            // 
            this.nudThresNight.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudThresNight.Location = new System.Drawing.Point(101, 51);
            this.nudThresNight.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nudThresNight.Name = "nudThresNight";
            this.nudThresNight.Size = new System.Drawing.Size(66, 20);
            this.nudThresNight.TabIndex = 14;
            this.nudThresNight.Tag = "10";
            // 
            // gbPhotoCalib
            // 
            this.gbPhotoCalib.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPhotoCalib.Controls.Add(this.nudPhotoS);
            this.gbPhotoCalib.Controls.Add(this.Label62);
            this.gbPhotoCalib.Controls.Add(this.nudPhotoM);
            this.gbPhotoCalib.Controls.Add(this.nudPhotoO);
            this.gbPhotoCalib.Controls.Add(this.Label63);
            this.gbPhotoCalib.Controls.Add(this.Label64);
            this.gbPhotoCalib.Location = new System.Drawing.Point(3, 424);
            this.gbPhotoCalib.Name = "gbPhotoCalib";
            this.gbPhotoCalib.Size = new System.Drawing.Size(304, 105);
            this.gbPhotoCalib.TabIndex = 26;
            this.gbPhotoCalib.TabStop = false;
            this.gbPhotoCalib.Text = "Photosensor Calibration Data";
            // 
            // nudPhotoS
            // 
            this.nudPhotoS.Location = new System.Drawing.Point(101, 74);
            this.nudPhotoS.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudPhotoS.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.nudPhotoS.Name = "nudPhotoS";
            this.nudPhotoS.Size = new System.Drawing.Size(66, 20);
            this.nudPhotoS.TabIndex = 17;
            // 
            // Label62
            // 
            this.Label62.AutoSize = true;
            this.Label62.Location = new System.Drawing.Point(15, 76);
            this.Label62.Name = "Label62";
            this.Label62.Size = new System.Drawing.Size(76, 13);
            this.Label62.TabIndex = 4;
            this.Label62.Text = "Calibration S:";
            // 
            // nudPhotoM
            // 
            this.nudPhotoM.Location = new System.Drawing.Point(101, 48);
            this.nudPhotoM.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudPhotoM.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.nudPhotoM.Name = "nudPhotoM";
            this.nudPhotoM.Size = new System.Drawing.Size(66, 20);
            this.nudPhotoM.TabIndex = 16;
            // 
            // nudPhotoO
            // 
            this.nudPhotoO.Location = new System.Drawing.Point(101, 22);
            this.nudPhotoO.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudPhotoO.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.nudPhotoO.Name = "nudPhotoO";
            this.nudPhotoO.Size = new System.Drawing.Size(66, 20);
            this.nudPhotoO.TabIndex = 15;
            // 
            // Label63
            // 
            this.Label63.AutoSize = true;
            this.Label63.Location = new System.Drawing.Point(15, 50);
            this.Label63.Name = "Label63";
            this.Label63.Size = new System.Drawing.Size(80, 13);
            this.Label63.TabIndex = 1;
            this.Label63.Text = "Calibration M:";
            // 
            // Label64
            // 
            this.Label64.AutoSize = true;
            this.Label64.Location = new System.Drawing.Point(14, 24);
            this.Label64.Name = "Label64";
            this.Label64.Size = new System.Drawing.Size(79, 13);
            this.Label64.TabIndex = 0;
            this.Label64.Text = "Calibration O:";
            // 
            // btPursuitReset
            // 
            this.btPursuitReset.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btPursuitReset.Location = new System.Drawing.Point(90, 535);
            this.btPursuitReset.Name = "btPursuitReset";
            this.btPursuitReset.Size = new System.Drawing.Size(130, 23);
            this.btPursuitReset.TabIndex = 28;
            this.btPursuitReset.Text = "Reset to Defaults...";
            // 
            // spRight
            // 
            this.spRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spRight.Controls.Add(this.rpvPursuitTabs);
            this.spRight.Location = new System.Drawing.Point(320, 0);
            this.spRight.Name = "spRight";
            // 
            // 
            // 
            this.spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            this.spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spRight.Size = new System.Drawing.Size(711, 635);
            this.spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.3087379F, 0F);
            this.spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(89, 0);
            this.spRight.TabIndex = 1;
            this.spRight.TabStop = false;
            this.spRight.Text = "SplitPanel2";
            // 
            // rpvPursuitTabs
            // 
            this.rpvPursuitTabs.Controls.Add(this.rpvpPursuitTabDesign);
            this.rpvPursuitTabs.Controls.Add(this.rpvpPursuitTabManufacturing);
            this.rpvPursuitTabs.Controls.Add(this.rpvpPursuitTabLogic);
            this.rpvPursuitTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvPursuitTabs.Location = new System.Drawing.Point(0, 0);
            this.rpvPursuitTabs.Name = "rpvPursuitTabs";
            this.rpvPursuitTabs.SelectedPage = this.rpvpPursuitTabDesign;
            this.rpvPursuitTabs.Size = new System.Drawing.Size(711, 635);
            this.rpvPursuitTabs.TabIndex = 54;
            this.rpvPursuitTabs.ThemeName = "Office2013Light";
            // 
            // 
            // 
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvPursuitTabs.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvPursuitTabs.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvPursuitTabs.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpPursuitTabDesign
            // 
            this.rpvpPursuitTabDesign.Controls.Add(this.scLightbar);
            this.rpvpPursuitTabDesign.ItemSize = new System.Drawing.SizeF(78F, 28F);
            this.rpvpPursuitTabDesign.Location = new System.Drawing.Point(10, 10);
            this.rpvpPursuitTabDesign.Name = "rpvpPursuitTabDesign";
            this.rpvpPursuitTabDesign.Size = new System.Drawing.Size(690, 587);
            this.rpvpPursuitTabDesign.Text = "Design View";
            // 
            // scLightbar
            // 
            this.scLightbar.BackColor = System.Drawing.SystemColors.Control;
            this.scLightbar.Controls.Add(this.spLightbarDesignPanel);
            this.scLightbar.Controls.Add(this.spLightbarPatternDataPanel);
            this.scLightbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scLightbar.Location = new System.Drawing.Point(0, 0);
            this.scLightbar.Name = "scLightbar";
            this.scLightbar.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            this.scLightbar.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.scLightbar.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.scLightbar.Size = new System.Drawing.Size(690, 587);
            this.scLightbar.SplitterWidth = 8;
            this.scLightbar.TabIndex = 0;
            this.scLightbar.TabStop = false;
            // 
            // spLightbarDesignPanel
            // 
            this.spLightbarDesignPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spLightbarDesignPanel.Controls.Add(this.pbRender);
            this.spLightbarDesignPanel.Controls.Add(this.cmbLightbars);
            this.spLightbarDesignPanel.Controls.Add(this.pbLightbar);
            this.spLightbarDesignPanel.Location = new System.Drawing.Point(0, 0);
            this.spLightbarDesignPanel.Name = "spLightbarDesignPanel";
            // 
            // 
            // 
            this.spLightbarDesignPanel.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.spLightbarDesignPanel.RootElement.MinSize = new System.Drawing.Size(0, 100);
            this.spLightbarDesignPanel.Size = new System.Drawing.Size(690, 290);
            this.spLightbarDesignPanel.SizeInfo.MinimumSize = new System.Drawing.Size(0, 100);
            this.spLightbarDesignPanel.TabIndex = 0;
            this.spLightbarDesignPanel.TabStop = false;
            this.spLightbarDesignPanel.Text = "SplitPanel3";
            this.spLightbarDesignPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.SpLightbarDesignPanel_Layout);
            // 
            // pbRender
            // 
            this.pbRender.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbRender.Location = new System.Drawing.Point(0, 285);
            this.pbRender.Name = "pbRender";
            this.pbRender.Size = new System.Drawing.Size(690, 5);
            this.pbRender.TabIndex = 1;
            this.pbRender.Visible = false;
            // 
            // cmbLightbars
            // 
            this.cmbLightbars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLightbars.FormattingEnabled = true;
            this.cmbLightbars.Location = new System.Drawing.Point(331, 41);
            this.cmbLightbars.Name = "cmbLightbars";
            this.cmbLightbars.Size = new System.Drawing.Size(115, 21);
            this.cmbLightbars.TabIndex = 1;
            this.cmbLightbars.Visible = false;
            this.cmbLightbars.DropDownClosed += new System.EventHandler(this.CmbLightbars_DropDownClosed);
            // 
            // pbLightbar
            // 
            this.pbLightbar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbLightbar.BackColor = System.Drawing.Color.White;
            this.pbLightbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLightbar.Location = new System.Drawing.Point(2589, 3);
            this.pbLightbar.Name = "pbLightbar";
            this.pbLightbar.Size = new System.Drawing.Size(100, 50);
            this.pbLightbar.TabIndex = 0;
            this.pbLightbar.TabStop = false;
            // 
            // spLightbarPatternDataPanel
            // 
            this.spLightbarPatternDataPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spLightbarPatternDataPanel.Location = new System.Drawing.Point(0, 298);
            this.spLightbarPatternDataPanel.Name = "spLightbarPatternDataPanel";
            // 
            // 
            // 
            this.spLightbarPatternDataPanel.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 298, 200, 200);
            this.spLightbarPatternDataPanel.RootElement.MinSize = new System.Drawing.Size(0, 100);
            this.spLightbarPatternDataPanel.Size = new System.Drawing.Size(690, 289);
            this.spLightbarPatternDataPanel.SizeInfo.MinimumSize = new System.Drawing.Size(0, 100);
            this.spLightbarPatternDataPanel.TabIndex = 1;
            this.spLightbarPatternDataPanel.TabStop = false;
            this.spLightbarPatternDataPanel.Text = "SplitPanel4";
            // 
            // rpvpPursuitTabManufacturing
            // 
            this.rpvpPursuitTabManufacturing.Controls.Add(this.panManufacturing);
            this.rpvpPursuitTabManufacturing.ItemSize = new System.Drawing.SizeF(170F, 28F);
            this.rpvpPursuitTabManufacturing.Location = new System.Drawing.Point(10, 10);
            this.rpvpPursuitTabManufacturing.Name = "rpvpPursuitTabManufacturing";
            this.rpvpPursuitTabManufacturing.Size = new System.Drawing.Size(690, 587);
            this.rpvpPursuitTabManufacturing.Text = "Manufacturing Documentation";
            // 
            // panManufacturing
            // 
            this.panManufacturing.Controls.Add(this.tcPursuitDrawingBOM);
            this.panManufacturing.Controls.Add(this.gbPmanufacturing);
            this.panManufacturing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panManufacturing.Location = new System.Drawing.Point(0, 0);
            this.panManufacturing.Name = "panManufacturing";
            this.panManufacturing.Size = new System.Drawing.Size(690, 587);
            this.panManufacturing.TabIndex = 29;
            // 
            // tcPursuitDrawingBOM
            // 
            this.tcPursuitDrawingBOM.Controls.Add(this.rpvBOMpreview);
            this.tcPursuitDrawingBOM.Controls.Add(this.rpvBOM);
            this.tcPursuitDrawingBOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPursuitDrawingBOM.Location = new System.Drawing.Point(347, 0);
            this.tcPursuitDrawingBOM.Name = "tcPursuitDrawingBOM";
            this.tcPursuitDrawingBOM.SelectedPage = this.rpvBOMpreview;
            this.tcPursuitDrawingBOM.Size = new System.Drawing.Size(343, 587);
            this.tcPursuitDrawingBOM.TabIndex = 2;
            // 
            // 
            // 
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.tcPursuitDrawingBOM.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.tcPursuitDrawingBOM.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Right;
            // 
            // rpvBOMpreview
            // 
            this.rpvBOMpreview.Controls.Add(this.pbPursuitDrawing);
            this.rpvBOMpreview.Location = new System.Drawing.Point(10, 10);
            this.rpvBOMpreview.Name = "rpvBOMpreview";
            this.rpvBOMpreview.Size = new System.Drawing.Size(295, 566);
            this.rpvBOMpreview.Text = "Preview";
            // 
            // pbPursuitDrawing
            // 
            this.pbPursuitDrawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPursuitDrawing.Location = new System.Drawing.Point(0, 0);
            this.pbPursuitDrawing.Name = "pbPursuitDrawing";
            this.pbPursuitDrawing.Size = new System.Drawing.Size(295, 566);
            this.pbPursuitDrawing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPursuitDrawing.TabIndex = 1;
            this.pbPursuitDrawing.TabStop = false;
            // 
            // rpvBOM
            // 
            this.rpvBOM.Controls.Add(this.dgvBOM);
            this.rpvBOM.Location = new System.Drawing.Point(10, 10);
            this.rpvBOM.Name = "rpvBOM";
            this.rpvBOM.Size = new System.Drawing.Size(295, 566);
            this.rpvBOM.Text = "BoM";
            // 
            // dgvBOM
            // 
            this.dgvBOM.AllowUserToAddRows = false;
            this.dgvBOM.AllowUserToDeleteRows = false;
            this.dgvBOM.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvBOM.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvBOM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBOM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cPursuitManNo,
            this.cPursuitManQty,
            this.cPursuitManPartNo,
            this.cPursuitManDesc,
            this.cPursuitManPrice});
            this.dgvBOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBOM.Location = new System.Drawing.Point(0, 0);
            this.dgvBOM.Name = "dgvBOM";
            this.dgvBOM.ReadOnly = true;
            this.dgvBOM.RowHeadersVisible = false;
            this.dgvBOM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBOM.ShowEditingIcon = false;
            this.dgvBOM.Size = new System.Drawing.Size(295, 566);
            this.dgvBOM.TabIndex = 0;
            // 
            // cPursuitManNo
            // 
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            this.cPursuitManNo.DefaultCellStyle = dataGridViewCellStyle1;
            this.cPursuitManNo.HeaderText = "NO.";
            this.cPursuitManNo.Name = "cPursuitManNo";
            this.cPursuitManNo.ReadOnly = true;
            this.cPursuitManNo.Width = 52;
            // 
            // cPursuitManQty
            // 
            dataGridViewCellStyle2.Format = "0.##";
            dataGridViewCellStyle2.NullValue = null;
            this.cPursuitManQty.DefaultCellStyle = dataGridViewCellStyle2;
            this.cPursuitManQty.HeaderText = "QTY";
            this.cPursuitManQty.Name = "cPursuitManQty";
            this.cPursuitManQty.ReadOnly = true;
            this.cPursuitManQty.Width = 51;
            // 
            // cPursuitManPartNo
            // 
            this.cPursuitManPartNo.HeaderText = "PART NO.";
            this.cPursuitManPartNo.Name = "cPursuitManPartNo";
            this.cPursuitManPartNo.ReadOnly = true;
            this.cPursuitManPartNo.Width = 80;
            // 
            // cPursuitManDesc
            // 
            this.cPursuitManDesc.HeaderText = "DESCRIPTION";
            this.cPursuitManDesc.Name = "cPursuitManDesc";
            this.cPursuitManDesc.ReadOnly = true;
            this.cPursuitManDesc.Width = 101;
            // 
            // cPursuitManPrice
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.NullValue = null;
            this.cPursuitManPrice.DefaultCellStyle = dataGridViewCellStyle3;
            this.cPursuitManPrice.HeaderText = "PRICE";
            this.cPursuitManPrice.Name = "cPursuitManPrice";
            this.cPursuitManPrice.ReadOnly = true;
            this.cPursuitManPrice.Width = 61;
            // 
            // gbPmanufacturing
            // 
            this.gbPmanufacturing.Controls.Add(this.lblLabourSrc);
            this.gbPmanufacturing.Controls.Add(this.nudLabour);
            this.gbPmanufacturing.Controls.Add(this.label12);
            this.gbPmanufacturing.Controls.Add(this.tbMountingKit);
            this.gbPmanufacturing.Controls.Add(this.label4);
            this.gbPmanufacturing.Controls.Add(this.tbDesc);
            this.gbPmanufacturing.Controls.Add(this.Label5);
            this.gbPmanufacturing.Controls.Add(this.tbRevisionD);
            this.gbPmanufacturing.Controls.Add(this.tbRev);
            this.gbPmanufacturing.Controls.Add(this.Label7);
            this.gbPmanufacturing.Controls.Add(this.tbLightbar);
            this.gbPmanufacturing.Controls.Add(this.Label2);
            this.gbPmanufacturing.Controls.Add(this.Label8);
            this.gbPmanufacturing.Controls.Add(this.tbBOMadjust);
            this.gbPmanufacturing.Controls.Add(this.lblBOMadjust);
            this.gbPmanufacturing.Controls.Add(this.flpManufacturing);
            this.gbPmanufacturing.Controls.Add(this.btExportBoM);
            this.gbPmanufacturing.Controls.Add(this.btExportDrawing);
            this.gbPmanufacturing.Controls.Add(this.cbBranding);
            this.gbPmanufacturing.Controls.Add(this.Label9);
            this.gbPmanufacturing.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbPmanufacturing.Location = new System.Drawing.Point(0, 0);
            this.gbPmanufacturing.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
            this.gbPmanufacturing.Name = "gbPmanufacturing";
            this.gbPmanufacturing.Size = new System.Drawing.Size(347, 587);
            this.gbPmanufacturing.TabIndex = 2;
            this.gbPmanufacturing.TabStop = false;
            this.gbPmanufacturing.Text = "Manufacturing Details";
            // 
            // lblLabourSrc
            // 
            this.lblLabourSrc.AutoSize = true;
            this.lblLabourSrc.Location = new System.Drawing.Point(168, 168);
            this.lblLabourSrc.Name = "lblLabourSrc";
            this.lblLabourSrc.Size = new System.Drawing.Size(12, 13);
            this.lblLabourSrc.TabIndex = 34;
            this.lblLabourSrc.Text = "*";
            // 
            // nudLabour
            // 
            this.nudLabour.DecimalPlaces = 2;
            this.nudLabour.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudLabour.Location = new System.Drawing.Point(89, 166);
            this.nudLabour.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudLabour.Name = "nudLabour";
            this.nudLabour.Size = new System.Drawing.Size(63, 20);
            this.nudLabour.TabIndex = 33;
            this.nudLabour.Tag = "0.01";
            this.nudLabour.ValueChanged += new System.EventHandler(this.NudLabour_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 168);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 13);
            this.label12.TabIndex = 32;
            this.label12.Text = "Labour Hours:";
            // 
            // tbMountingKit
            // 
            this.tbMountingKit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMountingKit.Location = new System.Drawing.Point(6, 136);
            this.tbMountingKit.Name = "tbMountingKit";
            this.tbMountingKit.Size = new System.Drawing.Size(335, 20);
            this.tbMountingKit.TabIndex = 31;
            this.tbMountingKit.TextChanged += new System.EventHandler(this.TbMountingKit_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 118);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label4.MinimumSize = new System.Drawing.Size(80, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 30;
            this.label4.Text = "Mounting Kit:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDesc
            // 
            this.tbDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDesc.Location = new System.Drawing.Point(6, 90);
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.Size = new System.Drawing.Size(335, 20);
            this.tbDesc.TabIndex = 7;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(3, 72);
            this.Label5.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label5.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(80, 13);
            this.Label5.TabIndex = 6;
            this.Label5.Text = "Description:";
            this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRevisionD
            // 
            this.tbRevisionD.Location = new System.Drawing.Point(193, 43);
            this.tbRevisionD.MaxLength = 10;
            this.tbRevisionD.Name = "tbRevisionD";
            this.tbRevisionD.Size = new System.Drawing.Size(98, 20);
            this.tbRevisionD.TabIndex = 5;
            // 
            // tbRev
            // 
            this.tbRev.BackColor = System.Drawing.SystemColors.Window;
            this.tbRev.Location = new System.Drawing.Point(136, 43);
            this.tbRev.MaxLength = 2;
            this.tbRev.Name = "tbRev";
            this.tbRev.Size = new System.Drawing.Size(51, 20);
            this.tbRev.TabIndex = 3;
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.BackColor = System.Drawing.Color.Transparent;
            this.Label7.Location = new System.Drawing.Point(133, 25);
            this.Label7.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(53, 13);
            this.Label7.TabIndex = 2;
            this.Label7.Text = "Revision:";
            this.Label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLightbar
            // 
            this.tbLightbar.BackColor = System.Drawing.SystemColors.Control;
            this.tbLightbar.Location = new System.Drawing.Point(6, 43);
            this.tbLightbar.Name = "tbLightbar";
            this.tbLightbar.ReadOnly = true;
            this.tbLightbar.Size = new System.Drawing.Size(124, 20);
            this.tbLightbar.TabIndex = 1;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(3, 25);
            this.Label2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label2.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(80, 13);
            this.Label2.TabIndex = 0;
            this.Label2.Text = "Part Number:";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(190, 25);
            this.Label8.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(80, 13);
            this.Label8.TabIndex = 4;
            this.Label8.Text = "Revision Date:";
            this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBOMadjust
            // 
            this.tbBOMadjust.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBOMadjust.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbBOMadjust.Location = new System.Drawing.Point(6, 214);
            this.tbBOMadjust.Multiline = true;
            this.tbBOMadjust.Name = "tbBOMadjust";
            this.tbBOMadjust.Size = new System.Drawing.Size(335, 135);
            this.tbBOMadjust.TabIndex = 2;
            this.tbBOMadjust.TextChanged += new System.EventHandler(this.TbBOMadjust_TextChanged);
            // 
            // lblBOMadjust
            // 
            this.lblBOMadjust.AutoSize = true;
            this.lblBOMadjust.Location = new System.Drawing.Point(3, 195);
            this.lblBOMadjust.Name = "lblBOMadjust";
            this.lblBOMadjust.Size = new System.Drawing.Size(71, 13);
            this.lblBOMadjust.TabIndex = 1;
            this.lblBOMadjust.Text = "BOM Adjust:";
            // 
            // flpManufacturing
            // 
            this.flpManufacturing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpManufacturing.Controls.Add(this.Label79);
            this.flpManufacturing.Controls.Add(this.Label81);
            this.flpManufacturing.Controls.Add(this.Label80);
            this.flpManufacturing.Controls.Add(this.Label24);
            this.flpManufacturing.Controls.Add(this.Label6);
            this.flpManufacturing.Controls.Add(this.tbPengineeringD);
            this.flpManufacturing.Controls.Add(this.tbPengineering);
            this.flpManufacturing.Controls.Add(this.cbPengineering);
            this.flpManufacturing.Controls.Add(this.Label19);
            this.flpManufacturing.Controls.Add(this.tbPproductionD);
            this.flpManufacturing.Controls.Add(this.tbPproduction);
            this.flpManufacturing.Controls.Add(this.cbPproduction);
            this.flpManufacturing.Controls.Add(this.Label22);
            this.flpManufacturing.Controls.Add(this.tbPsalesD);
            this.flpManufacturing.Controls.Add(this.tbPsales);
            this.flpManufacturing.Controls.Add(this.cbPsales);
            this.flpManufacturing.Controls.Add(this.Label23);
            this.flpManufacturing.Controls.Add(this.tbPreleasedD);
            this.flpManufacturing.Controls.Add(this.tbPreleased);
            this.flpManufacturing.Controls.Add(this.cbPreleased);
            this.flpManufacturing.Location = new System.Drawing.Point(6, 360);
            this.flpManufacturing.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.flpManufacturing.Name = "flpManufacturing";
            this.flpManufacturing.Size = new System.Drawing.Size(335, 145);
            this.flpManufacturing.TabIndex = 0;
            // 
            // Label79
            // 
            this.Label79.AutoSize = true;
            this.Label79.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label79.Location = new System.Drawing.Point(3, 3);
            this.Label79.Margin = new System.Windows.Forms.Padding(3);
            this.Label79.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label79.Name = "Label79";
            this.Label79.Size = new System.Drawing.Size(80, 13);
            this.Label79.TabIndex = 12;
            this.Label79.Text = "Approvals";
            // 
            // Label81
            // 
            this.Label81.AutoSize = true;
            this.Label81.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label81.Location = new System.Drawing.Point(89, 3);
            this.Label81.Margin = new System.Windows.Forms.Padding(3);
            this.Label81.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label81.Name = "Label81";
            this.Label81.Size = new System.Drawing.Size(80, 13);
            this.Label81.TabIndex = 14;
            this.Label81.Text = "Date";
            this.Label81.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label80
            // 
            this.Label80.AutoSize = true;
            this.Label80.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label80.Location = new System.Drawing.Point(175, 3);
            this.Label80.Margin = new System.Windows.Forms.Padding(3);
            this.Label80.MinimumSize = new System.Drawing.Size(100, 0);
            this.Label80.Name = "Label80";
            this.Label80.Size = new System.Drawing.Size(100, 13);
            this.Label80.TabIndex = 13;
            this.Label80.Text = "Name";
            this.Label80.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label24
            // 
            this.Label24.AutoSize = true;
            this.flpManufacturing.SetFlowBreak(this.Label24, true);
            this.Label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label24.Location = new System.Drawing.Point(281, 3);
            this.Label24.Margin = new System.Windows.Forms.Padding(3);
            this.Label24.MinimumSize = new System.Drawing.Size(50, 0);
            this.Label24.Name = "Label24";
            this.Label24.Size = new System.Drawing.Size(50, 13);
            this.Label24.TabIndex = 28;
            this.Label24.Text = "Lock";
            this.Label24.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(3, 25);
            this.Label6.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label6.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(80, 13);
            this.Label6.TabIndex = 24;
            this.Label6.Text = "Engineering";
            // 
            // tbPengineeringD
            // 
            this.tbPengineeringD.Location = new System.Drawing.Point(89, 22);
            this.tbPengineeringD.MaxLength = 10;
            this.tbPengineeringD.Name = "tbPengineeringD";
            this.tbPengineeringD.Size = new System.Drawing.Size(80, 20);
            this.tbPengineeringD.TabIndex = 10;
            // 
            // tbPengineering
            // 
            this.tbPengineering.Location = new System.Drawing.Point(175, 22);
            this.tbPengineering.Name = "tbPengineering";
            this.tbPengineering.Size = new System.Drawing.Size(100, 20);
            this.tbPengineering.TabIndex = 11;
            // 
            // cbPengineering
            // 
            this.cbPengineering.AutoSize = true;
            this.cbPengineering.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flpManufacturing.SetFlowBreak(this.cbPengineering, true);
            this.cbPengineering.Location = new System.Drawing.Point(281, 25);
            this.cbPengineering.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.cbPengineering.MinimumSize = new System.Drawing.Size(50, 0);
            this.cbPengineering.Name = "cbPengineering";
            this.cbPengineering.Size = new System.Drawing.Size(50, 17);
            this.cbPengineering.TabIndex = 12;
            this.cbPengineering.Text = " ";
            this.cbPengineering.UseVisualStyleBackColor = true;
            this.cbPengineering.CheckedChanged += new System.EventHandler(this.DatesLocked);
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.Location = new System.Drawing.Point(3, 51);
            this.Label19.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label19.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(80, 13);
            this.Label19.TabIndex = 25;
            this.Label19.Text = "Production";
            // 
            // tbPproductionD
            // 
            this.tbPproductionD.Location = new System.Drawing.Point(89, 48);
            this.tbPproductionD.MaxLength = 10;
            this.tbPproductionD.Name = "tbPproductionD";
            this.tbPproductionD.Size = new System.Drawing.Size(80, 20);
            this.tbPproductionD.TabIndex = 13;
            // 
            // tbPproduction
            // 
            this.tbPproduction.Location = new System.Drawing.Point(175, 48);
            this.tbPproduction.Name = "tbPproduction";
            this.tbPproduction.Size = new System.Drawing.Size(100, 20);
            this.tbPproduction.TabIndex = 14;
            // 
            // cbPproduction
            // 
            this.cbPproduction.AutoSize = true;
            this.cbPproduction.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flpManufacturing.SetFlowBreak(this.cbPproduction, true);
            this.cbPproduction.Location = new System.Drawing.Point(281, 51);
            this.cbPproduction.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.cbPproduction.MinimumSize = new System.Drawing.Size(50, 0);
            this.cbPproduction.Name = "cbPproduction";
            this.cbPproduction.Size = new System.Drawing.Size(50, 17);
            this.cbPproduction.TabIndex = 15;
            this.cbPproduction.Text = " ";
            this.cbPproduction.UseVisualStyleBackColor = true;
            this.cbPproduction.CheckedChanged += new System.EventHandler(this.DatesLocked);
            // 
            // Label22
            // 
            this.Label22.AutoSize = true;
            this.Label22.Location = new System.Drawing.Point(3, 77);
            this.Label22.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label22.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label22.Name = "Label22";
            this.Label22.Size = new System.Drawing.Size(80, 13);
            this.Label22.TabIndex = 26;
            this.Label22.Text = "Sales";
            // 
            // tbPsalesD
            // 
            this.tbPsalesD.Location = new System.Drawing.Point(89, 74);
            this.tbPsalesD.MaxLength = 10;
            this.tbPsalesD.Name = "tbPsalesD";
            this.tbPsalesD.Size = new System.Drawing.Size(80, 20);
            this.tbPsalesD.TabIndex = 16;
            // 
            // tbPsales
            // 
            this.tbPsales.Location = new System.Drawing.Point(175, 74);
            this.tbPsales.Name = "tbPsales";
            this.tbPsales.Size = new System.Drawing.Size(100, 20);
            this.tbPsales.TabIndex = 17;
            // 
            // cbPsales
            // 
            this.cbPsales.AutoSize = true;
            this.cbPsales.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flpManufacturing.SetFlowBreak(this.cbPsales, true);
            this.cbPsales.Location = new System.Drawing.Point(281, 77);
            this.cbPsales.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.cbPsales.MinimumSize = new System.Drawing.Size(50, 0);
            this.cbPsales.Name = "cbPsales";
            this.cbPsales.Size = new System.Drawing.Size(50, 17);
            this.cbPsales.TabIndex = 18;
            this.cbPsales.Text = " ";
            this.cbPsales.UseVisualStyleBackColor = true;
            this.cbPsales.CheckedChanged += new System.EventHandler(this.DatesLocked);
            // 
            // Label23
            // 
            this.Label23.AutoSize = true;
            this.Label23.Location = new System.Drawing.Point(3, 103);
            this.Label23.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label23.MinimumSize = new System.Drawing.Size(80, 0);
            this.Label23.Name = "Label23";
            this.Label23.Size = new System.Drawing.Size(80, 13);
            this.Label23.TabIndex = 27;
            this.Label23.Text = "Released";
            // 
            // tbPreleasedD
            // 
            this.tbPreleasedD.Location = new System.Drawing.Point(89, 100);
            this.tbPreleasedD.MaxLength = 10;
            this.tbPreleasedD.Name = "tbPreleasedD";
            this.tbPreleasedD.Size = new System.Drawing.Size(80, 20);
            this.tbPreleasedD.TabIndex = 19;
            // 
            // tbPreleased
            // 
            this.tbPreleased.Location = new System.Drawing.Point(175, 100);
            this.tbPreleased.Name = "tbPreleased";
            this.tbPreleased.Size = new System.Drawing.Size(100, 20);
            this.tbPreleased.TabIndex = 20;
            // 
            // cbPreleased
            // 
            this.cbPreleased.AutoSize = true;
            this.cbPreleased.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbPreleased.Location = new System.Drawing.Point(281, 103);
            this.cbPreleased.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.cbPreleased.MinimumSize = new System.Drawing.Size(50, 0);
            this.cbPreleased.Name = "cbPreleased";
            this.cbPreleased.Size = new System.Drawing.Size(50, 17);
            this.cbPreleased.TabIndex = 21;
            this.cbPreleased.Text = " ";
            this.cbPreleased.UseVisualStyleBackColor = true;
            this.cbPreleased.CheckedChanged += new System.EventHandler(this.DatesLocked);
            // 
            // btExportBoM
            // 
            this.btExportBoM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btExportBoM.AutoSize = true;
            this.btExportBoM.Location = new System.Drawing.Point(6, 549);
            this.btExportBoM.Margin = new System.Windows.Forms.Padding(66, 3, 3, 0);
            this.btExportBoM.MinimumSize = new System.Drawing.Size(98, 0);
            this.btExportBoM.Name = "btExportBoM";
            this.btExportBoM.Size = new System.Drawing.Size(111, 25);
            this.btExportBoM.TabIndex = 23;
            this.btExportBoM.Text = "Export BoM...";
            this.btExportBoM.UseVisualStyleBackColor = true;
            this.btExportBoM.Click += new System.EventHandler(this.BtExportBoM_Click);
            // 
            // btExportDrawing
            // 
            this.btExportDrawing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btExportDrawing.AutoSize = true;
            this.btExportDrawing.Location = new System.Drawing.Point(6, 523);
            this.btExportDrawing.Margin = new System.Windows.Forms.Padding(66, 3, 3, 0);
            this.btExportDrawing.Name = "btExportDrawing";
            this.btExportDrawing.Size = new System.Drawing.Size(111, 25);
            this.btExportDrawing.TabIndex = 22;
            this.btExportDrawing.Text = "Export PNG...";
            this.btExportDrawing.UseVisualStyleBackColor = true;
            this.btExportDrawing.Click += new System.EventHandler(this.BtExportDrawing_Click);
            // 
            // cbBranding
            // 
            this.cbBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBranding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBranding.FormattingEnabled = true;
            this.cbBranding.Location = new System.Drawing.Point(232, 553);
            this.cbBranding.Name = "cbBranding";
            this.cbBranding.Size = new System.Drawing.Size(109, 21);
            this.cbBranding.TabIndex = 9;
            this.cbBranding.TextChanged += new System.EventHandler(this.somethingChanged);
            // 
            // Label9
            // 
            this.Label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(229, 528);
            this.Label9.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(57, 13);
            this.Label9.TabIndex = 8;
            this.Label9.Text = "Branding:";
            this.Label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rpvpPursuitTabLogic
            // 
            this.rpvpPursuitTabLogic.ItemSize = new System.Drawing.SizeF(75F, 28F);
            this.rpvpPursuitTabLogic.Location = new System.Drawing.Point(10, 10);
            this.rpvpPursuitTabLogic.Name = "rpvpPursuitTabLogic";
            this.rpvpPursuitTabLogic.Size = new System.Drawing.Size(690, 587);
            this.rpvpPursuitTabLogic.Text = "Logic Editor";
            // 
            // txtPursuitNotes
            // 
            this.txtPursuitNotes.AcceptsReturn = true;
            this.txtPursuitNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPursuitNotes.AutoSize = true;
            this.txtPursuitNotes.BackColor = System.Drawing.Color.Transparent;
            this.txtPursuitNotes.Location = new System.Drawing.Point(3, 3);
            this.txtPursuitNotes.MinimumSize = new System.Drawing.Size(100, 10);
            this.txtPursuitNotes.Multiline = true;
            this.txtPursuitNotes.Name = "txtPursuitNotes";
            this.txtPursuitNotes.NullText = "Type notes here...";
            // 
            // 
            // 
            this.txtPursuitNotes.RootElement.MinSize = new System.Drawing.Size(100, 10);
            this.txtPursuitNotes.ShowNullText = true;
            this.txtPursuitNotes.Size = new System.Drawing.Size(100, 19);
            this.txtPursuitNotes.TabIndex = 0;
            this.txtPursuitNotes.ThemeName = "Office2013Light";
            this.txtPursuitNotes.VerticalScrollBarState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.txtPursuitNotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.txtPursuitNotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.txtPursuitNotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // tmrRedrawPeriodical
            // 
            this.tmrRedrawPeriodical.Enabled = true;
            this.tmrRedrawPeriodical.Interval = 1000;
            this.tmrRedrawPeriodical.Tick += new System.EventHandler(this.TmrRedrawPeriodical_Tick);
            // 
            // cmsShellColours
            // 
            this.cmsShellColours.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClearToolStripMenuItem,
            this.SmokeToolStripMenuItem,
            this.RedToolStripMenuItem,
            this.BlueToolStripMenuItem,
            this.BlueDarkToolStripMenuItem,
            this.AmberToolStripMenuItem,
            this.GSyncToolStripMenuItem,
            this.SolarPVToolStripMenuItem,
            this.tmiMatrixSep,
            this.FrontMessageDisplayToolStripMenuItem,
            this.RearMessageDisplayToolStripMenuItem,
            this.tmiCableSep,
            this.AutoDimToolStripMenuItem,
            this.ToolStripMenuItem1,
            this.CableLeftToolStripMenuItem,
            this.CableRightToolStripMenuItem});
            this.cmsShellColours.Name = "cmsLensColours";
            this.cmsShellColours.Size = new System.Drawing.Size(193, 330);
            // 
            // ClearToolStripMenuItem
            // 
            this.ClearToolStripMenuItem.Name = "ClearToolStripMenuItem";
            this.ClearToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.ClearToolStripMenuItem.Tag = "0";
            this.ClearToolStripMenuItem.Text = "&Clear";
            // 
            // SmokeToolStripMenuItem
            // 
            this.SmokeToolStripMenuItem.Name = "SmokeToolStripMenuItem";
            this.SmokeToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.SmokeToolStripMenuItem.Tag = "31";
            this.SmokeToolStripMenuItem.Text = "Smoke";
            // 
            // RedToolStripMenuItem
            // 
            this.RedToolStripMenuItem.Name = "RedToolStripMenuItem";
            this.RedToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.RedToolStripMenuItem.Tag = "1";
            this.RedToolStripMenuItem.Text = "&Red";
            // 
            // BlueToolStripMenuItem
            // 
            this.BlueToolStripMenuItem.Name = "BlueToolStripMenuItem";
            this.BlueToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.BlueToolStripMenuItem.Tag = "2";
            this.BlueToolStripMenuItem.Text = "&Blue";
            // 
            // BlueDarkToolStripMenuItem
            // 
            this.BlueDarkToolStripMenuItem.Name = "BlueDarkToolStripMenuItem";
            this.BlueDarkToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.BlueDarkToolStripMenuItem.Tag = "8";
            this.BlueDarkToolStripMenuItem.Text = "Blue (Dark)";
            // 
            // AmberToolStripMenuItem
            // 
            this.AmberToolStripMenuItem.Name = "AmberToolStripMenuItem";
            this.AmberToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.AmberToolStripMenuItem.Tag = "3";
            this.AmberToolStripMenuItem.Text = "&Amber";
            // 
            // SolarPVToolStripMenuItem
            // 
            this.SolarPVToolStripMenuItem.Name = "SolarPVToolStripMenuItem";
            this.SolarPVToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.SolarPVToolStripMenuItem.Tag = "S";
            this.SolarPVToolStripMenuItem.Text = "Solar PV";
            // 
            // tmiMatrixSep
            // 
            this.tmiMatrixSep.Name = "tmiMatrixSep";
            this.tmiMatrixSep.Size = new System.Drawing.Size(189, 6);
            // 
            // FrontMessageDisplayToolStripMenuItem
            // 
            this.FrontMessageDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OffToolStripMenuItem,
            this.RedToolStripMenuItem2,
            this.AmberToolStripMenuItem3});
            this.FrontMessageDisplayToolStripMenuItem.Name = "FrontMessageDisplayToolStripMenuItem";
            this.FrontMessageDisplayToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.FrontMessageDisplayToolStripMenuItem.Tag = "F";
            this.FrontMessageDisplayToolStripMenuItem.Text = "Front Message Display";
            // 
            // OffToolStripMenuItem
            // 
            this.OffToolStripMenuItem.Name = "OffToolStripMenuItem";
            this.OffToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.OffToolStripMenuItem.Tag = "F0";
            this.OffToolStripMenuItem.Text = "None";
            // 
            // RedToolStripMenuItem2
            // 
            this.RedToolStripMenuItem2.Name = "RedToolStripMenuItem2";
            this.RedToolStripMenuItem2.Size = new System.Drawing.Size(110, 22);
            this.RedToolStripMenuItem2.Tag = "F1";
            this.RedToolStripMenuItem2.Text = "Red";
            // 
            // AmberToolStripMenuItem3
            // 
            this.AmberToolStripMenuItem3.Name = "AmberToolStripMenuItem3";
            this.AmberToolStripMenuItem3.Size = new System.Drawing.Size(110, 22);
            this.AmberToolStripMenuItem3.Tag = "F2";
            this.AmberToolStripMenuItem3.Text = "Amber";
            // 
            // RearMessageDisplayToolStripMenuItem
            // 
            this.RearMessageDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OffToolStripMenuItem1,
            this.RedToolStripMenuItem3,
            this.AmberToolStripMenuItem4});
            this.RearMessageDisplayToolStripMenuItem.Name = "RearMessageDisplayToolStripMenuItem";
            this.RearMessageDisplayToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.RearMessageDisplayToolStripMenuItem.Tag = "R";
            this.RearMessageDisplayToolStripMenuItem.Text = "Rear Message Display";
            // 
            // OffToolStripMenuItem1
            // 
            this.OffToolStripMenuItem1.Name = "OffToolStripMenuItem1";
            this.OffToolStripMenuItem1.Size = new System.Drawing.Size(110, 22);
            this.OffToolStripMenuItem1.Tag = "R0";
            this.OffToolStripMenuItem1.Text = "None";
            // 
            // RedToolStripMenuItem3
            // 
            this.RedToolStripMenuItem3.Name = "RedToolStripMenuItem3";
            this.RedToolStripMenuItem3.Size = new System.Drawing.Size(110, 22);
            this.RedToolStripMenuItem3.Tag = "R1";
            this.RedToolStripMenuItem3.Text = "Red";
            // 
            // AmberToolStripMenuItem4
            // 
            this.AmberToolStripMenuItem4.Name = "AmberToolStripMenuItem4";
            this.AmberToolStripMenuItem4.Size = new System.Drawing.Size(110, 22);
            this.AmberToolStripMenuItem4.Tag = "R2";
            this.AmberToolStripMenuItem4.Text = "Amber";
            // 
            // tmiCableSep
            // 
            this.tmiCableSep.Name = "tmiCableSep";
            this.tmiCableSep.Size = new System.Drawing.Size(189, 6);
            // 
            // AutoDimToolStripMenuItem
            // 
            this.AutoDimToolStripMenuItem.Name = "AutoDimToolStripMenuItem";
            this.AutoDimToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.AutoDimToolStripMenuItem.Tag = "AD";
            this.AutoDimToolStripMenuItem.Text = "Auto-Dim";
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(189, 6);
            // 
            // CableLeftToolStripMenuItem
            // 
            this.CableLeftToolStripMenuItem.Name = "CableLeftToolStripMenuItem";
            this.CableLeftToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.CableLeftToolStripMenuItem.Tag = "CL";
            this.CableLeftToolStripMenuItem.Text = "Cable Left";
            // 
            // CableRightToolStripMenuItem
            // 
            this.CableRightToolStripMenuItem.Name = "CableRightToolStripMenuItem";
            this.CableRightToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.CableRightToolStripMenuItem.Tag = "CR";
            this.CableRightToolStripMenuItem.Text = "Cable Right";
            // 
            // cmsHeadConfig
            // 
            this.cmsHeadConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UpperHeadTitleToolStripMenuItem,
            this.EmptyToolStripMenuItem,
            this.SAERedToolStripMenuItem,
            this.SAEBlueToolStripMenuItem,
            this.SAEAmberToolStripMenuItem,
            this.SAEWhiteToolStripMenuItem,
            this.SAEGreenToolStripMenuItem,
            this.SAERedBlueToolStripMenuItem,
            this.SAEAmberRedToolStripMenuItem,
            this.SAEAmberBlueToolStripMenuItem,
            this.tsmiAmberWhite,
            this.ECEToolStripMenuItem,
            this.LowerHeadTitleToolStripMenuItem,
            this.ToolStripMenuItem7,
            this.ToolStripMenuItem5,
            this.AmberToolStripMenuItem2,
            this.RedToolStripMenuItem1,
            this.BlueToolStripMenuItem1,
            this.GreenToolStripMenuItem,
            this.toolStripSeparator1,
            this.SignLightToolStripMenuItem,
            this.setChannelToolStripMenuItem,
            this.patternPhaseToolStripMenuItem});
            this.cmsHeadConfig.Name = "cmsHeadConfig";
            this.cmsHeadConfig.Size = new System.Drawing.Size(147, 494);
            // 
            // UpperHeadTitleToolStripMenuItem
            // 
            this.UpperHeadTitleToolStripMenuItem.Enabled = false;
            this.UpperHeadTitleToolStripMenuItem.Name = "UpperHeadTitleToolStripMenuItem";
            this.UpperHeadTitleToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.UpperHeadTitleToolStripMenuItem.Text = "Upper Head";
            // 
            // EmptyToolStripMenuItem
            // 
            this.EmptyToolStripMenuItem.Name = "EmptyToolStripMenuItem";
            this.EmptyToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.EmptyToolStripMenuItem.Tag = "-1";
            this.EmptyToolStripMenuItem.Text = "&None";
            // 
            // SAERedToolStripMenuItem
            // 
            this.SAERedToolStripMenuItem.Name = "SAERedToolStripMenuItem";
            this.SAERedToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAERedToolStripMenuItem.Tag = "1s";
            this.SAERedToolStripMenuItem.Text = "&Red";
            // 
            // SAEBlueToolStripMenuItem
            // 
            this.SAEBlueToolStripMenuItem.Name = "SAEBlueToolStripMenuItem";
            this.SAEBlueToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAEBlueToolStripMenuItem.Tag = "2s";
            this.SAEBlueToolStripMenuItem.Text = "&Blue";
            // 
            // SAEAmberToolStripMenuItem
            // 
            this.SAEAmberToolStripMenuItem.Name = "SAEAmberToolStripMenuItem";
            this.SAEAmberToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAEAmberToolStripMenuItem.Tag = "3s";
            this.SAEAmberToolStripMenuItem.Text = "&Amber";
            // 
            // SAEWhiteToolStripMenuItem
            // 
            this.SAEWhiteToolStripMenuItem.Name = "SAEWhiteToolStripMenuItem";
            this.SAEWhiteToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAEWhiteToolStripMenuItem.Tag = "0s";
            this.SAEWhiteToolStripMenuItem.Text = "&White";
            // 
            // SAEGreenToolStripMenuItem
            // 
            this.SAEGreenToolStripMenuItem.Name = "SAEGreenToolStripMenuItem";
            this.SAEGreenToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAEGreenToolStripMenuItem.Tag = "6s";
            this.SAEGreenToolStripMenuItem.Text = "&Green";
            // 
            // SAERedBlueToolStripMenuItem
            // 
            this.SAERedBlueToolStripMenuItem.Name = "SAERedBlueToolStripMenuItem";
            this.SAERedBlueToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAERedBlueToolStripMenuItem.Tag = "4s";
            this.SAERedBlueToolStripMenuItem.Text = "Re&d/Blue";
            // 
            // SAEAmberRedToolStripMenuItem
            // 
            this.SAEAmberRedToolStripMenuItem.Name = "SAEAmberRedToolStripMenuItem";
            this.SAEAmberRedToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAEAmberRedToolStripMenuItem.Tag = "7s";
            this.SAEAmberRedToolStripMenuItem.Text = "A&mber/Red";
            // 
            // SAEAmberBlueToolStripMenuItem
            // 
            this.SAEAmberBlueToolStripMenuItem.Name = "SAEAmberBlueToolStripMenuItem";
            this.SAEAmberBlueToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SAEAmberBlueToolStripMenuItem.Tag = "5s";
            this.SAEAmberBlueToolStripMenuItem.Text = "Amber/Bl&ue";
            // 
            // tsmiAmberWhite
            // 
            this.tsmiAmberWhite.Name = "tsmiAmberWhite";
            this.tsmiAmberWhite.Size = new System.Drawing.Size(146, 22);
            this.tsmiAmberWhite.Tag = "9s";
            this.tsmiAmberWhite.Text = "Amber/White";
            // 
            // ECEToolStripMenuItem
            // 
            this.ECEToolStripMenuItem.CheckOnClick = true;
            this.ECEToolStripMenuItem.Name = "ECEToolStripMenuItem";
            this.ECEToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.ECEToolStripMenuItem.Tag = "ECE";
            this.ECEToolStripMenuItem.Text = "&ECE";
            // 
            // LowerHeadTitleToolStripMenuItem
            // 
            this.LowerHeadTitleToolStripMenuItem.Enabled = false;
            this.LowerHeadTitleToolStripMenuItem.Name = "LowerHeadTitleToolStripMenuItem";
            this.LowerHeadTitleToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.LowerHeadTitleToolStripMenuItem.Text = "&Lower Head";
            // 
            // ToolStripMenuItem7
            // 
            this.ToolStripMenuItem7.Name = "ToolStripMenuItem7";
            this.ToolStripMenuItem7.Size = new System.Drawing.Size(146, 22);
            this.ToolStripMenuItem7.Tag = "L0";
            this.ToolStripMenuItem7.Text = "&None";
            // 
            // ToolStripMenuItem5
            // 
            this.ToolStripMenuItem5.Name = "ToolStripMenuItem5";
            this.ToolStripMenuItem5.Size = new System.Drawing.Size(146, 22);
            this.ToolStripMenuItem5.Tag = "L1";
            this.ToolStripMenuItem5.Text = "&White";
            // 
            // AmberToolStripMenuItem2
            // 
            this.AmberToolStripMenuItem2.Name = "AmberToolStripMenuItem2";
            this.AmberToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.AmberToolStripMenuItem2.Tag = "L3";
            this.AmberToolStripMenuItem2.Text = "Amber";
            // 
            // RedToolStripMenuItem1
            // 
            this.RedToolStripMenuItem1.Name = "RedToolStripMenuItem1";
            this.RedToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.RedToolStripMenuItem1.Tag = "L4";
            this.RedToolStripMenuItem1.Text = "Red";
            // 
            // BlueToolStripMenuItem1
            // 
            this.BlueToolStripMenuItem1.Name = "BlueToolStripMenuItem1";
            this.BlueToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.BlueToolStripMenuItem1.Tag = "L5";
            this.BlueToolStripMenuItem1.Text = "Blue";
            // 
            // GreenToolStripMenuItem
            // 
            this.GreenToolStripMenuItem.Name = "GreenToolStripMenuItem";
            this.GreenToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.GreenToolStripMenuItem.Tag = "L6";
            this.GreenToolStripMenuItem.Text = "Green";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // SignLightToolStripMenuItem
            // 
            this.SignLightToolStripMenuItem.Name = "SignLightToolStripMenuItem";
            this.SignLightToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SignLightToolStripMenuItem.Tag = "Sign";
            this.SignLightToolStripMenuItem.Text = "&Sign Light...";
            // 
            // setChannelToolStripMenuItem
            // 
            this.setChannelToolStripMenuItem.Name = "setChannelToolStripMenuItem";
            this.setChannelToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.setChannelToolStripMenuItem.Tag = "";
            this.setChannelToolStripMenuItem.Text = "Set Channel...";
            // 
            // patternPhaseToolStripMenuItem
            // 
            this.patternPhaseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.phase1ToolStripMenuItem,
            this.phase2ToolStripMenuItem,
            this.phase12ToolStripMenuItem,
            this.maskToolStripMenuItem});
            this.patternPhaseToolStripMenuItem.Name = "patternPhaseToolStripMenuItem";
            this.patternPhaseToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.patternPhaseToolStripMenuItem.Text = "Pattern Phase";
            // 
            // phase1ToolStripMenuItem
            // 
            this.phase1ToolStripMenuItem.Name = "phase1ToolStripMenuItem";
            this.phase1ToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.phase1ToolStripMenuItem.Tag = "p1";
            this.phase1ToolStripMenuItem.Text = "Phase 1";
            // 
            // phase2ToolStripMenuItem
            // 
            this.phase2ToolStripMenuItem.Name = "phase2ToolStripMenuItem";
            this.phase2ToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.phase2ToolStripMenuItem.Tag = "p2";
            this.phase2ToolStripMenuItem.Text = "Phase 2";
            // 
            // phase12ToolStripMenuItem
            // 
            this.phase12ToolStripMenuItem.Name = "phase12ToolStripMenuItem";
            this.phase12ToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.phase12ToolStripMenuItem.Tag = "p3";
            this.phase12ToolStripMenuItem.Text = "Phase 1+2";
            // 
            // maskToolStripMenuItem
            // 
            this.maskToolStripMenuItem.Name = "maskToolStripMenuItem";
            this.maskToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.maskToolStripMenuItem.Tag = "p0";
            this.maskToolStripMenuItem.Text = "Mask";
            // 
            // GSyncToolStripMenuItem
            // 
            this.GSyncToolStripMenuItem.Name = "GSyncToolStripMenuItem";
            this.GSyncToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.GSyncToolStripMenuItem.Tag = "G";
            this.GSyncToolStripMenuItem.Text = "GPS-Sync";
            // 
            // ucPursuit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerLightbar);
            this.Name = "ucPursuit";
            this.Size = new System.Drawing.Size(1031, 635);
            ((System.ComponentModel.ISupportInitialize)(this.containerLightbar)).EndInit();
            this.containerLightbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).EndInit();
            this.spLeft.ResumeLayout(false);
            this.spLeft.PerformLayout();
            this.flpLeft.ResumeLayout(false);
            this.flpLeft.PerformLayout();
            this.flpNotes.ResumeLayout(false);
            this.flpNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).EndInit();
            this.flpAdvSettings.ResumeLayout(false);
            this.gbComms.ResumeLayout(false);
            this.gbComms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLossAddr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLossTimeout)).EndInit();
            this.gbThermal.ResumeLayout(false);
            this.TableLayoutPanel6.ResumeLayout(false);
            this.TableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTT0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTP2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTP1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTP0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTTT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHysterisis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPTFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTDelay)).EndInit();
            this.gbAutoDim.ResumeLayout(false);
            this.gbAutoDim.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThresDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThresDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThresNight)).EndInit();
            this.gbPhotoCalib.ResumeLayout(false);
            this.gbPhotoCalib.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhotoS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhotoM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPhotoO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).EndInit();
            this.spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvPursuitTabs)).EndInit();
            this.rpvPursuitTabs.ResumeLayout(false);
            this.rpvpPursuitTabDesign.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scLightbar)).EndInit();
            this.scLightbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLightbarDesignPanel)).EndInit();
            this.spLightbarDesignPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLightbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLightbarPatternDataPanel)).EndInit();
            this.rpvpPursuitTabManufacturing.ResumeLayout(false);
            this.panManufacturing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcPursuitDrawingBOM)).EndInit();
            this.tcPursuitDrawingBOM.ResumeLayout(false);
            this.rpvBOMpreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPursuitDrawing)).EndInit();
            this.rpvBOM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBOM)).EndInit();
            this.gbPmanufacturing.ResumeLayout(false);
            this.gbPmanufacturing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLabour)).EndInit();
            this.flpManufacturing.ResumeLayout(false);
            this.flpManufacturing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPursuitNotes)).EndInit();
            this.cmsShellColours.ResumeLayout(false);
            this.cmsHeadConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
