using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace RenveLix
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmAMVS2 : Form
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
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
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            TableLayoutPanel1 = new TableLayoutPanel();
            OK_Button = new Button();
            Cancel_Button = new Button();
            tlp = new TableLayoutPanel();
            lblStatusOut = new Label();
            lblStatusIn = new Label();
            mtbStatusIn = new MaskedTextBox();
            mtbStatusOut = new MaskedTextBox();
            Label7 = new Label();
            cbAddr = new ComboBox();
            lblPosition = new Label();
            tmrCheckPosition = new Timer(components);
            TableLayoutPanel1.SuspendLayout();
            tlp.SuspendLayout();
            SuspendLayout();
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TableLayoutPanel1.ColumnCount = 2;
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
            TableLayoutPanel1.Controls.Add(OK_Button, 0, 0);
            TableLayoutPanel1.Controls.Add(Cancel_Button, 1, 0);
            TableLayoutPanel1.Location = new Point(482, 165);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            TableLayoutPanel1.Size = new Size(146, 29);
            TableLayoutPanel1.TabIndex = 0;
            // 
            // OK_Button
            // 
            OK_Button.Anchor = AnchorStyles.None;
            OK_Button.Location = new Point(3, 3);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new Size(67, 23);
            OK_Button.TabIndex = 0;
            OK_Button.Text = "OK";
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = AnchorStyles.None;
            Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Cancel_Button.Location = new Point(76, 3);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new Size(67, 23);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "Cancel";
            // 
            // tlp
            // 
            tlp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tlp.ColumnCount = 2;
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.20238f));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 87.79762f));
            tlp.Controls.Add(lblStatusOut, 0, 1);
            tlp.Controls.Add(lblStatusIn, 0, 0);
            tlp.Controls.Add(mtbStatusIn, 1, 0);
            tlp.Controls.Add(mtbStatusOut, 1, 1);
            tlp.Location = new Point(13, 59);
            tlp.Name = "tlp";
            tlp.RowCount = 2;
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            tlp.Size = new Size(615, 87);
            tlp.TabIndex = 1;
            // 
            // lblStatusOut
            // 
            lblStatusOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblStatusOut.AutoSize = true;
            lblStatusOut.Location = new Point(15, 49);
            lblStatusOut.Margin = new Padding(3, 6, 3, 0);
            lblStatusOut.Name = "lblStatusOut";
            lblStatusOut.Size = new Size(57, 13);
            lblStatusOut.TabIndex = 0;
            lblStatusOut.Text = "Status Out";
            // 
            // lblStatusIn
            // 
            lblStatusIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblStatusIn.AutoSize = true;
            lblStatusIn.Location = new Point(23, 6);
            lblStatusIn.Margin = new Padding(3, 6, 3, 0);
            lblStatusIn.Name = "lblStatusIn";
            lblStatusIn.Size = new Size(49, 13);
            lblStatusIn.TabIndex = 1;
            lblStatusIn.Text = "Status In";
            // 
            // mtbStatusIn
            // 
            mtbStatusIn.AsciiOnly = true;
            mtbStatusIn.Font = new Font("Consolas", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            mtbStatusIn.InsertKeyMode = InsertKeyMode.Overwrite;
            mtbStatusIn.Location = new Point(78, 3);
            mtbStatusIn.Mask = "00000000 00000000 00000000 00000000 00000000 00000000 00000000 00000000";
            mtbStatusIn.Name = "mtbStatusIn";
            mtbStatusIn.PromptChar = '-';
            mtbStatusIn.Size = new Size(530, 22);
            mtbStatusIn.TabIndex = 3;
            mtbStatusIn.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
            // 
            // mtbStatusOut
            // 
            mtbStatusOut.AsciiOnly = true;
            mtbStatusOut.Font = new Font("Consolas", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            mtbStatusOut.InsertKeyMode = InsertKeyMode.Overwrite;
            mtbStatusOut.Location = new Point(78, 46);
            mtbStatusOut.Mask = "00000000 00000000 00000000 00000000 00000000 00000000 00000000 00000000";
            mtbStatusOut.Name = "mtbStatusOut";
            mtbStatusOut.PromptChar = '-';
            mtbStatusOut.Size = new Size(530, 22);
            mtbStatusOut.TabIndex = 4;
            mtbStatusOut.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
            // 
            // Label7
            // 
            Label7.AutoSize = true;
            Label7.Location = new Point(12, 15);
            Label7.Name = "Label7";
            Label7.Size = new Size(80, 13);
            Label7.TabIndex = 3;
            Label7.Text = "Control Source:";
            // 
            // cbAddr
            // 
            cbAddr.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAddr.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            cbAddr.FormattingEnabled = true;
            cbAddr.Location = new Point(91, 12);
            cbAddr.Name = "cbAddr";
            cbAddr.Size = new Size(117, 22);
            cbAddr.TabIndex = 4;
            // 
            // lblPosition
            // 
            lblPosition.AutoSize = true;
            lblPosition.Location = new Point(230, 15);
            lblPosition.Name = "lblPosition";
            lblPosition.Size = new Size(14, 13);
            lblPosition.TabIndex = 6;
            lblPosition.Text = "X";
            // 
            // frmAMVS2
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new Size(640, 206);
            Controls.Add(lblPosition);
            Controls.Add(cbAddr);
            Controls.Add(Label7);
            Controls.Add(tlp);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAMVS2";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Control Parameters";
            TableLayoutPanel1.ResumeLayout(false);
            tlp.ResumeLayout(false);
            tlp.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
            OK_Button.Click += new EventHandler(OK_Button_Click);
            Cancel_Button.Click += new EventHandler(Cancel_Button_Click);
            Load += new EventHandler(frmAMVS_Load);
            tmrCheckPosition.Tick += new EventHandler(tmrCheckPosition_Tick);
            mtbStatusIn.KeyDown += new KeyEventHandler(CheckChars);
            mtbStatusOut.KeyDown += new KeyEventHandler(CheckChars);
            cbAddr.SelectedIndexChanged += new EventHandler(cbAddr_SelectedIndexChanged);
        }

        internal TableLayoutPanel TableLayoutPanel1;
        internal Button OK_Button;
        internal Button Cancel_Button;
        internal TableLayoutPanel tlp;
        internal Label lblStatusOut;
        internal Label lblStatusIn;
        internal Label Label7;
        internal ComboBox cbAddr;
        internal MaskedTextBox mtbStatusIn;
        internal MaskedTextBox mtbStatusOut;
        internal Label lblPosition;
        internal Timer tmrCheckPosition;
    }
}
