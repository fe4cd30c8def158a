/*
 * Edits one lightbar design and shows it across design, manufacturing and logic tabs, with the
 * pattern and pin tables hosted by the parent form. The constructor wires the context menus,
 * picture-box mouse events and change notifications. It then starts a background task that loads
 * shell images into a concurrent dictionary. initVals must run next: it waits for that task, takes
 * the design record (an override or the parent form's current file) and fills every control from
 * it while bLoading is set. It then hands the pattern and pin configuration to the parent form's
 * tables, refreshes the BOM and shows the control again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public partial class ucVantage : UserControl, ICostControl
    {
        /// <summary>
        /// Set for the span of initVals while controls are filled from the design record, and
        /// cleared before the tab reselection, BOM refresh and channel update at the end of that
        /// method.
        /// </summary>
        private bool bLoading = false;
        private bool bRepainting = false;
        internal bool NeedsSecondController = false;
        private List<Utilities.LightbarColours> headColours;
        private List<Utilities.LightbarColours> shellColours;
        private short last21_26channel = -1;
        private short last01_20channel = -1;

        private bool bHover = false;
        private Serialise.vantageFileType defaultVantageSettings;
        internal Serialise.vantageFileType currentVantage;
        private frmMain parentForm;
        private BOMgenerator currentBOM;
        private decimal resizeRatio;
        internal Animation LocalAnimations = new Animation();
        private short currentShellIndex = 0;
        public event EventHandler SomethingChanged;
        private readonly System.Threading.Mutex displayMutex = new System.Threading.Mutex();

        private readonly Point iGap = new Point(-2, 40);
        private readonly Pen hoverPen = new Pen(Color.LightGray, 3);
        /// <summary>
        /// Readonly yet not initialised here, so it is built in the constructor, where it gets
        /// centre alignment on both axes.
        /// </summary>
        private readonly StringFormat hoverStringFormat;
        private readonly FontFamily hoverFont = new FontFamily("Verdana");
        /// <summary>
        /// The table of layouts offered in the length combo. initVals leaves out entries whose
        /// Legacy is set and looks an entry up by LengthDefn, not by the leading text. Two pairs
        /// share leading text ("1220" and "1830") but have different layout strings, so matching on
        /// that text alone would be ambiguous.
        /// </summary>
        private readonly List<VantageLength> vantageLengths = new List<VantageLength>
        {
            new VantageLength("610  ", "SS", 255, false),
            new VantageLength("760  ", "SSS", 255, false),
            new VantageLength("910  ", "SSSS", 255, false),
            new VantageLength("1070", "SLS", 255, false),
            new VantageLength("1220", "LL", 255, false),
            new VantageLength("1220", "SXS", 255, false),
            new VantageLength("1370", "LSL", 255, false),
            new VantageLength("1470", "SSLSS", 255, false),
            new VantageLength("1520", "LSSL", 255, false),
            new VantageLength("1680", "LLL", 255, false),
            new VantageLength("1830", "LSSSSL", 255, false),
            new VantageLength("1830", "LXL", 255, false),
            new VantageLength("2130", "LSXSL", 255, false)
        };
        /// <summary>
        /// Rows are grouped by the code string (S, L, X, LE, SE), and each group has positive and
        /// negative numbered rows. S, L and X also appear as letters in the layout strings above.
        /// LE and SE do not, and in the LE group the row numbered 7 sits between -1 and -2, so
        /// order within a group is not strictly by number.
        /// </summary>
        private readonly List<vantageHeadStruct> headInformation = new List<vantageHeadStruct>
        {
                new vantageHeadStruct(1,"S",                  25, 28,       0),
                new vantageHeadStruct(-1,"S",                125,250,     180),
                new vantageHeadStruct(1,"L",                 335, 28,       0),
                new vantageHeadStruct(2,"L",                 230, 28,       0),
                new vantageHeadStruct(3,"L",                 125, 28,       0),
                new vantageHeadStruct(4,"L",                  20, 28,       0),
                new vantageHeadStruct(-1,"L",                430,250,     180),
                new vantageHeadStruct(-2,"L",                325,250,     180),
                new vantageHeadStruct(-3,"L",                220,250,     180),
                new vantageHeadStruct(-4,"L",                115,250,     180),
                new vantageHeadStruct(1,"X",                 506, 28,       0),
                new vantageHeadStruct(2,"X",                 406, 28,       0),
                new vantageHeadStruct(3,"X",                 306, 28,       0),
                new vantageHeadStruct(4,"X",                 206, 28,       0),
                new vantageHeadStruct(5,"X",                 106, 28,       0),
                new vantageHeadStruct(6,"X",                   6, 28,       0),
                new vantageHeadStruct(-1,"X",                601,250,     180),
                new vantageHeadStruct(-2,"X",                501,250,     180),
                new vantageHeadStruct(-3,"X",                401,250,     180),
                new vantageHeadStruct(-4,"X",                301,250,     180),
                new vantageHeadStruct(-5,"X",                201,250,     180),
                new vantageHeadStruct(-6,"X",                101,250,     180),
                new vantageHeadStruct(1,"LE",                505, 28,       0),
                new vantageHeadStruct(2,"LE",                405, 28,       0),
                new vantageHeadStruct(3,"LE",                305, 28,       0),
                new vantageHeadStruct(4,"LE",                205, 28,       0),
                new vantageHeadStruct(5,"LE",                105, 28,       0),
                new vantageHeadStruct(6,"LE",                 23,108,     -60),
                new vantageHeadStruct(-1,"LE",               600,250,     180),
                new vantageHeadStruct(7,"LE",                 20,186,     -90),
                new vantageHeadStruct(-2,"LE",               500,250,     180),
                new vantageHeadStruct(-3,"LE",               400,250,     180),
                new vantageHeadStruct(-4,"LE",               300,250,     180),
                new vantageHeadStruct(-5,"LE",               200,250,     180),
                new vantageHeadStruct(-6,"LE",                70,252,    -120),
                new vantageHeadStruct(1,"SE",                205, 28,       0),
                new vantageHeadStruct(2,"SE",                105, 28,       0),
                new vantageHeadStruct(3,"SE",                 23,108,     -60),
                new vantageHeadStruct(4,"SE",                 20,186,     -90),
                new vantageHeadStruct(-1,"SE",               300,250,     180),
                new vantageHeadStruct(-2,"SE",               200,250,     180),
                new vantageHeadStruct(-3,"SE",                70,252,    -120)
            };
        /// <summary>
        /// Concurrent because it is filled from a thread-pool thread by shellImageTask while the UI
        /// thread carries on. Keys are file names, and each bitmap's Tag holds the same name.
        /// </summary>
        private readonly ConcurrentDictionary<String, Bitmap> vantageShellImages = new ConcurrentDictionary<String, Bitmap>();
        private VantageLength SelectedVantageLength;
        private vantageHeadConfig lastHeadClickLED;
        private Rectangle ChannelGuideRect;
        /// <summary>
        /// Started at the end of the constructor and waited on at the start of initVals, so
        /// everything after that wait sees the full set of loaded shell images.
        /// </summary>
        private readonly System.Threading.Tasks.Task shellImageTask;
        private IContainer components = null;
        private RadSplitContainer containerLightbar;
        private SplitPanel spRight;
        internal Button btReset;
        internal Timer tmrRedrawPeriodical;
        internal ContextMenuStrip cmsShellColours;
        internal ToolStripMenuItem tsmiShellClear;
        internal ToolStripMenuItem tsmiShellRed;
        internal ToolStripMenuItem tsmiShellBlue;
        internal ToolStripMenuItem tsmiShellAmber;
        internal ToolStripSeparator tssCable;
        internal ToolStripMenuItem tsmiCableLeft;
        internal ToolStripMenuItem tsmiCableRight;
        internal ContextMenuStrip cmsLEDConfig;
        internal ToolStripMenuItem tsmiHeadNone;
        internal ToolStripMenuItem tsmiHeadRed;
        internal ToolStripMenuItem tsmiHeadBlue;
        internal ToolStripMenuItem tsmiHeadAmber;
        internal ToolStripMenuItem tsmiHeadRedBlue;
        private ToolStripSeparator tss1;
        private ToolStripMenuItem tsmiSetChannel;
        private ToolStripMenuItem tsmiPatternPhase;
        private ToolStripMenuItem tsmiPhase1;
        private ToolStripMenuItem tsmiPhase2;
        private ToolStripMenuItem tsmiPhase12;
        private ToolStripMenuItem tsmiMask;
        private SplitPanel spLeft;
        internal RadPageView rpvBottomTabs;
        private RadPageViewPage rpvpTabDesign;
        private RadSplitContainer scLightbar;
        private SplitPanel spVantageDesignPanel;
        internal ProgressBar pbRender;
        public ComboBox cmbLength;
        internal PictureBox pbLightbar;
        private SplitPanel spPatternDataPanel;
        private RadPageViewPage rpvpTabManufacturing;
        internal Panel panManufacturing;
        private RadPageView tcVantageDrawingBOM;
        private RadPageViewPage rpvBOMpreview;
        internal PictureBox pbVantageDrawing;
        private RadPageViewPage rpvBOM;
        internal DataGridView dgvBOM;
        internal GroupBox gbPmanufacturing;
        internal TextBox tbMountingKit;
        internal Label label4;
        internal TextBox tbDesc;
        internal Label Label5;
        internal TextBox tbRevisionD;
        internal TextBox tbRev;
        internal Label Label7;
        internal TextBox tbLightbar;
        internal Label Label2;
        internal Label Label8;
        internal TextBox tbBOMadjust;
        internal Label lblBOMadjust;
        internal FlowLayoutPanel flpManufacturing;
        internal Label Label79;
        internal Label Label81;
        internal Label Label80;
        internal Label Label24;
        internal Label Label6;
        internal TextBox tbPengineeringD;
        internal TextBox tbPengineering;
        internal CheckBox cbPengineering;
        internal Label Label19;
        internal TextBox tbPproductionD;
        internal TextBox tbPproduction;
        internal CheckBox cbPproduction;
        internal Label Label22;
        internal TextBox tbPsalesD;
        internal TextBox tbPsales;
        internal CheckBox cbPsales;
        internal Label Label23;
        internal TextBox tbPreleasedD;
        internal TextBox tbPreleased;
        internal CheckBox cbPreleased;
        internal Button btPexportBoM;
        internal Button btPexportDrawing;
        internal ComboBox cbBranding;
        internal Label Label9;
        internal RadPageViewPage rpvpTabLogic;
        private RadPageViewPage rpvpPinConfig;
        private FlowLayoutPanel flpLeft;
        private FlowLayoutPanel flpNotes;
        private Label lbNotes;
        internal RadTextBoxControl tbNotes;
        private FlowLayoutPanel flpAdvSettings;
        private Label lbAdvSettings;
        internal GroupBox gbComms;
        private Label label1;
        internal NumericUpDown nudLossAddr;
        internal Label label10;
        internal NumericUpDown nudLossTimeout;
        internal Label label11;
        private ToolStripSeparator tss2;
        internal ToolStripMenuItem tsmiSignLight;
        private ToolStripMenuItem whiteToolStripMenuItem;
        private ToolStripMenuItem tsmiHeadWork;
        private ToolStripMenuItem tsmiHeadWhite;
        private ContextMenuStrip cmsPinConfig;
        private ToolStripMenuItem resetToDefaultsToolStripMenuItem;
        private RadSplitContainer rscPinConfig;
        private SplitPanel spPinConfigImage;
        private SplitPanel spPinConfig;
        private ToolStripMenuItem tsmiHeadGreen;
        private ToolStripMenuItem tsmiHeadMagenta;
        private ToolStripSeparator tmiMessageDisplaySep;
        internal ToolStripMenuItem FrontMessageDisplayToolStripMenuItem;
        internal ToolStripMenuItem OffToolStripMenuItem;
        internal ToolStripMenuItem RedToolStripMenuItem2;
        internal ToolStripMenuItem AmberToolStripMenuItem3;
        internal ToolStripMenuItem RearMessageDisplayToolStripMenuItem;
        internal ToolStripMenuItem OffToolStripMenuItem1;
        internal ToolStripMenuItem RedToolStripMenuItem3;
        internal ToolStripMenuItem AmberToolStripMenuItem4;
        private ToolStripMenuItem tsmiHeadAmberBlue;
        private ToolStripMenuItem tsmiHeadAmberWhite;
        private ToolStripMenuItem tsmiHeadRedWhite;
        private ToolStripMenuItem tsmiHeadBlueWhite;
        private ToolStripMenuItem tsmiHeadAmberRed;
        private ToolStripMenuItem tsmiHeadAmberAmber;
        internal Label label12;
        internal NumericUpDown nudLabour;
        internal Label lblLabourSrc;
        private ToolStripMenuItem useShortControllerToolStripMenuItem;
        private DataGridViewTextBoxColumn cPursuitManNo;
        private DataGridViewTextBoxColumn cPursuitManQty;
        private DataGridViewTextBoxColumn cPursuitManPartNo;
        private DataGridViewTextBoxColumn cPursuitManDesc;
        private DataGridViewTextBoxColumn cPursuitManPrice;
        private RichTextBox rtbPrice;


        public ucVantage()
        {
            // Must come first: the handler wiring below needs the designer-created menus, combo,
            // picture box and page views to exist.
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
            loadVantageImages();

            this.hoverStringFormat = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            ToolStripMenuItem tsmi;
            // Items without a drop-down get the click handler directly. Items with a drop-down get
            // it only on their children, so the parent item itself does nothing when clicked. Only
            // one level of nesting is walked, and separators are skipped by the as-cast.
            foreach (var x in this.cmsShellColours.Items)
            {
                tsmi = x as ToolStripMenuItem;
                if (tsmi != null)
                {
                    if (!tsmi.HasDropDownItems)
                        tsmi.Click += this.HandleLensContextMenuClick;
                    else
                    {
                        foreach (ToolStripMenuItem kid in tsmi.DropDownItems)
                        {
                            kid.Click += this.HandleLensContextMenuClick;
                        }
                    }
                }
            }
            // Same walk as above for the LED menu, but it hooks MouseUp rather than Click, so the
            // handler receives mouse event data.
            foreach (var x in this.cmsLEDConfig.Items)
            {
                tsmi = x as ToolStripMenuItem;
                if (tsmi != null)
                {
                    if (!tsmi.HasDropDownItems)
                        tsmi.MouseUp += this.HandleLEDRightClick;
                    else
                    {
                        foreach (ToolStripMenuItem kid in tsmi.DropDownItems)
                        {
                            kid.MouseUp += this.HandleLEDRightClick;
                        }
                    }
                }
            }
            tsmi = null;

            this.cmbLength.SelectionChangeCommitted += this.CmbLength_SelectionChangeCommitted;
            this.rpvBottomTabs.SelectedPageChanged += this.RpvBottomTabs_SelectedPageChanged;
            this.pbLightbar.MouseClick += this.PbLightbar_MouseClick;
            this.pbLightbar.MouseEnter += this.PbLightbar_MouseEnter;
            this.pbLightbar.MouseLeave += this.PbLightbar_MouseLeave;
            this.pbLightbar.Click += this.PbLightbar_Click;
            this.btReset.Click += this.BtReset_Click;
            this.AddNumericHandlers(this);
            this.scLightbar.SplitterMoved += this.ScLightbar_SplitterMoved;

            this.tbNotes.TextChanged += this.somethingChanged;
            // The controls inside the manufacturing group box are routed to the same change
            // handler as the notes box, so edits there raise the same notification.
            Utilities.ApplyRecursiveEventHandler(this.gbPmanufacturing, this.somethingChanged);

            // Selects the first bottom tab and the BOM preview page before the control is first
            // shown.
            resetBottomTab();
            // The constructor returns without waiting. If the common data folder is missing, the
            // dictionary stays empty. Files matching both name patterns are loaded, and a file
            // that fails to load is skipped by the empty catch, so one bad image does not stop the
            // rest.
            this.shellImageTask = System.Threading.Tasks.Task.Run(delegate
            {
                DirectoryInfo di = new DirectoryInfo(Utilities.COMMONDATAFOLDER);
                if (di.Exists)
                {
                    Bitmap bitmap;
                    var allFiles = new List<FileInfo>(di.GetFiles("vantageShellR2*.png"));
                    allFiles.AddRange(di.GetFiles("vantageShellR3*.png"));
                    foreach (var fi in allFiles)
                    {
                        try
                        {
                            // Image.FromFile keeps the file open for the life of the bitmap, so
                            // these files stay locked while the images are held in the dictionary.
                            bitmap = (Bitmap)Image.FromFile(fi.FullName);
                            bitmap.Tag = fi.Name;
                            // The two search patterns cannot return the same name, so each key is
                            // added once; the update delegate would simply keep the newer bitmap.
                            this.vantageShellImages.AddOrUpdate(fi.Name, bitmap, (k, v) => bitmap);
                        }
                        catch (Exception) { }
                    }
                }
            });
        }

        /// <summary>
        /// Puts the bottom tabs back on their first page and the drawing/BOM view on the preview
        /// page rather than the BOM grid.
        /// </summary>
        internal void resetBottomTab()
        {
            this.rpvBottomTabs.SelectedPage = this.rpvBottomTabs.Pages[0];
            this.tcVantageDrawingBOM.SelectedPage = this.rpvBOMpreview;
        }

        private void LEDChanged(Object sender, EventArgs e)
        {
            this.SetChannel101();
            this.SimpleRepaintLightbar();
        }

        internal void activateLogicTab()
        {
            this.rpvBottomTabs.SelectedPage = this.rpvpTabLogic;
        }
  
        /// <summary>
        /// Call after the control is on its form and before the user edits. With no override,
        /// parentForm must resolve to a frmMain, or the current-file read below dereferences null.
        /// With a frmMain parent the cast there also requires the current file to be a
        /// vantageFileType, or it throws InvalidCastException.
        /// </summary>
        internal void initVals(Serialise.vantageFileType defaultVantageSettings, Serialise.vantageFileType overrideVantage = null)
        {
            this.bLoading = true;

            // Blocks the UI thread until all shell images are loaded. An exception outside the
            // per-file try, such as one from GetFiles, surfaces here wrapped in an
            // AggregateException.
            this.shellImageTask.Wait();
            this.parentForm = this.ParentForm as frmMain;

            // Hidden while dozens of controls are filled, and shown again only after the BOM
            // refresh near the end.
            this.Visible = false;

            if (this.parentForm != null)
            {
                // Replaces the default Animation from the field initialiser with one bound to the
                // parent's pattern grid and patterns. Without a frmMain parent, the default
                // instance stays.
                this.LocalAnimations = new Animation(this.parentForm.ucPatternTable.rlvPatternData, this, this.parentForm.patterns);

                // In read-only mode the left panel, the design panel and the manufacturing panel
                // are all disabled, leaving the tabs viewable but not editable.
                this.spLeft.Enabled = !this.parentForm.IsReadOnlyMode;
                this.spVantageDesignPanel.Enabled = !this.parentForm.IsReadOnlyMode;
                this.panManufacturing.Enabled = !this.parentForm.IsReadOnlyMode;
            }
            // The list is cleared first, so calling initVals again does not duplicate the three
            // branding entries.
            this.cbBranding.Items.Clear();
            this.cbBranding.Items.Add("Pelmetro");
            this.cbBranding.Items.Add("MIROVIO");
            this.cbBranding.Items.Add("Acme Products");

            this.currentVantage = overrideVantage == null ? (Serialise.vantageFileType)this.parentForm.currentFile : overrideVantage;
            this.defaultVantageSettings = defaultVantageSettings;

            this.ReassertLEDPositionsAndEvents();

            this.tbNotes.Text = this.currentVantage.sNotes;
            this.tbRev.Text = this.currentVantage.sRevision;
            this.tbBOMadjust.Text = this.currentVantage.BOMadjust;
            this.cbBranding.Text = this.currentVantage.sBranding;
            // A design saved with no branding falls back to the first entry in the list.
            if (String.IsNullOrEmpty(this.cbBranding.Text))
                this.cbBranding.SelectedIndex = 0;
            this.tbDesc.Text = this.currentVantage.sDesc;
            this.tbMountingKit.Text = this.currentVantage.sMountingKit;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside its
            // Minimum and Maximum, so a stored labour figure outside the designer's range stops
            // the load here; the same holds for the two comms values below.
            this.nudLabour.Value = this.currentVantage.dLabour;

            this.tbRevisionD.Text = insertDateValue(this.currentVantage.dRevision);

            this.tbPengineeringD.Text = insertDateValue(this.currentVantage.dEngineering);
            this.tbPengineering.Text = this.currentVantage.sEngineering;
            this.cbPengineering.Checked = this.currentVantage.bEngineering;

            this.tbPproductionD.Text = insertDateValue(this.currentVantage.dProduction);
            this.tbPproduction.Text = this.currentVantage.sProduction;
            this.cbPproduction.Checked = this.currentVantage.bProduction;

            this.tbPsalesD.Text = insertDateValue(this.currentVantage.dSales);
            this.tbPsales.Text = this.currentVantage.sSales;
            this.cbPsales.Checked = this.currentVantage.bSales;

            this.tbPreleasedD.Text = insertDateValue(this.currentVantage.dRelease);
            this.tbPreleased.Text = this.currentVantage.sRelease;
            this.cbPreleased.Checked = this.currentVantage.bRelease;

            // Only the text after the last space is used as the layout key; with no space, the
            // whole string is used. For example, a value ending in " LSSL" gives "LSSL", which is
            // then matched against each entry's LengthDefn.
            String lightbarConf = this.currentVantage.lensLength.Split(' ').Last();

            {
                this.cmbLength.Items.Clear();
                this.cmbLength.Items.AddRange(this.vantageLengths.Where(vl => !vl.Legacy).ToArray()); // Only add lengths that are not legacy (retired).
                // A layout missing from the table is read from the stored text, so the file still loads.
                VantageLength loadedVantageLength = this.vantageLengths.Find(vl => vl.LengthDefn == lightbarConf) ?? new VantageLength(this.currentVantage.lensLength);
                // This is how a legacy layout, left out by the filter above, gets back into the
                // list, but only for the design that uses it.
                if (!this.cmbLength.Items.Contains(loadedVantageLength))
                    this.cmbLength.Items.Add(loadedVantageLength); // Add retired current length if it's not in the list.
                this.cmbLength.SelectedItem = loadedVantageLength;
                this.currentVantage.lensLength = loadedVantageLength.ToString(); // Restore attribute if we found a "retired" lightbar that's still editable
            }

            this.nudLossAddr.Value = this.currentVantage.LossAddr;
            this.nudLossTimeout.Value = this.currentVantage.LossTimeout;

            // The pattern and pin tables belong to the parent form and are built into this
            // control's panels and logic tab through the ref arguments. The default pin set is
            // passed so the pin table can fall back to it. Without a frmMain parent this step is
            // skipped.
            if (this.parentForm != null)
            {
                this.parentForm.ucPatternTable.InitialisePattern(this.currentVantage.hcid, ref this.spPatternDataPanel, ref this.rpvpTabLogic, this, this.currentVantage.patternTableFontSize, this.currentVantage.PinConfiguration);

                this.parentForm.ucPinConfig.InitialiseConfig(ref this.spPinConfig, this.GetDefaultPinConfig(), ref this.cmsPinConfig, this.currentVantage.pinTableFontSize, ref this.rpvpTabLogic);
            }

            // Cleared before the steps below, so the tab change, BOM refresh and channel update
            // run with loading off.
            this.bLoading = false;

            // The price box is visible only when the user's authorisation flags include the UA_TRP
            // bit.
            this.rtbPrice.Visible = (frmMain.UserAuth & frmMain.UA_TRP) != 0;

            // The current page is kept only if one is selected and the user has the UA_LOG bit;
            // otherwise the first page is used. For example, a user without UA_LOG who left the
            // logic tab open returns to page 0.
            var selPage = this.rpvBottomTabs.SelectedPage == null || (frmMain.UserAuth & frmMain.UA_LOG) == 0 ? this.rpvBottomTabs.Pages[0] : this.rpvBottomTabs.SelectedPage;
            // Assigning null first makes the following assignment a real change even when selPage
            // is already selected, so page-change handling can run again for the freshly loaded
            // design.
            this.rpvBottomTabs.SelectedPage = null;
            this.rpvBottomTabs.SelectedPage = selPage;

            this.RefreshBOM();
            this.Visible = true;
            // Runs after the control is visible again, with loading off.
            this.SetChannel101();
        }

        /// <summary>
        /// Returns the new lock state. With no design loaded it returns false without changing
        /// anything, which a caller cannot tell apart from "now unlocked".
        /// </summary>
        internal bool toggleDesignLock()
        {
            if (this.currentVantage == null)
                return false;
            else
            {
                this.currentVantage.bLocked = !this.currentVantage.bLocked;
                return this.currentVantage.bLocked;
            }
        }

        /// <summary>
        /// Builds a fresh list on each call, so the pin table and a reset each get their own rows.
        /// There are nine rows: power, ground, six inputs and a final ground. The six input rows
        /// carry "32x:0:0" through "32x:0:5" and InputH in both pin-mode fields. The power and
        /// ground rows leave those fields empty and use Null modes.
        /// </summary>
        private BindingList<Serialise.PinConfig> GetDefaultPinConfig()
        {
            BindingList<Serialise.PinConfig> rtn = new BindingList<Serialise.PinConfig>();
            rtn.Add(new Serialise.PinConfig(String.Empty, String.Empty, String.Empty, "1-Red", "Power", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig(String.Empty, String.Empty, String.Empty, "2-Blk", "Ground", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig("32x:0:0", String.Empty, String.Empty, "3-Brn", "Input 1", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.InputH, Serialise.PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig("32x:0:1", String.Empty, String.Empty, "4-Org", "Input 2", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.InputH, Serialise.PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig("32x:0:2", String.Empty, String.Empty, "5-Yel", "Input 3", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.InputH, Serialise.PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig("32x:0:3", String.Empty, String.Empty, "6-Grn", "Input 4", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.InputH, Serialise.PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig("32x:0:4", String.Empty, String.Empty, "7-Blu", "Input 5", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.InputH, Serialise.PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig("32x:0:5", String.Empty, String.Empty, "8-Pur", "Input 6", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.InputH, Serialise.PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            rtn.Add(new Serialise.PinConfig(String.Empty, String.Empty, String.Empty, "9-Blk", "Ground", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, Serialise.PinConfigColumns.Pin));
            return rtn;
        }

        /// <summary>
        /// Only a No answer returns early, and the box offers only Yes or No, so Yes replaces the
        /// pin rows with the defaults. This uses parentForm, so it needs initVals to have found a
        /// frmMain parent.
        /// </summary>
        private void ResetToDefaultsToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            if (DialogResult.No == MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?", "Reset to Default Pin Configuration?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) return;
            this.parentForm.ucPinConfig.ResetPinCongRows(this.GetDefaultPinConfig());
        }
    }
}
