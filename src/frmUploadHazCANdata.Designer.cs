using BrightIdeasSoftware;
using Telerik.WinControls.UI;

namespace RenveLix {
    public partial class FrmUploadHazCANdata : System.Windows.Forms.Form {
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            try {
                if (disposing && components is not null) {
                    components.Dispose();
                }
            }
            finally {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            var _HeaderStateStyle1 = new HeaderStateStyle();
            var _HeaderStateStyle2 = new HeaderStateStyle();
            var _HeaderStateStyle3 = new HeaderStateStyle();
            btRefresh = new System.Windows.Forms.Button();
            GroupBox1 = new System.Windows.Forms.GroupBox();
            cbAutoClose = new System.Windows.Forms.CheckBox();
            rpbPull = new RadProgressBar();
            btPull = new System.Windows.Forms.Button();
            cbUpdateFirmware = new System.Windows.Forms.CheckBox();
            cbIgnoreDuplicates = new System.Windows.Forms.CheckBox();
            btCalibrate = new System.Windows.Forms.Button();
            panCalibrateMatrix = new System.Windows.Forms.Panel();
            flpCalibrate = new System.Windows.Forms.FlowLayoutPanel();
            lblCalibrationInfo = new System.Windows.Forms.Label();
            lblCalibrationData = new System.Windows.Forms.Label();
            lblX = new System.Windows.Forms.Label();
            lblY = new System.Windows.Forms.Label();
            lblZ = new System.Windows.Forms.Label();
            lblT = new System.Windows.Forms.Label();
            btCalibrateMatrix = new System.Windows.Forms.Button();
            rlvIdentify = new RadListView();
            gbUpload = new System.Windows.Forms.GroupBox();
            pbUpdate = new RadProgressBar();
            rlvUpdate = new RadListView();
            btUpdate = new System.Windows.Forms.Button();
            HeaderFormatStyle1 = new HeaderFormatStyle();
            scMainSplit = new System.Windows.Forms.SplitContainer();
            tmrTimeout = new System.Windows.Forms.Timer(components);
            cmsPullContext = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            tsmiDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            GroupBox1.SuspendLayout();
            rpbPull.BeginInit();
            panCalibrateMatrix.SuspendLayout();
            flpCalibrate.SuspendLayout();
            rlvIdentify.BeginInit();
            gbUpload.SuspendLayout();
            pbUpdate.BeginInit();
            rlvUpdate.BeginInit();
            scMainSplit.BeginInit();
            scMainSplit.Panel1.SuspendLayout();
            scMainSplit.Panel2.SuspendLayout();
            scMainSplit.SuspendLayout();
            cmsPullContext.SuspendLayout();
            SuspendLayout();
            // 
            // btRefresh
            // 
            btRefresh.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            btRefresh.Location = new System.Drawing.Point(12, 187);
            btRefresh.Name = "btRefresh";
            btRefresh.Size = new System.Drawing.Size(75, 23);
            btRefresh.TabIndex = 2;
            btRefresh.Text = "&Refresh";
            btRefresh.UseVisualStyleBackColor = true;
            btRefresh.Click += BtRefresh_Click;
            // 
            // GroupBox1
            // 
            GroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            GroupBox1.Controls.Add(cbAutoClose);
            GroupBox1.Controls.Add(rpbPull);
            GroupBox1.Controls.Add(btPull);
            GroupBox1.Controls.Add(cbUpdateFirmware);
            GroupBox1.Controls.Add(cbIgnoreDuplicates);
            GroupBox1.Controls.Add(btCalibrate);
            GroupBox1.Controls.Add(panCalibrateMatrix);
            GroupBox1.Controls.Add(btCalibrateMatrix);
            GroupBox1.Controls.Add(rlvIdentify);
            GroupBox1.Controls.Add(btRefresh);
            GroupBox1.Location = new System.Drawing.Point(12, 10);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new System.Drawing.Size(734, 224);
            GroupBox1.TabIndex = 3;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Pelmetro-DNA Devices Online";
            // 
            // cbAutoClose
            // 
            cbAutoClose.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            cbAutoClose.AutoSize = true;
            cbAutoClose.Location = new System.Drawing.Point(306, 191);
            cbAutoClose.Name = "cbAutoClose";
            cbAutoClose.Size = new System.Drawing.Size(135, 17);
            cbAutoClose.TabIndex = 12;
            cbAutoClose.Text = "Auto-close after upload";
            cbAutoClose.UseVisualStyleBackColor = true;
            // 
            // rpbPull
            // 
            rpbPull.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            rpbPull.BackColor = System.Drawing.SystemColors.ControlLightLight;
            rpbPull.Location = new System.Drawing.Point(12, 212);
            rpbPull.Name = "rpbPull";
            // 
            // 
            // 
            rpbPull.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 212, 130, 24);
            rpbPull.Size = new System.Drawing.Size(710, 5);
            rpbPull.TabIndex = 11;
            rpbPull.Text = " ";
            // 
            // btPull
            // 
            btPull.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            btPull.Location = new System.Drawing.Point(551, 187);
            btPull.Name = "btPull";
            btPull.Size = new System.Drawing.Size(171, 23);
            btPull.TabIndex = 10;
            btPull.Text = PULL_BUTTON_TEXT;
            btPull.UseVisualStyleBackColor = true;
            // 
            // cbUpdateFirmware
            // 
            cbUpdateFirmware.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            cbUpdateFirmware.AutoSize = true;
            cbUpdateFirmware.Location = new System.Drawing.Point(110, 191);
            cbUpdateFirmware.Name = "cbUpdateFirmware";
            cbUpdateFirmware.Size = new System.Drawing.Size(190, 17);
            cbUpdateFirmware.TabIndex = 9;
            cbUpdateFirmware.Text = "Check for device firmware updates";
            cbUpdateFirmware.UseVisualStyleBackColor = true;
            // 
            // cbIgnoreDuplicates
            // 
            cbIgnoreDuplicates.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            cbIgnoreDuplicates.AutoSize = true;
            cbIgnoreDuplicates.Location = new System.Drawing.Point(157, 201);
            cbIgnoreDuplicates.Name = "cbIgnoreDuplicates";
            cbIgnoreDuplicates.Size = new System.Drawing.Size(201, 17);
            cbIgnoreDuplicates.TabIndex = 3;
            cbIgnoreDuplicates.Text = "Ignore duplicate discovery responses";
            cbIgnoreDuplicates.UseVisualStyleBackColor = true;
            cbIgnoreDuplicates.Visible = false;
            // 
            // btCalibrate
            // 
            btCalibrate.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            btCalibrate.Enabled = false;
            btCalibrate.Location = new System.Drawing.Point(374, 187);
            btCalibrate.Name = "btCalibrate";
            btCalibrate.Size = new System.Drawing.Size(171, 23);
            btCalibrate.TabIndex = 0;
            btCalibrate.Text = "Calibrate Matrix &Down Position";
            btCalibrate.UseVisualStyleBackColor = true;
            btCalibrate.Visible = false;
            btCalibrate.Click += BtCalibrate_Click;
            // 
            // panCalibrateMatrix
            // 
            panCalibrateMatrix.AutoSize = true;
            panCalibrateMatrix.Controls.Add(flpCalibrate);
            panCalibrateMatrix.Location = new System.Drawing.Point(42, 33);
            panCalibrateMatrix.Name = "panCalibrateMatrix";
            panCalibrateMatrix.Size = new System.Drawing.Size(645, 138);
            panCalibrateMatrix.TabIndex = 5;
            panCalibrateMatrix.Visible = false;
            // 
            // flpCalibrate
            // 
            flpCalibrate.Controls.Add(lblCalibrationInfo);
            flpCalibrate.Controls.Add(lblCalibrationData);
            flpCalibrate.Controls.Add(lblX);
            flpCalibrate.Controls.Add(lblY);
            flpCalibrate.Controls.Add(lblZ);
            flpCalibrate.Controls.Add(lblT);
            flpCalibrate.Dock = System.Windows.Forms.DockStyle.Fill;
            flpCalibrate.Location = new System.Drawing.Point(0, 0);
            flpCalibrate.Name = "flpCalibrate";
            flpCalibrate.Size = new System.Drawing.Size(645, 138);
            flpCalibrate.TabIndex = 2;
            // 
            // lblCalibrationInfo
            // 
            lblCalibrationInfo.AutoSize = true;
            flpCalibrate.SetFlowBreak(lblCalibrationInfo, true);
            lblCalibrationInfo.Location = new System.Drawing.Point(3, 0);
            lblCalibrationInfo.Name = "lblCalibrationInfo";
            lblCalibrationInfo.Size = new System.Drawing.Size(113, 13);
            lblCalibrationInfo.TabIndex = 5;
            lblCalibrationInfo.Text = "Calibration Instructions";
            // 
            // lblCalibrationData
            // 
            lblCalibrationData.AutoSize = true;
            flpCalibrate.SetFlowBreak(lblCalibrationData, true);
            lblCalibrationData.Location = new System.Drawing.Point(3, 13);
            lblCalibrationData.Name = "lblCalibrationData";
            lblCalibrationData.Size = new System.Drawing.Size(80, 13);
            lblCalibrationData.TabIndex = 0;
            lblCalibrationData.Text = "Calibration data";
            // 
            // lblX
            // 
            lblX.AutoSize = true;
            flpCalibrate.SetFlowBreak(lblX, true);
            lblX.Location = new System.Drawing.Point(3, 26);
            lblX.Name = "lblX";
            lblX.Size = new System.Drawing.Size(14, 13);
            lblX.TabIndex = 1;
            lblX.Text = "X";
            // 
            // lblY
            // 
            lblY.AutoSize = true;
            flpCalibrate.SetFlowBreak(lblY, true);
            lblY.Location = new System.Drawing.Point(3, 39);
            lblY.Name = "lblY";
            lblY.Size = new System.Drawing.Size(14, 13);
            lblY.TabIndex = 2;
            lblY.Text = "Y";
            // 
            // lblZ
            // 
            lblZ.AutoSize = true;
            flpCalibrate.SetFlowBreak(lblZ, true);
            lblZ.Location = new System.Drawing.Point(3, 52);
            lblZ.Name = "lblZ";
            lblZ.Size = new System.Drawing.Size(14, 13);
            lblZ.TabIndex = 3;
            lblZ.Text = "Z";
            // 
            // lblT
            // 
            lblT.AutoSize = true;
            lblT.Location = new System.Drawing.Point(3, 65);
            lblT.Name = "lblT";
            lblT.Size = new System.Drawing.Size(14, 13);
            lblT.TabIndex = 4;
            lblT.Text = "C";
            // 
            // btCalibrateMatrix
            // 
            btCalibrateMatrix.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            btCalibrateMatrix.Location = new System.Drawing.Point(551, 187);
            btCalibrateMatrix.Name = "btCalibrateMatrix";
            btCalibrateMatrix.Size = new System.Drawing.Size(171, 23);
            btCalibrateMatrix.TabIndex = 4;
            btCalibrateMatrix.Text = "Calibrate &Matrix Display";
            btCalibrateMatrix.UseVisualStyleBackColor = true;
            btCalibrateMatrix.Click += BtCalibrateMatrix_Click;
            // 
            // rlvIdentify
            // 
            rlvIdentify.AllowColumnReorder = false;
            rlvIdentify.AllowRemove = false;
            rlvIdentify.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            rlvIdentify.BackColor = System.Drawing.SystemColors.ControlLightLight;
            rlvIdentify.Font = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rlvIdentify.HeaderHeight = 30f;
            rlvIdentify.ItemSpacing = -1;
            rlvIdentify.Location = new System.Drawing.Point(12, 19);
            rlvIdentify.Name = "rlvIdentify";
            // 
            // 
            // 
            rlvIdentify.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 19, 120, 95);
            rlvIdentify.ShowGridLines = true;
            rlvIdentify.Size = new System.Drawing.Size(710, 162);
            rlvIdentify.TabIndex = 8;
            rlvIdentify.ViewType = ListViewType.DetailsView;
            // 
            // gbUpload
            // 
            gbUpload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbUpload.Controls.Add(pbUpdate);
            gbUpload.Controls.Add(rlvUpdate);
            gbUpload.Controls.Add(btUpdate);
            gbUpload.Location = new System.Drawing.Point(13, 13);
            gbUpload.Name = "gbUpload";
            gbUpload.Size = new System.Drawing.Size(733, 257);
            gbUpload.TabIndex = 4;
            gbUpload.TabStop = false;
            gbUpload.Text = "Data to Upload";
            // 
            // pbUpdate
            // 
            pbUpdate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pbUpdate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            pbUpdate.Location = new System.Drawing.Point(11, 220);
            pbUpdate.Name = "pbUpdate";
            // 
            // 
            // 
            pbUpdate.RootElement.ControlBounds = new System.Drawing.Rectangle(11, 220, 130, 24);
            pbUpdate.Size = new System.Drawing.Size(607, 23);
            pbUpdate.TabIndex = 8;
            // 
            // rlvUpdate
            // 
            rlvUpdate.AllowColumnReorder = false;
            rlvUpdate.AllowEdit = false;
            rlvUpdate.AllowRemove = false;
            rlvUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            rlvUpdate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            rlvUpdate.CheckedMember = "Checked";
            rlvUpdate.Font = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rlvUpdate.HeaderHeight = 30f;
            rlvUpdate.ItemSpacing = -1;
            rlvUpdate.Location = new System.Drawing.Point(11, 19);
            rlvUpdate.Name = "rlvUpdate";
            // 
            // 
            // 
            rlvUpdate.RootElement.ControlBounds = new System.Drawing.Rectangle(11, 19, 120, 95);
            rlvUpdate.ShowCheckBoxes = true;
            rlvUpdate.ShowGridLines = true;
            rlvUpdate.Size = new System.Drawing.Size(710, 195);
            rlvUpdate.TabIndex = 7;
            rlvUpdate.ViewType = ListViewType.DetailsView;
            // 
            // btUpdate
            // 
            btUpdate.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            btUpdate.AutoSize = true;
            btUpdate.Location = new System.Drawing.Point(624, 220);
            btUpdate.Name = "btUpdate";
            btUpdate.Size = new System.Drawing.Size(97, 23);
            btUpdate.TabIndex = 5;
            btUpdate.Text = UPLOAD_BUTTON_TEXT;
            btUpdate.UseVisualStyleBackColor = true;
            btUpdate.Click += BtUpdate_Click;
            // 
            // HeaderFormatStyle1
            // 
            HeaderFormatStyle1.Hot = _HeaderStateStyle1;
            HeaderFormatStyle1.Normal = _HeaderStateStyle2;
            HeaderFormatStyle1.Pressed = _HeaderStateStyle3;
            // 
            // scMainSplit
            // 
            scMainSplit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            scMainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            scMainSplit.Location = new System.Drawing.Point(0, 0);
            scMainSplit.Name = "scMainSplit";
            scMainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scMainSplit.Panel1
            // 
            scMainSplit.Panel1.Controls.Add(GroupBox1);
            scMainSplit.Panel1MinSize = 150;
            // 
            // scMainSplit.Panel2
            // 
            scMainSplit.Panel2.Controls.Add(gbUpload);
            scMainSplit.Panel2MinSize = 150;
            scMainSplit.Size = new System.Drawing.Size(762, 543);
            scMainSplit.SplitterDistance = 253;
            scMainSplit.TabIndex = 5;
            // 
            // tmrTimeout
            // 
            tmrTimeout.Tick += TmrTimeout_Tick;
            // 
            // cmsPullContext
            // 
            cmsPullContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiSelectAll, tsmiDeselectAll });
            cmsPullContext.Name = "cmsPullContext";
            cmsPullContext.Size = new System.Drawing.Size(136, 48);
            // 
            // tsmiSelectAll
            // 
            tsmiSelectAll.Name = "tsmiSelectAll";
            tsmiSelectAll.Size = new System.Drawing.Size(135, 22);
            tsmiSelectAll.Text = "Select &All";
            // 
            // tsmiDeselectAll
            // 
            tsmiDeselectAll.Name = "tsmiDeselectAll";
            tsmiDeselectAll.Size = new System.Drawing.Size(135, 22);
            tsmiDeselectAll.Text = "&Deselect All";
            // 
            // frmUploadHazCANdata
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(762, 543);
            Controls.Add(scMainSplit);
            KeyPreview = true;
            MinimumSize = new System.Drawing.Size(778, 336);
            Name = "frmUploadHazCANdata";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Pelmetro DNA Transfer";
            FormClosing += FrmUploadHazCANdata_FormClosing;
            Load += FrmUploadHazCANdata_Load;
            Shown += FrmUploadHazCANdata_Shown;
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            rpbPull.EndInit();
            panCalibrateMatrix.ResumeLayout(false);
            flpCalibrate.ResumeLayout(false);
            flpCalibrate.PerformLayout();
            rlvIdentify.EndInit();
            gbUpload.ResumeLayout(false);
            gbUpload.PerformLayout();
            pbUpdate.EndInit();
            rlvUpdate.EndInit();
            scMainSplit.Panel1.ResumeLayout(false);
            scMainSplit.Panel2.ResumeLayout(false);
            scMainSplit.EndInit();
            scMainSplit.ResumeLayout(false);
            cmsPullContext.ResumeLayout(false);
            ResumeLayout(false);
        }

        internal System.Windows.Forms.Button btRefresh;
        internal System.Windows.Forms.GroupBox GroupBox1;
        internal System.Windows.Forms.GroupBox gbUpload;
        internal System.Windows.Forms.Button btUpdate;
        internal HeaderFormatStyle HeaderFormatStyle1;
        internal System.Windows.Forms.CheckBox cbIgnoreDuplicates;
        internal System.Windows.Forms.Panel panCalibrateMatrix;
        internal System.Windows.Forms.Button btCalibrateMatrix;
        internal System.Windows.Forms.Label lblCalibrationData;
        internal System.Windows.Forms.Button btCalibrate;
        internal System.Windows.Forms.FlowLayoutPanel flpCalibrate;
        internal System.Windows.Forms.Label lblX;
        internal System.Windows.Forms.Label lblY;
        internal System.Windows.Forms.Label lblZ;
        internal System.Windows.Forms.SplitContainer scMainSplit;
        internal System.Windows.Forms.Timer tmrTimeout;
        private RadListView rlvUpdate;
        private RadListView rlvIdentify;
        private System.Windows.Forms.CheckBox cbUpdateFirmware;
        internal System.Windows.Forms.Label lblT;
        internal System.Windows.Forms.Label lblCalibrationInfo;
        internal System.Windows.Forms.Button btPull;
        private RadProgressBar rpbPull;
        private RadProgressBar pbUpdate;
        private System.Windows.Forms.CheckBox cbAutoClose;
        private System.Windows.Forms.ContextMenuStrip cmsPullContext;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeselectAll;
    }
}
