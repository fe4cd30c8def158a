/*
 * Provides the editor for a switch node file: a left panel holding notes and communication
 * settings, and a right area with a device picture above a tab strip for pin configuration, output
 * patterns and the logic editor. Nothing is bound until initValues runs after the control sits
 * inside a frmMain; it copies values from the parent's current file into the controls and lends
 * the tab pages to the parent's shared pattern table, pin config and logic editor controls.
 * writeValues copies control values back into a file object. Edits to the bound controls are
 * forwarded as SomethingChanged, and tab switches re-initialise the logic editor and collapse or
 * restore the picture panel.
 */
using static RenveLix.Serialise;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.StyleSheets;
using Telerik.WinControls.UI;

/*
 * This is the uc class for editing a ELNOLIX Switch Node file.
 */

namespace RenveLix
{
    public class uc_frmMain_SwitchNode : UserControl
    {
        #region Variables

        // Links
        private frmMain parentForm;
        /// <summary>
        /// Set in initValues by casting the parent's current file; the tab handler reads its hcid.
        /// </summary>
        private SwitchNodeFileType currentSwitchFile;

        // Controls
        private RadSplitContainer rscContainerSwitch;
        private SplitPanel spRight;
        private PictureBox pbSwitch;
        private RadSplitContainer rscRightSplit;
        private SplitPanel spPicture;
        private SplitPanel spLower;
        private RadPageView rpvConfig;
        private RadPageViewPage rpvpPinConfig;
        private RadPageViewPage rpvpOutputPatterns;
        private RadPageViewPage rpvpLogicEditor;
        private ContextMenuStrip cmsPinConfig;
        private ToolStripMenuItem resetToDefaultsToolStripMenuItem;
        private GroupBox gbComms;
        internal Label Label12;
        internal NumericUpDown nudDataLossAddress;
        internal Label label1;
        internal NumericUpDown nudDataLossTimeout;
        private SplitPanel spLeft;
        private FlowLayoutPanel flpAdvSettings;
        private FlowLayoutPanel flpLeft;
        private FlowLayoutPanel flpNotes;
        private Label lbNotes;
        internal RadTextBoxControl tbNotes;
        private Label lbAdvSettings;

        /// <summary>
        /// Owns cmsPinConfig (created with this container), so Dispose releases the context menu.
        /// </summary>
        private IContainer components = null;

        #endregion Variables

        #region Custom Fields
        /// <summary>
        /// Raised from ValueChanged for notes, data loss address and data loss timeout edits.
        /// </summary>
        public event EventHandler SomethingChanged;
        #endregion

        #region Constructor/Destructors

        public uc_frmMain_SwitchNode()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            // Handlers are attached after InitializeComponent, so the designer's starting values
            // raise no change events.
            tbNotes.TextChanged += ValueChanged;
            nudDataLossAddress.ValueChanged += ValueChanged;
            nudDataLossTimeout.ValueChanged += ValueChanged;
            rpvConfig.SelectedPageChanged += RpvConfig_SelectedPageChanged;

            // Pages[0] is the pin configuration page, the first added in InitializeComponent; this
            // overrides the designer's choice of Output Patterns. The page handler fires here but
            // returns early because parentForm is still null.
            resetBottomTab();
        }

        internal void resetBottomTab()
        {
            rpvConfig.SelectedPage = rpvConfig.Pages[0];
        }

