using System.Diagnostics;

namespace RenveLix {
    public partial class frmMain : System.Windows.Forms.Form {
        [DebuggerStepThrough()]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            BrightIdeasSoftware.HeaderStateStyle HeaderStateStyle4 = new BrightIdeasSoftware.HeaderStateStyle();
            BrightIdeasSoftware.HeaderStateStyle HeaderStateStyle5 = new BrightIdeasSoftware.HeaderStateStyle();
            BrightIdeasSoftware.HeaderStateStyle HeaderStateStyle6 = new BrightIdeasSoftware.HeaderStateStyle();
            this.ilTabImages = new System.Windows.Forms.ImageList(this.components);
            this.tsmAutomaticallyCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOptionsDefaultFilePath = new System.Windows.Forms.ToolStripMenuItem();
            this.showDeviceAddressesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDeviceNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectBackgroundImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectBackgroundOpacityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewReleaseNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdvancedAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDebugMode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmControlSpy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveBINFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveBINFilesAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsCalibrateMatrix = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOptionsTransferLogging = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RecentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fsFileOpen = new System.Windows.Forms.ToolStripSeparator();
            this.SaveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveProjectAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetUpdatePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAlertMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFileSet = new System.Windows.Forms.ToolStripSeparator();
            this.tsmToolsMessagesImportMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsMessagesExportMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsMessagesExportMessagesAndConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsMessagesCopyMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsUploadOnlineDesigns = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.cJBMasks = new BrightIdeasSoftware.OLVColumn();
            this.cJBMaskStatus = new BrightIdeasSoftware.OLVColumn();
            this.cmsOlvRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EditControlParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cTMasks = new BrightIdeasSoftware.OLVColumn();
            this.ContextMenuStripEditChar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InsertCharacterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditCharacterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CutCopyPaste = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.panWelcome = new System.Windows.Forms.Panel();
            this.tmrRedrawPeriodical = new System.Windows.Forms.Timer(this.components);
            this.HeaderFormatStyle1 = new BrightIdeasSoftware.HeaderFormatStyle();
            this.cmsTabRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TabRenameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveTabCloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TabSaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TabUploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TabExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updateAllInstancesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.Office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            this.tcLightbar = new Telerik.WinControls.UI.RadPageView();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel7 = new Telerik.WinControls.UI.SplitPanel();
            this.splitPanel8 = new Telerik.WinControls.UI.SplitPanel();
            this.tsToolbar = new System.Windows.Forms.ToolStrip();
            this.tsbFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.fsFileSave = new System.Windows.Forms.ToolStripSeparator();
            this.fsSaveEncrypted = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbBrowse = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPull = new System.Windows.Forms.ToolStripButton();
            this.tsbPush = new System.Windows.Forms.ToolStripButton();
            this.tsbPushAll = new System.Windows.Forms.ToolStripButton();
            this.tssContextSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSystem = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbLock = new System.Windows.Forms.ToolStripButton();
            this.tsbArrowChannels = new System.Windows.Forms.ToolStripButton();
            this.tsbGuide = new System.Windows.Forms.ToolStripButton();
            this.tsbIntensity = new System.Windows.Forms.ToolStripButton();
            this.tsbOrder = new System.Windows.Forms.ToolStripButton();
            this.tsbClean = new System.Windows.Forms.ToolStripButton();
            this.tsbResolve = new System.Windows.Forms.ToolStripButton();
            this.tsbData = new System.Windows.Forms.ToolStripButton();
            this.tslDNA = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUsb = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmRedPill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBluePill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmOptionsIncludeXML = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOptionsRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOptionsRegionAU = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOptionsRegionEU = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbTools = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmToolsBinaryToc3dnb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmToolsBusMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLastUploaded = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.cmsOlvRightClick.SuspendLayout();
            this.ContextMenuStripEditChar.SuspendLayout();
            this.CutCopyPaste.SuspendLayout();
            this.cmsTabRightClick.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcLightbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel8)).BeginInit();
            this.tsToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilTabImages
            // 
            this.ilTabImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilTabImages.ImageSize = new System.Drawing.Size(100, 50);
            this.ilTabImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tsmAutomaticallyCheckForUpdates
            // 
            this.tsmAutomaticallyCheckForUpdates.Checked = true;
            this.tsmAutomaticallyCheckForUpdates.CheckOnClick = true;
            this.tsmAutomaticallyCheckForUpdates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmAutomaticallyCheckForUpdates.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmAutomaticallyCheckForUpdates.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmAutomaticallyCheckForUpdates.Name = "tsmAutomaticallyCheckForUpdates";
            this.tsmAutomaticallyCheckForUpdates.Size = new System.Drawing.Size(248, 22);
            this.tsmAutomaticallyCheckForUpdates.Text = "Automatically Check for Updates";
            this.tsmAutomaticallyCheckForUpdates.Click += new System.EventHandler(this.tsmAutomaticallyCheckForUpdates_Click);
            // 
            // tsmOptionsDefaultFilePath
            // 
            this.tsmOptionsDefaultFilePath.CheckOnClick = true;
            this.tsmOptionsDefaultFilePath.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmOptionsDefaultFilePath.Name = "tsmOptionsDefaultFilePath";
            this.tsmOptionsDefaultFilePath.Size = new System.Drawing.Size(248, 22);
            this.tsmOptionsDefaultFilePath.Text = "Preselect C3DNA folder path";
            this.tsmOptionsDefaultFilePath.Click += new System.EventHandler(this.defaultToDocumentsC3DNAToolStripMenuItem_Click);
            // 
            // showDeviceAddressesToolStripMenuItem
            // 
            this.showDeviceAddressesToolStripMenuItem.Checked = true;
            this.showDeviceAddressesToolStripMenuItem.CheckOnClick = true;
            this.showDeviceAddressesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showDeviceAddressesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.showDeviceAddressesToolStripMenuItem.Name = "showDeviceAddressesToolStripMenuItem";
            this.showDeviceAddressesToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.showDeviceAddressesToolStripMenuItem.Text = "Show Device Addresses";
            // 
            // showDeviceNamesToolStripMenuItem
            // 
            this.showDeviceNamesToolStripMenuItem.Checked = true;
            this.showDeviceNamesToolStripMenuItem.CheckOnClick = true;
            this.showDeviceNamesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showDeviceNamesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.showDeviceNamesToolStripMenuItem.Name = "showDeviceNamesToolStripMenuItem";
            this.showDeviceNamesToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.showDeviceNamesToolStripMenuItem.Text = "Show Device Names";
            // 
            // selectBackgroundImageToolStripMenuItem
            // 
            this.selectBackgroundImageToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectBackgroundImageToolStripMenuItem.Name = "selectBackgroundImageToolStripMenuItem";
            this.selectBackgroundImageToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.selectBackgroundImageToolStripMenuItem.Text = "Select Background Image";
            // 
            // selectBackgroundOpacityToolStripMenuItem
            // 
            this.selectBackgroundOpacityToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectBackgroundOpacityToolStripMenuItem.Name = "selectBackgroundOpacityToolStripMenuItem";
            this.selectBackgroundOpacityToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.selectBackgroundOpacityToolStripMenuItem.Text = "Select Background Opacity";
            // 
            // tsmViewHelp
            // 
            this.tsmViewHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmViewHelp.Name = "tsmViewHelp";
            this.tsmViewHelp.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F1));
            this.tsmViewHelp.Size = new System.Drawing.Size(213, 22);
            this.tsmViewHelp.Text = "&View Online Help";
            this.tsmViewHelp.Click += new System.EventHandler(this.ViewHelpToolStripMenuItem_Click);
            // 
            // tsmViewReleaseNotes
            // 
            this.tsmViewReleaseNotes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmViewReleaseNotes.Name = "tsmViewReleaseNotes";
            this.tsmViewReleaseNotes.Size = new System.Drawing.Size(213, 22);
            this.tsmViewReleaseNotes.Text = "View Online Release Notes";
            this.tsmViewReleaseNotes.Click += new System.EventHandler(this.DisplayReleaseNotesToolStripMenuItem_Click);
            // 
            // tsmCheckForUpdates
            // 
            this.tsmCheckForUpdates.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmCheckForUpdates.Name = "tsmCheckForUpdates";
            this.tsmCheckForUpdates.Size = new System.Drawing.Size(213, 22);
            this.tsmCheckForUpdates.Text = "Check for &Updates...";
            this.tsmCheckForUpdates.Click += new System.EventHandler(this.CheckForUpdatesToolStripMenuItem_Click);
            // 
            // tsmAdvancedAccess
            // 
            this.tsmAdvancedAccess.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmAdvancedAccess.Name = "tsmAdvancedAccess";
            this.tsmAdvancedAccess.Size = new System.Drawing.Size(213, 22);
            this.tsmAdvancedAccess.Text = "Request Advanced Access";
            this.tsmAdvancedAccess.Visible = false;
            this.tsmAdvancedAccess.Click += new System.EventHandler(this.FactoryModeRequiresAuthorisationToolStripMenuItem_Click);
            // 
            // tsmDebugMode
            // 
            this.tsmDebugMode.CheckOnClick = true;
            this.tsmDebugMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmDebugMode.Name = "tsmDebugMode";
            this.tsmDebugMode.Size = new System.Drawing.Size(208, 22);
            this.tsmDebugMode.Text = "&Debug Mode";
            // 
            // tsmControlSpy
            // 
            this.tsmControlSpy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmControlSpy.Name = "tsmControlSpy";
            this.tsmControlSpy.Size = new System.Drawing.Size(208, 22);
            this.tsmControlSpy.Text = "ControlSpy";
            this.tsmControlSpy.Click += new System.EventHandler(this.ControlSpyToolStripMenuItem_Click);
            // 
            // tsmAbout
            // 
            this.tsmAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmAbout.Name = "tsmAbout";
            this.tsmAbout.Size = new System.Drawing.Size(213, 22);
            this.tsmAbout.Text = "&About...";
            this.tsmAbout.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // SaveBINFileToolStripMenuItem
            // 
            this.SaveBINFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SaveBINFileToolStripMenuItem.Name = "SaveBINFileToolStripMenuItem";
            this.SaveBINFileToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.SaveBINFileToolStripMenuItem.Text = "Save &Encrypted File (this tab)...";
            this.SaveBINFileToolStripMenuItem.Click += new System.EventHandler(this.ExportBINToolStripMenuItem_Click);
            // 
            // SaveBINFilesAllToolStripMenuItem
            // 
            this.SaveBINFilesAllToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SaveBINFilesAllToolStripMenuItem.Name = "SaveBINFilesAllToolStripMenuItem";
            this.SaveBINFilesAllToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.SaveBINFilesAllToolStripMenuItem.Text = "&Save Encrypted File (all tabs)...";
            this.SaveBINFilesAllToolStripMenuItem.Click += new System.EventHandler(this.ExportBINToolStripMenuItem_Click);
            // 
            // tsmToolsCalibrateMatrix
            // 
            this.tsmToolsCalibrateMatrix.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmToolsCalibrateMatrix.Name = "tsmToolsCalibrateMatrix";
            this.tsmToolsCalibrateMatrix.Size = new System.Drawing.Size(208, 22);
            this.tsmToolsCalibrateMatrix.Text = "Calibrate &Matrix Display...";
            this.tsmToolsCalibrateMatrix.Click += new System.EventHandler(this.CalibrateMatrixDisplayToolStripMenuItem_Click);
            // 
            // tsmOptionsTransferLogging
            // 
            this.tsmOptionsTransferLogging.CheckOnClick = true;
            this.tsmOptionsTransferLogging.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmOptionsTransferLogging.Name = "tsmOptionsTransferLogging";
            this.tsmOptionsTransferLogging.Size = new System.Drawing.Size(248, 22);
            this.tsmOptionsTransferLogging.Text = "Enable Transfer Logging";
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
            this.OpenToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.OpenToolStripMenuItem.Text = "&Open...";
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // RecentFilesToolStripMenuItem
            // 
            this.RecentFilesToolStripMenuItem.Name = "RecentFilesToolStripMenuItem";
            this.RecentFilesToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.RecentFilesToolStripMenuItem.Text = "Recent Files";
            // 
            // fsFileOpen
            // 
            this.fsFileOpen.Name = "fsFileOpen";
            this.fsFileOpen.Size = new System.Drawing.Size(231, 6);
            // 
            // SaveProjectToolStripMenuItem
            // 
            this.SaveProjectToolStripMenuItem.Name = "SaveProjectToolStripMenuItem";
            this.SaveProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.SaveProjectToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.SaveProjectToolStripMenuItem.Text = "Save";
            this.SaveProjectToolStripMenuItem.Click += new System.EventHandler(this.SaveProjectToolStripMenuItem_Click);
            // 
            // SaveProjectAsToolStripMenuItem
            // 
            this.SaveProjectAsToolStripMenuItem.Name = "SaveProjectAsToolStripMenuItem";
            this.SaveProjectAsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.S)));
            this.SaveProjectAsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.SaveProjectAsToolStripMenuItem.Text = "Save As...";
            this.SaveProjectAsToolStripMenuItem.Click += new System.EventHandler(this.SaveTabsAsNewProjectToolStripMenuItem_Click);
            // 
            // SetUpdatePasswordToolStripMenuItem
            // 
            this.SetUpdatePasswordToolStripMenuItem.Name = "SetUpdatePasswordToolStripMenuItem";
            this.SetUpdatePasswordToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.SetUpdatePasswordToolStripMenuItem.Text = "Set Project &Password...";
            this.SetUpdatePasswordToolStripMenuItem.Click += new System.EventHandler(this.SetUpdatePasswordToolStripMenuItem_Click);
            // 
            // setAlertMessageToolStripMenuItem
            // 
            this.setAlertMessageToolStripMenuItem.Name = "setAlertMessageToolStripMenuItem";
            this.setAlertMessageToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.setAlertMessageToolStripMenuItem.Text = "Set Alert Message...";
            this.setAlertMessageToolStripMenuItem.Click += new System.EventHandler(this.setAlertMessageToolStripMenuItem_Click);
            // 
            // CloseProjectToolStripMenuItem
            // 
            this.CloseProjectToolStripMenuItem.Name = "CloseProjectToolStripMenuItem";
            this.CloseProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W));
            this.CloseProjectToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.CloseProjectToolStripMenuItem.Text = "Close...";
            this.CloseProjectToolStripMenuItem.Click += new System.EventHandler(this.CloseProjectToolStripMenuItem_Click);
            // 
            // setFileSet
            // 
            this.setFileSet.Name = "setFileSet";
            this.setFileSet.Size = new System.Drawing.Size(231, 6);
            // 
            // tsmToolsMessagesImportMessages
            // 
            this.tsmToolsMessagesImportMessages.Name = "tsmToolsMessagesImportMessages";
            this.tsmToolsMessagesImportMessages.Size = new System.Drawing.Size(282, 22);
            this.tsmToolsMessagesImportMessages.Text = "Import Messages...";
            // 
            // tsmToolsMessages
            // 
            this.tsmToolsMessages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmToolsMessagesImportMessages,
            this.tsmToolsMessagesExportMessages,
            this.tsmToolsMessagesExportMessagesAndConfig,
            this.tsmToolsMessagesCopyMessages});
            this.tsmToolsMessages.Enabled = false;
            this.tsmToolsMessages.Name = "tsmToolsMessages";
            this.tsmToolsMessages.Size = new System.Drawing.Size(208, 22);
            this.tsmToolsMessages.Text = "Messages";
            // 
            // tsmToolsMessagesExportMessages
            // 
            this.tsmToolsMessagesExportMessages.Name = "tsmToolsMessagesExportMessages";
            this.tsmToolsMessagesExportMessages.Size = new System.Drawing.Size(282, 22);
            this.tsmToolsMessagesExportMessages.Text = "Export &Messages Only to SD Card...";
            this.tsmToolsMessagesExportMessages.Click += new System.EventHandler(this.ExportMessagesConfigToSDCardToolStripMenuItem_Click);
            // 
            // tsmToolsMessagesExportMessagesAndConfig
            // 
            this.tsmToolsMessagesExportMessagesAndConfig.Name = "tsmToolsMessagesExportMessagesAndConfig";
            this.tsmToolsMessagesExportMessagesAndConfig.Size = new System.Drawing.Size(282, 22);
            this.tsmToolsMessagesExportMessagesAndConfig.Text = "Export Messages && Config to SD Card...";
            this.tsmToolsMessagesExportMessagesAndConfig.Click += new System.EventHandler(this.ExportMessagesConfigToSDCardToolStripMenuItem_Click);
            // 
            // tsmToolsMessagesCopyMessages
            // 
            this.tsmToolsMessagesCopyMessages.Name = "tsmToolsMessagesCopyMessages";
            this.tsmToolsMessagesCopyMessages.Size = new System.Drawing.Size(282, 22);
            this.tsmToolsMessagesCopyMessages.Text = "Copy Messages to Clipboard";
            this.tsmToolsMessagesCopyMessages.Click += new System.EventHandler(this.CopyMessagesToClipboardToolStripMenuItem_Click);
            // 
            // tsmToolsUploadOnlineDesigns
            // 
            this.tsmToolsUploadOnlineDesigns.Name = "tsmToolsUploadOnlineDesigns";
            this.tsmToolsUploadOnlineDesigns.Size = new System.Drawing.Size(208, 22);
            this.tsmToolsUploadOnlineDesigns.Text = "Upload Online Designs...";
            this.tsmToolsUploadOnlineDesigns.Visible = false;
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4));
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.ExitToolStripMenuItem.Text = "E&xit";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // PictureBox1
            // 
            this.PictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
            this.PictureBox1.Location = new System.Drawing.Point(11, 364);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(169, 50);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PictureBox1.TabIndex = 5;
            this.PictureBox1.TabStop = false;
            // 
            // cJBMasks
            // 
            this.cJBMasks.AspectName = "Masks";
            this.cJBMasks.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cJBMasks.IsVisible = false;
            this.cJBMasks.MinimumWidth = 150;
            this.cJBMasks.Text = "Masks";
            this.cJBMasks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cJBMasks.Width = 150;
            // 
            // cJBMaskStatus
            // 
            this.cJBMaskStatus.AspectName = "MaskStatus";
            this.cJBMaskStatus.IsVisible = false;
            this.cJBMaskStatus.Text = "MaskStatus";
            // 
            // cmsOlvRightClick
            // 
            this.cmsOlvRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditControlParametersToolStripMenuItem});
            this.cmsOlvRightClick.Name = "cmsJBoxRightClick";
            this.cmsOlvRightClick.Size = new System.Drawing.Size(209, 26);
            // 
            // EditControlParametersToolStripMenuItem
            // 
            this.EditControlParametersToolStripMenuItem.Name = "EditControlParametersToolStripMenuItem";
            this.EditControlParametersToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.EditControlParametersToolStripMenuItem.Text = "Edit Control Parameters...";
            this.EditControlParametersToolStripMenuItem.Click += new System.EventHandler(this.EditControlParametersToolStripMenuItem_Click);
            // 
            // cTMasks
            // 
            this.cTMasks.AspectName = "Masks";
            this.cTMasks.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cTMasks.IsVisible = false;
            this.cTMasks.MinimumWidth = 150;
            this.cTMasks.Text = "Masks";
            this.cTMasks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cTMasks.Width = 150;
            // 
            // ContextMenuStripEditChar
            // 
            this.ContextMenuStripEditChar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertCharacterToolStripMenuItem,
            this.EditCharacterToolStripMenuItem});
            this.ContextMenuStripEditChar.Name = "ContextMenuStripEditChar";
            this.ContextMenuStripEditChar.Size = new System.Drawing.Size(158, 48);
            // 
            // InsertCharacterToolStripMenuItem
            // 
            this.InsertCharacterToolStripMenuItem.Name = "InsertCharacterToolStripMenuItem";
            this.InsertCharacterToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.InsertCharacterToolStripMenuItem.Text = "Insert Character";
            // 
            // EditCharacterToolStripMenuItem
            // 
            this.EditCharacterToolStripMenuItem.Name = "EditCharacterToolStripMenuItem";
            this.EditCharacterToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.EditCharacterToolStripMenuItem.Text = "&Edit Character...";
            // 
            // CutCopyPaste
            // 
            this.CutCopyPaste.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuCut,
            this.ToolStripMenuCopy,
            this.ToolStripMenuPaste});
            this.CutCopyPaste.Name = "CutCopyPaste";
            this.CutCopyPaste.Size = new System.Drawing.Size(145, 70);
            // 
            // ToolStripMenuCut
            // 
            this.ToolStripMenuCut.Name = "ToolStripMenuCut";
            this.ToolStripMenuCut.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
            this.ToolStripMenuCut.Size = new System.Drawing.Size(144, 22);
            this.ToolStripMenuCut.Text = "Cut";
            // 
            // ToolStripMenuCopy
            // 
            this.ToolStripMenuCopy.Name = "ToolStripMenuCopy";
            this.ToolStripMenuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
            this.ToolStripMenuCopy.Size = new System.Drawing.Size(144, 22);
            this.ToolStripMenuCopy.Text = "Copy";
            // 
            // ToolStripMenuPaste
            // 
            this.ToolStripMenuPaste.Name = "ToolStripMenuPaste";
            this.ToolStripMenuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
            this.ToolStripMenuPaste.Size = new System.Drawing.Size(144, 22);
            this.ToolStripMenuPaste.Text = "Paste";
            // 
            // panWelcome
            // 
            this.panWelcome.BackColor = System.Drawing.Color.Black;
            this.panWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panWelcome.Location = new System.Drawing.Point(0, 72);
            this.panWelcome.Name = "panWelcome";
            this.panWelcome.Size = new System.Drawing.Size(1309, 638);
            this.panWelcome.TabIndex = 0;
            this.panWelcome.TabStop = true;
            // 
            // tmrRedrawPeriodical
            // 
            this.tmrRedrawPeriodical.Enabled = true;
            this.tmrRedrawPeriodical.Interval = 1000;
            // 
            // HeaderFormatStyle1
            // 
            this.HeaderFormatStyle1.Hot = HeaderStateStyle4;
            this.HeaderFormatStyle1.Normal = HeaderStateStyle5;
            this.HeaderFormatStyle1.Pressed = HeaderStateStyle6;
            // 
            // cmsTabRightClick
            // 
            this.cmsTabRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TabRenameToolStripMenuItem,
            this.ChangeAddressToolStripMenuItem,
            this.RemoveTabCloseToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.TabSaveAsToolStripMenuItem,
            this.TabUploadToolStripMenuItem,
            this.TabExportToolStripMenuItem,
			this.updateAllInstancesToolStripMenuItem});
            this.cmsTabRightClick.Name = "cmsTabRightClick";
            this.cmsTabRightClick.Size = new System.Drawing.Size(191, 202);
            // 
            // TabRenameToolStripMenuItem
            // 
            this.TabRenameToolStripMenuItem.Name = "TabRenameToolStripMenuItem";
            this.TabRenameToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.TabRenameToolStripMenuItem.Text = "Rename...";
            // 
            // ChangeAddressToolStripMenuItem
            // 
            this.ChangeAddressToolStripMenuItem.Name = "ChangeAddressToolStripMenuItem";
            this.ChangeAddressToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.ChangeAddressToolStripMenuItem.Text = "Address...";
            // 
            // RemoveTabCloseToolStripMenuItem
            // 
            this.RemoveTabCloseToolStripMenuItem.Name = "RemoveTabCloseToolStripMenuItem";
            this.RemoveTabCloseToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.RemoveTabCloseToolStripMenuItem.Text = "Delete...";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            // 
            // TabSaveAsToolStripMenuItem
            // 
            this.TabSaveAsToolStripMenuItem.Name = "TabSaveAsToolStripMenuItem";
            this.TabSaveAsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.TabSaveAsToolStripMenuItem.Text = "Save As...";
            // 
            // TabUploadToolStripMenuItem
            // 
            this.TabUploadToolStripMenuItem.Name = "TabUploadToolStripMenuItem";
            this.TabUploadToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.TabUploadToolStripMenuItem.Text = "Upload...";
            this.TabUploadToolStripMenuItem.Visible = false;
            // 
            // TabExportToolStripMenuItem
            // 
            this.TabExportToolStripMenuItem.Name = "TabExportToolStripMenuItem";
            this.TabExportToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.TabExportToolStripMenuItem.Text = "Save Encrypted...";
            this.TabExportToolStripMenuItem.Visible = false;
            // 
            // updateAllInstancesToolStripMenuItem
            // 
            this.updateAllInstancesToolStripMenuItem.Name = "updateAllInstancesToolStripMenuItem";
            this.updateAllInstancesToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.updateAllInstancesToolStripMenuItem.Text = "Update All Instances...";
            // 
            // tcLightbar
            // 
            this.tcLightbar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tcLightbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcLightbar.Location = new System.Drawing.Point(0, 72);
            this.tcLightbar.Name = "tcLightbar";
            this.tcLightbar.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 72, 400, 300);
            this.tcLightbar.Size = new System.Drawing.Size(1309, 638);
            this.tcLightbar.TabIndex = 11;
            this.tcLightbar.ThemeName = "Office2013Light";
            this.tcLightbar.ItemDropped += new System.EventHandler<Telerik.WinControls.UI.RadPageViewItemDroppedEventArgs>(this.tcLightbar_ItemDropped);
            this.tcLightbar.NewPageRequested += new System.EventHandler(this.FileNew);
            this.tcLightbar.PageRemoving += new System.EventHandler<Telerik.WinControls.UI.RadPageViewCancelEventArgs>(this.CurrentTabClosing);
            this.tcLightbar.PageIndexChanging += new System.EventHandler<Telerik.WinControls.UI.RadPageViewIndexChangingEventArgs>(this.tcLightbar_PageIndexChanging);
            this.tcLightbar.PagesClearing += new System.ComponentModel.CancelEventHandler(this.tcLightbar_PagesClearing);
            this.tcLightbar.PagesCleared += new System.EventHandler(this.tcLightbar_PagesCleared);
            this.tcLightbar.Click += new System.EventHandler(this.tabControl_MouseClick);
            this.tcLightbar.DoubleClick += new System.EventHandler(this.tabControl_DoubleClick);
            // 
            // RadPageViewElementStrip
            // 
			((Telerik.WinControls.UI.RadPageViewStripElement)(this.tcLightbar.GetChildAt(0))).ItemFitMode = Telerik.WinControls.UI.StripViewItemFitMode.None;
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radSplitContainer1.Controls.Add(this.splitPanel7);
            this.radSplitContainer1.Controls.Add(this.splitPanel8);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.radSplitContainer1.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.radSplitContainer1.Size = new System.Drawing.Size(1073, 650);
            this.radSplitContainer1.SplitterWidth = 6;
            this.radSplitContainer1.TabIndex = 0;
            this.radSplitContainer1.TabStop = false;
            this.radSplitContainer1.ThemeName = "Office2013Light";
            // 
            // splitPanel7
            // 
            this.splitPanel7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitPanel7.Location = new System.Drawing.Point(0, 0);
            this.splitPanel7.Name = "splitPanel7";
            this.splitPanel7.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.splitPanel7.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.splitPanel7.Size = new System.Drawing.Size(288, 650);
            this.splitPanel7.SizeInfo.AbsoluteSize = new System.Drawing.Size(288, 200);
            this.splitPanel7.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel7.TabIndex = 0;
            this.splitPanel7.TabStop = false;
            this.splitPanel7.Text = "SplitPanel5";
            // 
            // splitPanel8
            // 
            this.splitPanel8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitPanel8.Location = new System.Drawing.Point(294, 0);
            this.splitPanel8.Name = "splitPanel8";
            this.splitPanel8.RootElement.ControlBounds = new System.Drawing.Rectangle(294, 0, 200, 200);
            this.splitPanel8.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.splitPanel8.Size = new System.Drawing.Size(779, 650);
            this.splitPanel8.TabIndex = 1;
            this.splitPanel8.TabStop = false;
            this.splitPanel8.Text = "SplitPanel6";
            // 
            // tsToolbar
            // 
            this.tsToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsToolbar.ImageScalingSize = new System.Drawing.Size(50, 50);
            this.tsToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFile,
            this.tsbSave,
            this.tsbAdd,
            this.tsbBrowse,
            this.toolStripSeparator1,
            this.tsbPrint,
            this.toolStripSeparator2,
            this.tsbPull,
            this.tsbPush,
            this.tsbPushAll,
            this.tssContextSeparator,
            this.tsbSystem,
            this.tsbLock,
            this.tsbArrowChannels,
            this.tsbGuide,
            this.tsbIntensity,
            this.tsbOrder,
            this.tsbClean,
            this.tsbResolve,
            this.tsbData,
            this.tslDNA,
            this.toolStripSeparator7,
            this.tsbUsb,
            this.toolStripSeparator5,
            this.tsbHelp,
            this.tsbOptions,
            this.tsbTools,
            this.toolStripSeparator4});
            this.tsToolbar.Location = new System.Drawing.Point(0, 0);
            this.tsToolbar.Name = "tsToolbar";
            this.tsToolbar.Size = new System.Drawing.Size(1309, 72);
            this.tsToolbar.TabIndex = 12;
            this.tsToolbar.Text = "tsMenu";
            // 
            // tsbFile
            // 
            this.tsbFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenToolStripMenuItem,
            this.RecentFilesToolStripMenuItem,
            this.fsFileOpen,
            this.SaveProjectToolStripMenuItem,
            this.SaveProjectAsToolStripMenuItem,
            this.fsFileSave,
            this.SaveBINFileToolStripMenuItem,
            this.SaveBINFilesAllToolStripMenuItem,
            this.fsSaveEncrypted,
            this.SetUpdatePasswordToolStripMenuItem,
            this.setAlertMessageToolStripMenuItem,
            this.setFileSet,
            this.CloseProjectToolStripMenuItem,
            this.ExitToolStripMenuItem});
            this.tsbFile.Image = RenveLix.Properties.Resources.bt_file;
            this.tsbFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFile.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbFile.Name = "tsbFile";
            this.tsbFile.Size = new System.Drawing.Size(63, 69);
            this.tsbFile.Text = "File";
            this.tsbFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbFile.ToolTipText = "File & Project related operations";
            // 
            // fsFileSave
            // 
            this.fsFileSave.Name = "fsFileSave";
            this.fsFileSave.Size = new System.Drawing.Size(231, 6);
            // 
            // fsSaveEncrypted
            // 
            this.fsSaveEncrypted.Name = "fsSaveEncrypted";
            this.fsSaveEncrypted.Size = new System.Drawing.Size(231, 6);
            // 
            // tsbSave
            // 
            this.tsbSave.Image = RenveLix.Properties.Resources.bt_save;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(54, 69);
            this.tsbSave.Text = "Save";
            this.tsbSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSave.ToolTipText = "Save the current project";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbAdd
            // 
            this.tsbAdd.Image = RenveLix.Properties.Resources.bt_file_new;
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(54, 69);
            this.tsbAdd.Text = "Add";
            this.tsbAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAdd.ToolTipText = "Add a new device to the current project";
            // 
            // tsbBrowse
            // 
            this.tsbBrowse.Image = RenveLix.Properties.Resources.bt_file_cloud;
            this.tsbBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBrowse.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbBrowse.Name = "tsbBrowse";
            this.tsbBrowse.Size = new System.Drawing.Size(54, 69);
            this.tsbBrowse.Text = "Browse";
            this.tsbBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbBrowse.ToolTipText = "Browse projects in the online design library.";
            this.tsbBrowse.Click += new System.EventHandler(this.OpenDesignBrowser);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 72);
            // 
            // tsbPrint
            // 
            this.tsbPrint.Image = RenveLix.Properties.Resources.bt_print;
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(54, 69);
            this.tsbPrint.Text = "Print";
            this.tsbPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPrint.ToolTipText = "Print device or system details, drawings, etc.";
            this.tsbPrint.Click += new System.EventHandler(this.TsmPrint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 72);
            // 
            // tsbPull
            // 
            this.tsbPull.Image = RenveLix.Properties.Resources.bt_pull;
            this.tsbPull.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPull.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbPull.Name = "tsbPull";
            this.tsbPull.Size = new System.Drawing.Size(54, 69);
            this.tsbPull.Text = "Pull";
            this.tsbPull.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPull.ToolTipText = "Pull configuration from connected system";
            this.tsbPull.Click += new System.EventHandler(this.tsbPull_Click);
            // 
            // tsbPush
            // 
            this.tsbPush.Image = RenveLix.Properties.Resources.bt_push;
            this.tsbPush.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPush.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbPush.Name = "tsbPush";
            this.tsbPush.Size = new System.Drawing.Size(54, 69);
            this.tsbPush.Text = "Push";
            this.tsbPush.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPush.ToolTipText = "Push single device configuration to connected system.\nHold <shift> to add an extr" +
    "a confirmation step before beginning the transfer.";
            this.tsbPush.Click += new System.EventHandler(this.UploadConfigurationData);
            // 
            // tsbPushAll
            // 
            this.tsbPushAll.Image = RenveLix.Properties.Resources.bt_push_all;
            this.tsbPushAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPushAll.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbPushAll.Name = "tsbPushAll";
            this.tsbPushAll.Size = new System.Drawing.Size(54, 69);
            this.tsbPushAll.Text = "Push All";
            this.tsbPushAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPushAll.ToolTipText = "Push entire project configuration to connected system.\nHold <shift> to add an ext" +
    "ra confirmation step before beginning the transfer.";
            this.tsbPushAll.Click += new System.EventHandler(this.UploadConfigurationData);
            // 
            // tssContextSeparator
            // 
            this.tssContextSeparator.Name = "tssContextSeparator";
            this.tssContextSeparator.Size = new System.Drawing.Size(6, 72);
            // 
            // tsbSystem
            // 
            this.tsbSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDeviceAddressesToolStripMenuItem,
            this.showDeviceNamesToolStripMenuItem,
            this.selectBackgroundImageToolStripMenuItem,
            this.selectBackgroundOpacityToolStripMenuItem});
            this.tsbSystem.Image = RenveLix.Properties.Resources.bt_vehicle;
            this.tsbSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSystem.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbSystem.Name = "tsbSystem";
            this.tsbSystem.Size = new System.Drawing.Size(63, 69);
            this.tsbSystem.Text = "System";
            this.tsbSystem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSystem.ToolTipText = "System page settings";
            // 
            // tsbLock
            // 
            this.tsbLock.Image = RenveLix.Properties.Resources.bt_lock_open;
            this.tsbLock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLock.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbLock.Name = "tsbLock";
            this.tsbLock.Size = new System.Drawing.Size(54, 69);
            this.tsbLock.Text = "Design";
            this.tsbLock.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbLock.ToolTipText = resources.GetString("tsbLock.ToolTipText");
            this.tsbLock.Click += new System.EventHandler(this.tsbLock_Click);
            // 
            // tsbArrowChannels
            // 
            this.tsbArrowChannels.Image = RenveLix.Properties.Resources.bt_order_123;
            this.tsbArrowChannels.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbArrowChannels.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbArrowChannels.Name = "tsbArrowChannels";
            this.tsbArrowChannels.Size = new System.Drawing.Size(54, 69);
            this.tsbArrowChannels.Text = "Arrow";
            this.tsbArrowChannels.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbArrowChannels.ToolTipText = "Specify the channels to use for arrow patterns";
            this.tsbArrowChannels.Visible = false;
            // 
            // tsbGuide
            // 
            this.tsbGuide.CheckOnClick = true;
            this.tsbGuide.Image = RenveLix.Properties.Resources.bt_guide;
            this.tsbGuide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGuide.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbGuide.Name = "tsbGuide";
            this.tsbGuide.Size = new System.Drawing.Size(54, 69);
            this.tsbGuide.Text = "Guide";
            this.tsbGuide.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbGuide.ToolTipText = "Show the channel guide overlay";
            this.tsbGuide.CheckedChanged += new System.EventHandler(this.tsbGuide_CheckedChanged);
            // 
            // tsbIntensity
            // 
            this.tsbIntensity.CheckOnClick = true;
            this.tsbIntensity.Image = RenveLix.Properties.Resources.bt_intensity;
            this.tsbIntensity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbIntensity.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbIntensity.Name = "tsbIntensity";
            this.tsbIntensity.Size = new System.Drawing.Size(56, 69);
            this.tsbIntensity.Text = "Intensity";
            this.tsbIntensity.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbIntensity.ToolTipText = "Show channel intensity info in the pattern list";
            this.tsbIntensity.CheckedChanged += new System.EventHandler(this.tsbIntensity_CheckedChanged);
            // 
            // tsbOrder
            // 
            this.tsbOrder.CheckOnClick = true;
            this.tsbOrder.Image = RenveLix.Properties.Resources.bt_order_123;
            this.tsbOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOrder.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbOrder.Name = "tsbOrder";
            this.tsbOrder.Size = new System.Drawing.Size(54, 69);
            this.tsbOrder.Text = "Order";
            this.tsbOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbOrder.ToolTipText = "Reverse the channel display order\n(to match typical lightbar layout)";
            this.tsbOrder.Visible = false;
            this.tsbOrder.CheckedChanged += new System.EventHandler(this.tsbOrder_CheckedChanged);
            // 
            // tsbClean
            // 
            this.tsbClean.Image = RenveLix.Properties.Resources.bt_clean;
            this.tsbClean.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClean.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbClean.Name = "tsbClean";
            this.tsbClean.Size = new System.Drawing.Size(54, 69);
            this.tsbClean.Text = "Clean";
            this.tsbClean.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbClean.ToolTipText = "Declutter the logic-script";
            // 
            // tsbResolve
            // 
            this.tsbResolve.Image = RenveLix.Properties.Resources.bt_gears;
            this.tsbResolve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbResolve.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbResolve.Name = "tsbResolve";
            this.tsbResolve.Size = new System.Drawing.Size(56, 69);
            this.tsbResolve.Text = "Compile";
            this.tsbResolve.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbResolve.ToolTipText = "Validate and compile the logic-script\nHold <shift> to compile as Slave (ID+1)";
            // 
            // tsbData
            // 
            this.tsbData.CheckOnClick = true;
            this.tsbData.Image = RenveLix.Properties.Resources.bt_data;
            this.tsbData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbData.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbData.Name = "tsbData";
            this.tsbData.Size = new System.Drawing.Size(54, 69);
            this.tsbData.Text = "Output";
            this.tsbData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbData.ToolTipText = "Display the compiled output data";
            // 
            // tslDNA
            // 
            this.tslDNA.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslDNA.Image = RenveLix.Properties.Resources.logo_c3dna;
            this.tslDNA.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tslDNA.Margin = new System.Windows.Forms.Padding(2, 1, 5, 2);
            this.tslDNA.Name = "tslDNA";
            this.tslDNA.Size = new System.Drawing.Size(97, 69);
            this.tslDNA.Text = " ";
            this.tslDNA.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 72);
            // 
            // tsbUsb
            // 
            this.tsbUsb.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbUsb.ForeColor = System.Drawing.Color.Red;
            this.tsbUsb.Image = RenveLix.Properties.Resources.bt_usb_red;
            this.tsbUsb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUsb.Name = "tsbUsb";
            this.tsbUsb.Size = new System.Drawing.Size(83, 69);
            this.tsbUsb.Text = "Disconnected";
            this.tsbUsb.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator5.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 72);
            // 
            // tsbHelp
            // 
            this.tsbHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewHelp,
            this.tsmViewReleaseNotes,
            this.tsmCheckForUpdates,
            this.tsmAdvancedAccess,
            this.tsmAbout,
            this.tsmRedPill,
            this.tsmBluePill});
            this.tsbHelp.Image = RenveLix.Properties.Resources.bt_help;
            this.tsbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHelp.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Size = new System.Drawing.Size(63, 69);
            this.tsbHelp.Text = "Help";
            this.tsbHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsmRedPill
            // 
            this.tsmRedPill.Name = "tsmRedPill";
            this.tsmRedPill.Size = new System.Drawing.Size(213, 22);
            this.tsmRedPill.Text = "Take the Red Pill...";
            this.tsmRedPill.Click += new System.EventHandler(this.tsmRedPill_Click);
            // 
            // tsmBluePill
            // 
            this.tsmBluePill.Name = "tsmBluePill";
            this.tsmBluePill.Size = new System.Drawing.Size(213, 22);
            this.tsmBluePill.Text = "Take the Blue Pill...";
            this.tsmBluePill.Click += new System.EventHandler(this.tsmBluePill_Click);
            // 
            // tsbOptions
            // 
            this.tsbOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAutomaticallyCheckForUpdates,
            this.tsmOptionsDefaultFilePath,
            this.tsmOptionsIncludeXML,
            this.tsmOptionsTransferLogging,
            this.tsmOptionsRegion});
            this.tsbOptions.Image = RenveLix.Properties.Resources.bt_options;
            this.tsbOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOptions.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbOptions.Name = "tsbOptions";
            this.tsbOptions.Size = new System.Drawing.Size(63, 69);
            this.tsbOptions.Text = "Settings";
            this.tsbOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsmOptionsIncludeXML
            // 
            this.tsmOptionsIncludeXML.CheckOnClick = true;
            this.tsmOptionsIncludeXML.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmOptionsIncludeXML.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmOptionsIncludeXML.Name = "tsmOptionsIncludeXML";
            this.tsmOptionsIncludeXML.Size = new System.Drawing.Size(248, 22);
            this.tsmOptionsIncludeXML.Text = "Include &XML in Config Data";
            // 
            // tsmOptionsRegion
            // 
            this.tsmOptionsRegion.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOptionsRegionAU,
            this.tsmOptionsRegionEU});
            this.tsmOptionsRegion.Name = "tsmOptionsRegion";
            this.tsmOptionsRegion.Size = new System.Drawing.Size(248, 22);
            this.tsmOptionsRegion.Text = "Region";
            // 
            // tsmOptionsRegionAU
            // 
            this.tsmOptionsRegionAU.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmOptionsRegionAU.Name = "tsmOptionsRegionAU";
            this.tsmOptionsRegionAU.Size = new System.Drawing.Size(90, 22);
            this.tsmOptionsRegionAU.Text = "AU";
            // 
            // tsmOptionsRegionEU
            // 
            this.tsmOptionsRegionEU.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmOptionsRegionEU.Name = "tsmOptionsRegionEU";
            this.tsmOptionsRegionEU.Size = new System.Drawing.Size(90, 22);
            this.tsmOptionsRegionEU.Text = "EU";
            // 
            // tsbTools
            // 
            this.tsbTools.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmToolsMessages,
            this.tsmToolsCalibrateMatrix,
            this.tsmToolsUploadOnlineDesigns,
            this.tsmToolsBinaryToc3dnb,
            this.tsmToolsBusMonitor,
            this.tsmLastUploaded,
            this.tsmDebugMode,
            this.tsmControlSpy});
            this.tsbTools.Image = RenveLix.Properties.Resources.bt_tools;
            this.tsbTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTools.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbTools.Name = "tsbTools";
            this.tsbTools.Size = new System.Drawing.Size(63, 69);
            this.tsbTools.Text = "Tools";
            this.tsbTools.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsmToolsBinaryToc3dnb
            // 
            this.tsmToolsBinaryToc3dnb.Name = "tsmToolsBinaryToc3dnb";
            this.tsmToolsBinaryToc3dnb.Size = new System.Drawing.Size(208, 22);
            this.tsmToolsBinaryToc3dnb.Text = "Convert bin to c3dnb...";
            this.tsmToolsBinaryToc3dnb.Click += new System.EventHandler(this.tsmToolsBinaryToc3dnb_Click);
            // 
            // tsmToolsBusMonitor
            // 
            this.tsmToolsBusMonitor.Name = "tsmToolsBusMonitor";
            this.tsmToolsBusMonitor.Size = new System.Drawing.Size(208, 22);
            this.tsmToolsBusMonitor.Text = "&Bus Monitor";
            // 
            // tsmLastUploaded
            // 
            this.tsmLastUploaded.CheckOnClick = true;
            this.tsmLastUploaded.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmLastUploaded.Name = "tsmLastUploaded";
            this.tsmLastUploaded.Size = new System.Drawing.Size(208, 22);
            this.tsmLastUploaded.Text = "Debug Last Upload";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 72);
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1309, 710);
            this.Controls.Add(this.tcLightbar);
            this.Controls.Add(this.panWelcome);
            this.Controls.Add(this.tsToolbar);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1024, 748);
            this.Name = "frmMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = Caption;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.ResizeBegin += new System.EventHandler(this.frmMain_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmMain_ResizeEnd);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.cmsOlvRightClick.ResumeLayout(false);
            this.ContextMenuStripEditChar.ResumeLayout(false);
            this.CutCopyPaste.ResumeLayout(false);
            this.cmsTabRightClick.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcLightbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel8)).EndInit();
            this.tsToolbar.ResumeLayout(false);
            this.tsToolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
