namespace RenveLix
{
    partial class uc_Maga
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
            this.components = new System.ComponentModel.Container();
            this.rscContainerMaga = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLeft = new Telerik.WinControls.UI.SplitPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbMaganotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.flpSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbSettings = new System.Windows.Forms.Label();
            this.gbKeypad = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbKeyPrinting = new System.Windows.Forms.ComboBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.nudBacklightLevel = new System.Windows.Forms.NumericUpDown();
            this.flpAdvSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbAdvSettings = new System.Windows.Forms.Label();
            this.gbComms = new System.Windows.Forms.GroupBox();
            this.FlowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.Label12 = new System.Windows.Forms.Label();
            this.nudDataLossAddress = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudDataLossTimeout = new System.Windows.Forms.NumericUpDown();
            this.spRight = new Telerik.WinControls.UI.SplitPanel();
            this.rscRHS = new Telerik.WinControls.UI.RadSplitContainer();
            this.spUpper = new Telerik.WinControls.UI.SplitPanel();
            this.pbMagaimage = new System.Windows.Forms.PictureBox();
            this.spLower = new Telerik.WinControls.UI.SplitPanel();
            this.rpvRHS = new Telerik.WinControls.UI.RadPageView();
            this.rpvpPatterns = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpPinConfig = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpLogic = new Telerik.WinControls.UI.RadPageViewPage();
            this.cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerMaga)).BeginInit();
            this.rscContainerMaga.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.SuspendLayout();
            this.flpLeft.SuspendLayout();
            this.flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbMaganotes)).BeginInit();
            this.flpSettings.SuspendLayout();
            this.gbKeypad.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBacklightLevel)).BeginInit();
            this.flpAdvSettings.SuspendLayout();
            this.gbComms.SuspendLayout();
            this.FlowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).BeginInit();
            this.spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rscRHS)).BeginInit();
            this.rscRHS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spUpper)).BeginInit();
            this.spUpper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMagaimage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).BeginInit();
            this.spLower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvRHS)).BeginInit();
            this.rpvRHS.SuspendLayout();
            this.cmsPinConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // rscContainerMaga
            // 
            this.rscContainerMaga.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rscContainerMaga.Controls.Add(this.spLeft);
            this.rscContainerMaga.Controls.Add(this.spRight);
            this.rscContainerMaga.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscContainerMaga.EnableCollapsing = true;
            this.rscContainerMaga.Location = new System.Drawing.Point(0, 0);
            this.rscContainerMaga.Name = "rscContainerMaga";
            // 
            // 
            // 
            this.rscContainerMaga.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.rscContainerMaga.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.rscContainerMaga.Size = new System.Drawing.Size(1049, 621);
            this.rscContainerMaga.SplitterWidth = 10;
            this.rscContainerMaga.TabIndex = 1;
            this.rscContainerMaga.TabStop = false;
            this.rscContainerMaga.UseSplitterButtons = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerMaga.GetChildAt(1))).SplitterWidth = 10;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerMaga.GetChildAt(1))).EnableCollapsing = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerMaga.GetChildAt(1))).UseSplitterButtons = true;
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
            this.spLeft.Size = new System.Drawing.Size(310, 621);
            this.spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(310, 200);
            this.spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            this.spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            this.spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.spLeft.TabIndex = 3;
            this.spLeft.TabStop = false;
            this.spLeft.Text = "spLeft";
            // 
            // flpLeft
            // 
            this.flpLeft.AutoSize = true;
            this.flpLeft.Controls.Add(this.flpNotes);
            this.flpLeft.Controls.Add(this.flpSettings);
            this.flpLeft.Controls.Add(this.flpAdvSettings);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 269);
            this.flpLeft.TabIndex = 35;
            this.flpLeft.WrapContents = false;
            // 
            // flpNotes
            // 
            this.flpNotes.AutoSize = true;
            this.flpNotes.Controls.Add(this.lbNotes);
            this.flpNotes.Controls.Add(this.tbMaganotes);
            this.flpNotes.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpNotes.Location = new System.Drawing.Point(0, 0);
            this.flpNotes.Margin = new System.Windows.Forms.Padding(0);
            this.flpNotes.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpNotes.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpNotes.Name = "flpNotes";
            this.flpNotes.Size = new System.Drawing.Size(310, 44);
            this.flpNotes.TabIndex = 30;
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
            // tbMaganotes
            // 
            this.tbMaganotes.AcceptsReturn = true;
            this.tbMaganotes.AutoSize = true;
            this.tbMaganotes.BackColor = System.Drawing.Color.Transparent;
            this.tbMaganotes.EnableAnalytics = false;
            this.tbMaganotes.Location = new System.Drawing.Point(3, 24);
            this.tbMaganotes.MaximumSize = new System.Drawing.Size(294, 0);
            this.tbMaganotes.MinimumSize = new System.Drawing.Size(294, 17);
            this.tbMaganotes.Multiline = true;
            this.tbMaganotes.Name = "tbMaganotes";
            this.tbMaganotes.NullText = "Type notes here...";
            // 
            // 
            // 
            this.tbMaganotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 24, 294, 17);
            this.tbMaganotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
            this.tbMaganotes.RootElement.MinSize = new System.Drawing.Size(294, 17);
            this.tbMaganotes.ShowNullText = true;
            this.tbMaganotes.Size = new System.Drawing.Size(294, 17);
            this.tbMaganotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbMaganotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbMaganotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbMaganotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // flpSettings
            // 
            this.flpSettings.AutoSize = true;
            this.flpSettings.Controls.Add(this.lbSettings);
            this.flpSettings.Controls.Add(this.gbKeypad);
            this.flpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpSettings.Location = new System.Drawing.Point(0, 50);
            this.flpSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.flpSettings.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpSettings.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpSettings.Name = "flpSettings";
            this.flpSettings.Size = new System.Drawing.Size(310, 107);
            this.flpSettings.TabIndex = 34;
            // 
            // lbSettings
            // 
            this.lbSettings.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbSettings.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSettings.ForeColor = System.Drawing.Color.White;
            this.lbSettings.Location = new System.Drawing.Point(0, 0);
            this.lbSettings.Margin = new System.Windows.Forms.Padding(0);
            this.lbSettings.Name = "lbSettings";
            this.lbSettings.Size = new System.Drawing.Size(310, 21);
            this.lbSettings.TabIndex = 33;
            this.lbSettings.Text = "Settings";
            this.lbSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbKeypad
            // 
            this.gbKeypad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKeypad.AutoSize = true;
            this.gbKeypad.Controls.Add(this.flowLayoutPanel1);
            this.gbKeypad.Location = new System.Drawing.Point(3, 24);
            this.gbKeypad.Name = "gbKeypad";
            this.gbKeypad.Padding = new System.Windows.Forms.Padding(3, 3, 3, 9);
            this.gbKeypad.Size = new System.Drawing.Size(304, 80);
            this.gbKeypad.TabIndex = 1;
            this.gbKeypad.TabStop = false;
            this.gbKeypad.Text = "Keypad";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.cbKeyPrinting);
            this.flowLayoutPanel1.Controls.Add(this.Label10);
            this.flowLayoutPanel1.Controls.Add(this.nudBacklightLevel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 18);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(298, 53);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "Keypad Style:";
            // 
            // cbKeyPrinting
            // 
            this.cbKeyPrinting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbKeyPrinting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flowLayoutPanel1.SetFlowBreak(this.cbKeyPrinting, true);
            this.cbKeyPrinting.FormattingEnabled = true;
            this.cbKeyPrinting.Location = new System.Drawing.Point(105, 3);
            this.cbKeyPrinting.Name = "cbKeyPrinting";
            this.cbKeyPrinting.Size = new System.Drawing.Size(100, 21);
            this.cbKeyPrinting.TabIndex = 15;
            // 
            // Label10
            // 
            this.Label10.Location = new System.Drawing.Point(3, 33);
            this.Label10.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(135, 15);
            this.Label10.TabIndex = 0;
            this.Label10.Text = "Backlight Level:";
            // 
            // nudBacklightLevel
            // 
            this.flowLayoutPanel1.SetFlowBreak(this.nudBacklightLevel, true);
            this.nudBacklightLevel.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBacklightLevel.Location = new System.Drawing.Point(144, 30);
            this.nudBacklightLevel.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudBacklightLevel.Name = "nudBacklightLevel";
            this.nudBacklightLevel.Size = new System.Drawing.Size(61, 20);
            this.nudBacklightLevel.TabIndex = 1;
            this.nudBacklightLevel.Tag = "100";
            this.nudBacklightLevel.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // flpAdvSettings
            // 
            this.flpAdvSettings.AutoSize = true;
            this.flpAdvSettings.Controls.Add(this.lbAdvSettings);
            this.flpAdvSettings.Controls.Add(this.gbComms);
            this.flpAdvSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpAdvSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpAdvSettings.Location = new System.Drawing.Point(0, 163);
            this.flpAdvSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.flpAdvSettings.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpAdvSettings.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpAdvSettings.Name = "flpAdvSettings";
            this.flpAdvSettings.Size = new System.Drawing.Size(310, 106);
            this.flpAdvSettings.TabIndex = 1;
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
            this.lbAdvSettings.TabIndex = 33;
            this.lbAdvSettings.Text = "Advanced Settings";
            this.lbAdvSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbComms
            // 
            this.gbComms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbComms.AutoSize = true;
            this.gbComms.Controls.Add(this.FlowLayoutPanel2);
            this.gbComms.Location = new System.Drawing.Point(3, 24);
            this.gbComms.Name = "gbComms";
            this.gbComms.Padding = new System.Windows.Forms.Padding(3, 3, 3, 9);
            this.gbComms.Size = new System.Drawing.Size(304, 79);
            this.gbComms.TabIndex = 1;
            this.gbComms.TabStop = false;
            this.gbComms.Text = "Communications";
            // 
            // FlowLayoutPanel2
            // 
            this.FlowLayoutPanel2.AutoSize = true;
            this.FlowLayoutPanel2.Controls.Add(this.Label12);
            this.FlowLayoutPanel2.Controls.Add(this.nudDataLossAddress);
            this.FlowLayoutPanel2.Controls.Add(this.label1);
            this.FlowLayoutPanel2.Controls.Add(this.nudDataLossTimeout);
            this.FlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayoutPanel2.Location = new System.Drawing.Point(3, 18);
            this.FlowLayoutPanel2.MaximumSize = new System.Drawing.Size(220, 0);
            this.FlowLayoutPanel2.MinimumSize = new System.Drawing.Size(220, 0);
            this.FlowLayoutPanel2.Name = "FlowLayoutPanel2";
            this.FlowLayoutPanel2.Size = new System.Drawing.Size(220, 52);
            this.FlowLayoutPanel2.TabIndex = 1;
            // 
            // Label12
            // 
            this.Label12.Location = new System.Drawing.Point(3, 6);
            this.Label12.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(135, 15);
            this.Label12.TabIndex = 3;
            this.Label12.Text = "Data Loss Address:";
            // 
            // nudDataLossAddress
            // 
            this.FlowLayoutPanel2.SetFlowBreak(this.nudDataLossAddress, true);
            this.nudDataLossAddress.Hexadecimal = true;
            this.nudDataLossAddress.Location = new System.Drawing.Point(144, 3);
            this.nudDataLossAddress.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.nudDataLossAddress.Name = "nudDataLossAddress";
            this.nudDataLossAddress.Size = new System.Drawing.Size(61, 20);
            this.nudDataLossAddress.TabIndex = 4;
            this.nudDataLossAddress.Tag = "100";
            this.nudDataLossAddress.Value = new decimal(new int[] {
            2560,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "Data Loss Timeout (ms):";
            // 
            // nudDataLossTimeout
            // 
            this.nudDataLossTimeout.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudDataLossTimeout.Location = new System.Drawing.Point(144, 29);
            this.nudDataLossTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudDataLossTimeout.Name = "nudDataLossTimeout";
            this.nudDataLossTimeout.Size = new System.Drawing.Size(61, 20);
            this.nudDataLossTimeout.TabIndex = 9;
            this.nudDataLossTimeout.Tag = "100";
            // 
            // spRight
            // 
            this.spRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spRight.Controls.Add(this.rscRHS);
            this.spRight.Location = new System.Drawing.Point(320, 0);
            this.spRight.Name = "spRight";
            this.spRight.Padding = new System.Windows.Forms.Padding(3);
            // 
            // 
            // 
            this.spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            this.spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spRight.Size = new System.Drawing.Size(729, 621);
            this.spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.spRight.TabIndex = 1;
            this.spRight.TabStop = false;
            this.spRight.Text = "SplitPanel16";
            // 
            // rscRHS
            // 
            this.rscRHS.Controls.Add(this.spUpper);
            this.rscRHS.Controls.Add(this.spLower);
            this.rscRHS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscRHS.Location = new System.Drawing.Point(3, 3);
            this.rscRHS.Name = "rscRHS";
            this.rscRHS.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            this.rscRHS.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.rscRHS.Size = new System.Drawing.Size(723, 615);
            this.rscRHS.SplitterWidth = 8;
            this.rscRHS.TabIndex = 2;
            this.rscRHS.TabStop = false;
            // 
            // spUpper
            // 
            this.spUpper.Controls.Add(this.pbMagaimage);
            this.spUpper.Location = new System.Drawing.Point(0, 0);
            this.spUpper.Name = "spUpper";
            // 
            // 
            // 
            this.spUpper.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spUpper.Size = new System.Drawing.Size(723, 304);
            this.spUpper.TabIndex = 0;
            this.spUpper.TabStop = false;
            this.spUpper.Text = "splitPanel1";
            // 
            // pbMagaimage
            // 
            this.pbMagaimage.BackgroundImage = global::RenveLix.Properties.Resources.device_maga_0_Blank;
            this.pbMagaimage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbMagaimage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbMagaimage.Location = new System.Drawing.Point(0, 0);
            this.pbMagaimage.Name = "pbMagaimage";
            this.pbMagaimage.Size = new System.Drawing.Size(723, 304);
            this.pbMagaimage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbMagaimage.TabIndex = 1;
            this.pbMagaimage.TabStop = false;
            // 
            // spLower
            // 
            this.spLower.Controls.Add(this.rpvRHS);
            this.spLower.Location = new System.Drawing.Point(0, 312);
            this.spLower.Name = "spLower";
            // 
            // 
            // 
            this.spLower.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spLower.Size = new System.Drawing.Size(723, 303);
            this.spLower.TabIndex = 1;
            this.spLower.TabStop = false;
            this.spLower.Text = "splitPanel2";
            // 
            // rpvRHS
            // 
            this.rpvRHS.Controls.Add(this.rpvpPatterns);
            this.rpvRHS.Controls.Add(this.rpvpPinConfig);
            this.rpvRHS.Controls.Add(this.rpvpLogic);
            this.rpvRHS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvRHS.Location = new System.Drawing.Point(0, 0);
            this.rpvRHS.Name = "rpvRHS";
            this.rpvRHS.SelectedPage = this.rpvpLogic;
            this.rpvRHS.Size = new System.Drawing.Size(723, 303);
            this.rpvRHS.TabIndex = 1;
            this.rpvRHS.SelectedPageChanged += new System.EventHandler(this.RpvRHS_SelectedPageChanged);
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).ItemAlignment = Telerik.WinControls.UI.StripViewItemAlignment.Near;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpPatterns
            // 
            this.rpvpPatterns.ItemSize = new System.Drawing.SizeF(57F, 28F);
            this.rpvpPatterns.Location = new System.Drawing.Point(10, 10);
            this.rpvpPatterns.Name = "rpvpPatterns";
            this.rpvpPatterns.Size = new System.Drawing.Size(702, 255);
            this.rpvpPatterns.Text = "Patterns";
            // 
            // rpvpPinConfig
            // 
            this.rpvpPinConfig.ItemSize = new System.Drawing.SizeF(104F, 28F);
            this.rpvpPinConfig.Location = new System.Drawing.Point(10, 10);
            this.rpvpPinConfig.Name = "rpvpPinConfig";
            this.rpvpPinConfig.Size = new System.Drawing.Size(782, 255);
            this.rpvpPinConfig.Text = "I/O Configuration";
            // 
            // rpvpLogic
            // 
            this.rpvpLogic.ItemSize = new System.Drawing.SizeF(75F, 28F);
            this.rpvpLogic.Location = new System.Drawing.Point(10, 10);
            this.rpvpLogic.Name = "rpvpLogic";
            this.rpvpLogic.Padding = new System.Windows.Forms.Padding(10);
            this.rpvpLogic.Size = new System.Drawing.Size(702, 255);
            this.rpvpLogic.Text = "Logic Editor";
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
            this.resetToDefaultsToolStripMenuItem.Click += new System.EventHandler(this.ResetToDefaultsToolStripMenuItem_Click);
            // 
            // uc_Maga
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rscContainerMaga);
            this.Name = "uc_Maga";
            this.Size = new System.Drawing.Size(1049, 621);
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerMaga)).EndInit();
            this.rscContainerMaga.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).EndInit();
            this.spLeft.ResumeLayout(false);
            this.spLeft.PerformLayout();
            this.flpLeft.ResumeLayout(false);
            this.flpLeft.PerformLayout();
            this.flpNotes.ResumeLayout(false);
            this.flpNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbMaganotes)).EndInit();
            this.flpSettings.ResumeLayout(false);
            this.flpSettings.PerformLayout();
            this.gbKeypad.ResumeLayout(false);
            this.gbKeypad.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudBacklightLevel)).EndInit();
            this.flpAdvSettings.ResumeLayout(false);
            this.flpAdvSettings.PerformLayout();
            this.gbComms.ResumeLayout(false);
            this.gbComms.PerformLayout();
            this.FlowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).EndInit();
            this.spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rscRHS)).EndInit();
            this.rscRHS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spUpper)).EndInit();
            this.spUpper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbMagaimage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).EndInit();
            this.spLower.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvRHS)).EndInit();
            this.rpvRHS.ResumeLayout(false);
            this.cmsPinConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }

	    #endregion

        private Telerik.WinControls.UI.SplitPanel spRight;
        private System.Windows.Forms.PictureBox pbMagaimage;
        private System.Windows.Forms.GroupBox gbComms;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel2;
        internal System.Windows.Forms.Label Label10;
        internal System.Windows.Forms.NumericUpDown nudBacklightLevel;
        internal System.Windows.Forms.Label Label12;
        internal System.Windows.Forms.NumericUpDown nudDataLossAddress;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.NumericUpDown nudDataLossTimeout;
        private Telerik.WinControls.UI.RadSplitContainer rscContainerMaga;
        private Telerik.WinControls.UI.RadPageView rpvRHS;
        private Telerik.WinControls.UI.RadPageViewPage rpvpPatterns;
        private Telerik.WinControls.UI.RadPageViewPage rpvpLogic;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbKeyPrinting;
        private Telerik.WinControls.UI.RadSplitContainer rscRHS;
        private Telerik.WinControls.UI.SplitPanel spUpper;
        private Telerik.WinControls.UI.SplitPanel spLower;
        private Telerik.WinControls.UI.SplitPanel spLeft;
        private System.Windows.Forms.FlowLayoutPanel flpLeft;
        private System.Windows.Forms.FlowLayoutPanel flpNotes;
        private System.Windows.Forms.Label lbNotes;
        internal Telerik.WinControls.UI.RadTextBoxControl tbMaganotes;
        private System.Windows.Forms.FlowLayoutPanel flpAdvSettings;
        private System.Windows.Forms.Label lbAdvSettings;
        private System.Windows.Forms.FlowLayoutPanel flpSettings;
        private System.Windows.Forms.Label lbSettings;
        private System.Windows.Forms.GroupBox gbKeypad;
        internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip cmsPinConfig;
        private System.Windows.Forms.ToolStripMenuItem resetToDefaultsToolStripMenuItem;
        private Telerik.WinControls.UI.RadPageViewPage rpvpPinConfig;
    }
}