        private void UpdateImage(object sender, EventArgs e)
        {
            // Control.Visible is false while any ancestor is hidden, so this skips work while
            // initValues has the control hidden.
            if (!pbSwitch.Visible) return;

            // Only the foreground Image changes; the designer's devSwitch background image stays
            // underneath, so null just removes the guide overlay.
            pbSwitch.Image = parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked ? Properties.Resources.device_switch_guide : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must be called after the control is parented to a frmMain, since ParentForm is read
        /// here. The control stays hidden while values are loaded and tabs are rebuilt.
        /// </summary>
        internal void initValues()
        {
            // Assign parent and read only permission
            parentForm = ParentForm as frmMain;
            Visible = false;
            if (parentForm != null)
            {
                // Read-only mode disables the whole left panel, covering notes and communication
                // settings.
                spLeft.Enabled = !parentForm.IsReadOnlyMode;
            }

            // Bind all switch files to their respective forms
            currentSwitchFile = (SwitchNodeFileType)parentForm.currentFile;
            // General Tab
            tbNotes.Text = currentSwitchFile.notes;

            // A stored address of 0 is shown as 0x0A00 (2560), the same as the designer default.
            // The value must stay within the designer range 0 to 4095, as NumericUpDown rejects
            // values outside Minimum and Maximum.
            nudDataLossAddress.Value = currentSwitchFile.datalossAddress == 0 ? 0x0A00 : currentSwitchFile.datalossAddress;
            nudDataLossTimeout.Value = currentSwitchFile.datalossTimeout;

            // Other tabs
            parentForm.ucPatternTable.InitialisePattern(currentSwitchFile.hcid, ref rpvpOutputPatterns, ref rpvpLogicEditor, null, currentSwitchFile.patternTableFontSize, currentSwitchFile.PinConfiguration);
            // A fresh default pin list is built for each load and handed to the shared pin config
            // control along with this control's pages and context menu.
            parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig, GetDefaultPinConfig(), ref cmsPinConfig, currentSwitchFile.pinTableFontSize, ref rpvpLogicEditor);

            // The logic tab is shown only when UserAuth has the UA_LOG bit set.
            rpvpLogicEditor.Item.Visibility = (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;

            // Reset to defaults is offered only when UserAuth has the UA_ADV bit.
            resetToDefaultsToolStripMenuItem.Visible = (frmMain.UserAuth & frmMain.UA_ADV) != 0;

            // Fix to make sure logic editor is immediately called and shows the cursor
            RadPageViewPage selectedRPVP = rpvConfig.SelectedPage != null && (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? rpvConfig.SelectedPage : rpvConfig.Pages[0];
            // Clearing the selection first makes the SelectedPageChanged handler run even when the
            // same page is reselected; it briefly runs with a null page, which the handler's null
            // checks absorb.
            rpvConfig.SelectedPage = null;
            rpvConfig.SelectedPage = selectedRPVP;

            parentForm.adjustContextButtonVisibility(false, rpvConfig.SelectedPage == rpvpOutputPatterns, rpvConfig.SelectedPage == rpvpLogicEditor, true);
            // Removing before adding keeps a single subscription however many times initValues is
            // called.
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            parentForm.tsbGuide.CheckedChanged += UpdateImage;

            // make things visible again
            Visible = true;
        }

        /// <summary>
        /// Reads parentForm, so initValues must have run first.
        /// </summary>
        internal void writeValues(SwitchNodeFileType currentFile)
        {
            currentFile.notes = tbNotes.Text;
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
            // The casts cannot overflow because the designer limits the address to 4095 and the
            // timeout to 60000.
            currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
            currentFile.datalossTimeout = (uint)nudDataLossTimeout.Value;
            // functionString comes from the parent's current file rather than from any control
            // here.
            currentFile.functionString = parentForm.currentFile.functionString;
        }

        public void ValueChanged(object sender, EventArgs e)
        {
            // Forwards the original sender, so subscribers can tell which control changed.
            SomethingChanged(sender, e);
        }

        internal void activateLogicTab()
        {
            // Selecting the page runs RpvConfig_SelectedPageChanged, which initialises the logic
            // editor.
            rpvConfig.SelectedPage = rpvpLogicEditor;
        }

        /// <summary>
        /// Builds a new list on each call, so a reset never shares PinConfig instances with the
        /// list already in use. It holds 24 rows: four inputs, eight rows with Null modes, and
        /// twelve outputs.
        /// </summary>
        private BindingList<PinConfig> GetDefaultPinConfig()
        {
            BindingList<PinConfig> defaultPinConfiguration = new BindingList<PinConfig>
            {
                /* Pin
                 * Pattern Output ID
                 * Pattern Input ID
                 * Pins
                 * Name
                 * Primary Mode
                 * Secondary Mode
                 * Normally Input Options
                 * Normally Input Default
                 * ADC Offset
                 * ADC Scale
                 * Output Pop On Serious Timeout
                 * Output Pop On Servere Timeout
                 * Output Pop On Moderate Timeout
                 * Output Pop On Mild Timeout
                 * Output Pop On Slight Timeout
                 * Initial Value
                 * Input Connectivity Timeout
                 */
                // Pin 0
                new PinConfig("23x:0:0", "", "", "P1.1", "Input 1", M2PinModes.Null, M2PinModes.Null,
                    PinModes.InputH | PinModes.InputLL | PinModes.InputL, PinModes.InputH,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                new PinConfig("23x:0:1", "", "", "P1.2", "Input 2", M2PinModes.Null, M2PinModes.Null,
                    PinModes.InputH | PinModes.InputLL | PinModes.InputL, PinModes.InputH,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                new PinConfig("23x:0:2", "", "", "P1.3", "Input 3", M2PinModes.Null, M2PinModes.Null,
                    PinModes.InputH | PinModes.InputLL | PinModes.InputL, PinModes.InputH,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                new PinConfig("23x:0:3", "", "", "P1.4", "Input 4", M2PinModes.Null, M2PinModes.Null,
                    PinModes.InputH | PinModes.InputLL | PinModes.InputL, PinModes.InputH,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 1
                new PinConfig("", "", "", "P1.5", "ELNOLIX+", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 2
                new PinConfig("", "", "", "P1.6", "ELNOLIX-", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 3
                new PinConfig("", "", "", "P1.7", "Reserved", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 4
                new PinConfig("", "", "", "P1.8", "Reserved", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 5
                new PinConfig("", "", "", "P1.9", "Reserved", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 6
                new PinConfig("", "", "", "P1.10", "Reserved", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 7
                new PinConfig("", "", "", "P1.11", "Reserved", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 8
                new PinConfig("", "", "", "P1.12", "GND", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                // Pin 9
                new PinConfig("", "23x:2:0", "", "P2.1", "Output 1", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 10
                new PinConfig("", "23x:2:1", "", "P2.2", "Output 2", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 11
                new PinConfig("", "23x:2:2", "", "P2.3", "Output 3", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 12
                new PinConfig("", "23x:2:3", "", "P2.4", "Output 4", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 13
                new PinConfig("", "23x:2:4", "", "P2.5", "Output 5", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 14
                new PinConfig("", "23x:2:5", "", "P2.6", "Output 6", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 15
                new PinConfig("", "23x:2:6", "", "P2.7", "Output 7", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 16
                new PinConfig("", "23x:2:7", "", "P2.8", "Output 8", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 17
                new PinConfig("", "23x:2:8", "", "P2.9", "Output 9", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 18
                new PinConfig("", "23x:2:9", "", "P2.10", "Output 10", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 19
                new PinConfig("", "23x:2:10", "", "P2.11", "Output 11", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
                // Pin 20
                new PinConfig("", "23x:2:11", "", "P2.12", "Output 12", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                    0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin),
            };
            return defaultPinConfiguration;
        }
       

        #endregion

        #region Primary Events/On Commands

  

        private void RpvConfig_SelectedPageChanged(object sender, EventArgs e)
        {
            // Guards the calls made before initValues, such as the one from resetBottomTab in the
            // constructor.
            if (parentForm == null || parentForm.currentFile == null) return;
            // SelectedPage can be null here (initValues sets it to null briefly), so a null page
            // counts as neither tab.
            var logicEditorSelected = rpvConfig.SelectedPage?.Equals(rpvpLogicEditor) ?? false;
            var patternSelected = rpvConfig.SelectedPage?.Equals(rpvpOutputPatterns) ?? false;
            parentForm.adjustContextButtonVisibility(false, patternSelected, logicEditorSelected, true);

            if (logicEditorSelected)
            {
                // The logic editor is re-initialised on every visit with the current hcid, pattern
                // addresses, function titles and a copied list of the current pin configuration.
                parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogicEditor, currentSwitchFile.hcid, parentForm.patterns.Addresses, Utilities.getFunctionTitles(parentForm.ucPatternTable.patternReference),
                                                              parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber, 
                                                              parentForm.patterns.getVarbase(currentSwitchFile.hcid), false);
                // The picture panel is collapsed while the logic editor is shown and restored for
                // the other tabs.
                spPicture.Collapsed = true;
            } else
            {
                spPicture.Collapsed = false;
            }

            if (rpvConfig.SelectedPage?.Equals(rpvpPinConfig) ?? false)
            {
                // Only the pin config and pattern tabs get a refresh; the logic tab was handled
                // above.
                parentForm.ucPinConfig.UpdateWhetherRowHasParams();
            }
            else if (patternSelected)
            {
                parentForm.ucPatternTable.ResetPatternReference();
            }

            // Refreshes the guide overlay after the picture panel may have been restored.
            UpdateImage(this, EventArgs.Empty);
        }

        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any answer other than No continues; with YesNo buttons that means Yes.
            if (MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?",
                "Reset to Default Pin Configuration?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;

            // Replaces the rows with a new default list, so earlier edits to the pin table are
            // discarded.
            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
        }

        /// <summary>
        /// Hides the advanced settings panel whatever the current auth level is.
        /// </summary>
        internal void SetNewAuthLevel()
        {
            // config tab is not visible
            flpAdvSettings.Visible = false;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays out a fixed 310-pixel left panel and a right panel split horizontally into picture
        /// and tabs. The address box is hexadecimal, ranging 0 to 4095 and starting at 2560; the
        /// timeout ranges 0 to 60000 in steps of 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rscContainerSwitch = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLeft = new Telerik.WinControls.UI.SplitPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbNotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.flpAdvSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbAdvSettings = new System.Windows.Forms.Label();
            this.gbComms = new System.Windows.Forms.GroupBox();
            this.Label12 = new System.Windows.Forms.Label();
            this.nudDataLossAddress = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudDataLossTimeout = new System.Windows.Forms.NumericUpDown();
            this.spRight = new Telerik.WinControls.UI.SplitPanel();
            this.rscRightSplit = new Telerik.WinControls.UI.RadSplitContainer();
            this.spPicture = new Telerik.WinControls.UI.SplitPanel();
            this.pbSwitch = new System.Windows.Forms.PictureBox();
            this.spLower = new Telerik.WinControls.UI.SplitPanel();
            this.rpvConfig = new Telerik.WinControls.UI.RadPageView();
            this.rpvpPinConfig = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpOutputPatterns = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpLogicEditor = new Telerik.WinControls.UI.RadPageViewPage();
            this.cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerSwitch)).BeginInit();
            this.rscContainerSwitch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.SuspendLayout();
            this.flpLeft.SuspendLayout();
            this.flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).BeginInit();
            this.flpAdvSettings.SuspendLayout();
            this.gbComms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).BeginInit();
            this.spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rscRightSplit)).BeginInit();
            this.rscRightSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spPicture)).BeginInit();
            this.spPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).BeginInit();
            this.spLower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvConfig)).BeginInit();
            this.rpvConfig.SuspendLayout();
            this.cmsPinConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // rscContainerSwitch
            // 
            this.rscContainerSwitch.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rscContainerSwitch.Controls.Add(this.spLeft);
            this.rscContainerSwitch.Controls.Add(this.spRight);
            this.rscContainerSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscContainerSwitch.EnableCollapsing = true;
            this.rscContainerSwitch.Location = new System.Drawing.Point(0, 0);
            this.rscContainerSwitch.Name = "rscContainerSwitch";
            this.rscContainerSwitch.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.rscContainerSwitch.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.rscContainerSwitch.Size = new System.Drawing.Size(915, 568);
            this.rscContainerSwitch.SplitterWidth = 10;
            this.rscContainerSwitch.TabIndex = 2;
            this.rscContainerSwitch.TabStop = false;
            this.rscContainerSwitch.UseSplitterButtons = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerSwitch.GetChildAt(1))).SplitterWidth = 10;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerSwitch.GetChildAt(1))).EnableCollapsing = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerSwitch.GetChildAt(1))).UseSplitterButtons = true;
            // 
            // spLeft
            // 
            this.spLeft.AutoScroll = true;
            this.spLeft.BackColor = System.Drawing.SystemColors.Control;
            this.spLeft.Controls.Add(this.flpLeft);
            this.spLeft.Location = new System.Drawing.Point(0, 0);
            this.spLeft.Name = "spLeft";
            this.spLeft.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.spLeft.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spLeft.Size = new System.Drawing.Size(310, 568);
            this.spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(310, 200);
            this.spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            this.spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            this.spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.spLeft.TabIndex = 4;
            this.spLeft.TabStop = false;
            this.spLeft.Text = "spLeft";
            // 
            // flpLeft
            // 
            this.flpLeft.AutoSize = true;
            this.flpLeft.Controls.Add(this.flpNotes);
            this.flpLeft.Controls.Add(this.flpAdvSettings);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 160);
            this.flpLeft.TabIndex = 33;
            this.flpLeft.WrapContents = false;
            // 
            // flpNotes
            // 
            this.flpNotes.AutoSize = true;
            this.flpNotes.Controls.Add(this.lbNotes);
            this.flpNotes.Controls.Add(this.tbNotes);
            this.flpNotes.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpNotes.Location = new System.Drawing.Point(0, 0);
            this.flpNotes.Margin = new System.Windows.Forms.Padding(0);
            this.flpNotes.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpNotes.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpNotes.Name = "flpNotes";
            this.flpNotes.Size = new System.Drawing.Size(310, 44);
            this.flpNotes.TabIndex = 30;
            this.flpNotes.WrapContents = false;
            // 
            // lbNotes
            // 
            this.lbNotes.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbNotes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNotes.ForeColor = System.Drawing.Color.White;
            this.lbNotes.Location = new System.Drawing.Point(0, 0);
            this.lbNotes.Margin = new System.Windows.Forms.Padding(0);
            this.lbNotes.Name = "lbNotes";
            this.lbNotes.Size = new System.Drawing.Size(310, 21);
            this.lbNotes.TabIndex = 11;
            this.lbNotes.Text = "Notes";
            this.lbNotes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbNotes
            // 
            this.tbNotes.AcceptsReturn = true;
            this.tbNotes.AutoSize = true;
            this.tbNotes.BackColor = System.Drawing.Color.Transparent;
            this.tbNotes.EnableAnalytics = false;
            this.tbNotes.Location = new System.Drawing.Point(3, 24);
            this.tbNotes.MaximumSize = new System.Drawing.Size(294, 0);
            this.tbNotes.MinimumSize = new System.Drawing.Size(294, 10);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.NullText = "Type notes here...";
            this.tbNotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 24, 294, 10);
            this.tbNotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
            this.tbNotes.RootElement.MinSize = new System.Drawing.Size(294, 10);
            this.tbNotes.ShowNullText = true;
            this.tbNotes.Size = new System.Drawing.Size(294, 17);
            this.tbNotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbNotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // flpAdvSettings
            // 
            this.flpAdvSettings.AutoSize = true;
            this.flpAdvSettings.Controls.Add(this.lbAdvSettings);
            this.flpAdvSettings.Controls.Add(this.gbComms);
            this.flpAdvSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpAdvSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpAdvSettings.Location = new System.Drawing.Point(0, 50);
            this.flpAdvSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.flpAdvSettings.Name = "flpAdvSettings";
            this.flpAdvSettings.Size = new System.Drawing.Size(310, 110);
            this.flpAdvSettings.TabIndex = 1;
            // 
            // lbAdvSettings
            // 
            this.lbAdvSettings.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbAdvSettings.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbAdvSettings.ForeColor = System.Drawing.Color.White;
            this.lbAdvSettings.Location = new System.Drawing.Point(0, 0);
            this.lbAdvSettings.Margin = new System.Windows.Forms.Padding(0);
            this.lbAdvSettings.Name = "lbAdvSettings";
            this.lbAdvSettings.Size = new System.Drawing.Size(310, 21);
            this.lbAdvSettings.TabIndex = 33;
            this.lbAdvSettings.Text = "Advanced Settings";
            this.lbAdvSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbComms
            // 
            this.gbComms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbComms.Controls.Add(this.Label12);
            this.gbComms.Controls.Add(this.nudDataLossAddress);
            this.gbComms.Controls.Add(this.label1);
            this.gbComms.Controls.Add(this.nudDataLossTimeout);
            this.gbComms.Location = new System.Drawing.Point(3, 24);
            this.gbComms.Name = "gbComms";
            this.gbComms.Padding = new System.Windows.Forms.Padding(3, 3, 3, 9);
            this.gbComms.Size = new System.Drawing.Size(304, 83);
            this.gbComms.TabIndex = 32;
            this.gbComms.TabStop = false;
            this.gbComms.Text = "Communication Settings";
            // 
            // Label12
            // 
            this.Label12.Location = new System.Drawing.Point(8, 22);
            this.Label12.Margin = new System.Windows.Forms.Padding(3);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(130, 15);
            this.Label12.TabIndex = 3;
            this.Label12.Text = "Data Loss Address:";
            // 
            // nudDataLossAddress
            // 
            this.nudDataLossAddress.Hexadecimal = true;
            this.nudDataLossAddress.Location = new System.Drawing.Point(144, 19);
            this.nudDataLossAddress.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.nudDataLossAddress.Name = "nudDataLossAddress";
            this.nudDataLossAddress.Size = new System.Drawing.Size(61, 20);
            this.nudDataLossAddress.TabIndex = 4;
            this.nudDataLossAddress.Tag = "100";
            this.nudDataLossAddress.Value = new decimal(new int[] {
            2560,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "Data Loss Timeout (ms):";
            // 
            // nudDataLossTimeout
            // 
            this.nudDataLossTimeout.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudDataLossTimeout.Location = new System.Drawing.Point(144, 45);
            this.nudDataLossTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudDataLossTimeout.Name = "nudDataLossTimeout";
            this.nudDataLossTimeout.Size = new System.Drawing.Size(61, 20);
            this.nudDataLossTimeout.TabIndex = 9;
            this.nudDataLossTimeout.Tag = "100";
            // 
            // spRight
            // 
            this.spRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spRight.Controls.Add(this.rscRightSplit);
            this.spRight.Location = new System.Drawing.Point(320, 0);
            this.spRight.Name = "spRight";
            this.spRight.Padding = new System.Windows.Forms.Padding(3);
            this.spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            this.spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spRight.Size = new System.Drawing.Size(595, 568);
            this.spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.2303371F, 0F);
            this.spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(246, 0);
            this.spRight.TabIndex = 1;
            this.spRight.TabStop = false;
            this.spRight.Text = "splitPanel10";
            // 
            // rscRightSplit
            // 
            this.rscRightSplit.Controls.Add(this.spPicture);
            this.rscRightSplit.Controls.Add(this.spLower);
            this.rscRightSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscRightSplit.Location = new System.Drawing.Point(3, 3);
            this.rscRightSplit.Name = "rscRightSplit";
            this.rscRightSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.rscRightSplit.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.rscRightSplit.Size = new System.Drawing.Size(589, 562);
            this.rscRightSplit.SplitterWidth = 6;
            this.rscRightSplit.TabIndex = 2;
            this.rscRightSplit.TabStop = false;
            // 
            // spPicture
            // 
            this.spPicture.Controls.Add(this.pbSwitch);
            this.spPicture.Location = new System.Drawing.Point(0, 0);
            this.spPicture.Name = "spPicture";
            this.spPicture.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spPicture.Size = new System.Drawing.Size(589, 275);
            this.spPicture.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0F, -0.005434783F);
            this.spPicture.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, -5);
            this.spPicture.TabIndex = 0;
            this.spPicture.TabStop = false;
            this.spPicture.Text = "splitPanel1";
            // 
            // pbSwitch
            // 
            this.pbSwitch.BackgroundImage = global::RenveLix.Properties.Resources.devSwitch;
            this.pbSwitch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSwitch.Location = new System.Drawing.Point(0, 0);
            this.pbSwitch.Name = "pbSwitch";
            this.pbSwitch.Size = new System.Drawing.Size(589, 275);
            this.pbSwitch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSwitch.TabIndex = 0;
            this.pbSwitch.TabStop = false;
            // 
            // spLower
            // 
            this.spLower.Controls.Add(this.rpvConfig);
            this.spLower.Location = new System.Drawing.Point(0, 281);
            this.spLower.Name = "spLower";
            this.spLower.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spLower.Size = new System.Drawing.Size(589, 281);
            this.spLower.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0F, 0.005434783F);
            this.spLower.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, 5);
            this.spLower.TabIndex = 1;
            this.spLower.TabStop = false;
            this.spLower.Text = "splitPanel2";
            // 
            // rpvConfig
            // 
            this.rpvConfig.Controls.Add(this.rpvpPinConfig);
            this.rpvConfig.Controls.Add(this.rpvpOutputPatterns);
            this.rpvConfig.Controls.Add(this.rpvpLogicEditor);
            this.rpvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvConfig.Location = new System.Drawing.Point(0, 0);
            this.rpvConfig.Name = "rpvConfig";
            this.rpvConfig.SelectedPage = this.rpvpOutputPatterns;
            this.rpvConfig.Size = new System.Drawing.Size(589, 281);
            this.rpvConfig.TabIndex = 1;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpPinConfig
            // 
            this.rpvpPinConfig.ItemSize = new System.Drawing.SizeF(104F, 28F);
            this.rpvpPinConfig.Location = new System.Drawing.Point(10, 10);
            this.rpvpPinConfig.Name = "rpvpPinConfig";
            this.rpvpPinConfig.Size = new System.Drawing.Size(623, 297);
            this.rpvpPinConfig.Text = "Pin Configuration";
            // 
            // rpvpOutputPatterns
            // 
            this.rpvpOutputPatterns.ItemSize = new System.Drawing.SizeF(96F, 28F);
            this.rpvpOutputPatterns.Location = new System.Drawing.Point(10, 10);
            this.rpvpOutputPatterns.Name = "rpvpOutputPatterns";
            this.rpvpOutputPatterns.Size = new System.Drawing.Size(568, 233);
            this.rpvpOutputPatterns.Text = "Output Patterns";
            // 
            // rpvpLogicEditor
            // 
            this.rpvpLogicEditor.ItemSize = new System.Drawing.SizeF(75F, 28F);
            this.rpvpLogicEditor.Location = new System.Drawing.Point(10, 10);
            this.rpvpLogicEditor.Name = "rpvpLogicEditor";
            this.rpvpLogicEditor.Size = new System.Drawing.Size(623, 231);
            this.rpvpLogicEditor.Text = "Logic Editor";
            // 
            // cmsPinConfig
            // 
            this.cmsPinConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToDefaultsToolStripMenuItem});
            this.cmsPinConfig.Name = "cmsPinConfig";
            this.cmsPinConfig.Size = new System.Drawing.Size(172, 26);
            // 
            // resetToDefaultsToolStripMenuItem
            // 
            this.resetToDefaultsToolStripMenuItem.Name = "resetToDefaultsToolStripMenuItem";
            this.resetToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.resetToDefaultsToolStripMenuItem.Text = "Reset to Defaults...";
            this.resetToDefaultsToolStripMenuItem.Click += new System.EventHandler(this.ResetToDefaultsToolStripMenuItem_Click);
            // 
            // uc_frmMain_SwitchNode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rscContainerSwitch);
            this.Name = "uc_frmMain_SwitchNode";
            this.Size = new System.Drawing.Size(915, 568);
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerSwitch)).EndInit();
            this.rscContainerSwitch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).EndInit();
            this.spLeft.ResumeLayout(false);
            this.spLeft.PerformLayout();
            this.flpLeft.ResumeLayout(false);
            this.flpLeft.PerformLayout();
            this.flpNotes.ResumeLayout(false);
            this.flpNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbNotes)).EndInit();
            this.flpAdvSettings.ResumeLayout(false);
            this.gbComms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).EndInit();
            this.spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rscRightSplit)).EndInit();
            this.rscRightSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spPicture)).EndInit();
            this.spPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).EndInit();
            this.spLower.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvConfig)).EndInit();
            this.rpvConfig.ResumeLayout(false);
            this.cmsPinConfig.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
