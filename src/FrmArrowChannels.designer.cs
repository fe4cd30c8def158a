using RenveLix;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;


namespace RenveLix
{
    public partial class FrmArrowChannels : Form
    {
        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal TableLayoutPanel TableLayoutPanel1;

        internal Button OK_Button;

        internal Button Cancel_Button;
        private Label label1;
        private TextBox txtArrowChannels;
        private Label label2;

        // Required by the Windows Form Designer

        private System.ComponentModel.IContainer components = null;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.TableLayoutPanel1 = new TableLayoutPanel();
            this.OK_Button = new Button();
            this.OK_Button.Click += new EventHandler(OK_Button_Click);
            this.Cancel_Button = new Button();
            this.Cancel_Button.Click += new EventHandler(Cancel_Button_Click);
            label1 = new Label();
            txtArrowChannels = new TextBox();
            txtArrowChannels.TextChanged += new EventHandler(TxtArrowChannels_TextChanged);
            label2 = new Label();
            TableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TableLayoutPanel1.ColumnCount = 2;
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            TableLayoutPanel1.Controls.Add(OK_Button, 0, 0);
            TableLayoutPanel1.Controls.Add(Cancel_Button, 1, 0);
            TableLayoutPanel1.Location = new System.Drawing.Point(228, 80);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0F));
            TableLayoutPanel1.Size = new System.Drawing.Size(146, 29);
            TableLayoutPanel1.TabIndex = 1;
            // 
            // OK_Button
            // 
            OK_Button.Anchor = AnchorStyles.None;
            OK_Button.DialogResult = DialogResult.OK;
            OK_Button.Location = new System.Drawing.Point(3, 3);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new System.Drawing.Size(67, 23);
            OK_Button.TabIndex = 0;
            OK_Button.Text = "OK";
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = AnchorStyles.None;
            Cancel_Button.DialogResult = DialogResult.Cancel;
            Cancel_Button.Location = new System.Drawing.Point(76, 3);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new System.Drawing.Size(67, 23);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "Cancel";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(356, 13);
            label1.TabIndex = 2;
            label1.Text = "Enter a comma-separated list of channel numbers to use for arrow patterns";
            // 
            // txtArrowChannels
            // 
            txtArrowChannels.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtArrowChannels.Location = new System.Drawing.Point(16, 54);
            txtArrowChannels.Name = "txtArrowChannels";
            txtArrowChannels.Size = new System.Drawing.Size(355, 20);
            txtArrowChannels.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(13, 27);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(193, 13);
            label2.TabIndex = 4;
            label2.Text = "on this device, ordered from left to right:";
            // 
            // FrmArrowChannels
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new System.Drawing.Size(386, 121);
            Controls.Add(txtArrowChannels);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmArrowChannels";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Arrow Channels";
            Load += new EventHandler(FrmArrowChannels_Load);
            Shown += new EventHandler(FrmArrowChannels_Shown);
            TableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
