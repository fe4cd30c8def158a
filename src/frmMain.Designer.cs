namespace RenveLix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmMain : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.ToolStripMenuItem NewToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem OpenToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem tsmToolsMessages;
        internal System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem tsmViewHelp;
        internal System.Windows.Forms.ToolStripMenuItem tsmCheckForUpdates;
        internal System.Windows.Forms.ToolStripMenuItem tsmAbout;
        internal System.Windows.Forms.ImageList ilTabImages;
        internal System.Windows.Forms.ToolStripSeparator fsFileOpen;
        internal System.Windows.Forms.ContextMenuStrip CutCopyPaste;
        internal System.Windows.Forms.ToolStripMenuItem ToolStripMenuCut;
        internal System.Windows.Forms.ToolStripMenuItem ToolStripMenuCopy;
        internal System.Windows.Forms.ToolStripMenuItem ToolStripMenuPaste;
        internal System.Windows.Forms.ToolStripMenuItem tsmViewReleaseNotes;
        internal System.Windows.Forms.ToolStripMenuItem SaveProjectToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem SaveProjectAsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem RecentFilesToolStripMenuItem;
        internal System.Windows.Forms.ContextMenuStrip ContextMenuStripEditChar;
        internal System.Windows.Forms.ToolStripMenuItem InsertCharacterToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem EditCharacterToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator setFileSet;
        internal System.Windows.Forms.ContextMenuStrip cmsOlvRightClick;
        internal System.Windows.Forms.ToolStripMenuItem EditControlParametersToolStripMenuItem;
        internal BrightIdeasSoftware.OLVColumn cJBMaskStatus;
        internal System.Windows.Forms.Panel panWelcome;
        internal System.Windows.Forms.Timer tmrRedrawPeriodical;
        internal BrightIdeasSoftware.HeaderFormatStyle HeaderFormatStyle1;
        internal BrightIdeasSoftware.OLVColumn cJBMasks;
        internal BrightIdeasSoftware.OLVColumn cTMasks;
        internal System.Windows.Forms.ToolStripMenuItem tsmToolsCalibrateMatrix;
        internal System.Windows.Forms.ToolStripMenuItem CloseProjectToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem tsmAutomaticallyCheckForUpdates;
        internal System.Windows.Forms.ToolStripMenuItem tsmToolsMessagesExportMessages;
        internal System.Windows.Forms.ToolStripMenuItem tsmToolsMessagesExportMessagesAndConfig;
        internal System.Windows.Forms.ContextMenuStrip cmsTabRightClick;
        internal System.Windows.Forms.ToolStripMenuItem TabSaveAsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem TabRenameToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem TabExportToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem TabUploadToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem RemoveTabCloseToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem tsmToolsMessagesCopyMessages;
        internal System.Windows.Forms.ToolStripMenuItem SetUpdatePasswordToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem ChangeAddressToolStripMenuItem;
        private Telerik.WinControls.UI.RadPageView tcLightbar;
        private Telerik.WinControls.Themes.Office2013LightTheme Office2013LightTheme1;
        internal System.Windows.Forms.ToolStripMenuItem tsmAdvancedAccess;
        internal System.Windows.Forms.ToolStripMenuItem tsmControlSpy;
        private static frmMain _DefaultInstance;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer1;
        private Telerik.WinControls.UI.SplitPanel splitPanel7;
        private Telerik.WinControls.UI.SplitPanel splitPanel8;
        private System.Windows.Forms.ToolStripMenuItem tsmOptionsDefaultFilePath;
        private System.Windows.Forms.ToolStripMenuItem selectBackgroundImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectBackgroundOpacityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDeviceAddressesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDeviceNamesToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem SaveBINFilesAllToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem SaveBINFileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem tsmToolsMessagesImportMessages;
        private System.Windows.Forms.ToolStripMenuItem tsmToolsUploadOnlineDesigns;
        private System.Windows.Forms.ToolStripMenuItem setAlertMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateAllInstancesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmDebugMode;
        private System.Windows.Forms.ToolStripMenuItem tsmOptionsTransferLogging;
        private System.Windows.Forms.ToolStripSeparator TransferSeparator3;
        private System.Windows.Forms.ToolStrip tsToolbar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton tsbPull;
        internal System.Windows.Forms.ToolStripButton tsbPush;
        internal System.Windows.Forms.ToolStripButton tsbPushAll;
        private System.Windows.Forms.ToolStripButton tsbBrowse;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbLock;
        private System.Windows.Forms.ToolStripDropDownButton tsbFile;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripDropDownButton tsbOptions;
        private System.Windows.Forms.ToolStripDropDownButton tsbHelp;
        internal System.Windows.Forms.ToolStripDropDownButton tsbSystem;
        private System.Windows.Forms.ToolStripMenuItem blahToolStripMenuItem;
        internal System.Windows.Forms.ToolStripButton tsbUsb;
        private System.Windows.Forms.ToolStripDropDownButton tsbTools;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbClean;
        private System.Windows.Forms.ToolStripButton tsbResolve;
        private System.Windows.Forms.ToolStripSeparator fsFileSave;
        private System.Windows.Forms.ToolStripSeparator fsSaveEncrypted;
        private System.Windows.Forms.ToolStripSeparator tssContextSeparator;
        internal System.Windows.Forms.ToolStripButton tsbData;
        private System.Windows.Forms.ToolStripButton tsbSave;
        internal System.Windows.Forms.ToolStripButton tsbGuide;
        private System.Windows.Forms.ToolStripLabel tslDNA;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        internal System.Windows.Forms.ToolStripButton tsbOrder;
        private System.Windows.Forms.ToolStripMenuItem tsmLastUploaded;
        internal System.Windows.Forms.ToolStripButton tsbPrint;
        internal System.Windows.Forms.ToolStripMenuItem tsmOptionsIncludeXML;
        private System.Windows.Forms.ToolStripMenuItem tsmRedPill;
        private System.Windows.Forms.ToolStripMenuItem tsmBluePill;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmToolsBusMonitor;
        private System.Windows.Forms.ToolStripMenuItem tsmOptionsRegion;
        private System.Windows.Forms.ToolStripMenuItem tsmOptionsRegionAU;
        private System.Windows.Forms.ToolStripMenuItem tsmOptionsRegionEU;
        internal System.Windows.Forms.ToolStripButton tsbArrowChannels;
        private System.Windows.Forms.ToolStripMenuItem tsmToolsBinaryToc3dnb;
        internal System.Windows.Forms.ToolStripButton tsbIntensity;

        internal string DataServer;
        internal static bool useLegacyDataServer;
        private const string C3Config = "C3-DNA Configuration";
        internal const string DropDownLink = "(link pattern)";
        internal const string DropDownNone = "<none>";
        internal const string DropDownWAV = "Load WAV...";
        private const string Hazpass = "<PROJECT_PASSWORD>";
        internal static readonly string PwFile = "password";
        internal bool IsReadOnlyMode;
        private const string Caption = "Pelmetro DNA Toolbox";
        internal const string TempExtension = ".tmp";
        internal static string _userCodeStr;
        public static uint UserCode;
        public static uint UserAuth;
        public static readonly uint UA_ENG = 0x0001;
        public static readonly uint UA_RAU = 0x0100;
        public static readonly uint UA_REU = 0x0200;
        public static readonly uint UA_REGION_MASK = UA_RAU | UA_REU;
        public static readonly uint UA_LIB = 0x0004;
        public static readonly uint UA_TRP = 0x0002;
        public static readonly uint UA_SAL = 0x0008;
        public static readonly uint UA_MFG = 0x0010;
        public static readonly uint UA_LOG = 0x0020;
        public static readonly uint UA_ADV = 0x0040;
        public static readonly uint UA_AUTH_MASK = UA_ENG | UA_TRP | UA_LIB | UA_SAL | UA_MFG | UA_LOG | UA_ADV;
        internal patternParse patterns;
        private const string DefaultSettings = "settings";
        private Serialise.jboxFileType defaultJboxSettings; // the default settings to be used for any new jbox_v2 tab created
        internal static Serialise.PursuitFileType defaultPursuitSettings;
        internal static Serialise.vantageFileType defaultVantageSettings;
        internal static Serialise.S21FileType defaultS21Settings;
        private Serialise.touchFileType defaultTouchSettings; // the default settings to be used for any new touch_v2 tab created
        internal System.Collections.Generic.List<PatternData> localFolderPatterns;
        internal Serialise.BaseFileType currentFile; // holds all data for current tab
        private frmMain.MRUitems MRUlist;
        private ucPursuit ucPursuit; // object of pursuit tab
        private ucVantage ucVantage; // object of vantage tab
        private ucS21 ucS21; // object of s21 tab
        internal uc_frmMain_usb_Interface ucUSB;
        internal static Serialise.DeviceConfigArray.Device[] AllDevices;
        internal static Serialise.DeviceConfigArray.Device[] Keypads;
        internal BusMonitorForm BusMonitor;
        private object mediaPlayer; // uc_intro (WPF), untyped so that Mono can load frmMain
        internal shared_winusb shared_USB;
        private System.Drawing.Bitmap systemTabImage; // System tab image
        private Update cUpdate;
        internal System.ComponentModel.BackgroundWorker bwProgress;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
