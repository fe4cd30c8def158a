using System;
using System.Windows.Forms;

namespace RenveLix
{
    internal partial class frmEnterAlert : Form
    {
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.Button okButton;
        internal TextBox tbAlert;

        // Required by the Windows Form Designer

        private System.ComponentModel.IContainer components = null;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.tbAlert = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(348, 248);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // tbAlert
            // 
            this.tbAlert.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbAlert.Location = new System.Drawing.Point(12, 12);
            this.tbAlert.Multiline = true;
            this.tbAlert.Name = "tbAlert";
            this.tbAlert.ScrollBars = ScrollBars.Vertical;
            this.tbAlert.Size = new System.Drawing.Size(411, 230);
            this.tbAlert.TabIndex = 0;
            // 
            // frmEnterAlert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 283);
            this.Controls.Add(this.tbAlert);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 300);
            this.Name = "frmEnterAlert";
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Alert Message";
            this.Shown += new EventHandler(this.frmEnterAlert_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
