namespace RenveLix;

partial class FrmIndexFolder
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

	private void InitializeComponent()
	{
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.cbReIndexAll = new System.Windows.Forms.CheckBox();
		this.label5 = new System.Windows.Forms.Label();
		this.cbFile = new System.Windows.Forms.CheckBox();
		this.btBrowse = new System.Windows.Forms.Button();
		this.tbLocalFolder = new System.Windows.Forms.TextBox();
		this.gbFTP = new System.Windows.Forms.GroupBox();
		this.tbPassword = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.tbUsername = new System.Windows.Forms.TextBox();
		this.label3 = new System.Windows.Forms.Label();
		this.tbFolder = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.tbServer = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.CbEncryption = new System.Windows.Forms.CheckBox();
		this.rpbProgress = new Telerik.WinControls.UI.RadProgressBar();
		this.btBegin = new System.Windows.Forms.Button();
		this.rpvIndexer = new Telerik.WinControls.UI.RadPageView();
		this.rpvpSettings = new Telerik.WinControls.UI.RadPageViewPage();
		this.rpvpResults = new Telerik.WinControls.UI.RadPageViewPage();
		this.tbLog = new System.Windows.Forms.TextBox();
		this.panel1 = new System.Windows.Forms.Panel();
		this.groupBox1.SuspendLayout();
		this.gbFTP.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.rpbProgress)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.rpvIndexer)).BeginInit();
		this.rpvIndexer.SuspendLayout();
		this.rpvpSettings.SuspendLayout();
		this.rpvpResults.SuspendLayout();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBox1
		// 
		this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.groupBox1.Controls.Add(this.cbReIndexAll);
		this.groupBox1.Controls.Add(this.label5);
		this.groupBox1.Controls.Add(this.cbFile);
		this.groupBox1.Controls.Add(this.btBrowse);
		this.groupBox1.Controls.Add(this.tbLocalFolder);
		this.groupBox1.Location = new System.Drawing.Point(12, 3);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(699, 105);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Source Folder";
		// 
		// cbReIndexAll
		// 
		this.cbReIndexAll.AutoSize = true;
		this.cbReIndexAll.Location = new System.Drawing.Point(27, 71);
		this.cbReIndexAll.Name = "cbReIndexAll";
		this.cbReIndexAll.Size = new System.Drawing.Size(114, 17);
		this.cbReIndexAll.TabIndex = 6;
		this.cbReIndexAll.Text = "Force re-index all";
		this.cbReIndexAll.UseVisualStyleBackColor = true;
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(24, 25);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(427, 13);
		this.label5.TabIndex = 5;
		this.label5.Text = "Please ensure the folder you choose contains 'prerelease' and 'public' subfolders:";
		// 
		// cbFile
		// 
		this.cbFile.AutoSize = true;
		this.cbFile.Location = new System.Drawing.Point(187, 71);
		this.cbFile.Name = "cbFile";
		this.cbFile.Size = new System.Drawing.Size(224, 17);
		this.cbFile.TabIndex = 4;
		this.cbFile.Text = "Save index locally only (do not upload)";
		this.cbFile.UseVisualStyleBackColor = true;
		// 
		// btBrowse
		// 
		this.btBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btBrowse.Location = new System.Drawing.Point(595, 43);
		this.btBrowse.Name = "btBrowse";
		this.btBrowse.Size = new System.Drawing.Size(75, 23);
		this.btBrowse.TabIndex = 1;
		this.btBrowse.Text = "Browse...";
		this.btBrowse.UseVisualStyleBackColor = true;
		this.btBrowse.Click += new System.EventHandler(this.BtBrowse_Click);
		// 
		// tbLocalFolder
		// 
		this.tbLocalFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.tbLocalFolder.Location = new System.Drawing.Point(27, 45);
		this.tbLocalFolder.Name = "tbLocalFolder";
		this.tbLocalFolder.Size = new System.Drawing.Size(562, 20);
		this.tbLocalFolder.TabIndex = 0;
		this.tbLocalFolder.TextChanged += new System.EventHandler(this.TbLocalFolder_TextChanged);
		// 
		// gbFTP
		// 
		this.gbFTP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.gbFTP.Controls.Add(this.tbPassword);
		this.gbFTP.Controls.Add(this.label4);
		this.gbFTP.Controls.Add(this.tbUsername);
		this.gbFTP.Controls.Add(this.label3);
		this.gbFTP.Controls.Add(this.tbFolder);
		this.gbFTP.Controls.Add(this.CbEncryption);
		this.gbFTP.Controls.Add(this.label2);
		this.gbFTP.Controls.Add(this.tbServer);
		this.gbFTP.Controls.Add(this.label1);
		this.gbFTP.Location = new System.Drawing.Point(12, 114);
		this.gbFTP.Name = "gbFTP";
		this.gbFTP.Size = new System.Drawing.Size(699, 107);
		this.gbFTP.TabIndex = 1;
		this.gbFTP.TabStop = false;
		this.gbFTP.Text = "FTP Details";
		// 
		// tbPassword
		// 
		this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.tbPassword.Location = new System.Drawing.Point(103, 74);
		this.tbPassword.Name = "tbPassword";
		this.tbPassword.Size = new System.Drawing.Size(308, 20);
		this.tbPassword.TabIndex = 7;
		this.tbPassword.UseSystemPasswordChar = true;
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(29, 77);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(59, 13);
		this.label4.TabIndex = 6;
		this.label4.Text = "Password:";
		// 
		// tbUsername
		// 
		this.tbUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.tbUsername.Location = new System.Drawing.Point(103, 47);
		this.tbUsername.Name = "tbUsername";
		this.tbUsername.Size = new System.Drawing.Size(308, 20);
		this.tbUsername.TabIndex = 5;
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(29, 50);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(61, 13);
		this.label3.TabIndex = 4;
		this.label3.Text = "Username:";
		// 
		// tbFolder
		// 
		this.tbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.tbFolder.Location = new System.Drawing.Point(482, 21);
		this.tbFolder.Name = "tbFolder";
		this.tbFolder.Size = new System.Drawing.Size(188, 20);
		this.tbFolder.TabIndex = 3;
		// 
		// label2
		// 
		this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(433, 24);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(43, 13);
		this.label2.TabIndex = 2;
		this.label2.Text = "Folder:";
		// 
		// tbServer
		// 
		this.tbServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.tbServer.Location = new System.Drawing.Point(103, 21);
		this.tbServer.Name = "tbServer";
		this.tbServer.Size = new System.Drawing.Size(308, 20);
		this.tbServer.TabIndex = 1;
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(29, 24);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(41, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "Server:";
		// 
		// CbEncryption
		// 
		this.CbEncryption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.CbEncryption.AutoSize = true;
		this.CbEncryption.Checked = true;
		this.CbEncryption.CheckState = System.Windows.Forms.CheckState.Checked;
		this.CbEncryption.Location = new System.Drawing.Point(482, 73);
		this.CbEncryption.Name = "CbEncryption";
		this.CbEncryption.Size = new System.Drawing.Size(130, 17);
		this.CbEncryption.TabIndex = 8;
		this.CbEncryption.Text = "Use FTPS Encryption";
		this.CbEncryption.UseVisualStyleBackColor = true;
		// 
		// rpbProgress
		// 
		this.rpbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
		this.rpbProgress.BackColor = System.Drawing.SystemColors.ControlLightLight;
		this.rpbProgress.Location = new System.Drawing.Point(1, 17);
		this.rpbProgress.Name = "rpbProgress";
		this.rpbProgress.RootElement.ControlBounds = new System.Drawing.Rectangle(1, 17, 130, 24);
		this.rpbProgress.Size = new System.Drawing.Size(632, 23);
		this.rpbProgress.TabIndex = 2;
		this.rpbProgress.Text = " ";
		// 
		// btBegin
		// 
		this.btBegin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btBegin.Location = new System.Drawing.Point(639, 17);
		this.btBegin.Name = "btBegin";
		this.btBegin.Size = new System.Drawing.Size(124, 23);
		this.btBegin.TabIndex = 5;
		this.btBegin.Text = "Begin";
		this.btBegin.UseVisualStyleBackColor = true;
		// 
		// rpvIndexer
		// 
		this.rpvIndexer.BackColor = System.Drawing.SystemColors.ControlLightLight;
		this.rpvIndexer.Controls.Add(this.rpvpSettings);
		this.rpvIndexer.Controls.Add(this.rpvpResults);
		this.rpvIndexer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.rpvIndexer.Location = new System.Drawing.Point(6, 6);
		this.rpvIndexer.Name = "rpvIndexer";
		this.rpvIndexer.RootElement.ControlBounds = new System.Drawing.Rectangle(6, 6, 400, 300);
		this.rpvIndexer.SelectedPage = this.rpvpSettings;
		this.rpvIndexer.Size = new System.Drawing.Size(788, 245);
		this.rpvIndexer.TabIndex = 6;
		this.rpvIndexer.ThemeName = "Office2013Light";
		((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvIndexer.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
		((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvIndexer.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Right;
		// 
		// rpvpSettings
		// 
		this.rpvpSettings.Controls.Add(this.gbFTP);
		this.rpvpSettings.Controls.Add(this.groupBox1);
		this.rpvpSettings.ItemSize = new System.Drawing.SizeF(28F, 56F);
		this.rpvpSettings.Location = new System.Drawing.Point(10, 10);
		this.rpvpSettings.Name = "rpvpSettings";
		this.rpvpSettings.Size = new System.Drawing.Size(740, 224);
		this.rpvpSettings.Text = "Settings";
		// 
		// rpvpResults
		// 
		this.rpvpResults.Controls.Add(this.tbLog);
		this.rpvpResults.ItemSize = new System.Drawing.SizeF(28F, 51F);
		this.rpvpResults.Location = new System.Drawing.Point(10, 10);
		this.rpvpResults.Name = "rpvpResults";
		this.rpvpResults.Size = new System.Drawing.Size(740, 224);
		this.rpvpResults.Text = "Results";
		// 
		// tbLog
		// 
		this.tbLog.BackColor = System.Drawing.SystemColors.Window;
		this.tbLog.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tbLog.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.tbLog.Location = new System.Drawing.Point(0, 0);
		this.tbLog.Multiline = true;
		this.tbLog.Name = "tbLog";
		this.tbLog.ReadOnly = true;
		this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.tbLog.Size = new System.Drawing.Size(740, 224);
		this.tbLog.TabIndex = 0;
		this.tbLog.WordWrap = false;
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.btBegin);
		this.panel1.Controls.Add(this.rpbProgress);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(6, 251);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(788, 54);
		this.panel1.TabIndex = 0;
		// 
		// FrmIndexFolder
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(800, 311);
		this.Controls.Add(this.rpvIndexer);
		this.Controls.Add(this.panel1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(816, 350);
		this.Name = "FrmIndexFolder";
		this.Padding = new System.Windows.Forms.Padding(6);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Upload Online Design Library";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmIndexFolder_FormClosing);
		this.Load += new System.EventHandler(this.FrmIndexFolder_Load);
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.gbFTP.ResumeLayout(false);
		this.gbFTP.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.rpbProgress)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.rpvIndexer)).EndInit();
		this.rpvIndexer.ResumeLayout(false);
		this.rpvpSettings.ResumeLayout(false);
		this.rpvpResults.ResumeLayout(false);
		this.rpvpResults.PerformLayout();
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.Button btBrowse;
	private System.Windows.Forms.TextBox tbLocalFolder;
	private System.Windows.Forms.GroupBox gbFTP;
	private System.Windows.Forms.TextBox tbPassword;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.TextBox tbUsername;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.TextBox tbFolder;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.TextBox tbServer;
	private System.Windows.Forms.Label label1;
	private Telerik.WinControls.UI.RadProgressBar rpbProgress;
	private System.Windows.Forms.Button btBegin;
	private Telerik.WinControls.UI.RadPageView rpvIndexer;
	private Telerik.WinControls.UI.RadPageViewPage rpvpSettings;
	private Telerik.WinControls.UI.RadPageViewPage rpvpResults;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.TextBox tbLog;
	private System.Windows.Forms.CheckBox cbFile;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.CheckBox cbReIndexAll;
	private System.Windows.Forms.CheckBox CbEncryption;
}
