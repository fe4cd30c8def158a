using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RenveLix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSelectNewAddress : Form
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

        internal TableLayoutPanel tlpButtons;



        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            tlpButtons = new TableLayoutPanel();
            SuspendLayout();
            tlpButtons.ColumnCount = 3;
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.0F));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34.0F));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.0F));
            tlpButtons.Location = new Point(16, 24);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 5;
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20.0F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20.0F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20.0F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20.0F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20.0F));
            tlpButtons.Size = new Size(361, 156);
            tlpButtons.TabIndex = 3;
            AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(392, 204);
            Controls.Add(tlpButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSelectNewAddress";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Please Select a New Address";
            Load += frmSelectNewAddress_Load;
            Shown += frmSelectNewAddress_Shown;
            KeyDown += frmSelectNewAddress_KeyDown;
            ResumeLayout(false);
        }
    }
}
