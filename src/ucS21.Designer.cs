namespace RenveLix
{
    partial class ucS21
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.containerLightbar = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLeft = new Telerik.WinControls.UI.SplitPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbNotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.spRight = new Telerik.WinControls.UI.SplitPanel();
            this.rpvBottomTabs = new Telerik.WinControls.UI.RadPageView();
            this.rpvpTabDesign = new Telerik.WinControls.UI.RadPageViewPage();
            this.pbRender = new System.Windows.Forms.ProgressBar();
            this.cmbLength = new System.Windows.Forms.ComboBox();
            this.pbLightbar = new System.Windows.Forms.PictureBox();
            this.rpvpTabManufacturing = new Telerik.WinControls.UI.RadPageViewPage();
            this.panManufacturing = new System.Windows.Forms.Panel();
            this.tcS21DrawingBOM = new Telerik.WinControls.UI.RadPageView();
            this.rpvBOMpreview = new Telerik.WinControls.UI.RadPageViewPage();
            this.pbS21Drawing = new System.Windows.Forms.PictureBox();
            this.rpvBOM = new Telerik.WinControls.UI.RadPageViewPage();
            this.dgvBOM = new System.Windows.Forms.DataGridView();
            this.gbPmanufacturing = new System.Windows.Forms.GroupBox();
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
            this.btPexportBoM = new System.Windows.Forms.Button();
            this.btPexportDrawing = new System.Windows.Forms.Button();
            this.cbBranding = new System.Windows.Forms.ComboBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.tmrRedrawPeriodical = new System.Windows.Forms.Timer(this.components);
            this.cmsShellColours = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.whiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShellClear = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShellAmber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShellRed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShellBlue = new System.Windows.Forms.ToolStripMenuItem();
            this.tssCable = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCableLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCableRight = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLEDConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiHeadNone = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cS21ManNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cS21ManQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cS21ManPartNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cS21ManDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cS21ManCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.containerLightbar)).BeginInit();
            this.containerLightbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.SuspendLayout();
            this.flpLeft.SuspendLayout();
            this.flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).BeginInit();
            this.spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvBottomTabs)).BeginInit();
            this.rpvBottomTabs.SuspendLayout();
            this.rpvpTabDesign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLightbar)).BeginInit();
            this.rpvpTabManufacturing.SuspendLayout();
            this.panManufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcS21DrawingBOM)).BeginInit();
            this.tcS21DrawingBOM.SuspendLayout();
            this.rpvBOMpreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbS21Drawing)).BeginInit();
            this.rpvBOM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBOM)).BeginInit();
            this.gbPmanufacturing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLabour)).BeginInit();
            this.flpManufacturing.SuspendLayout();
            this.cmsShellColours.SuspendLayout();
            this.cmsLEDConfig.SuspendLayout();
            this.cmsPinConfig.SuspendLayout();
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
            this.containerLightbar.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.containerLightbar.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.containerLightbar.Size = new System.Drawing.Size(1031, 635);
            this.containerLightbar.SplitterWidth = 10;
            this.containerLightbar.TabIndex = 3;
            this.containerLightbar.TabStop = false;
            this.containerLightbar.UseSplitterButtons = true;
            // 
            // spLeft
            // 
            this.spLeft.BackColor = System.Drawing.SystemColors.Control;
            this.spLeft.Controls.Add(this.flpLeft);
            this.spLeft.Location = new System.Drawing.Point(0, 0);
            this.spLeft.Name = "spLeft";
            this.spLeft.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.spLeft.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spLeft.Size = new System.Drawing.Size(310, 635);
            this.spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(310, 200);
            this.spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.1956097F, 0F);
            this.spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            this.spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            this.spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-90, 0);
            this.spLeft.TabIndex = 2;
            this.spLeft.TabStop = false;
            this.spLeft.Text = "splitPanel1";
            // 
            // flpLeft
            // 
            this.flpLeft.AutoSize = true;
            this.flpLeft.Controls.Add(this.flpNotes);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 44);
            this.flpLeft.TabIndex = 31;
            this.flpLeft.WrapContents = false;
            // 
            // flpNotes
            // 
            this.flpNotes.AutoSize = true;
            this.flpNotes.Controls.Add(this.lbNotes);
            this.flpNotes.Controls.Add(this.tbNotes);
            this.flpNotes.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpNotes.Location = new System.Drawing.Point(0, 0);
            this.flpNotes.Margin = new System.Windows.Forms.Padding(0);
            this.flpNotes.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpNotes.Name = "flpNotes";
            this.flpNotes.Size = new System.Drawing.Size(310, 44);
            this.flpNotes.TabIndex = 29;
            this.flpNotes.WrapContents = false;
            // 
            // lbNotes
            // 
            this.lbNotes.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbNotes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNotes.ForeColor = System.Drawing.Color.White;
            this.lbNotes.Location = new System.Drawing.Point(0, 0);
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
            this.tbNotes.Location = new System.Drawing.Point(3, 24);
            this.tbNotes.MaximumSize = new System.Drawing.Size(294, 0);
            this.tbNotes.MinimumSize = new System.Drawing.Size(294, 10);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.NullText = "Type notes here...";
            this.tbNotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 24, 294, 10);
            this.tbNotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
            this.tbNotes.RootElement.MinSize = new System.Drawing.Size(294, 10);
            this.tbNotes.ShowNullText = true;
            this.tbNotes.Size = new System.Drawing.Size(294, 17);
            this.tbNotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // spRight
            // 
            this.spRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spRight.Controls.Add(this.rpvBottomTabs);
            this.spRight.Location = new System.Drawing.Point(320, 0);
            this.spRight.Name = "spRight";
            this.spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            this.spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spRight.Size = new System.Drawing.Size(711, 635);
            this.spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.307767F, 0F);
            this.spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(90, 0);
            this.spRight.TabIndex = 1;
            this.spRight.TabStop = false;
            this.spRight.Text = "SplitPanel2";
            // 
            // rpvBottomTabs
            // 
            this.rpvBottomTabs.Controls.Add(this.rpvpTabDesign);
            this.rpvBottomTabs.Controls.Add(this.rpvpTabManufacturing);
            this.rpvBottomTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvBottomTabs.Location = new System.Drawing.Point(0, 0);
            this.rpvBottomTabs.Name = "rpvBottomTabs";
            this.rpvBottomTabs.SelectedPage = this.rpvpTabDesign;
            this.rpvBottomTabs.Size = new System.Drawing.Size(711, 635);
            this.rpvBottomTabs.TabIndex = 54;
            this.rpvBottomTabs.ThemeName = "Office2013Light";
            this.rpvBottomTabs.SelectedPageChanged += new System.EventHandler(this.RpvBottomTabs_SelectedPageChanged);
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvBottomTabs.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvBottomTabs.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvBottomTabs.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpTabDesign
            // 
            this.rpvpTabDesign.Controls.Add(this.pbRender);
            this.rpvpTabDesign.Controls.Add(this.cmbLength);
            this.rpvpTabDesign.Controls.Add(this.pbLightbar);
            this.rpvpTabDesign.ItemSize = new System.Drawing.SizeF(78F, 28F);
            this.rpvpTabDesign.Location = new System.Drawing.Point(10, 10);
            this.rpvpTabDesign.Name = "rpvpTabDesign";
            this.rpvpTabDesign.Size = new System.Drawing.Size(690, 587);
            this.rpvpTabDesign.Text = "Design View";
            // 
            // pbRender
            // 
            this.pbRender.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbRender.Location = new System.Drawing.Point(0, 582);
            this.pbRender.Name = "pbRender";
            this.pbRender.Size = new System.Drawing.Size(690, 5);
            this.pbRender.TabIndex = 1;
            this.pbRender.Visible = false;
            // 
            // cmbLength
            // 
            this.cmbLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLength.FormattingEnabled = true;
            this.cmbLength.Location = new System.Drawing.Point(331, 41);
            this.cmbLength.Name = "cmbLength";
            this.cmbLength.Size = new System.Drawing.Size(115, 21);
            this.cmbLength.TabIndex = 1;
            this.cmbLength.Visible = false;
            this.cmbLength.DropDownClosed += new System.EventHandler(this.CmbLightbars_DropDownClosed);
            // 
            // pbLightbar
            // 
            this.pbLightbar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbLightbar.BackColor = System.Drawing.Color.White;
            this.pbLightbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLightbar.Location = new System.Drawing.Point(0, 0);
            this.pbLightbar.Name = "pbLightbar";
            this.pbLightbar.Size = new System.Drawing.Size(100, 50);
            this.pbLightbar.TabIndex = 0;
            this.pbLightbar.TabStop = false;
            // 
            // rpvpTabManufacturing
            // 
            this.rpvpTabManufacturing.Controls.Add(this.panManufacturing);
            this.rpvpTabManufacturing.ItemSize = new System.Drawing.SizeF(170F, 28F);
            this.rpvpTabManufacturing.Location = new System.Drawing.Point(10, 10);
            this.rpvpTabManufacturing.Name = "rpvpTabManufacturing";
            this.rpvpTabManufacturing.Size = new System.Drawing.Size(690, 587);
            this.rpvpTabManufacturing.Text = "Manufacturing Documentation";
            // 
            // panManufacturing
            // 
            this.panManufacturing.Controls.Add(this.tcS21DrawingBOM);
            this.panManufacturing.Controls.Add(this.gbPmanufacturing);
            this.panManufacturing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panManufacturing.Location = new System.Drawing.Point(0, 0);
            this.panManufacturing.Name = "panManufacturing";
            this.panManufacturing.Size = new System.Drawing.Size(690, 587);
            this.panManufacturing.TabIndex = 29;
            // 
            // tcS21DrawingBOM
            // 
            this.tcS21DrawingBOM.Controls.Add(this.rpvBOMpreview);
            this.tcS21DrawingBOM.Controls.Add(this.rpvBOM);
            this.tcS21DrawingBOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcS21DrawingBOM.Location = new System.Drawing.Point(347, 0);
            this.tcS21DrawingBOM.Name = "tcS21DrawingBOM";
            this.tcS21DrawingBOM.SelectedPage = this.rpvBOMpreview;
            this.tcS21DrawingBOM.Size = new System.Drawing.Size(343, 587);
            this.tcS21DrawingBOM.TabIndex = 2;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.tcS21DrawingBOM.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.tcS21DrawingBOM.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Right;
            // 
            // rpvBOMpreview
            // 
            this.rpvBOMpreview.Controls.Add(this.pbS21Drawing);
            this.rpvBOMpreview.ItemSize = new System.Drawing.SizeF(28F, 55F);
            this.rpvBOMpreview.Location = new System.Drawing.Point(10, 10);
            this.rpvBOMpreview.Name = "rpvBOMpreview";
            this.rpvBOMpreview.Size = new System.Drawing.Size(295, 566);
            this.rpvBOMpreview.Text = "Preview";
            // 
            // pbS21Drawing
            // 
            this.pbS21Drawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbS21Drawing.Location = new System.Drawing.Point(0, 0);
            this.pbS21Drawing.Name = "pbS21Drawing";
            this.pbS21Drawing.Size = new System.Drawing.Size(295, 566);
            this.pbS21Drawing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbS21Drawing.TabIndex = 1;
            this.pbS21Drawing.TabStop = false;
            // 
            // rpvBOM
            // 
            this.rpvBOM.Controls.Add(this.dgvBOM);
            this.rpvBOM.ItemSize = new System.Drawing.SizeF(28F, 39F);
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
            this.cS21ManNo,
            this.cS21ManQty,
            this.cS21ManPartNo,
            this.cS21ManDesc,
            this.cS21ManCost});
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
            // gbPmanufacturing
            // 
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
            this.gbPmanufacturing.Controls.Add(this.btPexportBoM);
            this.gbPmanufacturing.Controls.Add(this.btPexportDrawing);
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
            // nudLabour
            // 
            this.nudLabour.DecimalPlaces = 2;
            this.nudLabour.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nudLabour.Location = new System.Drawing.Point(89, 162);
            this.nudLabour.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudLabour.Name = "nudLabour";
            this.nudLabour.Size = new System.Drawing.Size(63, 20);
            this.nudLabour.TabIndex = 35;
            this.nudLabour.Tag = "0.01";
            this.nudLabour.ValueChanged += new System.EventHandler(this.NudLabour_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 164);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 13);
            this.label12.TabIndex = 34;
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
            this.tbBOMadjust.Location = new System.Drawing.Point(6, 205);
            this.tbBOMadjust.Multiline = true;
            this.tbBOMadjust.Name = "tbBOMadjust";
            this.tbBOMadjust.Size = new System.Drawing.Size(335, 134);
            this.tbBOMadjust.TabIndex = 2;
            this.tbBOMadjust.TextChanged += new System.EventHandler(this.TbBOMadjust_TextChanged);
            // 
            // lblBOMadjust
            // 
            this.lblBOMadjust.AutoSize = true;
            this.lblBOMadjust.Location = new System.Drawing.Point(3, 186);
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
            this.flpManufacturing.Location = new System.Drawing.Point(6, 345);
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
            // btPexportBoM
            // 
            this.btPexportBoM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btPexportBoM.AutoSize = true;
            this.btPexportBoM.Location = new System.Drawing.Point(6, 548);
            this.btPexportBoM.Margin = new System.Windows.Forms.Padding(66, 3, 3, 0);
            this.btPexportBoM.MinimumSize = new System.Drawing.Size(98, 0);
            this.btPexportBoM.Name = "btPexportBoM";
            this.btPexportBoM.Size = new System.Drawing.Size(111, 25);
            this.btPexportBoM.TabIndex = 23;
            this.btPexportBoM.Text = "Export BoM...";
            this.btPexportBoM.UseVisualStyleBackColor = true;
            this.btPexportBoM.Click += new System.EventHandler(this.BtPexportBoM_Click);
            // 
            // btPexportDrawing
            // 
            this.btPexportDrawing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btPexportDrawing.AutoSize = true;
            this.btPexportDrawing.Location = new System.Drawing.Point(6, 522);
            this.btPexportDrawing.Margin = new System.Windows.Forms.Padding(66, 3, 3, 0);
            this.btPexportDrawing.Name = "btPexportDrawing";
            this.btPexportDrawing.Size = new System.Drawing.Size(111, 25);
            this.btPexportDrawing.TabIndex = 22;
            this.btPexportDrawing.Text = "Export PNG...";
            this.btPexportDrawing.UseVisualStyleBackColor = true;
            this.btPexportDrawing.Click += new System.EventHandler(this.BtPexportBoM_Click);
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
            // tmrRedrawPeriodical
            // 
            this.tmrRedrawPeriodical.Enabled = true;
            this.tmrRedrawPeriodical.Interval = 1000;
            this.tmrRedrawPeriodical.Tick += new System.EventHandler(this.TmrRedrawPeriodical_Tick);
            // 
            // cmsShellColours
            // 
            this.cmsShellColours.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whiteToolStripMenuItem,
            this.tsmiShellClear,
            this.tsmiShellAmber,
            this.tsmiShellRed,
            this.tsmiShellBlue,
            this.tssCable,
            this.tsmiCableLeft,
            this.tsmiCableRight});
            this.cmsShellColours.Name = "cmsLensColours";
            this.cmsShellColours.Size = new System.Drawing.Size(136, 164);
            // 
            // whiteToolStripMenuItem
            // 
            this.whiteToolStripMenuItem.Name = "whiteToolStripMenuItem";
            this.whiteToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.whiteToolStripMenuItem.Tag = "16";
            this.whiteToolStripMenuItem.Text = "White";
            // 
            // tsmiShellClear
            // 
            this.tsmiShellClear.Name = "tsmiShellClear";
            this.tsmiShellClear.Size = new System.Drawing.Size(135, 22);
            this.tsmiShellClear.Tag = "0";
            this.tsmiShellClear.Text = "&Clear";
            // 
            // tsmiShellAmber
            // 
            this.tsmiShellAmber.Name = "tsmiShellAmber";
            this.tsmiShellAmber.Size = new System.Drawing.Size(135, 22);
            this.tsmiShellAmber.Tag = "3";
            this.tsmiShellAmber.Text = "&Amber";
            // 
            // tsmiShellRed
            // 
            this.tsmiShellRed.Name = "tsmiShellRed";
            this.tsmiShellRed.Size = new System.Drawing.Size(135, 22);
            this.tsmiShellRed.Tag = "1";
            this.tsmiShellRed.Text = "&Red";
            // 
            // tsmiShellBlue
            // 
            this.tsmiShellBlue.Name = "tsmiShellBlue";
            this.tsmiShellBlue.Size = new System.Drawing.Size(135, 22);
            this.tsmiShellBlue.Tag = "2";
            this.tsmiShellBlue.Text = "&Blue";
            // 
            // tssCable
            // 
            this.tssCable.Name = "tssCable";
            this.tssCable.Size = new System.Drawing.Size(132, 6);
            // 
            // tsmiCableLeft
            // 
            this.tsmiCableLeft.Name = "tsmiCableLeft";
            this.tsmiCableLeft.Size = new System.Drawing.Size(135, 22);
            this.tsmiCableLeft.Tag = "CL";
            this.tsmiCableLeft.Text = "Cable Left";
            // 
            // tsmiCableRight
            // 
            this.tsmiCableRight.Name = "tsmiCableRight";
            this.tsmiCableRight.Size = new System.Drawing.Size(135, 22);
            this.tsmiCableRight.Tag = "CR";
            this.tsmiCableRight.Text = "Cable Right";
            // 
            // cmsLEDConfig
            // 
            this.cmsLEDConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHeadNone,
            this.toolStripMenuItem1,
            this.tsmiSetChannel});
            this.cmsLEDConfig.Name = "cmsHeadConfig";
            this.cmsLEDConfig.Size = new System.Drawing.Size(147, 54);
            // 
            // tsmiHeadNone
            // 
            this.tsmiHeadNone.Name = "tsmiHeadNone";
            this.tsmiHeadNone.Size = new System.Drawing.Size(146, 22);
            this.tsmiHeadNone.Tag = "-1";
            this.tsmiHeadNone.Text = "&None";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(143, 6);
            // 
            // tsmiSetChannel
            // 
            this.tsmiSetChannel.Name = "tsmiSetChannel";
            this.tsmiSetChannel.Size = new System.Drawing.Size(146, 22);
            this.tsmiSetChannel.Tag = "";
            this.tsmiSetChannel.Text = "Set Channel...";
            // 
            // cmsPinConfig
            // 
            this.cmsPinConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToDefaultsToolStripMenuItem});
            this.cmsPinConfig.Name = "cmsPinConfig";
            this.cmsPinConfig.Size = new System.Drawing.Size(172, 26);
            // 
            // resetToDefaultsToolStripMenuItem
            // 
            this.resetToDefaultsToolStripMenuItem.Name = "resetToDefaultsToolStripMenuItem";
            this.resetToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.resetToDefaultsToolStripMenuItem.Text = "Reset to Defaults...";
            // 
            // cS21ManNo
            // 
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            this.cS21ManNo.DefaultCellStyle = dataGridViewCellStyle1;
            this.cS21ManNo.HeaderText = "NO.";
            this.cS21ManNo.Name = "cS21ManNo";
            this.cS21ManNo.ReadOnly = true;
            this.cS21ManNo.Width = 52;
            // 
            // cS21ManQty
            // 
            dataGridViewCellStyle2.Format = "0.##";
            dataGridViewCellStyle2.NullValue = null;
            this.cS21ManQty.DefaultCellStyle = dataGridViewCellStyle2;
            this.cS21ManQty.HeaderText = "QTY";
            this.cS21ManQty.Name = "cS21ManQty";
            this.cS21ManQty.ReadOnly = true;
            this.cS21ManQty.Width = 51;
            // 
            // cS21ManPartNo
            // 
            this.cS21ManPartNo.HeaderText = "PART NO.";
            this.cS21ManPartNo.Name = "cS21ManPartNo";
            this.cS21ManPartNo.ReadOnly = true;
            this.cS21ManPartNo.Width = 80;
            // 
            // cS21ManDesc
            // 
            this.cS21ManDesc.HeaderText = "DESCRIPTION";
            this.cS21ManDesc.Name = "cS21ManDesc";
            this.cS21ManDesc.ReadOnly = true;
            this.cS21ManDesc.Width = 101;
            // 
            // cS21ManCost
            // 
            dataGridViewCellStyle3.Format = "C2";
            dataGridViewCellStyle3.NullValue = null;
            this.cS21ManCost.DefaultCellStyle = dataGridViewCellStyle3;
            this.cS21ManCost.HeaderText = "PRICE";
            this.cS21ManCost.Name = "cS21ManCost";
            this.cS21ManCost.ReadOnly = true;
            this.cS21ManCost.Width = 61;
            // 
            // ucS21
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerLightbar);
            this.Name = "ucS21";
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
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).EndInit();
            this.spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvBottomTabs)).EndInit();
            this.rpvBottomTabs.ResumeLayout(false);
            this.rpvpTabDesign.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLightbar)).EndInit();
            this.rpvpTabManufacturing.ResumeLayout(false);
            this.panManufacturing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcS21DrawingBOM)).EndInit();
            this.tcS21DrawingBOM.ResumeLayout(false);
            this.rpvBOMpreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbS21Drawing)).EndInit();
            this.rpvBOM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBOM)).EndInit();
            this.gbPmanufacturing.ResumeLayout(false);
            this.gbPmanufacturing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLabour)).EndInit();
            this.flpManufacturing.ResumeLayout(false);
            this.flpManufacturing.PerformLayout();
            this.cmsShellColours.ResumeLayout(false);
            this.cmsLEDConfig.ResumeLayout(false);
            this.cmsPinConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadSplitContainer containerLightbar;
        private Telerik.WinControls.UI.SplitPanel spRight;
        internal System.Windows.Forms.Timer tmrRedrawPeriodical;
        internal System.Windows.Forms.ContextMenuStrip cmsShellColours;
        internal System.Windows.Forms.ToolStripMenuItem tsmiShellClear;
        internal System.Windows.Forms.ToolStripMenuItem tsmiShellRed;
        internal System.Windows.Forms.ToolStripMenuItem tsmiShellBlue;
        internal System.Windows.Forms.ToolStripMenuItem tsmiShellAmber;
        internal System.Windows.Forms.ToolStripSeparator tssCable;
        internal System.Windows.Forms.ToolStripMenuItem tsmiCableLeft;
        internal System.Windows.Forms.ToolStripMenuItem tsmiCableRight;
        internal System.Windows.Forms.ContextMenuStrip cmsLEDConfig;
        internal System.Windows.Forms.ToolStripMenuItem tsmiHeadNone;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetChannel;
        private Telerik.WinControls.UI.SplitPanel spLeft;
        internal Telerik.WinControls.UI.RadPageView rpvBottomTabs;
        private Telerik.WinControls.UI.RadPageViewPage rpvpTabDesign;
        internal System.Windows.Forms.ProgressBar pbRender;
        public System.Windows.Forms.ComboBox cmbLength;
        internal System.Windows.Forms.PictureBox pbLightbar;
        private Telerik.WinControls.UI.RadPageViewPage rpvpTabManufacturing;
        internal System.Windows.Forms.Panel panManufacturing;
        private Telerik.WinControls.UI.RadPageView tcS21DrawingBOM;
        private Telerik.WinControls.UI.RadPageViewPage rpvBOMpreview;
        internal System.Windows.Forms.PictureBox pbS21Drawing;
        private Telerik.WinControls.UI.RadPageViewPage rpvBOM;
        internal System.Windows.Forms.DataGridView dgvBOM;
        internal System.Windows.Forms.GroupBox gbPmanufacturing;
        internal System.Windows.Forms.TextBox tbMountingKit;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.TextBox tbDesc;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.TextBox tbRevisionD;
        internal System.Windows.Forms.TextBox tbRev;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.TextBox tbLightbar;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.TextBox tbBOMadjust;
        internal System.Windows.Forms.Label lblBOMadjust;
        internal System.Windows.Forms.FlowLayoutPanel flpManufacturing;
        internal System.Windows.Forms.Label Label79;
        internal System.Windows.Forms.Label Label81;
        internal System.Windows.Forms.Label Label80;
        internal System.Windows.Forms.Label Label24;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.TextBox tbPengineeringD;
        internal System.Windows.Forms.TextBox tbPengineering;
        internal System.Windows.Forms.CheckBox cbPengineering;
        internal System.Windows.Forms.Label Label19;
        internal System.Windows.Forms.TextBox tbPproductionD;
        internal System.Windows.Forms.TextBox tbPproduction;
        internal System.Windows.Forms.CheckBox cbPproduction;
        internal System.Windows.Forms.Label Label22;
        internal System.Windows.Forms.TextBox tbPsalesD;
        internal System.Windows.Forms.TextBox tbPsales;
        internal System.Windows.Forms.CheckBox cbPsales;
        internal System.Windows.Forms.Label Label23;
        internal System.Windows.Forms.TextBox tbPreleasedD;
        internal System.Windows.Forms.TextBox tbPreleased;
        internal System.Windows.Forms.CheckBox cbPreleased;
        internal System.Windows.Forms.Button btPexportBoM;
        internal System.Windows.Forms.Button btPexportDrawing;
        internal System.Windows.Forms.ComboBox cbBranding;
        internal System.Windows.Forms.Label Label9;
        private System.Windows.Forms.FlowLayoutPanel flpLeft;
        private System.Windows.Forms.FlowLayoutPanel flpNotes;
        private System.Windows.Forms.Label lbNotes;
        internal Telerik.WinControls.UI.RadTextBoxControl tbNotes;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem whiteToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsPinConfig;
        private System.Windows.Forms.ToolStripMenuItem resetToDefaultsToolStripMenuItem;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.NumericUpDown nudLabour;
        private System.Windows.Forms.DataGridViewTextBoxColumn cS21ManNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn cS21ManQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn cS21ManPartNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn cS21ManDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn cS21ManCost;
    }
}
