namespace RenveLix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSignLight : global::System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private global::System.ComponentModel.IContainer components;

        internal  global::System.Windows.Forms.TableLayoutPanel TableLayoutPanel1;
        internal  global::System.Windows.Forms.Button OK_Button;
        internal  global::System.Windows.Forms.Button Cancel_Button;
        internal  global::System.Windows.Forms.Label Label1;
        internal  global::System.Windows.Forms.TextBox tbText;
        internal  global::System.Windows.Forms.RadioButton rbBlack;
        internal  global::System.Windows.Forms.GroupBox gbColour;
        internal  global::System.Windows.Forms.RadioButton rbRed;
        internal  global::System.Windows.Forms.RadioButton rbBlue;
        internal  global::System.Windows.Forms.CheckBox cbInvert;
        internal  global::System.Windows.Forms.CheckBox cbDelete;
        internal  global::System.Windows.Forms.CheckBox cbMirror;
        private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            TableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            OK_Button = new global::System.Windows.Forms.Button();
            Cancel_Button = new global::System.Windows.Forms.Button();
            Label1 = new global::System.Windows.Forms.Label();
            tbText = new global::System.Windows.Forms.TextBox();
            rbBlack = new global::System.Windows.Forms.RadioButton();
            gbColour = new global::System.Windows.Forms.GroupBox();
            rbRed = new global::System.Windows.Forms.RadioButton();
            rbBlue = new global::System.Windows.Forms.RadioButton();
            cbInvert = new global::System.Windows.Forms.CheckBox();
            cbDelete = new global::System.Windows.Forms.CheckBox();
            cbMirror = new global::System.Windows.Forms.CheckBox();
            flowLayoutPanel1 = new global::System.Windows.Forms.FlowLayoutPanel();
            TableLayoutPanel1.SuspendLayout();
            gbColour.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            TableLayoutPanel1.ColumnCount = 2;
            TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50.0f));
            TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50.0f));
            TableLayoutPanel1.Controls.Add(OK_Button, 0, 0);
            TableLayoutPanel1.Controls.Add(Cancel_Button, 1, 0);
            TableLayoutPanel1.Location = new global::System.Drawing.Point(126, 149);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50.0f));
            TableLayoutPanel1.Size = new global::System.Drawing.Size(146, 29);
            TableLayoutPanel1.TabIndex = 0;
            // 
            // OK_Button
            // 
            OK_Button.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            OK_Button.Location = new global::System.Drawing.Point(3, 3);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new global::System.Drawing.Size(67, 23);
            OK_Button.TabIndex = 0;
            OK_Button.Text = "OK";
            OK_Button.Click += new global::System.EventHandler(OK_Button_Click);
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = global::System.Windows.Forms.AnchorStyles.None;
            Cancel_Button.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            Cancel_Button.Location = new global::System.Drawing.Point(76, 3);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new global::System.Drawing.Size(67, 23);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "Cancel";
            Cancel_Button.Click += new global::System.EventHandler(Cancel_Button_Click);
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new global::System.Drawing.Point(13, 13);
            Label1.Name = "Label1";
            Label1.Size = new global::System.Drawing.Size(81, 13);
            Label1.TabIndex = 1;
            Label1.Text = "Sign Light Text:";
            // 
            // tbText
            // 
            tbText.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
            tbText.Location = new global::System.Drawing.Point(100, 10);
            tbText.MaxLength = 17;
            tbText.Name = "tbText";
            tbText.Size = new global::System.Drawing.Size(169, 20);
            tbText.TabIndex = 2;
            // 
            // rbBlack
            // 
            rbBlack.AutoSize = true;
            rbBlack.Location = new global::System.Drawing.Point(26, 19);
            rbBlack.Name = "rbBlack";
            rbBlack.Size = new global::System.Drawing.Size(52, 17);
            rbBlack.TabIndex = 3;
            rbBlack.TabStop = true;
            rbBlack.Text = "Black";
            rbBlack.UseVisualStyleBackColor = true;
            // 
            // gbColour
            // 
            gbColour.Controls.Add(rbRed);
            gbColour.Controls.Add(rbBlue);
            gbColour.Controls.Add(rbBlack);
            gbColour.Location = new global::System.Drawing.Point(12, 36);
            gbColour.Name = "gbColour";
            gbColour.Size = new global::System.Drawing.Size(140, 100);
            gbColour.TabIndex = 4;
            gbColour.TabStop = false;
            gbColour.Text = "Colour";
            // 
            // rbRed
            // 
            rbRed.AutoSize = true;
            rbRed.Location = new global::System.Drawing.Point(26, 65);
            rbRed.Name = "rbRed";
            rbRed.Size = new global::System.Drawing.Size(45, 17);
            rbRed.TabIndex = 5;
            rbRed.TabStop = true;
            rbRed.Text = "Red";
            rbRed.UseVisualStyleBackColor = true;
            // 
            // rbBlue
            // 
            rbBlue.AutoSize = true;
            rbBlue.Location = new global::System.Drawing.Point(26, 42);
            rbBlue.Name = "rbBlue";
            rbBlue.Size = new global::System.Drawing.Size(46, 17);
            rbBlue.TabIndex = 4;
            rbBlue.TabStop = true;
            rbBlue.Text = "Blue";
            rbBlue.UseVisualStyleBackColor = true;
            // 
            // cbInvert
            // 
            cbInvert.AutoSize = true;
            flowLayoutPanel1.SetFlowBreak(cbInvert, true);
            cbInvert.Location = new global::System.Drawing.Point(3, 3);
            cbInvert.Name = "cbInvert";
            cbInvert.Size = new global::System.Drawing.Size(91, 17);
            cbInvert.TabIndex = 5;
            cbInvert.Text = "Invert Colours";
            cbInvert.UseVisualStyleBackColor = true;
            cbInvert.CheckedChanged += new global::System.EventHandler(CheckedChanged);
            // 
            // cbDelete
            // 
            cbDelete.AutoSize = true;
            flowLayoutPanel1.SetFlowBreak(cbDelete, true);
            cbDelete.Location = new global::System.Drawing.Point(3, 49);
            cbDelete.Name = "cbDelete";
            cbDelete.Size = new global::System.Drawing.Size(107, 17);
            cbDelete.TabIndex = 6;
            cbDelete.Text = "Delete Sign Light";
            cbDelete.UseVisualStyleBackColor = true;
            cbDelete.CheckedChanged += new global::System.EventHandler(cbDelete_CheckedChanged);
            // 
            // cbMirror
            // 
            cbMirror.AutoSize = true;
            flowLayoutPanel1.SetFlowBreak(cbMirror, true);
            cbMirror.Location = new global::System.Drawing.Point(3, 26);
            cbMirror.Name = "cbMirror";
            cbMirror.Size = new global::System.Drawing.Size(76, 17);
            cbMirror.TabIndex = 7;
            cbMirror.Text = "Mirror Text";
            cbMirror.UseVisualStyleBackColor = true;
            cbMirror.CheckedChanged += new global::System.EventHandler(CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(cbInvert);
            flowLayoutPanel1.Controls.Add(cbMirror);
            flowLayoutPanel1.Controls.Add(cbDelete);
            flowLayoutPanel1.Location = new global::System.Drawing.Point(158, 46);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new global::System.Drawing.Size(124, 90);
            flowLayoutPanel1.TabIndex = 8;
            // 
            // frmSignLight
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new global::System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new global::System.Drawing.Size(284, 190);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(gbColour);
            Controls.Add(tbText);
            Controls.Add(Label1);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSignLight";
            ShowInTaskbar = false;
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Sign Light Details";
            this.Load += new global::System.EventHandler(frmSignLight_Load);
            this.Shown += new global::System.EventHandler(frmSignLight_Shown);
            TableLayoutPanel1.ResumeLayout(false);
            gbColour.ResumeLayout(false);
            gbColour.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
