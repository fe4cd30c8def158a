using Microsoft.VisualBasic;

using System;
using System.Windows.Forms;
namespace RenveLix
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class frmLogViewer : System.Windows.Forms.Form
    {
        internal Button Cancel_Button;
        internal Label Label1;
        internal NumericUpDown nudHCID;
        internal Button btErase;
        internal Button btDownload;
        internal RichTextBox rtbStatus;
        internal Timer tmrRead;
        internal ProgressBar pbProgress;
        internal TableLayoutPanel TableLayoutPanel1;
        internal Button btSave;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Cancel_Button = new Button();
            Label1 = new Label();
            nudHCID = new NumericUpDown();
            btErase = new Button();
            btDownload = new Button();
            rtbStatus = new RichTextBox();
            tmrRead = new Timer(components);
            pbProgress = new ProgressBar();
            TableLayoutPanel1 = new TableLayoutPanel();
            btSave = new Button();
            ((System.ComponentModel.ISupportInitialize)nudHCID).BeginInit();
            TableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Cancel_Button.DialogResult = DialogResult.OK;
            Cancel_Button.Location = new System.Drawing.Point(452, 280);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new System.Drawing.Size(75, 23);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "Close";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(0, 6);
            Label1.Margin = new Padding(0, 6, 3, 0);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(87, 13);
            Label1.TabIndex = 1;
            Label1.Text = "Log Source HID:";
            // 
            // nudHCID
            // 
            nudHCID.Anchor = AnchorStyles.Top;
            nudHCID.Hexadecimal = true;
            nudHCID.Location = new System.Drawing.Point(119, 3);
            nudHCID.Maximum = new decimal(new int[] { 4095, 0, 0, 0 });
            nudHCID.Name = "nudHCID";
            nudHCID.Size = new System.Drawing.Size(70, 20);
            nudHCID.TabIndex = 2;
            nudHCID.Value = new decimal(new int[] { 768, 0, 0, 0 });
            // 
            // btErase
            // 
            btErase.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btErase.Location = new System.Drawing.Point(437, 3);
            btErase.Name = "btErase";
            btErase.Size = new System.Drawing.Size(75, 23);
            btErase.TabIndex = 4;
            btErase.Text = "Erase";
            btErase.UseVisualStyleBackColor = true;
            // 
            // btDownload
            // 
            btDownload.Anchor = AnchorStyles.Top;
            btDownload.Location = new System.Drawing.Point(220, 3);
            btDownload.Name = "btDownload";
            btDownload.Size = new System.Drawing.Size(75, 23);
            btDownload.TabIndex = 5;
            btDownload.Text = "Download";
            btDownload.UseVisualStyleBackColor = true;
            // 
            // rtbStatus
            // 
            rtbStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbStatus.BorderStyle = BorderStyle.FixedSingle;
            rtbStatus.Font = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            rtbStatus.Location = new System.Drawing.Point(12, 44);
            rtbStatus.Name = "rtbStatus";
            rtbStatus.ReadOnly = true;
            rtbStatus.Size = new System.Drawing.Size(515, 230);
            rtbStatus.TabIndex = 53;
            rtbStatus.Text = " ";
            // 
            // tmrRead
            // 
            tmrRead.Interval = 50;
            // 
            // pbProgress
            // 
            pbProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pbProgress.Location = new System.Drawing.Point(12, 280);
            pbProgress.MarqueeAnimationSpeed = 10;
            pbProgress.Name = "pbProgress";
            pbProgress.Size = new System.Drawing.Size(434, 23);
            pbProgress.Style = ProgressBarStyle.Continuous;
            pbProgress.TabIndex = 54;
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TableLayoutPanel1.ColumnCount = 5;
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20f));
            TableLayoutPanel1.Controls.Add(btSave, 3, 0);
            TableLayoutPanel1.Controls.Add(Label1, 0, 0);
            TableLayoutPanel1.Controls.Add(nudHCID, 1, 0);
            TableLayoutPanel1.Controls.Add(btErase, 4, 0);
            TableLayoutPanel1.Controls.Add(btDownload, 2, 0);
            TableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 34f));
            TableLayoutPanel1.Size = new System.Drawing.Size(515, 34);
            TableLayoutPanel1.TabIndex = 55;
            // 
            // btSave
            // 
            btSave.Anchor = AnchorStyles.Top;
            btSave.Enabled = false;
            btSave.Location = new System.Drawing.Point(323, 3);
            btSave.Name = "btSave";
            btSave.Size = new System.Drawing.Size(75, 23);
            btSave.TabIndex = 6;
            btSave.Text = "Save As...";
            btSave.UseVisualStyleBackColor = true;
            // 
            // frmLogViewer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new System.Drawing.Size(542, 315);
            Controls.Add(rtbStatus);
            Controls.Add(TableLayoutPanel1);
            Controls.Add(pbProgress);
            Controls.Add(Cancel_Button);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(558, 354);
            Name = "frmLogViewer";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Log Viewer";
            ((System.ComponentModel.ISupportInitialize)nudHCID).EndInit();
            TableLayoutPanel1.ResumeLayout(false);
            TableLayoutPanel1.PerformLayout();
            ResumeLayout(false);

            // Setup more stuff
            Cancel_Button.Click += Cancel_Button_Click;
            Load += frmLogViewer_Load;
            Shown += frmLogViewer_Shown;
            nudHCID.ValueChanged += nudHCID_ValueChanged;
            btErase.Click += btErase_Click;
            btDownload.Click += btDownload_Click;
            tmrRead.Tick += tmrRead_Tick;
            btSave.Click += btSave_Click;
        }
    }
}
