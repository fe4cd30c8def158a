/*
 * A Windows Forms user control that edits one lightbar design: the constructor fills the length
 * selector from a fixed table and wires context menus, mouse, tab and change handlers, then
 * initVals binds a PursuitFileType, copies its manufacturing, throttling, comms, auto-dimming and
 * calibration values into the controls, and refreshes the BOM and thumbnail. currentPursuit is the
 * state that every later call reads, so initVals must run before the head, lock or channel methods
 * are used. bLoading is true while initVals fills controls, which keeps DatesLocked from updating
 * the caption. SetChannel101 counts the channels the heads need and stores the answer in
 * NeedsSecondController; HeadChanged runs it again whenever a subscribed head raises
 * SomethingChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.VisualBasic; // For InputBox

using static RenveLix.Serialise;

using Telerik.WinControls.UI;
using System.Runtime.CompilerServices;
using System.Threading;

namespace RenveLix
{
    public partial class ucPursuit : UserControl, ICostControl
    {

        // Event: SOMETHING CHANGED:
        public event EventHandler SomethingChanged;

        /// <summary>
        /// True only while initVals copies file values into controls; DatesLocked reads it and
        /// skips SetCaption, so loading a file does not count as an edit.
        /// </summary>
        private bool bLoading = false;

        private List<pursuitUpperHeadColours> upperColours;
        private List<pursuitLowerHeadColours> lowerColours;
        private List<pursuitShellColours> shellColours;

        /// <summary>
        /// Written only by SetChannel101. It is true when the heads need more than 32 channels or
        /// use a channel numbered above 32.
        /// </summary>
        internal bool NeedsSecondController = false;

        /// <summary>
        /// Returns true for exactly four two-colour upper heads. SetChannel101 adds one extra
        /// channel for each of these.
        /// </summary>
        public bool IsSplitColour(pursuitUpperHeadColours colour)
        {
            return (colour == pursuitUpperHeadColours.redblue ||
                    colour == pursuitUpperHeadColours.amberblue ||
                    colour == pursuitUpperHeadColours.amberred ||
                    colour == pursuitUpperHeadColours.amberwhite);
        }

        private PursuitFileType defaultPursuitSettings;
        internal PursuitFileType currentPursuit;
        private frmMain parentForm;
        
        private BOMgenerator currentBOM;

        private bool bRepainting = false;

        private decimal resizeRatio;
        internal Animation LocalAnimations;

        /// <summary>
        /// Stays -1 unless the constructor finds a pursuitLengths entry whose isDefault is set;
        /// then it holds that entry's combo index.
        /// </summary>
        private int cmbLightbarSelectedIndex = -1;
        private bool bHover = false;

        private short currentShellIndex = 0;
        private readonly Mutex displayMutex = new Mutex();
        private readonly Point iGap = new Point(-2, 20);
        private readonly Pen hoverPen = new Pen(Color.LightGray, 3f);
        private readonly FontFamily hoverFont = new FontFamily("Verdana");
        /// <summary>
        /// This is readonly but is assigned in the constructor, not here. There it becomes a
        /// typographic format centred both ways.
        /// </summary>
        private readonly StringFormat hoverStringFormat;

        private PursuitLength thisLengthConfig;

        const int cablePositionAdjustment = -80; // Fix cable position

        // PursuitLengths Definition - 2020/07: Consolidated to single object
        private readonly List<PursuitLength> pursuitLengths = new List<PursuitLength>
        {
            new PursuitLength(new string[] {"  600",""},false),
            new PursuitLength(new string[] {"  750","S"},false),
            new PursuitLength(new string[] {"  900","L"},false),
            new PursuitLength(new string[] {"  900","SS"},false),
            new PursuitLength(new string[] {"1050","SSS"},false),
            new PursuitLength(new string[] {"1200","SLS"},true),
            new PursuitLength(new string[] {"1200","LL"},false),
            new PursuitLength(new string[] {"1350","LSL"},false),
            new PursuitLength(new string[] {"1500","LLL"},false),
            new PursuitLength(new string[] {"1500","SLLS"},false),
            new PursuitLength(new string[] {"1650","SLSLS"},false),
            new PursuitLength(new string[] {"1800","LLLL"},false),
            new PursuitLength(new string[] {"1800","LSLSL"},false),
            new PursuitLength(new string[] {"1950","LLSLL"},false),
            new PursuitLength(new string[] {"2100","LLLLL"},false),
        };

        // Head Configuration Definition - 2020/07: Consolidated to single object
        private readonly List<headStructure> headInformation = new List<headStructure>
        {
            new headStructure(1, "S", 12, 60),
            new headStructure(-1, "S", 135, 300, 180),
            new headStructure(2, "L", 14, 60),
            new headStructure(1, "L", 156, 60),
            new headStructure(-2, "L", 135, 300, -180),
            new headStructure(-1, "L", 278, 300, -180),
            new headStructure(1, "End", 170, 60),
            new headStructure(2, "End", 60, 115, -45),
            new headStructure(3, "End", 35, 240, -90),
            new headStructure(-1, "End", 290, 300, 180),
            new headStructure(-2, "End", 145, 330, 225)
        };

        private IContainer components = null;

        /// <summary>
        /// The sender must be a headConfig, because the cast throws for any other type. If the last
        /// edited channel is above 32, the second controller is forced on. Otherwise the heads are
        /// counted again, so editing a channel back to 32 or below can clear the flag.
        /// </summary>
        void HeadChanged(object sender, EventArgs e)
        {
            SetChannel101(((headConfig)sender).lastChannelEdited>32);
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// The three NumericUpDowns are found by name among the group box's direct children only.
        /// If a name is missing, the indexer gives null and setting Value throws.
        /// </summary>
        public void setPhotoCalibrationValues(GroupBox gbPhotoCalib, pursuitShellColours Colour)
        {
            ((NumericUpDown)gbPhotoCalib.Controls["nudPhotoO"]).Value = 710;
            ((NumericUpDown)gbPhotoCalib.Controls["nudPhotoM"]).Value = -2850;
            ((NumericUpDown)gbPhotoCalib.Controls["nudPhotoS"]).Value = 12;
        }

        public ucPursuit()
        {
            // The designer controls must exist before the combo, menus and handlers below can use
            // them.
            InitializeComponent();

            this.Dock = DockStyle.Fill;

            hoverStringFormat = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            // Lightbar Combobox:
            cmbLightbars.Items.Clear();
            // Each table entry becomes one combo item, in table order, so combo indexes match
            // pursuitLengths indexes.
            foreach (var pursuitLember in pursuitLengths)
            {
                cmbLightbars.Items.Add(pursuitLember.ToString());
                // if this one is (new single) default, take note
                if (pursuitLember.isDefault)
                {
                    // Count - 1 is the index of the item just added. If several entries were
                    // flagged, the last one would win.
                    cmbLightbarSelectedIndex = cmbLightbars.Items.Count - 1;
                    cmbLightbars.SelectedIndex = cmbLightbarSelectedIndex;
                }
            }

            // Leaf items get the handler directly. Top-level items that have a dropdown get it
            // only through their children. Items nested below the first dropdown level get no
            // handler.
            ToolStripMenuItem tmiParentItem;
            // Context menu for shell colours:
            foreach (object o in cmsShellColours.Items)
            {
                tmiParentItem = o as ToolStripMenuItem;
                if (tmiParentItem != null)
                {
                    if (!tmiParentItem.HasDropDownItems)
                        tmiParentItem.Click += HandleRightClick;
                    foreach (ToolStripMenuItem tmiLeafItem in tmiParentItem.DropDownItems)
                    {
                        tmiLeafItem.Click += HandleRightClick;
                    }
                }
            }

            // Context menu for heads:
            foreach (object o in cmsHeadConfig.Items)
            {
                // The head menu hooks MouseUp instead of Click, so HandleLEDRightClick receives
                // MouseEventArgs with the mouse button. The same one-level depth rule applies as
                // for the shell menu.
                tmiParentItem = o as ToolStripMenuItem;
                if (tmiParentItem != null)
                {
                    if (!tmiParentItem.HasDropDownItems)
                        tmiParentItem.MouseUp += HandleLEDRightClick;
                    foreach (ToolStripMenuItem tmiLeafItem in tmiParentItem.DropDownItems)
                    {
                        tmiLeafItem.MouseUp += HandleLEDRightClick;
                    }
                }
            }


            tmiParentItem = null;

            // Combobox Event handler:
            cmbLightbars.SelectionChangeCommitted += CmbLightbars_SelectionChangeCommitted;
            rpvPursuitTabs.SelectedPageChanged += RpvPursuitTabs_SelectedPageChanged;

            // Lightbar Picturebox Event Handlers:
            pbLightbar.MouseClick += PbLightbar_MouseClick;
            pbLightbar.MouseEnter += PbLightbar_MouseEnter;
            pbLightbar.MouseLeave += PbLightbar_MouseLeave;
            pbLightbar.Click += PbLightbar_Click;

            // Button Handlers:
            btPursuitReset.Click += BtPursuitReset_Click;

            // This walks the whole control tree starting at this control, so it covers numeric
            // controls added by the designer.
            AddNumericHandlers(this);

            // Splitter Handler
            scLightbar.SplitterMoved += ScLightbar_SplitterMoved;

            // Notes TextBox handler:
            tbNotes.TextChanged += somethingChanged;

            // Manufactring textboxes
            Utilities.ApplyRecursiveEventHandler(gbPmanufacturing, somethingChanged);

            // Every new instance starts on the first tab with the BOM preview shown.
            resetBottomTab();
        }

        /// <summary>
        /// Returns the new lock state. It returns false both when the design is now unlocked and
        /// when no design is loaded, so callers cannot tell these two cases apart.
        /// </summary>
        internal bool toggleDesignLock()
        {
            if (currentPursuit == null) return false;

            currentPursuit.bLocked = !currentPursuit.bLocked;
            return currentPursuit.bLocked;
        }

        internal void resetBottomTab()
        {
            rpvPursuitTabs.SelectedPage = rpvPursuitTabs.Pages[0];
            tcPursuitDrawingBOM.SelectedPage = rpvBOMpreview;
        }

        internal void activateLogicTab()
        {
            rpvPursuitTabs.SelectedPage = rpvpPursuitTabLogic;
        }
        /// <summary>
        /// Needs either overridePursuit or a frmMain parent whose currentFile is a PursuitFileType,
        /// because currentPursuit is used without a null check from RepairLensConfig onward. This
        /// method may run many times on the same instance, so each list and subscription below is
        /// rebuilt, not added to.
        /// </summary>
        internal void initVals(PursuitFileType defaultPursuitSettings, PursuitFileType overridePursuit = null)
        {
            bLoading = true;

            // ParentForm is null until the control sits on a form. In that case animations,
            // read-only locking and the pattern table are skipped, and overridePursuit must supply
            // the file.
            parentForm = this.ParentForm as frmMain;

            if (parentForm != null) {
                LocalAnimations = new Animation(parentForm.ucPatternTable.rlvPatternData, this, parentForm.patterns);
                spLeft.Enabled = !parentForm.IsReadOnlyMode;
                spLightbarDesignPanel.Enabled = !parentForm.IsReadOnlyMode;
                panManufacturing.Enabled = !parentForm.IsReadOnlyMode;
            }

            // 2021-03-03: PATCH. Keep it in a single line / 2021-04-26: MIROVIO support was lost here. Fixed.
            cbBranding.Items.Clear();
            // The list is cleared and filled again on every call so repeated loads don't duplicate
            // the three branding choices.
            cbBranding.Items.Add("Pelmetro");
            cbBranding.Items.Add("MIROVIO");
            cbBranding.Items.Add("Acme Products");

            currentPursuit = overridePursuit ?? (PursuitFileType)parentForm?.currentFile;
            this.defaultPursuitSettings = defaultPursuitSettings;

            // Perform invisible updates and enable the control.
            this.Visible = false;

            // The lens configuration is repaired before the head loop below walks
            // lensConfiguration and heads.
            currentPursuit.RepairLensConfig();

            // Subscribe to Head Changed events:
            foreach (lensConfig ll in currentPursuit.lensConfiguration)
                foreach (headConfig h in ll.heads)
                {
                    // Removing the handler before adding it keeps exactly one subscription per
                    // head when initVals runs again with the same design.
                    h.SomethingChanged -= HeadChanged;
                    h.SomethingChanged += HeadChanged;
                }

            // Set values:
            tbNotes.Text = currentPursuit.sNotes;
            tbRev.Text = currentPursuit.sRevision;
            tbBOMadjust.Text = currentPursuit.BOMadjust;
            cbBranding.Text = currentPursuit.sBranding;

            // Default Branding to the first entry
            if (string.IsNullOrEmpty(cbBranding.Text))
            {
                // When the file has no branding text, the first of the three fixed choices is
                // used.
                cbBranding.SelectedIndex = 0;
            }

            tbDesc.Text = currentPursuit.sDesc;
            tbMountingKit.Text = currentPursuit.sMountingKit ?? "";
            nudLabour.Value = currentPursuit.dLabour;

            tbRevisionD.Text = InsertDateValue(currentPursuit.dRevision);

            tbPengineeringD.Text = InsertDateValue(currentPursuit.dEngineering);
            tbPengineering.Text = currentPursuit.sEngineering;
            cbPengineering.Checked = currentPursuit.bEngineering;

            tbPproductionD.Text = InsertDateValue(currentPursuit.dProduction);
            tbPproduction.Text = currentPursuit.sProduction;
            cbPproduction.Checked = currentPursuit.bProduction;

            tbPsalesD.Text = InsertDateValue(currentPursuit.dSales);
            tbPsales.Text = currentPursuit.sSales;
            cbPsales.Checked = currentPursuit.bSales;

            tbPreleasedD.Text = InsertDateValue(currentPursuit.dRelease);
            tbPreleased.Text = currentPursuit.sRelease;
            cbPreleased.Checked = currentPursuit.bRelease;

            // Detect which lightbar is in use:
            thisLengthConfig = new PursuitLength(currentPursuit.lensLength);

            // Match it to a known value and select (2020/07: Consolidate to single object comparison)
            foreach (object o in cmbLightbars.Items)
            {
                // Each combo item's text is parsed back into a PursuitLength and compared by
                // Equals with the file's lensLength. The first match is selected. If nothing
                // matches, the selection from the constructor or from an earlier load stays.
                if (new PursuitLength((string)o).Equals(thisLengthConfig))
                {
                    cmbLightbars.SelectedItem = o;
                    break;
                }
            }

            // Throttling
            nudTTP0.Value = currentPursuit.throttlingPWM[0];
            // Index 0 to 2 of throttlingPWM and throttlingTemp fill the three rows. Both arrays
            // must have at least three entries. Any value outside a control's Minimum..Maximum
            // throws when it is assigned to Value.
            nudTTT0.Value = currentPursuit.throttlingTemp[0];

            nudTTP1.Value = currentPursuit.throttlingPWM[1];
            nudTTT1.Value = currentPursuit.throttlingTemp[1];

            nudTTP2.Value = currentPursuit.throttlingPWM[2];
            nudTTT2.Value = currentPursuit.throttlingTemp[2];

            // Codes:
            nudPTFail.Value = currentPursuit.PTfail;
            nudHysterisis.Value = currentPursuit.Hysteresis;
            nudTDelay.Value = currentPursuit.TDelay;

            // Comms:
            nudLossAddr.Value = currentPursuit.LossAddr;
            nudLossTimeout.Value = currentPursuit.LossTimeout;

            // Autodimming
            nudThresDay.Value = currentPursuit.thresholdDay;
            nudThresNight.Value = currentPursuit.thresholdNight;
            // The stored delay is divided by 1000 for display. For example, 2500 is shown as 2.5.
            nudThresDelay.Value = Convert.ToDecimal(currentPursuit.thresholdDelay / 1000d);
            cbAutoDimEnabled.Checked = currentPursuit.LightSensor;

            nudPhotoO.Value = currentPursuit.PhotoO;
            nudPhotoM.Value = currentPursuit.PhotoM;
            nudPhotoS.Value = currentPursuit.PhotoS;

            // Table Font:

            if (parentForm != null)
            {
                // The pattern table is placed into this control's pattern panel and logic page,
                // and it uses the file's HCID and saved font size.
                parentForm.ucPatternTable.InitialisePattern(currentPursuit.HCID, ref spLightbarPatternDataPanel, ref rpvpPursuitTabLogic, this, currentPursuit.patternTableFontSize);
            }

            // Initialisations done:
            bLoading = false;

            // Check if we have *OLD STYLE" notes - With no numbering. Paragraphs separated by spaces. If so, offer to update
            string sNewNote = "";
            // iLine counts the non-blank lines numbered so far. iSkipped counts consecutive blank
            // lines. bMessageShown ends the scan after an accepted update.
            int iLine = 0, iSkipped = 0;
            bool bMessageShown = false;

            // Successively read lines from the source string until null
            using (StringReader sr = new StringReader(currentPursuit.sNotes))
            {
                string sLine;
                // Example: "Alpha", "", "", "", "Beta". Alpha becomes "1. Alpha" plus a newline.
                // The first blank adds one more newline. The second blank adds nothing because the
                // text already ends in two. The third blank makes iSkipped 3 while iLine is 1, so
                // the prompt appears.
                while ((sLine = sr.ReadLine()) != null && !bMessageShown)
                {
                    if (sLine.Trim()?.Length == 0)
                    {
                        // Detect consecutive spaces / Max 3. IE: 1,2,3 then any more "trims"
                        iSkipped++;
                        // However many blank lines follow each other, at most one empty line is
                        // kept in the rebuilt text.
                        if (!sNewNote.EndsWith(Environment.NewLine + Environment.NewLine))
                            sNewNote += Environment.NewLine;
                    }
                    else
                    {
                        iSkipped = 0;
                        iLine++;
                        sNewNote += $"{iLine}. {sLine.Trim()}{Environment.NewLine}";
                    }
                    
                    // The prompt appears only if three blank lines in a row come within the first
                    // six non-blank lines. Once a seventh non-blank line is read without that, the
                    // scan stops and the notes stay as they are.
                    if ((iSkipped >= 3) && (iLine <= 6))
                    {
                        if (MessageBox.Show("Old style notes detected. Update?", "Update Notes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Only the lines read so far are numbered. The unread rest from
                            // ReadToEnd is added after one blank line, unnumbered and with
                            // newlines trimmed from both ends. In the example above, the result is
                            // "1. Alpha", a blank line, then "Beta".
                            sNewNote = $"{sNewNote.Trim(Environment.NewLine.ToCharArray())}{Environment.NewLine}{Environment.NewLine}{sr.ReadToEnd().Trim(Environment.NewLine.ToCharArray())}";
                            currentPursuit.sNotes = sNewNote;
                            tbNotes.Text = sNewNote;
                            // The conversion changes the stored notes, so the project is marked
                            // changed. If the user answers No, nothing is stored and the same
                            // prompt returns on the next load.
                            if (parentForm!=null) parentForm.ProjectChanged = true;
                            bMessageShown = true;
                        }
                        else
                            break;
                    }
                    else if (iLine > 6)
                        break;
                } // while
            } // using sr

            // Show the price only if the user has TRP authority.
            rtbPrice.Visible = (frmMain.UserAuth & (frmMain.UA_TRP))!=0;

            // Tabs
            var currentPage = (rpvPursuitTabs.SelectedPage != null) && ((frmMain.UserAuth & frmMain.UA_ADV) != 0) && (parentForm?.IsReadOnlyMode == false) ? rpvPursuitTabs.SelectedPage : rpvPursuitTabs.Pages[0];

            // Force a repaint of the tabs
            rpvPursuitTabs.SelectedPage = null;
            // Setting null first makes this a real change of page, so
            // RpvPursuitTabs_SelectedPageChanged runs even when the same page is selected again.
            rpvPursuitTabs.SelectedPage = currentPage;

            // Force 1 controller mode and get full controller mode later if needed.
            SetChannel101(false);

            // Set the FileOperations menu buttons.
            parentForm?.adjustContextButtonVisibility(rpvPursuitTabs.SelectedPage == rpvpPursuitTabDesign, rpvPursuitTabs.SelectedPage == rpvpPursuitTabDesign, rpvPursuitTabs.SelectedPage == rpvpPursuitTabLogic, true);

            // Repaint manufacturing tab components like totals and so forth
            RefreshBOM();

            // Done.
            this.Visible = true;

            // Thumbnail refresh:
            if (currentPursuit.thumbnailBitmap == null) RefreshThumbnails(currentPursuit);
        }

        /// <summary>
        /// Each approval checkbox locks its own name and date textboxes. The early return ignores
        /// events from disabled checkboxes.
        /// </summary>
        private void DatesLocked(object sender, EventArgs e)
        {
            // Ignore when initialising.
            if (!((Control)sender).Enabled) return;

            // Lock/Unlock appropriate ones

            tbPengineering.Enabled = !cbPengineering.Checked;
            tbPengineeringD.Enabled = tbPengineering.Enabled;
            tbPproduction.Enabled = !cbPproduction.Checked;
            tbPproductionD.Enabled = tbPproduction.Enabled;
            tbPsales.Enabled = !cbPsales.Checked;
            tbPsalesD.Enabled = tbPsales.Enabled;
            tbPreleased.Enabled = !cbPreleased.Checked;
            tbPreleasedD.Enabled = tbPreleased.Enabled;

            // Caption updates happen only for user changes, not while initVals fills the
            // checkboxes.
            if (!bLoading) SetCaption();
        }

        // Based on a set of conditions, forces channel 1-32 or 1-64 operation for lightbar.
        // if bSet==true, it forces a full, 101 channel setup.
        private void SetChannel101(bool bSet = false)
        {
            // With bSet false, the flag is worked out from the heads. With bSet true, the second
            // controller is forced on without counting.
            if (!bSet) {
                // Example head: a lower colour set, upper colour redblue, sign on and index 1.
                // That gives 1 + 1 + 1 - 1 = 2 channels.
                int iChannelsRequired = 0;
                foreach (var lg in currentPursuit.lensConfiguration)
                {
                    // Upper, lower, lower+upper, split deduction, leftsign deduction. (Combo side is always of the "upper" kind, so not processed separately)
                    foreach (var hc in lg.heads)
                    {
                        if (hc.LowerColour != 0) iChannelsRequired++;
                        if (hc.colour != pursuitUpperHeadColours.off) iChannelsRequired++;
                        if (IsSplitColour(hc.colour)) iChannelsRequired++;
                        if (hc.bSignOn && ((hc.index==1)||(hc.index==-1))) iChannelsRequired--;

                        // Channel diversion:
                        if ((hc.channelLower[0] > 32) || (hc.channelLower[1] > 32) || (hc.channelUpper[0] > 32) || (hc.channelUpper[1] > 32)) {
                            // The break leaves only the inner loop, over this lens group's heads.
                            // Counting continues for later groups, but bSet stays true.
                            bSet = true;
                            break;
                        }
                    }
                }

                // Total Head check:
                if (iChannelsRequired > 32) bSet = true;
            }

            // The flag is set every time the method runs, so it can go from true back to false.
            NeedsSecondController = bSet;
        }

        // Controls:
        private RadSplitContainer containerLightbar;
        private SplitPanel spRight;
        internal Button btPursuitReset;
        /// <summary>
        /// setPhotoCalibrationValues expects nudPhotoO, nudPhotoM and nudPhotoS as direct children
        /// of a group box like this one.
        /// </summary>
        internal GroupBox gbPhotoCalib;
        internal NumericUpDown nudPhotoS;
        internal Label Label62;
        internal NumericUpDown nudPhotoM;
        internal NumericUpDown nudPhotoO;
        internal Label Label63;
        internal Label Label64;
        internal GroupBox gbComms;
        private Label label3;
        internal NumericUpDown nudLossAddr;
        internal Label Label65;
        internal NumericUpDown nudLossTimeout;
        internal Label Label68;
        internal GroupBox gbAutoDim;
        /// <summary>
        /// Mirrors LightSensor. initVals sets it from the file, next to the day, night and delay
        /// thresholds.
        /// </summary>
        private CheckBox cbAutoDimEnabled;
        internal Label Label92;
        /// <summary>
        /// Shows thresholdDelay divided by 1000, so its DecimalPlaces setting decides whether
        /// values such as 2.5 can be shown.
        /// </summary>
        internal NumericUpDown nudThresDelay;
        internal Label Label71;
        internal Label Label72;
        internal NumericUpDown nudThresDay;
        internal NumericUpDown nudThresNight;
        internal GroupBox gbThermal;
        internal TableLayoutPanel TableLayoutPanel6;
        internal NumericUpDown nudTTT0;
        internal Label Label73;
        internal Label Label75;
        internal NumericUpDown nudTTP2;
        internal Label Label76;
        internal NumericUpDown nudTTT2;
        internal Label Label77;
        internal NumericUpDown nudTTP1;
        internal NumericUpDown nudTTP0;
        internal Label Label78;
        internal NumericUpDown nudTTT1;
        internal Label Label74;
        internal NumericUpDown nudHysterisis;
        internal Label Label25;
        internal NumericUpDown nudPTFail;
        internal System.Windows.Forms.Timer tmrRedrawPeriodical;
        internal ContextMenuStrip cmsShellColours;
        internal ToolStripMenuItem ClearToolStripMenuItem;
        internal ToolStripMenuItem RedToolStripMenuItem;
        internal ToolStripMenuItem BlueToolStripMenuItem;
        internal ToolStripMenuItem AmberToolStripMenuItem;
        internal ToolStripMenuItem BlueDarkToolStripMenuItem;
        internal ToolStripMenuItem SmokeToolStripMenuItem;
        internal ToolStripMenuItem SolarPVToolStripMenuItem;
        internal ToolStripSeparator tmiMatrixSep;
        internal ToolStripMenuItem FrontMessageDisplayToolStripMenuItem;
        internal ToolStripMenuItem OffToolStripMenuItem;
        internal ToolStripMenuItem RedToolStripMenuItem2;
        internal ToolStripMenuItem AmberToolStripMenuItem3;
        internal ToolStripMenuItem RearMessageDisplayToolStripMenuItem;
        internal ToolStripMenuItem OffToolStripMenuItem1;
        internal ToolStripMenuItem RedToolStripMenuItem3;
        internal ToolStripMenuItem AmberToolStripMenuItem4;
        internal ToolStripSeparator tmiCableSep;
        internal ToolStripMenuItem AutoDimToolStripMenuItem;
        internal ToolStripSeparator ToolStripMenuItem1;
        internal ToolStripMenuItem CableLeftToolStripMenuItem;
        internal ToolStripMenuItem CableRightToolStripMenuItem;
        internal ContextMenuStrip cmsHeadConfig;
        internal ToolStripMenuItem UpperHeadTitleToolStripMenuItem;
        internal ToolStripMenuItem EmptyToolStripMenuItem;
        internal ToolStripMenuItem SAERedToolStripMenuItem;
        internal ToolStripMenuItem SAEBlueToolStripMenuItem;
        internal ToolStripMenuItem SAEAmberToolStripMenuItem;
        internal ToolStripMenuItem SAEWhiteToolStripMenuItem;
        internal ToolStripMenuItem SAEGreenToolStripMenuItem;
        internal ToolStripMenuItem SAERedBlueToolStripMenuItem;
        internal ToolStripMenuItem SAEAmberRedToolStripMenuItem;
        internal ToolStripMenuItem SAEAmberBlueToolStripMenuItem;
        internal ToolStripMenuItem ECEToolStripMenuItem;
        internal ToolStripMenuItem SignLightToolStripMenuItem;
        internal ToolStripMenuItem LowerHeadTitleToolStripMenuItem;
        internal ToolStripMenuItem ToolStripMenuItem7;
        internal ToolStripMenuItem ToolStripMenuItem5;
        internal ToolStripMenuItem AmberToolStripMenuItem2;
        internal ToolStripMenuItem RedToolStripMenuItem1;
        internal ToolStripMenuItem BlueToolStripMenuItem1;
        internal ToolStripMenuItem GreenToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem setChannelToolStripMenuItem;
        private ToolStripMenuItem patternPhaseToolStripMenuItem;
        private ToolStripMenuItem phase1ToolStripMenuItem;
        private ToolStripMenuItem phase2ToolStripMenuItem;
        private ToolStripMenuItem phase12ToolStripMenuItem;
        private ToolStripMenuItem maskToolStripMenuItem;
        private SplitPanel spLeft;
        private FlowLayoutPanel flpAdvSettings;
        internal RadPageView rpvPursuitTabs;
        private RadPageViewPage rpvpPursuitTabDesign;
        private RadSplitContainer scLightbar;
        private SplitPanel spLightbarDesignPanel;
        internal ProgressBar pbRender;
        private RadTextBoxControl txtPursuitNotes;
        /// <summary>
        /// Filled in the constructor with one item per pursuitLengths entry. initVals selects the
        /// item matching the file by parsing each item's text back into a PursuitLength.
        /// </summary>
        public ComboBox cmbLightbars;
        internal PictureBox pbLightbar;
        private SplitPanel spLightbarPatternDataPanel;
        private RadPageViewPage rpvpPursuitTabManufacturing;
        internal Panel panManufacturing;
        private RadPageView tcPursuitDrawingBOM;
        private RadPageViewPage rpvBOMpreview;
        internal PictureBox pbPursuitDrawing;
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
        /// <summary>
        /// This checkbox and its three siblings (production, sales, released) each control whether
        /// their name and date textboxes can be edited, through DatesLocked.
        /// </summary>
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
        internal Button btExportBoM;
        internal Button btExportDrawing;
        internal ComboBox cbBranding;
        internal Label Label9;
        internal RadPageViewPage rpvpPursuitTabLogic;
        internal Label label1;
        internal NumericUpDown nudTDelay;
        internal Label label11;
        internal Label label10;
        private Label lbAdvSettings;
        private FlowLayoutPanel flpLeft;
        private FlowLayoutPanel flpNotes;
        private Label lbNotes;
        /// <summary>
        /// Its TextChanged is wired to somethingChanged. initVals may replace its text with the
        /// numbered form of old-style notes.
        /// </summary>
        internal RadTextBoxControl tbNotes;
        internal Label label12;
        internal NumericUpDown nudLabour;
        internal Label lblLabourSrc;
        internal ToolStripMenuItem tsmiAmberWhite;
        private DataGridViewTextBoxColumn cPursuitManNo;
        private DataGridViewTextBoxColumn cPursuitManQty;
        private DataGridViewTextBoxColumn cPursuitManPartNo;
        private DataGridViewTextBoxColumn cPursuitManDesc;
        private DataGridViewTextBoxColumn cPursuitManPrice;
        /// <summary>
        /// Visible only when frmMain.UserAuth has the UA_TRP bit. The check runs again on every
        /// initVals call.
        /// </summary>
        private RichTextBox rtbPrice;
        internal ToolStripMenuItem GSyncToolStripMenuItem;

    }
}
