using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace RenveLix
{
    internal partial class frmAddNewDevice : Form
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

        private TableLayoutPanel tlpButtonTable;
        private Label lblDescription;
        private System.ComponentModel.IContainer components = null;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.tlpButtonTable = new TableLayoutPanel();
            this.lblDescription = new Label();
            this.SuspendLayout();
            // 
            // tlpButtonTable
            // 
            this.tlpButtonTable.ColumnCount = 4;
            this.tlpButtonTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.0f));
            this.tlpButtonTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.0f));
            this.tlpButtonTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.0f));
            this.tlpButtonTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.0f));
            this.tlpButtonTable.Dock = DockStyle.Fill;
            this.tlpButtonTable.Location = new Point(9, 9);
            this.tlpButtonTable.Name = "tlpButtonTable";
            this.tlpButtonTable.Padding = new Padding(9);
            this.tlpButtonTable.RowCount = 3;
            this.tlpButtonTable.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333f));
            this.tlpButtonTable.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333f));
            this.tlpButtonTable.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333f));
            this.tlpButtonTable.Size = new Size(566, 464);
            this.tlpButtonTable.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = Color.Transparent;
            this.lblDescription.Dock = DockStyle.Bottom;
            this.lblDescription.ForeColor = SystemColors.ControlDark;
            this.lblDescription.Location = new Point(9, 473);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(566, 34);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "1" + Constants.vbCrLf + "2";
            // 
            // frmAddNewDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(584, 516);
            this.Controls.Add(this.tlpButtonTable);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddNewDevice";
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add New Device";
            this.Shown += new EventHandler(this.frmAddNewDevice_Shown);
            this.ResumeLayout(false);
        }
    }
}
