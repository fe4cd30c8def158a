namespace RenveLix
{
    public partial class ucVantage : System.Windows.Forms.UserControl
    {

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            gbComms = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            nudLossAddr = new System.Windows.Forms.NumericUpDown();
            label10 = new System.Windows.Forms.Label();
            nudLossTimeout = new System.Windows.Forms.NumericUpDown();
            label11 = new System.Windows.Forms.Label();
            btReset = new System.Windows.Forms.Button();
            containerLightbar = new Telerik.WinControls.UI.RadSplitContainer();
            spLeft = new Telerik.WinControls.UI.SplitPanel();
            flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            rtbPrice = new System.Windows.Forms.RichTextBox();
            lbNotes = new System.Windows.Forms.Label();
            tbNotes = new Telerik.WinControls.UI.RadTextBoxControl();
            flpAdvSettings = new System.Windows.Forms.FlowLayoutPanel();
            lbAdvSettings = new System.Windows.Forms.Label();
            spRight = new Telerik.WinControls.UI.SplitPanel();
            rpvBottomTabs = new Telerik.WinControls.UI.RadPageView();
            rpvpTabDesign = new Telerik.WinControls.UI.RadPageViewPage();
            scLightbar = new Telerik.WinControls.UI.RadSplitContainer();
            spVantageDesignPanel = new Telerik.WinControls.UI.SplitPanel();
            pbRender = new System.Windows.Forms.ProgressBar();
            cmbLength = new System.Windows.Forms.ComboBox();
            pbLightbar = new System.Windows.Forms.PictureBox();
            spPatternDataPanel = new Telerik.WinControls.UI.SplitPanel();
            rpvpPinConfig = new Telerik.WinControls.UI.RadPageViewPage();
            rscPinConfig = new Telerik.WinControls.UI.RadSplitContainer();
            spPinConfigImage = new Telerik.WinControls.UI.SplitPanel();
            spPinConfig = new Telerik.WinControls.UI.SplitPanel();
            rpvpTabManufacturing = new Telerik.WinControls.UI.RadPageViewPage();
            panManufacturing = new System.Windows.Forms.Panel();
            tcVantageDrawingBOM = new Telerik.WinControls.UI.RadPageView();
            rpvBOMpreview = new Telerik.WinControls.UI.RadPageViewPage();
            pbVantageDrawing = new System.Windows.Forms.PictureBox();
            rpvBOM = new Telerik.WinControls.UI.RadPageViewPage();
            dgvBOM = new System.Windows.Forms.DataGridView();
            cPursuitManNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            cPursuitManQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            cPursuitManPartNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            cPursuitManDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            cPursuitManPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            gbPmanufacturing = new System.Windows.Forms.GroupBox();
            lblLabourSrc = new System.Windows.Forms.Label();
            nudLabour = new System.Windows.Forms.NumericUpDown();
            label12 = new System.Windows.Forms.Label();
            tbMountingKit = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            tbDesc = new System.Windows.Forms.TextBox();
            Label5 = new System.Windows.Forms.Label();
            tbRevisionD = new System.Windows.Forms.TextBox();
            tbRev = new System.Windows.Forms.TextBox();
            Label7 = new System.Windows.Forms.Label();
            tbLightbar = new System.Windows.Forms.TextBox();
            Label2 = new System.Windows.Forms.Label();
            Label8 = new System.Windows.Forms.Label();
            tbBOMadjust = new System.Windows.Forms.TextBox();
            lblBOMadjust = new System.Windows.Forms.Label();
            flpManufacturing = new System.Windows.Forms.FlowLayoutPanel();
            Label79 = new System.Windows.Forms.Label();
            Label81 = new System.Windows.Forms.Label();
            Label80 = new System.Windows.Forms.Label();
            Label24 = new System.Windows.Forms.Label();
            Label6 = new System.Windows.Forms.Label();
            tbPengineeringD = new System.Windows.Forms.TextBox();
            tbPengineering = new System.Windows.Forms.TextBox();
            cbPengineering = new System.Windows.Forms.CheckBox();
            Label19 = new System.Windows.Forms.Label();
            tbPproductionD = new System.Windows.Forms.TextBox();
            tbPproduction = new System.Windows.Forms.TextBox();
            cbPproduction = new System.Windows.Forms.CheckBox();
            Label22 = new System.Windows.Forms.Label();
            tbPsalesD = new System.Windows.Forms.TextBox();
            tbPsales = new System.Windows.Forms.TextBox();
            cbPsales = new System.Windows.Forms.CheckBox();
            Label23 = new System.Windows.Forms.Label();
            tbPreleasedD = new System.Windows.Forms.TextBox();
            tbPreleased = new System.Windows.Forms.TextBox();
            cbPreleased = new System.Windows.Forms.CheckBox();
            btPexportBoM = new System.Windows.Forms.Button();
            btPexportDrawing = new System.Windows.Forms.Button();
            cbBranding = new System.Windows.Forms.ComboBox();
            Label9 = new System.Windows.Forms.Label();
            rpvpTabLogic = new Telerik.WinControls.UI.RadPageViewPage();
            tmrRedrawPeriodical = new System.Windows.Forms.Timer(components);
            cmsShellColours = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiShellClear = new System.Windows.Forms.ToolStripMenuItem();
            tsmiShellAmber = new System.Windows.Forms.ToolStripMenuItem();
            tsmiShellRed = new System.Windows.Forms.ToolStripMenuItem();
            tsmiShellBlue = new System.Windows.Forms.ToolStripMenuItem();
            whiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            useShortControllerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tmiMessageDisplaySep = new System.Windows.Forms.ToolStripSeparator();
            FrontMessageDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RedToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            AmberToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            RearMessageDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            OffToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            RedToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            AmberToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            tssCable = new System.Windows.Forms.ToolStripSeparator();
            tsmiCableLeft = new System.Windows.Forms.ToolStripMenuItem();
            tsmiCableRight = new System.Windows.Forms.ToolStripMenuItem();
            cmsLEDConfig = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiHeadNone = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadAmber = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadRed = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadBlue = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadGreen = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadMagenta = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadWhite = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadRedBlue = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadRedWhite = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadBlueWhite = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadAmberRed = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadAmberBlue = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadAmberWhite = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadAmberAmber = new System.Windows.Forms.ToolStripMenuItem();
            tsmiHeadWork = new System.Windows.Forms.ToolStripMenuItem();
            tss2 = new System.Windows.Forms.ToolStripSeparator();
            tsmiSignLight = new System.Windows.Forms.ToolStripMenuItem();
            tss1 = new System.Windows.Forms.ToolStripSeparator();
            tsmiSetChannel = new System.Windows.Forms.ToolStripMenuItem();
            tsmiPatternPhase = new System.Windows.Forms.ToolStripMenuItem();
            tsmiPhase1 = new System.Windows.Forms.ToolStripMenuItem();
            tsmiPhase2 = new System.Windows.Forms.ToolStripMenuItem();
            tsmiPhase12 = new System.Windows.Forms.ToolStripMenuItem();
            tsmiMask = new System.Windows.Forms.ToolStripMenuItem();
            cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(components);
            resetToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            ((System.ComponentModel.ISupportInitialize)nudLossAddr).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudLossTimeout).BeginInit();
            ((System.ComponentModel.ISupportInitialize)containerLightbar).BeginInit();
            containerLightbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spLeft).BeginInit();
            spLeft.SuspendLayout();
            flpLeft.SuspendLayout();
            flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tbNotes).BeginInit();
            flpAdvSettings.SuspendLayout();
            gbComms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spRight).BeginInit();
            spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rpvBottomTabs).BeginInit();
            rpvBottomTabs.SuspendLayout();
            rpvpTabDesign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)scLightbar).BeginInit();
            scLightbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spVantageDesignPanel).BeginInit();
            spVantageDesignPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbLightbar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spPatternDataPanel).BeginInit();
            rpvpPinConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rscPinConfig).BeginInit();
            rscPinConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spPinConfigImage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spPinConfig).BeginInit();
            rpvpTabManufacturing.SuspendLayout();
            panManufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tcVantageDrawingBOM).BeginInit();
            tcVantageDrawingBOM.SuspendLayout();
            rpvBOMpreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbVantageDrawing).BeginInit();
            rpvBOM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvBOM).BeginInit();
            gbPmanufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudLabour).BeginInit();
            flpManufacturing.SuspendLayout();
            cmsShellColours.SuspendLayout();
            cmsLEDConfig.SuspendLayout();
            cmsPinConfig.SuspendLayout();
            SuspendLayout();
            // 
            // gbComms
            // 
            gbComms.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbComms.Controls.Add(label1);
            gbComms.Controls.Add(nudLossAddr);
            gbComms.Controls.Add(label10);
            gbComms.Controls.Add(nudLossTimeout);
            gbComms.Controls.Add(label11);
            gbComms.Location = new System.Drawing.Point(3, 24);
            gbComms.Name = "gbComms";
            gbComms.Size = new System.Drawing.Size(304, 75);
            gbComms.TabIndex = 25;
            gbComms.TabStop = false;
            gbComms.Text = "Communication Settings ";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(45, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(142, 13);
            label1.TabIndex = 10;
            label1.Text = "Reset on loss of data from";
            label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nudLossAddr
            // 
            nudLossAddr.Hexadecimal = true;
            nudLossAddr.Location = new System.Drawing.Point(192, 21);
            nudLossAddr.Maximum = new decimal(new int[] { 4095, 0, 0, 0 });
            nudLossAddr.Name = "nudLossAddr";
            nudLossAddr.Size = new System.Drawing.Size(66, 20);
            nudLossAddr.TabIndex = 9;
            nudLossAddr.Tag = "10";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(156, 49);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(31, 13);
            label10.TabIndex = 0;
            label10.Text = "after";
            label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nudLossTimeout
            // 
            nudLossTimeout.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
            nudLossTimeout.Location = new System.Drawing.Point(192, 47);
            nudLossTimeout.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            nudLossTimeout.Name = "nudLossTimeout";
            nudLossTimeout.Size = new System.Drawing.Size(66, 20);
            nudLossTimeout.TabIndex = 8;
            nudLossTimeout.Tag = "100";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(264, 51);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(21, 13);
            label11.TabIndex = 6;
            label11.Text = "ms";
            // 
            // btReset
            // 
            btReset.Anchor = System.Windows.Forms.AnchorStyles.Top;
            btReset.Location = new System.Drawing.Point(90, 105);
            btReset.Name = "btReset";
            btReset.Size = new System.Drawing.Size(130, 23);
            btReset.TabIndex = 28;
            btReset.Text = "Reset to Defaults...";
            // 
            // containerLightbar
            // 
            containerLightbar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            containerLightbar.Controls.Add(spLeft);
            containerLightbar.Controls.Add(spRight);
            containerLightbar.Dock = System.Windows.Forms.DockStyle.Fill;
            containerLightbar.EnableCollapsing = true;
            containerLightbar.Location = new System.Drawing.Point(0, 0);
            containerLightbar.Name = "containerLightbar";
            // 
            // 
            // 
            containerLightbar.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            containerLightbar.RootElement.MinSize = new System.Drawing.Size(0, 0);
            containerLightbar.Size = new System.Drawing.Size(1031, 635);
            containerLightbar.SplitterWidth = 10;
            containerLightbar.TabIndex = 3;
            containerLightbar.TabStop = false;
            containerLightbar.UseSplitterButtons = true;
            // 
            // spLeft
            // 
            spLeft.BackColor = System.Drawing.SystemColors.Control;
            spLeft.Controls.Add(flpLeft);
            spLeft.Location = new System.Drawing.Point(0, 0);
            spLeft.Name = "spLeft";
            // 
            // 
            // 
            spLeft.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            spLeft.RootElement.MinSize = new System.Drawing.Size(0, 0);
            spLeft.Size = new System.Drawing.Size(310, 635);
            spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(310, 200);
            spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.1956097F, 0F);
            spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-90, 0);
            spLeft.TabIndex = 2;
            spLeft.TabStop = false;
            spLeft.Text = "splitPanel1";
            // 
            // flpLeft
            // 
            flpLeft.AutoSize = true;
            flpLeft.Controls.Add(flpNotes);
            flpLeft.Controls.Add(flpAdvSettings);
            flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flpLeft.Location = new System.Drawing.Point(0, 0);
            flpLeft.Margin = new System.Windows.Forms.Padding(0);
            flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
            flpLeft.Name = "flpLeft";
            flpLeft.Size = new System.Drawing.Size(310, 198);
            flpLeft.TabIndex = 31;
            flpLeft.WrapContents = false;
            // 
            // flpNotes
            // 
            flpNotes.AutoSize = true;
            flpNotes.Controls.Add(rtbPrice);
            flpNotes.Controls.Add(lbNotes);
            flpNotes.Controls.Add(tbNotes);
            flpNotes.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flpNotes.Location = new System.Drawing.Point(0, 0);
            flpNotes.Margin = new System.Windows.Forms.Padding(0);
            flpNotes.MaximumSize = new System.Drawing.Size(310, 0);
            flpNotes.Name = "flpNotes";
            flpNotes.Size = new System.Drawing.Size(310, 67);
            flpNotes.TabIndex = 29;
            flpNotes.WrapContents = false;
            // 
            // rtbPrice
            // 
            rtbPrice.BackColor = System.Drawing.SystemColors.Control;
            rtbPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtbPrice.Location = new System.Drawing.Point(3, 3);
            rtbPrice.Name = "rtbPrice";
            rtbPrice.ReadOnly = true;
            rtbPrice.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            rtbPrice.Size = new System.Drawing.Size(300, 17);
            rtbPrice.TabIndex = 15;
            rtbPrice.Text = "Calculating...";
            // 
            // lbNotes
            // 
            lbNotes.BackColor = System.Drawing.SystemColors.ControlDark;
            lbNotes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lbNotes.ForeColor = System.Drawing.Color.White;
            lbNotes.Location = new System.Drawing.Point(0, 23);
            lbNotes.Margin = new System.Windows.Forms.Padding(0);
            lbNotes.Name = "lbNotes";
            lbNotes.Size = new System.Drawing.Size(310, 21);
            lbNotes.TabIndex = 11;
            lbNotes.Text = "Notes";
            lbNotes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbNotes
            // 
            tbNotes.AcceptsReturn = true;
            tbNotes.AutoSize = true;
            tbNotes.BackColor = System.Drawing.Color.Transparent;
            tbNotes.EnableAnalytics = false;
            tbNotes.Location = new System.Drawing.Point(3, 47);
            tbNotes.MaximumSize = new System.Drawing.Size(294, 0);
            tbNotes.MinimumSize = new System.Drawing.Size(294, 10);
            tbNotes.Multiline = true;
            tbNotes.Name = "tbNotes";
            tbNotes.NullText = "Type notes here...";
            tbNotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 43, 294, 10);
            tbNotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
            tbNotes.RootElement.MinSize = new System.Drawing.Size(294, 10);
            tbNotes.ShowNullText = true;
            tbNotes.Size = new System.Drawing.Size(294, 17);
            tbNotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)tbNotes.GetChildAt(0)).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)tbNotes.GetChildAt(0)).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)tbNotes.GetChildAt(0)).BackColor = System.Drawing.Color.Transparent;
            // 
            // flpAdvSettings
            // 
            flpAdvSettings.AutoSize = true;
            flpAdvSettings.Controls.Add(lbAdvSettings);
            flpAdvSettings.Controls.Add(gbComms);
            flpAdvSettings.Controls.Add(btReset);
            flpAdvSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flpAdvSettings.Location = new System.Drawing.Point(0, 67);
            flpAdvSettings.Margin = new System.Windows.Forms.Padding(0);
            flpAdvSettings.MaximumSize = new System.Drawing.Size(310, 0);
            flpAdvSettings.Name = "flpAdvSettings";
            flpAdvSettings.Size = new System.Drawing.Size(310, 131);
            flpAdvSettings.TabIndex = 0;
            flpAdvSettings.WrapContents = false;
            // 
            // lbAdvSettings
            // 
            lbAdvSettings.BackColor = System.Drawing.SystemColors.ControlDark;
            lbAdvSettings.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lbAdvSettings.ForeColor = System.Drawing.Color.White;
            lbAdvSettings.Location = new System.Drawing.Point(0, 0);
            lbAdvSettings.Margin = new System.Windows.Forms.Padding(0);
            lbAdvSettings.Name = "lbAdvSettings";
            lbAdvSettings.Size = new System.Drawing.Size(310, 21);
            lbAdvSettings.TabIndex = 0;
            lbAdvSettings.Text = "Advanced Settings";
            lbAdvSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // spRight
            // 
            spRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            spRight.Controls.Add(rpvBottomTabs);
            spRight.Location = new System.Drawing.Point(320, 0);
            spRight.Name = "spRight";
            // 
            // 
            // 
            spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            spRight.Size = new System.Drawing.Size(711, 635);
            spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.307767F, 0F);
            spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(90, 0);
            spRight.TabIndex = 1;
            spRight.TabStop = false;
            spRight.Text = "SplitPanel2";
            // 
            // rpvBottomTabs
            // 
            rpvBottomTabs.Controls.Add(rpvpTabDesign);
            rpvBottomTabs.Controls.Add(rpvpPinConfig);
            rpvBottomTabs.Controls.Add(rpvpTabManufacturing);
            rpvBottomTabs.Controls.Add(rpvpTabLogic);
            rpvBottomTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            rpvBottomTabs.Location = new System.Drawing.Point(0, 0);
            rpvBottomTabs.Name = "rpvBottomTabs";
            rpvBottomTabs.SelectedPage = rpvpTabDesign;
            rpvBottomTabs.Size = new System.Drawing.Size(711, 635);
            rpvBottomTabs.TabIndex = 54;
            rpvBottomTabs.ThemeName = "Office2013Light";
            rpvBottomTabs.SelectedPageChanged += new System.EventHandler(RpvBottomTabs_SelectedPageChanged);
            ((Telerik.WinControls.UI.RadPageViewStripElement)rpvBottomTabs.GetChildAt(0)).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)rpvBottomTabs.GetChildAt(0)).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)rpvBottomTabs.GetChildAt(0)).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpTabDesign
            // 
            rpvpTabDesign.Controls.Add(scLightbar);
            rpvpTabDesign.ItemSize = new System.Drawing.SizeF(78F, 28F);
            rpvpTabDesign.Location = new System.Drawing.Point(10, 10);
            rpvpTabDesign.Name = "rpvpTabDesign";
            rpvpTabDesign.Size = new System.Drawing.Size(690, 587);
            rpvpTabDesign.Text = "Design View";
            // 
            // scLightbar
            // 
            scLightbar.BackColor = System.Drawing.SystemColors.Control;
            scLightbar.Controls.Add(spVantageDesignPanel);
            scLightbar.Controls.Add(spPatternDataPanel);
            scLightbar.Dock = System.Windows.Forms.DockStyle.Fill;
            scLightbar.Location = new System.Drawing.Point(0, 0);
            scLightbar.Name = "scLightbar";
            scLightbar.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            scLightbar.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            scLightbar.RootElement.MinSize = new System.Drawing.Size(0, 0);
            scLightbar.Size = new System.Drawing.Size(690, 587);
            scLightbar.SplitterWidth = 8;
            scLightbar.TabIndex = 0;
            scLightbar.TabStop = false;
            // 
            // spVantageDesignPanel
            // 
            spVantageDesignPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            spVantageDesignPanel.Controls.Add(pbRender);
            spVantageDesignPanel.Controls.Add(cmbLength);
            spVantageDesignPanel.Controls.Add(pbLightbar);
            spVantageDesignPanel.Location = new System.Drawing.Point(0, 0);
            spVantageDesignPanel.Name = "spVantageDesignPanel";
            // 
            // 
            // 
            spVantageDesignPanel.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            spVantageDesignPanel.RootElement.MinSize = new System.Drawing.Size(0, 100);
            spVantageDesignPanel.Size = new System.Drawing.Size(690, 290);
            spVantageDesignPanel.SizeInfo.MinimumSize = new System.Drawing.Size(0, 100);
            spVantageDesignPanel.TabIndex = 0;
            spVantageDesignPanel.TabStop = false;
            spVantageDesignPanel.Text = "SplitPanel3";
            spVantageDesignPanel.Layout += new System.Windows.Forms.LayoutEventHandler(SpLightbarDesignPanel_Layout);
            // 
            // pbRender
            // 
            pbRender.Dock = System.Windows.Forms.DockStyle.Bottom;
            pbRender.Location = new System.Drawing.Point(0, 285);
            pbRender.Name = "pbRender";
            pbRender.Size = new System.Drawing.Size(690, 5);
            pbRender.TabIndex = 1;
            pbRender.Visible = false;
            // 
            // cmbLength
            // 
            cmbLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbLength.FormattingEnabled = true;
            cmbLength.Location = new System.Drawing.Point(331, 41);
            cmbLength.Name = "cmbLength";
            cmbLength.Size = new System.Drawing.Size(115, 21);
            cmbLength.TabIndex = 1;
            cmbLength.Visible = false;
            cmbLength.DropDownClosed += new System.EventHandler(CmbLightbars_DropDownClosed);
            // 
            // pbLightbar
            // 
            pbLightbar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            pbLightbar.BackColor = System.Drawing.Color.White;
            pbLightbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            pbLightbar.Location = new System.Drawing.Point(2589, 3);
            pbLightbar.Name = "pbLightbar";
            pbLightbar.Size = new System.Drawing.Size(100, 50);
            pbLightbar.TabIndex = 0;
            pbLightbar.TabStop = false;
            // 
            // spPatternDataPanel
            // 
            spPatternDataPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            spPatternDataPanel.Location = new System.Drawing.Point(0, 298);
            spPatternDataPanel.Name = "spPatternDataPanel";
            // 
            // 
            // 
            spPatternDataPanel.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 298, 200, 200);
            spPatternDataPanel.RootElement.MinSize = new System.Drawing.Size(0, 100);
            spPatternDataPanel.Size = new System.Drawing.Size(690, 289);
            spPatternDataPanel.SizeInfo.MinimumSize = new System.Drawing.Size(0, 100);
            spPatternDataPanel.TabIndex = 1;
            spPatternDataPanel.TabStop = false;
            spPatternDataPanel.Text = "SplitPanel4";
            // 
            // rpvpPinConfig
            // 
            rpvpPinConfig.Controls.Add(rscPinConfig);
            rpvpPinConfig.ItemSize = new System.Drawing.SizeF(104F, 28F);
            rpvpPinConfig.Location = new System.Drawing.Point(5, 5);
            rpvpPinConfig.Name = "rpvpPinConfig";
            rpvpPinConfig.Size = new System.Drawing.Size(701, 599);
            rpvpPinConfig.Text = "Pin Configuration";
            // 
            // rscPinConfig
            // 
            rscPinConfig.BackColor = System.Drawing.SystemColors.Control;
            rscPinConfig.Controls.Add(spPinConfigImage);
            rscPinConfig.Controls.Add(spPinConfig);
            rscPinConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            rscPinConfig.Location = new System.Drawing.Point(0, 0);
            rscPinConfig.Name = "rscPinConfig";
            rscPinConfig.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            rscPinConfig.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            rscPinConfig.RootElement.MinSize = new System.Drawing.Size(0, 0);
            rscPinConfig.Size = new System.Drawing.Size(701, 599);
            rscPinConfig.SplitterWidth = 8;
            rscPinConfig.TabIndex = 1;
            rscPinConfig.TabStop = false;
            // 
            // spPinConfigImage
            // 
            spPinConfigImage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            spPinConfigImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            spPinConfigImage.Location = new System.Drawing.Point(0, 0);
            spPinConfigImage.Name = "spPinConfigImage";
            // 
            // 
            // 
            spPinConfigImage.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            spPinConfigImage.RootElement.MinSize = new System.Drawing.Size(0, 100);
            spPinConfigImage.Size = new System.Drawing.Size(701, 296);
            spPinConfigImage.SizeInfo.MinimumSize = new System.Drawing.Size(0, 100);
            spPinConfigImage.TabIndex = 0;
            spPinConfigImage.TabStop = false;
            spPinConfigImage.Text = "SplitPanel3";
            // 
            // spPinConfig
            // 
            spPinConfig.BackColor = System.Drawing.SystemColors.ControlLightLight;
            spPinConfig.Location = new System.Drawing.Point(0, 304);
            spPinConfig.Name = "spPinConfig";
            // 
            // 
            // 
            spPinConfig.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 304, 200, 200);
            spPinConfig.RootElement.MinSize = new System.Drawing.Size(0, 100);
            spPinConfig.Size = new System.Drawing.Size(701, 295);
            spPinConfig.SizeInfo.MinimumSize = new System.Drawing.Size(0, 100);
            spPinConfig.TabIndex = 1;
            spPinConfig.TabStop = false;
            spPinConfig.Text = "SplitPanel4";
            // 
            // rpvpTabManufacturing
            // 
            rpvpTabManufacturing.Controls.Add(panManufacturing);
            rpvpTabManufacturing.ItemSize = new System.Drawing.SizeF(170F, 28F);
            rpvpTabManufacturing.Location = new System.Drawing.Point(10, 10);
            rpvpTabManufacturing.Name = "rpvpTabManufacturing";
            rpvpTabManufacturing.Size = new System.Drawing.Size(690, 587);
            rpvpTabManufacturing.Text = "Manufacturing Documentation";
            // 
            // panManufacturing
            // 
            panManufacturing.Controls.Add(tcVantageDrawingBOM);
            panManufacturing.Controls.Add(gbPmanufacturing);
            panManufacturing.Dock = System.Windows.Forms.DockStyle.Fill;
            panManufacturing.Location = new System.Drawing.Point(0, 0);
            panManufacturing.Name = "panManufacturing";
            panManufacturing.Size = new System.Drawing.Size(690, 587);
            panManufacturing.TabIndex = 29;
            // 
            // tcVantageDrawingBOM
            // 
            tcVantageDrawingBOM.Controls.Add(rpvBOMpreview);
            tcVantageDrawingBOM.Controls.Add(rpvBOM);
            tcVantageDrawingBOM.Dock = System.Windows.Forms.DockStyle.Fill;
            tcVantageDrawingBOM.Location = new System.Drawing.Point(347, 0);
            tcVantageDrawingBOM.Name = "tcVantageDrawingBOM";
            tcVantageDrawingBOM.SelectedPage = rpvBOMpreview;
            tcVantageDrawingBOM.Size = new System.Drawing.Size(343, 587);
            tcVantageDrawingBOM.TabIndex = 2;
            ((Telerik.WinControls.UI.RadPageViewStripElement)tcVantageDrawingBOM.GetChildAt(0)).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)tcVantageDrawingBOM.GetChildAt(0)).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Right;
            // 
            // rpvBOMpreview
            // 
            rpvBOMpreview.Controls.Add(pbVantageDrawing);
            rpvBOMpreview.Location = new System.Drawing.Point(10, 10);
            rpvBOMpreview.Name = "rpvBOMpreview";
            rpvBOMpreview.Size = new System.Drawing.Size(295, 566);
            rpvBOMpreview.Text = "Preview";
            // 
            // pbVantageDrawing
            // 
            pbVantageDrawing.Dock = System.Windows.Forms.DockStyle.Fill;
            pbVantageDrawing.Location = new System.Drawing.Point(0, 0);
            pbVantageDrawing.Name = "pbVantageDrawing";
            pbVantageDrawing.Size = new System.Drawing.Size(295, 566);
            pbVantageDrawing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pbVantageDrawing.TabIndex = 1;
            pbVantageDrawing.TabStop = false;
            // 
            // rpvBOM
            // 
            rpvBOM.Controls.Add(dgvBOM);
            rpvBOM.Location = new System.Drawing.Point(10, 10);
            rpvBOM.Name = "rpvBOM";
            rpvBOM.Size = new System.Drawing.Size(295, 566);
            rpvBOM.Text = "BoM";
            // 
            // dgvBOM
            // 
            dgvBOM.AllowUserToAddRows = false;
            dgvBOM.AllowUserToDeleteRows = false;
            dgvBOM.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dgvBOM.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dgvBOM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvBOM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { cPursuitManNo, cPursuitManQty, cPursuitManPartNo, cPursuitManDesc, cPursuitManPrice });
            dgvBOM.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvBOM.Location = new System.Drawing.Point(0, 0);
            dgvBOM.Name = "dgvBOM";
            dgvBOM.ReadOnly = true;
            dgvBOM.RowHeadersVisible = false;
            dgvBOM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvBOM.ShowEditingIcon = false;
            dgvBOM.Size = new System.Drawing.Size(295, 566);
            dgvBOM.TabIndex = 0;
            // 
            // cPursuitManNo
            // 
            dataGridViewCellStyle22.Format = "N0";
            dataGridViewCellStyle22.NullValue = null;
            cPursuitManNo.DefaultCellStyle = dataGridViewCellStyle22;
            cPursuitManNo.HeaderText = "NO.";
            cPursuitManNo.Name = "cPursuitManNo";
            cPursuitManNo.ReadOnly = true;
            cPursuitManNo.Width = 52;
            // 
            // cPursuitManQty
            // 
            dataGridViewCellStyle23.Format = "0.##";
            dataGridViewCellStyle23.NullValue = null;
            cPursuitManQty.DefaultCellStyle = dataGridViewCellStyle23;
            cPursuitManQty.HeaderText = "QTY";
            cPursuitManQty.Name = "cPursuitManQty";
            cPursuitManQty.ReadOnly = true;
            cPursuitManQty.Width = 51;
            // 
            // cPursuitManPartNo
            // 
            cPursuitManPartNo.HeaderText = "PART NO.";
            cPursuitManPartNo.Name = "cPursuitManPartNo";
            cPursuitManPartNo.ReadOnly = true;
            cPursuitManPartNo.Width = 80;
            // 
            // cPursuitManDesc
            // 
            cPursuitManDesc.HeaderText = "DESCRIPTION";
            cPursuitManDesc.Name = "cPursuitManDesc";
            cPursuitManDesc.ReadOnly = true;
            cPursuitManDesc.Width = 101;
            // 
            // cPursuitManPrice
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "C2";
            dataGridViewCellStyle24.NullValue = null;
            cPursuitManPrice.DefaultCellStyle = dataGridViewCellStyle24;
            cPursuitManPrice.HeaderText = "PRICE";
            cPursuitManPrice.Name = "cPursuitManPrice";
            cPursuitManPrice.ReadOnly = true;
            cPursuitManPrice.Width = 61;
            // 
            // gbPmanufacturing
            // 
            gbPmanufacturing.Controls.Add(lblLabourSrc);
            gbPmanufacturing.Controls.Add(nudLabour);
            gbPmanufacturing.Controls.Add(label12);
            gbPmanufacturing.Controls.Add(tbMountingKit);
            gbPmanufacturing.Controls.Add(label4);
            gbPmanufacturing.Controls.Add(tbDesc);
            gbPmanufacturing.Controls.Add(Label5);
            gbPmanufacturing.Controls.Add(tbRevisionD);
            gbPmanufacturing.Controls.Add(tbRev);
            gbPmanufacturing.Controls.Add(Label7);
            gbPmanufacturing.Controls.Add(tbLightbar);
            gbPmanufacturing.Controls.Add(Label2);
            gbPmanufacturing.Controls.Add(Label8);
            gbPmanufacturing.Controls.Add(tbBOMadjust);
            gbPmanufacturing.Controls.Add(lblBOMadjust);
            gbPmanufacturing.Controls.Add(flpManufacturing);
            gbPmanufacturing.Controls.Add(btPexportBoM);
            gbPmanufacturing.Controls.Add(btPexportDrawing);
            gbPmanufacturing.Controls.Add(cbBranding);
            gbPmanufacturing.Controls.Add(Label9);
            gbPmanufacturing.Dock = System.Windows.Forms.DockStyle.Left;
            gbPmanufacturing.Location = new System.Drawing.Point(0, 0);
            gbPmanufacturing.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
            gbPmanufacturing.Name = "gbPmanufacturing";
            gbPmanufacturing.Size = new System.Drawing.Size(347, 587);
            gbPmanufacturing.TabIndex = 2;
            gbPmanufacturing.TabStop = false;
            gbPmanufacturing.Text = "Manufacturing Details";
            // 
            // lblLabourSrc
            // 
            lblLabourSrc.AutoSize = true;
            lblLabourSrc.Location = new System.Drawing.Point(168, 168);
            lblLabourSrc.Name = "lblLabourSrc";
            lblLabourSrc.Size = new System.Drawing.Size(12, 13);
            lblLabourSrc.TabIndex = 36;
            lblLabourSrc.Text = "*";
            // 
            // nudLabour
            // 
            nudLabour.DecimalPlaces = 2;
            nudLabour.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            nudLabour.Location = new System.Drawing.Point(89, 166);
            nudLabour.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            nudLabour.Name = "nudLabour";
            nudLabour.Size = new System.Drawing.Size(63, 20);
            nudLabour.TabIndex = 35;
            nudLabour.Tag = "0.01";
            nudLabour.ValueChanged += NudLabour_ValueChanged;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(3, 168);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(80, 13);
            label12.TabIndex = 34;
            label12.Text = "Labour Hours:";
            // 
            // tbMountingKit
            // 
            tbMountingKit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbMountingKit.Location = new System.Drawing.Point(6, 136);
            tbMountingKit.Name = "tbMountingKit";
            tbMountingKit.Size = new System.Drawing.Size(335, 20);
            tbMountingKit.TabIndex = 31;
            tbMountingKit.TextChanged += TbMountingKit_TextChanged;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 118);
            label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label4.MinimumSize = new System.Drawing.Size(80, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 13);
            label4.TabIndex = 30;
            label4.Text = "Mounting Kit:";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDesc
            // 
            tbDesc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbDesc.Location = new System.Drawing.Point(6, 90);
            tbDesc.Name = "tbDesc";
            tbDesc.Size = new System.Drawing.Size(335, 20);
            tbDesc.TabIndex = 7;
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new System.Drawing.Point(3, 72);
            Label5.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label5.MinimumSize = new System.Drawing.Size(80, 0);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(80, 13);
            Label5.TabIndex = 6;
            Label5.Text = "Description:";
            Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRevisionD
            // 
            tbRevisionD.Location = new System.Drawing.Point(193, 43);
            tbRevisionD.MaxLength = 10;
            tbRevisionD.Name = "tbRevisionD";
            tbRevisionD.Size = new System.Drawing.Size(98, 20);
            tbRevisionD.TabIndex = 5;
            // 
            // tbRev
            // 
            tbRev.BackColor = System.Drawing.SystemColors.Window;
            tbRev.Location = new System.Drawing.Point(136, 43);
            tbRev.MaxLength = 2;
            tbRev.Name = "tbRev";
            tbRev.Size = new System.Drawing.Size(51, 20);
            tbRev.TabIndex = 3;
            // 
            // Label7
            // 
            Label7.AutoSize = true;
            Label7.BackColor = System.Drawing.Color.Transparent;
            Label7.Location = new System.Drawing.Point(133, 25);
            Label7.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label7.Name = "Label7";
            Label7.Size = new System.Drawing.Size(53, 13);
            Label7.TabIndex = 2;
            Label7.Text = "Revision:";
            Label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLightbar
            // 
            tbLightbar.BackColor = System.Drawing.SystemColors.Control;
            tbLightbar.Location = new System.Drawing.Point(6, 43);
            tbLightbar.Name = "tbLightbar";
            tbLightbar.ReadOnly = true;
            tbLightbar.Size = new System.Drawing.Size(124, 20);
            tbLightbar.TabIndex = 1;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new System.Drawing.Point(3, 25);
            Label2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label2.MinimumSize = new System.Drawing.Size(80, 0);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(80, 13);
            Label2.TabIndex = 0;
            Label2.Text = "Part Number:";
            Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label8
            // 
            Label8.AutoSize = true;
            Label8.Location = new System.Drawing.Point(190, 25);
            Label8.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label8.Name = "Label8";
            Label8.Size = new System.Drawing.Size(80, 13);
            Label8.TabIndex = 4;
            Label8.Text = "Revision Date:";
            Label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBOMadjust
            // 
            tbBOMadjust.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbBOMadjust.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbBOMadjust.Location = new System.Drawing.Point(6, 214);
            tbBOMadjust.Multiline = true;
            tbBOMadjust.Name = "tbBOMadjust";
            tbBOMadjust.Size = new System.Drawing.Size(335, 133);
            tbBOMadjust.TabIndex = 2;
            tbBOMadjust.TextChanged += TbBOMadjust_TextChanged;
            // 
            // lblBOMadjust
            // 
            lblBOMadjust.AutoSize = true;
            lblBOMadjust.Location = new System.Drawing.Point(3, 195);
            lblBOMadjust.Name = "lblBOMadjust";
            lblBOMadjust.Size = new System.Drawing.Size(71, 13);
            lblBOMadjust.TabIndex = 1;
            lblBOMadjust.Text = "BOM Adjust:";
            // 
            // flpManufacturing
            // 
            flpManufacturing.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flpManufacturing.Controls.Add(Label79);
            flpManufacturing.Controls.Add(Label81);
            flpManufacturing.Controls.Add(Label80);
            flpManufacturing.Controls.Add(Label24);
            flpManufacturing.Controls.Add(Label6);
            flpManufacturing.Controls.Add(tbPengineeringD);
            flpManufacturing.Controls.Add(tbPengineering);
            flpManufacturing.Controls.Add(cbPengineering);
            flpManufacturing.Controls.Add(Label19);
            flpManufacturing.Controls.Add(tbPproductionD);
            flpManufacturing.Controls.Add(tbPproduction);
            flpManufacturing.Controls.Add(cbPproduction);
            flpManufacturing.Controls.Add(Label22);
            flpManufacturing.Controls.Add(tbPsalesD);
            flpManufacturing.Controls.Add(tbPsales);
            flpManufacturing.Controls.Add(cbPsales);
            flpManufacturing.Controls.Add(Label23);
            flpManufacturing.Controls.Add(tbPreleasedD);
            flpManufacturing.Controls.Add(tbPreleased);
            flpManufacturing.Controls.Add(cbPreleased);
            flpManufacturing.Location = new System.Drawing.Point(6, 360);
            flpManufacturing.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            flpManufacturing.Name = "flpManufacturing";
            flpManufacturing.Size = new System.Drawing.Size(335, 145);
            flpManufacturing.TabIndex = 0;
            // 
            // Label79
            // 
            Label79.AutoSize = true;
            Label79.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label79.Location = new System.Drawing.Point(3, 3);
            Label79.Margin = new System.Windows.Forms.Padding(3);
            Label79.MinimumSize = new System.Drawing.Size(80, 0);
            Label79.Name = "Label79";
            Label79.Size = new System.Drawing.Size(80, 13);
            Label79.TabIndex = 12;
            Label79.Text = "Approvals";
            // 
            // Label81
            // 
            Label81.AutoSize = true;
            Label81.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label81.Location = new System.Drawing.Point(89, 3);
            Label81.Margin = new System.Windows.Forms.Padding(3);
            Label81.MinimumSize = new System.Drawing.Size(80, 0);
            Label81.Name = "Label81";
            Label81.Size = new System.Drawing.Size(80, 13);
            Label81.TabIndex = 14;
            Label81.Text = "Date";
            Label81.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label80
            // 
            Label80.AutoSize = true;
            Label80.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label80.Location = new System.Drawing.Point(175, 3);
            Label80.Margin = new System.Windows.Forms.Padding(3);
            Label80.MinimumSize = new System.Drawing.Size(100, 0);
            Label80.Name = "Label80";
            Label80.Size = new System.Drawing.Size(100, 13);
            Label80.TabIndex = 13;
            Label80.Text = "Name";
            Label80.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label24
            // 
            Label24.AutoSize = true;
            flpManufacturing.SetFlowBreak(Label24, true);
            Label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Label24.Location = new System.Drawing.Point(281, 3);
            Label24.Margin = new System.Windows.Forms.Padding(3);
            Label24.MinimumSize = new System.Drawing.Size(50, 0);
            Label24.Name = "Label24";
            Label24.Size = new System.Drawing.Size(50, 13);
            Label24.TabIndex = 28;
            Label24.Text = "Lock";
            Label24.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.Location = new System.Drawing.Point(3, 25);
            Label6.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label6.MinimumSize = new System.Drawing.Size(80, 0);
            Label6.Name = "Label6";
            Label6.Size = new System.Drawing.Size(80, 13);
            Label6.TabIndex = 24;
            Label6.Text = "Engineering";
            // 
            // tbPengineeringD
            // 
            tbPengineeringD.Location = new System.Drawing.Point(89, 22);
            tbPengineeringD.MaxLength = 10;
            tbPengineeringD.Name = "tbPengineeringD";
            tbPengineeringD.Size = new System.Drawing.Size(80, 20);
            tbPengineeringD.TabIndex = 10;
            // 
            // tbPengineering
            // 
            tbPengineering.Location = new System.Drawing.Point(175, 22);
            tbPengineering.Name = "tbPengineering";
            tbPengineering.Size = new System.Drawing.Size(100, 20);
            tbPengineering.TabIndex = 11;
            // 
            // cbPengineering
            // 
            cbPengineering.AutoSize = true;
            cbPengineering.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            flpManufacturing.SetFlowBreak(cbPengineering, true);
            cbPengineering.Location = new System.Drawing.Point(281, 25);
            cbPengineering.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            cbPengineering.MinimumSize = new System.Drawing.Size(50, 0);
            cbPengineering.Name = "cbPengineering";
            cbPengineering.Size = new System.Drawing.Size(50, 17);
            cbPengineering.TabIndex = 12;
            cbPengineering.Text = " ";
            cbPengineering.UseVisualStyleBackColor = true;
            cbPengineering.CheckedChanged += DatesLocked;
            // 
            // Label19
            // 
            Label19.AutoSize = true;
            Label19.Location = new System.Drawing.Point(3, 51);
            Label19.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label19.MinimumSize = new System.Drawing.Size(80, 0);
            Label19.Name = "Label19";
            Label19.Size = new System.Drawing.Size(80, 13);
            Label19.TabIndex = 25;
            Label19.Text = "Production";
            // 
            // tbPproductionD
            // 
            tbPproductionD.Location = new System.Drawing.Point(89, 48);
            tbPproductionD.MaxLength = 10;
            tbPproductionD.Name = "tbPproductionD";
            tbPproductionD.Size = new System.Drawing.Size(80, 20);
            tbPproductionD.TabIndex = 13;
            // 
            // tbPproduction
            // 
            tbPproduction.Location = new System.Drawing.Point(175, 48);
            tbPproduction.Name = "tbPproduction";
            tbPproduction.Size = new System.Drawing.Size(100, 20);
            tbPproduction.TabIndex = 14;
            // 
            // cbPproduction
            // 
            cbPproduction.AutoSize = true;
            cbPproduction.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            flpManufacturing.SetFlowBreak(cbPproduction, true);
            cbPproduction.Location = new System.Drawing.Point(281, 51);
            cbPproduction.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            cbPproduction.MinimumSize = new System.Drawing.Size(50, 0);
            cbPproduction.Name = "cbPproduction";
            cbPproduction.Size = new System.Drawing.Size(50, 17);
            cbPproduction.TabIndex = 15;
            cbPproduction.Text = " ";
            cbPproduction.UseVisualStyleBackColor = true;
            cbPproduction.CheckedChanged += DatesLocked;
            // 
            // Label22
            // 
            Label22.AutoSize = true;
            Label22.Location = new System.Drawing.Point(3, 77);
            Label22.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label22.MinimumSize = new System.Drawing.Size(80, 0);
            Label22.Name = "Label22";
            Label22.Size = new System.Drawing.Size(80, 13);
            Label22.TabIndex = 26;
            Label22.Text = "Sales";
            // 
            // tbPsalesD
            // 
            tbPsalesD.Location = new System.Drawing.Point(89, 74);
            tbPsalesD.MaxLength = 10;
            tbPsalesD.Name = "tbPsalesD";
            tbPsalesD.Size = new System.Drawing.Size(80, 20);
            tbPsalesD.TabIndex = 16;
            // 
            // tbPsales
            // 
            tbPsales.Location = new System.Drawing.Point(175, 74);
            tbPsales.Name = "tbPsales";
            tbPsales.Size = new System.Drawing.Size(100, 20);
            tbPsales.TabIndex = 17;
            // 
            // cbPsales
            // 
            cbPsales.AutoSize = true;
            cbPsales.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            flpManufacturing.SetFlowBreak(cbPsales, true);
            cbPsales.Location = new System.Drawing.Point(281, 77);
            cbPsales.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            cbPsales.MinimumSize = new System.Drawing.Size(50, 0);
            cbPsales.Name = "cbPsales";
            cbPsales.Size = new System.Drawing.Size(50, 17);
            cbPsales.TabIndex = 18;
            cbPsales.Text = " ";
            cbPsales.UseVisualStyleBackColor = true;
            cbPsales.CheckedChanged += DatesLocked;
            // 
            // Label23
            // 
            Label23.AutoSize = true;
            Label23.Location = new System.Drawing.Point(3, 103);
            Label23.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label23.MinimumSize = new System.Drawing.Size(80, 0);
            Label23.Name = "Label23";
            Label23.Size = new System.Drawing.Size(80, 13);
            Label23.TabIndex = 27;
            Label23.Text = "Released";
            // 
            // tbPreleasedD
            // 
            tbPreleasedD.Location = new System.Drawing.Point(89, 100);
            tbPreleasedD.MaxLength = 10;
            tbPreleasedD.Name = "tbPreleasedD";
            tbPreleasedD.Size = new System.Drawing.Size(80, 20);
            tbPreleasedD.TabIndex = 19;
            // 
            // tbPreleased
            // 
            tbPreleased.Location = new System.Drawing.Point(175, 100);
            tbPreleased.Name = "tbPreleased";
            tbPreleased.Size = new System.Drawing.Size(100, 20);
            tbPreleased.TabIndex = 20;
            // 
            // cbPreleased
            // 
            cbPreleased.AutoSize = true;
            cbPreleased.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            cbPreleased.Location = new System.Drawing.Point(281, 103);
            cbPreleased.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            cbPreleased.MinimumSize = new System.Drawing.Size(50, 0);
            cbPreleased.Name = "cbPreleased";
            cbPreleased.Size = new System.Drawing.Size(50, 17);
            cbPreleased.TabIndex = 21;
            cbPreleased.Text = " ";
            cbPreleased.UseVisualStyleBackColor = true;
            cbPreleased.CheckedChanged += DatesLocked;
            // 
            // btPexportBoM
            // 
            btPexportBoM.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btPexportBoM.AutoSize = true;
            btPexportBoM.Location = new System.Drawing.Point(6, 548);
            btPexportBoM.Margin = new System.Windows.Forms.Padding(66, 3, 3, 0);
            btPexportBoM.MinimumSize = new System.Drawing.Size(98, 0);
            btPexportBoM.Name = "btPexportBoM";
            btPexportBoM.Size = new System.Drawing.Size(111, 25);
            btPexportBoM.TabIndex = 23;
            btPexportBoM.Text = "Export BoM...";
            btPexportBoM.UseVisualStyleBackColor = true;
            btPexportBoM.Click += BtPexportBoM_Click;
            // 
            // btPexportDrawing
            // 
            btPexportDrawing.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btPexportDrawing.AutoSize = true;
            btPexportDrawing.Location = new System.Drawing.Point(6, 522);
            btPexportDrawing.Margin = new System.Windows.Forms.Padding(66, 3, 3, 0);
            btPexportDrawing.Name = "btPexportDrawing";
            btPexportDrawing.Size = new System.Drawing.Size(111, 25);
            btPexportDrawing.TabIndex = 22;
            btPexportDrawing.Text = "Export PNG...";
            btPexportDrawing.UseVisualStyleBackColor = true;
            btPexportDrawing.Click += BtPexportBoM_Click;
            // 
            // cbBranding
            // 
            cbBranding.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cbBranding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbBranding.FormattingEnabled = true;
            cbBranding.Location = new System.Drawing.Point(232, 553);
            cbBranding.Name = "cbBranding";
            cbBranding.Size = new System.Drawing.Size(109, 21);
            cbBranding.TabIndex = 9;
            // 
            // Label9
            // 
            Label9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            Label9.AutoSize = true;
            Label9.Location = new System.Drawing.Point(229, 528);
            Label9.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            Label9.Name = "Label9";
            Label9.Size = new System.Drawing.Size(57, 13);
            Label9.TabIndex = 8;
            Label9.Text = "Branding:";
            Label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rpvpTabLogic
            // 
            rpvpTabLogic.ItemSize = new System.Drawing.SizeF(75F, 28F);
            rpvpTabLogic.Location = new System.Drawing.Point(10, 10);
            rpvpTabLogic.Name = "rpvpTabLogic";
            rpvpTabLogic.Size = new System.Drawing.Size(690, 587);
            rpvpTabLogic.Text = "Logic Editor";
            // 
            // tmrRedrawPeriodical
            // 
            tmrRedrawPeriodical.Enabled = true;
            tmrRedrawPeriodical.Interval = 1000;
            tmrRedrawPeriodical.Tick += TmrRedrawPeriodical_Tick;
            // 
            // cmsShellColours
            // 
            cmsShellColours.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiShellClear, tsmiShellAmber, tsmiShellRed, tsmiShellBlue, whiteToolStripMenuItem, useShortControllerToolStripMenuItem, tmiMessageDisplaySep, FrontMessageDisplayToolStripMenuItem, RearMessageDisplayToolStripMenuItem, tssCable, tsmiCableLeft, tsmiCableRight });
            cmsShellColours.Name = "cmsLensColours";
            cmsShellColours.Size = new System.Drawing.Size(193, 236);
            // 
            // tsmiShellClear
            // 
            tsmiShellClear.Name = "tsmiShellClear";
            tsmiShellClear.Size = new System.Drawing.Size(192, 22);
            tsmiShellClear.Tag = "clear";
            tsmiShellClear.Text = "&Clear";
            // 
            // tsmiShellAmber
            // 
            tsmiShellAmber.Name = "tsmiShellAmber";
            tsmiShellAmber.Size = new System.Drawing.Size(192, 22);
            tsmiShellAmber.Tag = "amber";
            tsmiShellAmber.Text = "&Amber";
            // 
            // tsmiShellRed
            // 
            tsmiShellRed.Name = "tsmiShellRed";
            tsmiShellRed.Size = new System.Drawing.Size(192, 22);
            tsmiShellRed.Tag = "red";
            tsmiShellRed.Text = "&Red";
            // 
            // tsmiShellBlue
            // 
            tsmiShellBlue.Name = "tsmiShellBlue";
            tsmiShellBlue.Size = new System.Drawing.Size(192, 22);
            tsmiShellBlue.Tag = "blue";
            tsmiShellBlue.Text = "&Blue";
            // 
            // whiteToolStripMenuItem
            // 
            whiteToolStripMenuItem.Name = "whiteToolStripMenuItem";
            whiteToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            whiteToolStripMenuItem.Tag = "white";
            whiteToolStripMenuItem.Text = "White";
            // 
            // useShortControllerToolStripMenuItem
            // 
            useShortControllerToolStripMenuItem.Name = "useShortControllerToolStripMenuItem";
            useShortControllerToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            useShortControllerToolStripMenuItem.Tag = "USC";
            useShortControllerToolStripMenuItem.Text = "Use Short Controller";
            // 
            // tmiMessageDisplaySep
            // 
            tmiMessageDisplaySep.Name = "tmiMessageDisplaySep";
            tmiMessageDisplaySep.Size = new System.Drawing.Size(189, 6);
            // 
            // FrontMessageDisplayToolStripMenuItem
            // 
            FrontMessageDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { OffToolStripMenuItem, RedToolStripMenuItem2, AmberToolStripMenuItem3 });
            FrontMessageDisplayToolStripMenuItem.Name = "FrontMessageDisplayToolStripMenuItem";
            FrontMessageDisplayToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            FrontMessageDisplayToolStripMenuItem.Tag = "F";
            FrontMessageDisplayToolStripMenuItem.Text = "Front Message Display";
            // 
            // OffToolStripMenuItem
            // 
            OffToolStripMenuItem.Name = "OffToolStripMenuItem";
            OffToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            OffToolStripMenuItem.Tag = "F0";
            OffToolStripMenuItem.Text = "None";
            // 
            // RedToolStripMenuItem2
            // 
            RedToolStripMenuItem2.Name = "RedToolStripMenuItem2";
            RedToolStripMenuItem2.Size = new System.Drawing.Size(110, 22);
            RedToolStripMenuItem2.Tag = "F1";
            RedToolStripMenuItem2.Text = "Red";
            // 
            // AmberToolStripMenuItem3
            // 
            AmberToolStripMenuItem3.Name = "AmberToolStripMenuItem3";
            AmberToolStripMenuItem3.Size = new System.Drawing.Size(110, 22);
            AmberToolStripMenuItem3.Tag = "F2";
            AmberToolStripMenuItem3.Text = "Amber";
            // 
            // RearMessageDisplayToolStripMenuItem
            // 
            RearMessageDisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { OffToolStripMenuItem1, RedToolStripMenuItem3, AmberToolStripMenuItem4 });
            RearMessageDisplayToolStripMenuItem.Name = "RearMessageDisplayToolStripMenuItem";
            RearMessageDisplayToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            RearMessageDisplayToolStripMenuItem.Tag = "R";
            RearMessageDisplayToolStripMenuItem.Text = "Rear Message Display";
            // 
            // OffToolStripMenuItem1
            // 
            OffToolStripMenuItem1.Name = "OffToolStripMenuItem1";
            OffToolStripMenuItem1.Size = new System.Drawing.Size(110, 22);
            OffToolStripMenuItem1.Tag = "R0";
            OffToolStripMenuItem1.Text = "None";
            // 
            // RedToolStripMenuItem3
            // 
            RedToolStripMenuItem3.Name = "RedToolStripMenuItem3";
            RedToolStripMenuItem3.Size = new System.Drawing.Size(110, 22);
            RedToolStripMenuItem3.Tag = "R1";
            RedToolStripMenuItem3.Text = "Red";
            // 
            // AmberToolStripMenuItem4
            // 
            AmberToolStripMenuItem4.Name = "AmberToolStripMenuItem4";
            AmberToolStripMenuItem4.Size = new System.Drawing.Size(110, 22);
            AmberToolStripMenuItem4.Tag = "R2";
            AmberToolStripMenuItem4.Text = "Amber";
            // 
            // tssCable
            // 
            tssCable.Name = "tssCable";
            tssCable.Size = new System.Drawing.Size(189, 6);
            // 
            // tsmiCableLeft
            // 
            tsmiCableLeft.Name = "tsmiCableLeft";
            tsmiCableLeft.Size = new System.Drawing.Size(192, 22);
            tsmiCableLeft.Tag = "CL";
            tsmiCableLeft.Text = "Cable Left";
            // 
            // tsmiCableRight
            // 
            tsmiCableRight.Name = "tsmiCableRight";
            tsmiCableRight.Size = new System.Drawing.Size(192, 22);
            tsmiCableRight.Tag = "CR";
            tsmiCableRight.Text = "Cable Right";
            // 
            // cmsLEDConfig
            // 
            cmsLEDConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiHeadNone, tsmiHeadAmber, tsmiHeadRed, tsmiHeadBlue, tsmiHeadGreen, tsmiHeadMagenta, tsmiHeadWhite, tsmiHeadRedBlue, tsmiHeadRedWhite, tsmiHeadBlueWhite, tsmiHeadAmberRed, tsmiHeadAmberBlue, tsmiHeadAmberWhite, tsmiHeadAmberAmber, tsmiHeadWork, tss2, tsmiSignLight, tss1, tsmiSetChannel, tsmiPatternPhase });
            cmsLEDConfig.Name = "cmsHeadConfig";
            cmsLEDConfig.Size = new System.Drawing.Size(152, 412);
            // 
            // tsmiHeadNone
            // 
            tsmiHeadNone.Name = "tsmiHeadNone";
            tsmiHeadNone.Size = new System.Drawing.Size(151, 22);
            tsmiHeadNone.Tag = "off";
            tsmiHeadNone.Text = "&None";
            // 
            // tsmiHeadAmber
            // 
            tsmiHeadAmber.Name = "tsmiHeadAmber";
            tsmiHeadAmber.Size = new System.Drawing.Size(151, 22);
            tsmiHeadAmber.Tag = "amber";
            tsmiHeadAmber.Text = "&Amber";
            // 
            // tsmiHeadRed
            // 
            tsmiHeadRed.Name = "tsmiHeadRed";
            tsmiHeadRed.Size = new System.Drawing.Size(151, 22);
            tsmiHeadRed.Tag = "red";
            tsmiHeadRed.Text = "&Red";
            // 
            // tsmiHeadBlue
            // 
            tsmiHeadBlue.Name = "tsmiHeadBlue";
            tsmiHeadBlue.Size = new System.Drawing.Size(151, 22);
            tsmiHeadBlue.Tag = "blue";
            tsmiHeadBlue.Text = "&Blue";
            // 
            // tsmiHeadGreen
            // 
            tsmiHeadGreen.Name = "tsmiHeadGreen";
            tsmiHeadGreen.Size = new System.Drawing.Size(151, 22);
            tsmiHeadGreen.Tag = "green";
            tsmiHeadGreen.Text = "&Green";
            // 
            // tsmiHeadMagenta
            // 
            tsmiHeadMagenta.Name = "tsmiHeadMagenta";
            tsmiHeadMagenta.Size = new System.Drawing.Size(151, 22);
            tsmiHeadMagenta.Tag = "magenta";
            tsmiHeadMagenta.Text = "&Magenta";
            // 
            // tsmiHeadWhite
            // 
            tsmiHeadWhite.Name = "tsmiHeadWhite";
            tsmiHeadWhite.Size = new System.Drawing.Size(151, 22);
            tsmiHeadWhite.Tag = "white";
            tsmiHeadWhite.Text = "&White";
            // 
            // tsmiHeadRedBlue
            // 
            tsmiHeadRedBlue.Name = "tsmiHeadRedBlue";
            tsmiHeadRedBlue.Size = new System.Drawing.Size(151, 22);
            tsmiHeadRedBlue.Tag = "redblue";
            tsmiHeadRedBlue.Text = "Re&d/Blue";
            // 
            // tsmiHeadRedWhite
            // 
            tsmiHeadRedWhite.Name = "tsmiHeadRedWhite";
            tsmiHeadRedWhite.Size = new System.Drawing.Size(151, 22);
            tsmiHeadRedWhite.Tag = "redwhite";
            tsmiHeadRedWhite.Text = "Red/White";
            // 
            // tsmiHeadBlueWhite
            // 
            tsmiHeadBlueWhite.Name = "tsmiHeadBlueWhite";
            tsmiHeadBlueWhite.Size = new System.Drawing.Size(151, 22);
            tsmiHeadBlueWhite.Tag = "bluewhite";
            tsmiHeadBlueWhite.Text = "Blue/White";
            // 
            // tsmiHeadAmberRed
            // 
            tsmiHeadAmberRed.Name = "tsmiHeadAmberRed";
            tsmiHeadAmberRed.Size = new System.Drawing.Size(151, 22);
            tsmiHeadAmberRed.Tag = "amberred";
            tsmiHeadAmberRed.Text = "Amber/Red";
            // 
            // tsmiHeadAmberBlue
            // 
            tsmiHeadAmberBlue.Name = "tsmiHeadAmberBlue";
            tsmiHeadAmberBlue.Size = new System.Drawing.Size(151, 22);
            tsmiHeadAmberBlue.Tag = "amberblue";
            tsmiHeadAmberBlue.Text = "Amber/Blue";
            // 
            // tsmiHeadAmberWhite
            // 
            tsmiHeadAmberWhite.Name = "tsmiHeadAmberWhite";
            tsmiHeadAmberWhite.Size = new System.Drawing.Size(151, 22);
            tsmiHeadAmberWhite.Tag = "amberwhite";
            tsmiHeadAmberWhite.Text = "Amber/White";
            // 
            // tsmiHeadAmberAmber
            // 
            tsmiHeadAmberAmber.Name = "tsmiHeadAmberAmber";
            tsmiHeadAmberAmber.Size = new System.Drawing.Size(151, 22);
            tsmiHeadAmberAmber.Tag = "amberamber";
            tsmiHeadAmberAmber.Text = "Amber/Amber";
            // 
            // tsmiHeadWork
            // 
            tsmiHeadWork.Name = "tsmiHeadWork";
            tsmiHeadWork.Size = new System.Drawing.Size(151, 22);
            tsmiHeadWork.Tag = "Work";
            tsmiHeadWork.Text = "Work";
            // 
            // tss2
            // 
            tss2.Name = "tss2";
            tss2.Size = new System.Drawing.Size(148, 6);
            // 
            // tsmiSignLight
            // 
            tsmiSignLight.Name = "tsmiSignLight";
            tsmiSignLight.Size = new System.Drawing.Size(151, 22);
            tsmiSignLight.Tag = "Sign";
            tsmiSignLight.Text = "&Sign Light...";
            // 
            // tss1
            // 
            tss1.Name = "tss1";
            tss1.Size = new System.Drawing.Size(148, 6);
            // 
            // tsmiSetChannel
            // 
            tsmiSetChannel.Name = "tsmiSetChannel";
            tsmiSetChannel.Size = new System.Drawing.Size(151, 22);
            tsmiSetChannel.Tag = "";
            tsmiSetChannel.Text = "Set Channel...";
            // 
            // tsmiPatternPhase
            // 
            tsmiPatternPhase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiPhase1, tsmiPhase2, tsmiPhase12, tsmiMask });
            tsmiPatternPhase.Name = "tsmiPatternPhase";
            tsmiPatternPhase.Size = new System.Drawing.Size(151, 22);
            tsmiPatternPhase.Text = "Pattern Phase";
            // 
            // tsmiPhase1
            // 
            tsmiPhase1.Name = "tsmiPhase1";
            tsmiPhase1.Size = new System.Drawing.Size(128, 22);
            tsmiPhase1.Tag = "p1";
            tsmiPhase1.Text = "Phase 1";
            // 
            // tsmiPhase2
            // 
            tsmiPhase2.Name = "tsmiPhase2";
            tsmiPhase2.Size = new System.Drawing.Size(128, 22);
            tsmiPhase2.Tag = "p2";
            tsmiPhase2.Text = "Phase 2";
            // 
            // tsmiPhase12
            // 
            tsmiPhase12.Name = "tsmiPhase12";
            tsmiPhase12.Size = new System.Drawing.Size(128, 22);
            tsmiPhase12.Tag = "p3";
            tsmiPhase12.Text = "Phase 1+2";
            // 
            // tsmiMask
            // 
            tsmiMask.Name = "tsmiMask";
            tsmiMask.Size = new System.Drawing.Size(128, 22);
            tsmiMask.Tag = "p0";
            tsmiMask.Text = "Mask";
            // 
            // cmsPinConfig
            // 
            cmsPinConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { resetToDefaultsToolStripMenuItem });
            cmsPinConfig.Name = "cmsPinConfig";
            cmsPinConfig.Size = new System.Drawing.Size(172, 26);
            // 
            // resetToDefaultsToolStripMenuItem
            // 
            resetToDefaultsToolStripMenuItem.Name = "resetToDefaultsToolStripMenuItem";
            resetToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            resetToDefaultsToolStripMenuItem.Text = "Reset to Defaults...";
            resetToDefaultsToolStripMenuItem.Click += ResetToDefaultsToolStripMenuItem_Click;

            // 
            // ucVantage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(containerLightbar);
            Name = "ucVantage";
            Size = new System.Drawing.Size(1031, 635);
            ((System.ComponentModel.ISupportInitialize)nudLossAddr).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudLossTimeout).EndInit();
            ((System.ComponentModel.ISupportInitialize)containerLightbar).EndInit();
            containerLightbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)spLeft).EndInit();
            spLeft.ResumeLayout(false);
            spLeft.PerformLayout();
            flpLeft.ResumeLayout(false);
            flpLeft.PerformLayout();
            flpNotes.ResumeLayout(false);
            flpNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)tbNotes).EndInit();
            flpAdvSettings.ResumeLayout(false);
            gbComms.ResumeLayout(false);
            gbComms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spRight).EndInit();
            spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rpvBottomTabs).EndInit();
            rpvBottomTabs.ResumeLayout(false);
            rpvpTabDesign.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)scLightbar).EndInit();
            scLightbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)spVantageDesignPanel).EndInit();
            spVantageDesignPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pbLightbar).EndInit();
            ((System.ComponentModel.ISupportInitialize)spPatternDataPanel).EndInit();
            rpvpPinConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rscPinConfig).EndInit();
            rscPinConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)spPinConfigImage).EndInit();
            ((System.ComponentModel.ISupportInitialize)spPinConfig).EndInit();
            rpvpTabManufacturing.ResumeLayout(false);
            panManufacturing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tcVantageDrawingBOM).EndInit();
            tcVantageDrawingBOM.ResumeLayout(false);
            rpvBOMpreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pbVantageDrawing).EndInit();
            rpvBOM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvBOM).EndInit();
            gbPmanufacturing.ResumeLayout(false);
            gbPmanufacturing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudLabour).EndInit();
            flpManufacturing.ResumeLayout(false);
            flpManufacturing.PerformLayout();
            cmsShellColours.ResumeLayout(false);
            cmsLEDConfig.ResumeLayout(false);
            cmsPinConfig.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
