namespace RenveLix
{
    partial class ucJBox2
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
            this.rscContainer = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLeft = new Telerik.WinControls.UI.SplitPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbNotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.flpSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbSettings = new System.Windows.Forms.Label();
            this.FlowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.nudPinSyncChannel = new System.Windows.Forms.NumericUpDown();
            this.Label12 = new System.Windows.Forms.Label();
            this.nudDataLossAddress = new System.Windows.Forms.NumericUpDown();
            this.spRight = new Telerik.WinControls.UI.SplitPanel();
            this.rscRightSplit = new Telerik.WinControls.UI.RadSplitContainer();
            this.spPicture = new Telerik.WinControls.UI.SplitPanel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.spLower = new Telerik.WinControls.UI.SplitPanel();
            this.rpvConfig = new Telerik.WinControls.UI.RadPageView();
            this.rpvpPinConfig = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpOutputPatterns = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpLogicEditor = new Telerik.WinControls.UI.RadPageViewPage();
            this.cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rscContainer)).BeginInit();
            this.rscContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.SuspendLayout();
            this.flpLeft.SuspendLayout();
            this.flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).BeginInit();
            this.flpSettings.SuspendLayout();
            this.FlowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPinSyncChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).BeginInit();
            this.spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rscRightSplit)).BeginInit();
            this.rscRightSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spPicture)).BeginInit();
            this.spPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).BeginInit();
            this.spLower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvConfig)).BeginInit();
            this.rpvConfig.SuspendLayout();
            this.cmsPinConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // rscContainer
            // 
            this.rscContainer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rscContainer.Controls.Add(this.spLeft);
            this.rscContainer.Controls.Add(this.spRight);
            this.rscContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscContainer.EnableCollapsing = true;
            this.rscContainer.Location = new System.Drawing.Point(0, 0);
            this.rscContainer.Name = "rscContainer";
            // 
            // 
            // 
            this.rscContainer.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.rscContainer.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.rscContainer.Size = new System.Drawing.Size(915, 568);
            this.rscContainer.SplitterWidth = 10;
            this.rscContainer.TabIndex = 2;
            this.rscContainer.TabStop = false;
            this.rscContainer.UseSplitterButtons = true;
            // 
            // 
            // 
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainer.GetChildAt(1))).SplitterWidth = 10;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainer.GetChildAt(1))).EnableCollapsing = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainer.GetChildAt(1))).UseSplitterButtons = true;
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
            this.spLeft.Size = new System.Drawing.Size(310, 568);
            this.spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(310, 200);
            this.spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            this.spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            this.spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.spLeft.TabIndex = 4;
            this.spLeft.TabStop = false;
            this.spLeft.Text = "spLeft";
            // 
            // flpLeft
            // 
            this.flpLeft.AutoSize = true;
            this.flpLeft.Controls.Add(this.flpNotes);
            this.flpLeft.Controls.Add(this.flpSettings);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 129);
            this.flpLeft.TabIndex = 36;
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
            this.lbNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNotes
            // 
            this.tbNotes.AcceptsReturn = true;
            this.tbNotes.AutoSize = true;
            this.tbNotes.BackColor = System.Drawing.Color.Transparent;
            this.tbNotes.EnableAnalytics = false;
            this.tbNotes.Location = new System.Drawing.Point(3, 24);
            this.tbNotes.MaximumSize = new System.Drawing.Size(295, 0);
            this.tbNotes.MinimumSize = new System.Drawing.Size(295, 10);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.NullText = "Type notes here...";
            this.tbNotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 24, 295, 10);
            this.tbNotes.RootElement.MaxSize = new System.Drawing.Size(295, 0);
            this.tbNotes.RootElement.MinSize = new System.Drawing.Size(295, 10);
            this.tbNotes.ShowNullText = true;
            this.tbNotes.Size = new System.Drawing.Size(295, 17);
            this.tbNotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // flpSettings
            // 
            this.flpSettings.AutoSize = true;
            this.flpSettings.Controls.Add(this.lbSettings);
            this.flpSettings.Controls.Add(this.FlowLayoutPanel2);
            this.flpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpSettings.Location = new System.Drawing.Point(0, 50);
            this.flpSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.flpSettings.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpSettings.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpSettings.Name = "flpSettings";
            this.flpSettings.Size = new System.Drawing.Size(310, 79);
            this.flpSettings.TabIndex = 1;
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
            this.lbSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FlowLayoutPanel2
            // 
            this.FlowLayoutPanel2.AutoSize = true;
            this.FlowLayoutPanel2.Controls.Add(this.label1);
            this.FlowLayoutPanel2.Controls.Add(this.nudPinSyncChannel);
            this.FlowLayoutPanel2.Controls.Add(this.Label12);
            this.FlowLayoutPanel2.Controls.Add(this.nudDataLossAddress);
            this.FlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayoutPanel2.Location = new System.Drawing.Point(3, 24);
            this.FlowLayoutPanel2.MaximumSize = new System.Drawing.Size(300, 0);
            this.FlowLayoutPanel2.MinimumSize = new System.Drawing.Size(300, 0);
            this.FlowLayoutPanel2.Name = "FlowLayoutPanel2";
            this.FlowLayoutPanel2.Size = new System.Drawing.Size(300, 52);
            this.FlowLayoutPanel2.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "P1.6 Legacy Sync Channel:";
            // 
            // nudPinSyncChannel
            // 
            this.nudPinSyncChannel.Location = new System.Drawing.Point(159, 3);
            this.nudPinSyncChannel.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudPinSyncChannel.Name = "nudPinSyncChannel";
            this.nudPinSyncChannel.Size = new System.Drawing.Size(61, 20);
            this.nudPinSyncChannel.TabIndex = 9;
            this.nudPinSyncChannel.Tag = "1";
            // 
            // Label12
            // 
            this.Label12.Location = new System.Drawing.Point(3, 32);
            this.Label12.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(150, 15);
            this.Label12.TabIndex = 3;
            this.Label12.Text = "Data Loss Address:";
            this.Label12.Visible = false;
            // 
            // nudDataLossAddress
            // 
            this.FlowLayoutPanel2.SetFlowBreak(this.nudDataLossAddress, true);
            this.nudDataLossAddress.Hexadecimal = true;
            this.nudDataLossAddress.Location = new System.Drawing.Point(159, 29);
            this.nudDataLossAddress.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.nudDataLossAddress.Name = "nudDataLossAddress";
            this.nudDataLossAddress.Size = new System.Drawing.Size(61, 20);
            this.nudDataLossAddress.TabIndex = 4;
            this.nudDataLossAddress.Tag = "100";
            this.nudDataLossAddress.Visible = false;
            // 
            // spRight
            // 
            this.spRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spRight.Controls.Add(this.rscRightSplit);
            this.spRight.Location = new System.Drawing.Point(320, 0);
            this.spRight.Name = "spRight";
            this.spRight.Padding = new System.Windows.Forms.Padding(3);
            // 
            // 
            // 
            this.spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            this.spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spRight.Size = new System.Drawing.Size(595, 568);
            this.spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.2303371F, 0F);
            this.spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(246, 0);
            this.spRight.TabIndex = 1;
            this.spRight.TabStop = false;
            this.spRight.Text = "splitPanel10";
            // 
            // rscRightSplit
            // 
            this.rscRightSplit.Controls.Add(this.spPicture);
            this.rscRightSplit.Controls.Add(this.spLower);
            this.rscRightSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscRightSplit.Location = new System.Drawing.Point(3, 3);
            this.rscRightSplit.Name = "rscRightSplit";
            this.rscRightSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            this.rscRightSplit.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.rscRightSplit.Size = new System.Drawing.Size(589, 562);
            this.rscRightSplit.SplitterWidth = 6;
            this.rscRightSplit.TabIndex = 2;
            this.rscRightSplit.TabStop = false;
            // 
            // spPicture
            // 
            this.spPicture.Controls.Add(this.pbImage);
            this.spPicture.Location = new System.Drawing.Point(0, 0);
            this.spPicture.Name = "spPicture";
            // 
            // 
            // 
            this.spPicture.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spPicture.Size = new System.Drawing.Size(589, 275);
            this.spPicture.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0F, -0.005434783F);
            this.spPicture.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, -5);
            this.spPicture.TabIndex = 0;
            this.spPicture.TabStop = false;
            this.spPicture.Text = "splitPanel1";
            // 
            // pbImage
            // 
            this.pbImage.BackgroundImage = global::RenveLix.Properties.Resources.devJbox;
            this.pbImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(589, 275);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 0;
            this.pbImage.TabStop = false;
            // 
            // spLower
            // 
            this.spLower.Controls.Add(this.rpvConfig);
            this.spLower.Location = new System.Drawing.Point(0, 281);
            this.spLower.Name = "spLower";
            // 
            // 
            // 
            this.spLower.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spLower.Size = new System.Drawing.Size(589, 281);
            this.spLower.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0F, 0.005434783F);
            this.spLower.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, 5);
            this.spLower.TabIndex = 1;
            this.spLower.TabStop = false;
            this.spLower.Text = "splitPanel2";
            // 
            // rpvConfig
            // 
            this.rpvConfig.Controls.Add(this.rpvpPinConfig);
            this.rpvConfig.Controls.Add(this.rpvpOutputPatterns);
            this.rpvConfig.Controls.Add(this.rpvpLogicEditor);
            this.rpvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvConfig.Location = new System.Drawing.Point(0, 0);
            this.rpvConfig.Name = "rpvConfig";
            this.rpvConfig.SelectedPage = this.rpvpOutputPatterns;
            this.rpvConfig.Size = new System.Drawing.Size(589, 281);
            this.rpvConfig.TabIndex = 1;
            // 
            // 
            // 
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpPinConfig
            // 
            this.rpvpPinConfig.ItemSize = new System.Drawing.SizeF(104F, 28F);
            this.rpvpPinConfig.Location = new System.Drawing.Point(10, 10);
            this.rpvpPinConfig.Name = "rpvpPinConfig";
            this.rpvpPinConfig.Size = new System.Drawing.Size(623, 297);
            this.rpvpPinConfig.Text = "Pin Configuration";
            // 
            // rpvpOutputPatterns
            // 
            this.rpvpOutputPatterns.ItemSize = new System.Drawing.SizeF(96F, 28F);
            this.rpvpOutputPatterns.Location = new System.Drawing.Point(10, 10);
            this.rpvpOutputPatterns.Name = "rpvpOutputPatterns";
            this.rpvpOutputPatterns.Size = new System.Drawing.Size(568, 233);
            this.rpvpOutputPatterns.Text = "Output Patterns";
            // 
            // rpvpLogicEditor
            // 
            this.rpvpLogicEditor.ItemSize = new System.Drawing.SizeF(75F, 28F);
            this.rpvpLogicEditor.Location = new System.Drawing.Point(10, 10);
            this.rpvpLogicEditor.Name = "rpvpLogicEditor";
            this.rpvpLogicEditor.Size = new System.Drawing.Size(623, 231);
            this.rpvpLogicEditor.Text = "Logic Editor";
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
            // ucJBox2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rscContainer);
            this.Name = "ucJBox2";
            this.Size = new System.Drawing.Size(915, 568);
            ((System.ComponentModel.ISupportInitialize)(this.rscContainer)).EndInit();
            this.rscContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).EndInit();
            this.spLeft.ResumeLayout(false);
            this.spLeft.PerformLayout();
            this.flpLeft.ResumeLayout(false);
            this.flpLeft.PerformLayout();
            this.flpNotes.ResumeLayout(false);
            this.flpNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).EndInit();
            this.flpSettings.ResumeLayout(false);
            this.flpSettings.PerformLayout();
            this.FlowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudPinSyncChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).EndInit();
            this.spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rscRightSplit)).EndInit();
            this.rscRightSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spPicture)).EndInit();
            this.spPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).EndInit();
            this.spLower.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvConfig)).EndInit();
            this.rpvConfig.ResumeLayout(false);
            this.cmsPinConfig.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadSplitContainer rscContainer;
        private Telerik.WinControls.UI.SplitPanel spRight;
        private System.Windows.Forms.PictureBox pbImage;
        private Telerik.WinControls.UI.RadSplitContainer rscRightSplit;
        private Telerik.WinControls.UI.SplitPanel spPicture;
        private Telerik.WinControls.UI.SplitPanel spLower;
        private Telerik.WinControls.UI.RadPageView rpvConfig;
        private Telerik.WinControls.UI.RadPageViewPage rpvpPinConfig;
        private Telerik.WinControls.UI.RadPageViewPage rpvpOutputPatterns;
        private Telerik.WinControls.UI.RadPageViewPage rpvpLogicEditor;
        private System.Windows.Forms.ContextMenuStrip cmsPinConfig;
        private System.Windows.Forms.ToolStripMenuItem resetToDefaultsToolStripMenuItem;
        private Telerik.WinControls.UI.SplitPanel spLeft;
        private System.Windows.Forms.FlowLayoutPanel flpLeft;
        private System.Windows.Forms.FlowLayoutPanel flpNotes;
        private System.Windows.Forms.Label lbNotes;
        internal Telerik.WinControls.UI.RadTextBoxControl tbNotes;
        private System.Windows.Forms.FlowLayoutPanel flpSettings;
        private System.Windows.Forms.Label lbSettings;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel2;
        internal System.Windows.Forms.Label Label12;
        internal System.Windows.Forms.NumericUpDown nudDataLossAddress;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.NumericUpDown nudPinSyncChannel;
    }
}
