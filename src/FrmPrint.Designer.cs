namespace RenveLix
{
    partial class FrmPrint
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btExport = new System.Windows.Forms.Button();
            this.btPrint = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.cbVehicle = new System.Windows.Forms.CheckBox();
            this.cbLightbar = new System.Windows.Forms.CheckBox();
            this.cbConnection = new System.Windows.Forms.CheckBox();
            this.cbPatterns = new System.Windows.Forms.CheckBox();
            this.cbSignatureBoxes = new System.Windows.Forms.CheckBox();
            this.cbBoxLabels = new System.Windows.Forms.CheckBox();
            this.cbNotes = new System.Windows.Forms.CheckBox();
            this.cbKeypadPatterns = new System.Windows.Forms.CheckBox();
            this.tbCfgLabels = new System.Windows.Forms.TextBox();
            this.cbCfgLabels = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.btExport, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btPrint, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btCancel, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 180);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(370, 31);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btExport
            // 
            this.btExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btExport.Enabled = false;
            this.btExport.Location = new System.Drawing.Point(3, 3);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(86, 25);
            this.btExport.TabIndex = 2;
            this.btExport.Text = "E&xport...";
            this.btExport.UseVisualStyleBackColor = true;
            this.btExport.Click += new System.EventHandler(this.BtExport_Click);
            // 
            // btPrint
            // 
            this.btPrint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btPrint.Location = new System.Drawing.Point(187, 3);
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(86, 25);
            this.btPrint.TabIndex = 0;
            this.btPrint.Text = "&Print...";
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new System.EventHandler(this.BtPrint_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btCancel.Location = new System.Drawing.Point(279, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(88, 25);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "&Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.BtCancel_Click);
            // 
            // cbVehicle
            // 
            this.cbVehicle.AutoSize = true;
            this.cbVehicle.Checked = true;
            this.cbVehicle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbVehicle.Location = new System.Drawing.Point(15, 12);
            this.cbVehicle.Name = "cbVehicle";
            this.cbVehicle.Size = new System.Drawing.Size(93, 17);
            this.cbVehicle.TabIndex = 3;
            this.cbVehicle.Text = "&Vehicle Image";
            this.cbVehicle.UseVisualStyleBackColor = true;
            // 
            // cbLightbar
            // 
            this.cbLightbar.AutoSize = true;
            this.cbLightbar.Checked = true;
            this.cbLightbar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLightbar.Location = new System.Drawing.Point(15, 35);
            this.cbLightbar.Name = "cbLightbar";
            this.cbLightbar.Size = new System.Drawing.Size(111, 17);
            this.cbLightbar.TabIndex = 4;
            this.cbLightbar.Text = "&Lightbar Drawings";
            this.cbLightbar.UseVisualStyleBackColor = true;
            // 
            // cbConnection
            // 
            this.cbConnection.AutoSize = true;
            this.cbConnection.Checked = true;
            this.cbConnection.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbConnection.Location = new System.Drawing.Point(15, 58);
            this.cbConnection.Name = "cbConnection";
            this.cbConnection.Size = new System.Drawing.Size(122, 17);
            this.cbConnection.TabIndex = 5;
            this.cbConnection.Text = "Device &Connections";
            this.cbConnection.UseVisualStyleBackColor = true;
            // 
            // cbPatterns
            // 
            this.cbPatterns.AutoSize = true;
            this.cbPatterns.Checked = true;
            this.cbPatterns.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPatterns.Location = new System.Drawing.Point(15, 81);
            this.cbPatterns.Name = "cbPatterns";
            this.cbPatterns.Size = new System.Drawing.Size(102, 17);
            this.cbPatterns.TabIndex = 6;
            this.cbPatterns.Text = "Device &Patterns";
            this.cbPatterns.UseVisualStyleBackColor = true;
            this.cbPatterns.CheckedChanged += new System.EventHandler(this.CbPatterns_CheckedChanged);
            // 
            // cbSignatureBoxes
            // 
            this.cbSignatureBoxes.AutoSize = true;
            this.cbSignatureBoxes.Checked = true;
            this.cbSignatureBoxes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSignatureBoxes.Location = new System.Drawing.Point(15, 127);
            this.cbSignatureBoxes.Name = "cbSignatureBoxes";
            this.cbSignatureBoxes.Size = new System.Drawing.Size(103, 17);
            this.cbSignatureBoxes.TabIndex = 7;
            this.cbSignatureBoxes.Text = "&Signature Boxes";
            this.cbSignatureBoxes.UseVisualStyleBackColor = true;
            // 
            // cbBoxLabels
            // 
            this.cbBoxLabels.AutoSize = true;
            this.cbBoxLabels.Location = new System.Drawing.Point(168, 12);
            this.cbBoxLabels.Name = "cbBoxLabels";
            this.cbBoxLabels.Size = new System.Drawing.Size(78, 17);
            this.cbBoxLabels.TabIndex = 8;
            this.cbBoxLabels.Text = "&Box Labels";
            this.cbBoxLabels.UseVisualStyleBackColor = true;
            // 
            // cbNotes
            // 
            this.cbNotes.AutoSize = true;
            this.cbNotes.Location = new System.Drawing.Point(15, 150);
            this.cbNotes.Name = "cbNotes";
            this.cbNotes.Size = new System.Drawing.Size(54, 17);
            this.cbNotes.TabIndex = 9;
            this.cbNotes.Text = "&Notes";
            this.cbNotes.UseVisualStyleBackColor = true;
            // 
            // cbKeypadPatterns
            // 
            this.cbKeypadPatterns.AutoSize = true;
            this.cbKeypadPatterns.Location = new System.Drawing.Point(25, 104);
            this.cbKeypadPatterns.Name = "cbKeypadPatterns";
            this.cbKeypadPatterns.Size = new System.Drawing.Size(142, 17);
            this.cbKeypadPatterns.TabIndex = 10;
            this.cbKeypadPatterns.Text = "Include &Keypad Patterns";
            this.cbKeypadPatterns.UseVisualStyleBackColor = true;
            this.cbKeypadPatterns.Visible = false;
            // 
            // tbCfgLabels
            // 
            this.tbCfgLabels.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbCfgLabels.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbCfgLabels.Location = new System.Drawing.Point(168, 58);
            this.tbCfgLabels.Multiline = true;
            this.tbCfgLabels.Name = "tbCfgLabels";
            this.tbCfgLabels.ReadOnly = true;
            this.tbCfgLabels.Size = new System.Drawing.Size(211, 109);
            this.tbCfgLabels.TabIndex = 11;
            this.tbCfgLabels.WordWrap = false;
            // 
            // cbCfgLabels
            // 
            this.cbCfgLabels.AutoSize = true;
            this.cbCfgLabels.Enabled = false;
            this.cbCfgLabels.Location = new System.Drawing.Point(168, 35);
            this.cbCfgLabels.Name = "cbCfgLabels";
            this.cbCfgLabels.Size = new System.Drawing.Size(167, 17);
            this.cbCfgLabels.TabIndex = 13;
            this.cbCfgLabels.Text = "Config Labels (use text below)";
            this.cbCfgLabels.UseVisualStyleBackColor = true;
            // 
            // FrmPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 223);
            this.Controls.Add(this.cbVehicle);
            this.Controls.Add(this.cbLightbar);
            this.Controls.Add(this.cbConnection);
            this.Controls.Add(this.cbPatterns);
            this.Controls.Add(this.cbKeypadPatterns);
            this.Controls.Add(this.cbSignatureBoxes);
            this.Controls.Add(this.cbNotes);
            this.Controls.Add(this.cbBoxLabels);
            this.Controls.Add(this.cbCfgLabels);
            this.Controls.Add(this.tbCfgLabels);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print";
            this.Load += new System.EventHandler(this.FrmPrint_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btPrint;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btExport;
        internal System.Windows.Forms.CheckBox cbBoxLabels;
        internal System.Windows.Forms.CheckBox cbVehicle;
        internal System.Windows.Forms.CheckBox cbLightbar;
        internal System.Windows.Forms.CheckBox cbConnection;
        internal System.Windows.Forms.CheckBox cbPatterns;
        internal System.Windows.Forms.CheckBox cbSignatureBoxes;
        internal System.Windows.Forms.CheckBox cbNotes;
        internal System.Windows.Forms.CheckBox cbKeypadPatterns;
        private System.Windows.Forms.TextBox tbCfgLabels;
        internal System.Windows.Forms.CheckBox cbCfgLabels;
    }
}
