namespace RenveLix {
	partial class FrmSelectProjectName {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.flpButtonContainer = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(356, 144);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(67, 23);
			this.Cancel_Button.TabIndex = 1;
			this.Cancel_Button.Text = "Cancel";
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(410, 47);
			this.label1.TabIndex = 2;
			this.label1.Text = "These devices originated from multiple projects.\r\nPlease choose which project name" +
    " to use, or select Cancel to use \"New Project\".";
			// 
			// flpButtonContainer
			// 
			this.flpButtonContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flpButtonContainer.AutoSize = true;
			this.flpButtonContainer.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flpButtonContainer.Location = new System.Drawing.Point(16, 49);
			this.flpButtonContainer.Name = "flpButtonContainer";
			this.flpButtonContainer.Size = new System.Drawing.Size(407, 89);
			this.flpButtonContainer.TabIndex = 3;
			this.flpButtonContainer.WrapContents = false;
			// 
			// FrmSelectProjectName
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(435, 179);
			this.Controls.Add(this.flpButtonContainer);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(451, 218);
			this.Name = "FrmSelectProjectName";
			this.Padding = new System.Windows.Forms.Padding(9);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select a Project Name";
			this.Load += new System.EventHandler(this.FrmSelectProjectName_Load);
			this.Shown += new System.EventHandler(this.FrmSelectProjectName_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		internal System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.FlowLayoutPanel flpButtonContainer;
	}
}
