namespace RenveLix
{
    partial class uc_CustomSettings2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc_CustomSettings2));
            this.gbCustomSettings = new System.Windows.Forms.GroupBox();
            this.fctbSettings = new FastColoredTextBoxNS.FastColoredTextBox();
            this.gbCustomSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fctbSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // gbCustomSettings
            // 
            this.gbCustomSettings.Controls.Add(this.fctbSettings);
            this.gbCustomSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCustomSettings.Location = new System.Drawing.Point(0, 0);
            this.gbCustomSettings.Name = "gbCustomSettings";
            this.gbCustomSettings.Size = new System.Drawing.Size(368, 226);
            this.gbCustomSettings.TabIndex = 35;
            this.gbCustomSettings.TabStop = false;
            this.gbCustomSettings.Text = "Custom Settings";
            // 
            // fctbSettings
            // 
            this.fctbSettings.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fctbSettings.AutoIndentChars = false;
            this.fctbSettings.AutoScrollMinSize = new System.Drawing.Size(27, 14);
            this.fctbSettings.BackBrush = null;
            this.fctbSettings.CharHeight = 14;
            this.fctbSettings.CharWidth = 8;
            this.fctbSettings.CurrentLineColor = System.Drawing.Color.Yellow;
            this.fctbSettings.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctbSettings.DelayedTextChangedInterval = 200;
            this.fctbSettings.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.fctbSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctbSettings.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.fctbSettings.IsReplaceMode = false;
            this.fctbSettings.LeftBracket = '{';
            this.fctbSettings.LeftBracket2 = '(';
            this.fctbSettings.Location = new System.Drawing.Point(3, 16);
            this.fctbSettings.Name = "fctbSettings";
            this.fctbSettings.Paddings = new System.Windows.Forms.Padding(0);
            this.fctbSettings.RightBracket = '}';
            this.fctbSettings.RightBracket2 = ')';
            this.fctbSettings.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.fctbSettings.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("fctbSettings.ServiceColors")));
            this.fctbSettings.Size = new System.Drawing.Size(362, 207);
            this.fctbSettings.TabIndex = 2;
            this.fctbSettings.Zoom = 100;
            this.fctbSettings.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctbSettings_TextChanged);
            // 
            // uc_CustomSettings2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbCustomSettings);
            this.Name = "uc_CustomSettings2";
            this.Size = new System.Drawing.Size(368, 226);
            this.gbCustomSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fctbSettings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbCustomSettings;
        private FastColoredTextBoxNS.FastColoredTextBox fctbSettings;
    }
}
