/*
 * A WinForms user control that edits one STC device file. InitValues loads the parent frmMain's
 * current file into numeric boxes, a keypad-style combo and a notes box, and writeValues copies
 * those values back into a file object. InitValues must run after the control is placed on a
 * frmMain, because the tab handler and the image refresh both read parentForm and CurrentFile.
 * Edits to the notes, the three numeric boxes and the combo are passed on through ValueChanged to
 * the SomethingChanged event. The lower page view hosts the pattern, pin-configuration and logic
 * editors that the parent form owns, and the upper picture shows the chosen keypad style.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static RenveLix.Serialise;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public class uc_STC : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the same object as parentForm.currentFile, cast in InitValues. InitValues changes
        /// it directly: it sets a default backlight and zeroes the data-loss fields.
        /// </summary>
        private Serialise.STCFileType CurrentFile;
        frmMain parentForm;
        /// <summary>
        /// UpdateImage indexes this list by the combo's SelectedIndex. The positions match because
        /// the combo is bound to this same list.
        /// </summary>
        private List<frmMain.KeyPrintingListItem> keyPrintingItems;

        private RadSplitContainer rscContainerSTC;
        private SplitPanel spRight;
        private System.Windows.Forms.GroupBox gbComms;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel2;
        internal System.Windows.Forms.Label Label10;
        internal System.Windows.Forms.NumericUpDown nudBacklightLevel;
        internal System.Windows.Forms.Label Label12;
        internal System.Windows.Forms.NumericUpDown nudDataLossAddress;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.NumericUpDown nudDataLossTimeout;
        private RadSplitContainer rscRHS;
        private Telerik.WinControls.UI.RadPageView rpvRHS;
        private Telerik.WinControls.UI.RadPageViewPage rpvpPatterns;
        private Telerik.WinControls.UI.RadPageViewPage rpvpLogic;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbKeyPrinting;
        private SplitPanel spUpper;
        private SplitPanel spLower;
        private SplitPanel spLeft;
        private System.Windows.Forms.FlowLayoutPanel flpLeft;
        private System.Windows.Forms.FlowLayoutPanel flpNotes;
        private System.Windows.Forms.Label lbNotes;
        internal Telerik.WinControls.UI.RadTextBoxControl tbSTCnotes;
        private System.Windows.Forms.FlowLayoutPanel flpAdvSettings;
        private System.Windows.Forms.Label lbAdvSettings;
        private System.Windows.Forms.FlowLayoutPanel flpSettings;
        private System.Windows.Forms.Label lbSettings;
        private System.Windows.Forms.GroupBox gbKeypad;
        internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Raised by ValueChanged for every wired edit, so the parent can track unsaved changes.
        /// </summary>
        public event EventHandler SomethingChanged;
        private System.Windows.Forms.PictureBox pbSTCimage;
        private System.Windows.Forms.ContextMenuStrip cmsPinConfig;
        private System.Windows.Forms.ToolStripMenuItem resetToDefaultsToolStripMenuItem;
        private RadPageViewPage rpvpPinConfig;



        private System.ComponentModel.IContainer components = null;

        public uc_STC()
        {
            InitializeComponent();

            this.Dock = System.Windows.Forms.DockStyle.Fill;

            tbSTCnotes.TextChanged            += ValueChanged;
            nudBacklightLevel.ValueChanged    += ValueChanged;
            nudDataLossAddress.ValueChanged   += ValueChanged;
            nudDataLossTimeout.ValueChanged   += ValueChanged;
            cbKeyPrinting.SelectedValueChanged += ValueChanged;
            // The combo also refreshes the picture. UpdateImage returns early while the control is
            // hidden, and a later tab change refreshes it again.
            cbKeyPrinting.SelectedValueChanged += UpdateImage;

            // The designer leaves the Logic page selected, so this switches to the first page,
            // Patterns. The page-change handler fires here but returns at once because parentForm
            // is still null.
            resetBottomTab();
        }

        internal void resetBottomTab()
        {
            rpvRHS.SelectedPage = rpvRHS.Pages[0];
        }

        public void ValueChanged(object sender, EventArgs e)
        {
            SomethingChanged.Invoke(sender, e);
        }

        /// <summary>
        /// Enables the keypad-style combo and hides the whole Advanced Settings block, including
        /// the communications group.
        /// </summary>
        internal void setNewAuthLevel()
        {
            cbKeyPrinting.Enabled = true;
            flpAdvSettings.Visible = false;
        }

        internal void activateLogicTab()
        {
            rpvRHS.SelectedPage = rpvpLogic;
        }

        private void UpdateImage(object sender, EventArgs e)
        {
            // Reads keyPrintingItems and parentForm, so it needs InitValues to have run first.
            if (!Visible) return;

            pbSTCimage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            pbSTCimage.BackgroundImage = keyPrintingItems[cbKeyPrinting.SelectedIndex].Image;
            // The guide overlay is drawn over the keypad background only when the parent's guide
            // button is both visible and checked. Otherwise Image is cleared so only the
            // background shows.
            pbSTCimage.Image = parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked
                             ? Properties.Resources.device_stc_guide
                             : null;
            ((RadPageViewPage)Parent).Image = keyPrintingItems[cbKeyPrinting.SelectedIndex].Thumbnail;
        }

        public void InitValues(List<frmMain.KeyPrintingListItem> KeyPrintingItems)
        {
            parentForm = ParentForm as frmMain;
            // Direct cast, so parentForm.currentFile must be an STCFileType here.
            CurrentFile = (STCFileType)parentForm.currentFile;

            // A zero backlight is treated as unset and becomes 200, the same as the designer's
            // initial value.
            if (CurrentFile.backlight_level == 0)
                CurrentFile.backlight_level = 200;
            // The stored data-loss address and timeout are overwritten with zero before they are
            // shown. writeValues then saves whatever the boxes hold.
            CurrentFile.datalossAddress = 0;
            CurrentFile.datalossTimeout = 0;

            // NumericUpDown rejects values outside its range, so backlight_level must be within 0
            // to 60000 or this assignment throws.
            nudBacklightLevel.Value    = CurrentFile.backlight_level;
            nudDataLossAddress.Value   = CurrentFile.datalossAddress;
            nudDataLossTimeout.Value   = CurrentFile.datalossTimeout;

            keyPrintingItems           = KeyPrintingItems;
            cbKeyPrinting.DataSource   = new BindingSource(KeyPrintingItems, null);
            cbKeyPrinting.DisplayMember = "Text";
            cbKeyPrinting.ValueMember   = "Image";
            // An index past the end falls back to the first style. For example, a stored 5 with
            // four items selects 0. The field is a byte, so it is never negative.
            cbKeyPrinting.SelectedIndex = CurrentFile.keyPrinting >= cbKeyPrinting.Items.Count ? 0 : CurrentFile.keyPrinting;

            //Notes
            tbSTCnotes.Text             = CurrentFile.notes;

            //Patterns
            parentForm.ucPatternTable.InitialisePattern(CurrentFile.hcid, ref rpvpPatterns, ref rpvpLogic, null,
                                                        CurrentFile.patternTableFontSize, CurrentFile.PinConfiguration);
            // Removing first keeps repeated InitValues calls from stacking handlers. Removing a
            // handler that is not attached does nothing.
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            parentForm.tsbGuide.CheckedChanged += UpdateImage;

            //Pin Configuration
            parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig, GetDefaultPinConfig(), ref cmsPinConfig,
                                                    CurrentFile.pinTableFontSize, ref rpvpLogic);

            // Select the current page so the format editor loads
            RadPageViewPage cachedPage = (rpvRHS.SelectedPage != null && ((uint)frmMain.UserAuth & frmMain.UA_LOG) != 0)
                                       ? rpvRHS.SelectedPage : rpvRHS.Pages[0];
            // Clearing the selection before restoring it makes SelectedPageChanged fire even when
            // the page is unchanged. The handler then runs with parentForm set and sets up the
            // logic editor or the pattern labels. The current page is kept only when the UA_LOG
            // bit is set in UserAuth; otherwise the first page is used.
            rpvRHS.SelectedPage = null;
            rpvRHS.SelectedPage = cachedPage;
        }

        private BindingList<PinConfig> GetDefaultPinConfig()
        {
            // Eight rows, one per key (Key 1 to 7 and PTT), each with both pin modes set to
            // InputH. A new list is built on every call, so InitValues and the reset menu never
            // share rows.
            return new BindingList<PinConfig>
                {
                    new PinConfig("445x:0:48",        "",      "",    "Key 1",           "999",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:49",        "",      "",    "Key 2",         "Clear",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:50",        "",      "",    "Key 3",              "",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:51",        "",      "",    "Key 4",              "",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:52",        "",      "",    "Key 5",              "",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:53",        "",      "",    "Key 6",              "",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:54",        "",      "",    "Key 7",              "",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                    new PinConfig("445x:0:55",        "",      "",  "Key PTT",  "Push-To-Talk",  M2PinModes.Null, M2PinModes.Null, PinModes.InputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
                };
        }

        /// <summary>
        /// The font sizes are read back from the shared editors so they are saved with this file.
        /// The address box's maximum of 4095 fits in the ushort cast.
        /// </summary>
        public void writeValues(STCFileType currentFile)
        {
            currentFile.pinTableFontSize = (float)parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = (float)parentForm.ucPatternTable.GetFontSize();
            currentFile.backlight_level = (uint)nudBacklightLevel.Value;
            currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
            currentFile.datalossTimeout = (uint)nudDataLossTimeout.Value;
            currentFile.keyPrinting = (byte)cbKeyPrinting.SelectedIndex;
            currentFile.notes = tbSTCnotes.Text;
            currentFile.functionString = parentForm.currentFile.functionString;

        }

        /// <summary>
        /// Any answer other than No goes ahead. With a Yes/No box that means only Yes resets.
        /// </summary>
        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?", "Reset to Default Pin Configuration?",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) return;

            // Replaces the editor's rows with a fresh default list.
            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
        }

        private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
        {
            // The page can change before InitValues runs, both during InitializeComponent and in
            // resetBottomTab, so the handler does nothing until a file is loaded.
            if (parentForm == null || parentForm.currentFile == null) return;

            // A null page, as set briefly by InitValues, makes both flags false. The upper panel
            // then stays expanded and only the image refresh runs.
            bool showLogicColumn    = rpvRHS.SelectedPage?.Equals(rpvpLogic) ?? false;
            bool showPatternColumns = rpvRHS.SelectedPage?.Equals(rpvpPatterns) ?? false;
            parentForm.adjustContextButtonVisibility(false, showPatternColumns, showLogicColumn, true);
            // Collapsing the upper image panel while the Logic tab is shown gives the editor the
            // full height.
            rscRHS.SplitPanels[0].Collapsed = showLogicColumn;

            if (showLogicColumn)
            {
                // The shared logic editor is set up again each time its tab is selected, so it
                // picks up the current patterns, function titles and pin list. It gets null if the
                // pin editor has no list.
                parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogic,
                                                             CurrentFile.hcid,
                                                             parentForm.patterns.Addresses,
                                                             Utilities.getFunctionTitles(CurrentFile.sessionPatternData),
                                                             parentForm.ucPinConfig.PinConfigRef?.ToList(),
                                                             parentForm.logicErrorNumber,
                                                             parentForm.patterns.getVarbase(CurrentFile.hcid),
                                                             false);
            }
            else if (showPatternColumns)
            {
                parentForm.ucPatternTable.ResetPatternReference(); //so that we can reset the function column labels
            }


            // The image refreshes on every tab change, including the forced change that InitValues
            // makes.
            UpdateImage(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only the pin-configuration context menu, which is created with this
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rscContainerSTC = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLeft = new Telerik.WinControls.UI.SplitPanel();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.flpNotes = new System.Windows.Forms.FlowLayoutPanel();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbSTCnotes = new Telerik.WinControls.UI.RadTextBoxControl();
            this.flpSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbSettings = new System.Windows.Forms.Label();
            this.gbKeypad = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbKeyPrinting = new System.Windows.Forms.ComboBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.nudBacklightLevel = new System.Windows.Forms.NumericUpDown();
            this.flpAdvSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.lbAdvSettings = new System.Windows.Forms.Label();
            this.gbComms = new System.Windows.Forms.GroupBox();
            this.FlowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.Label12 = new System.Windows.Forms.Label();
            this.nudDataLossAddress = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudDataLossTimeout = new System.Windows.Forms.NumericUpDown();
            this.spRight = new Telerik.WinControls.UI.SplitPanel();
            this.rscRHS = new Telerik.WinControls.UI.RadSplitContainer();
            this.spUpper = new Telerik.WinControls.UI.SplitPanel();
            this.pbSTCimage = new System.Windows.Forms.PictureBox();
            this.spLower = new Telerik.WinControls.UI.SplitPanel();
            this.rpvRHS = new Telerik.WinControls.UI.RadPageView();
            this.rpvpPatterns = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpPinConfig = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpLogic = new Telerik.WinControls.UI.RadPageViewPage();
            this.cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerSTC)).BeginInit();
            this.rscContainerSTC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).BeginInit();
            this.spLeft.SuspendLayout();
            this.flpLeft.SuspendLayout();
            this.flpNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSTCnotes)).BeginInit();
            this.flpSettings.SuspendLayout();
            this.gbKeypad.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBacklightLevel)).BeginInit();
            this.flpAdvSettings.SuspendLayout();
            this.gbComms.SuspendLayout();
            this.FlowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).BeginInit();
            this.spRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rscRHS)).BeginInit();
            this.rscRHS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spUpper)).BeginInit();
            this.spUpper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSTCimage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).BeginInit();
            this.spLower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvRHS)).BeginInit();
            this.rpvRHS.SuspendLayout();
            this.cmsPinConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // rscContainerSTC
            // 
            this.rscContainerSTC.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rscContainerSTC.Controls.Add(this.spLeft);
            this.rscContainerSTC.Controls.Add(this.spRight);
            this.rscContainerSTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscContainerSTC.EnableCollapsing = true;
            this.rscContainerSTC.Location = new System.Drawing.Point(0, 0);
            this.rscContainerSTC.Name = "rscContainerSTC";
            // 
            // 
            // 
            this.rscContainerSTC.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.rscContainerSTC.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.rscContainerSTC.Size = new System.Drawing.Size(1049, 621);
            this.rscContainerSTC.SplitterWidth = 10;
            this.rscContainerSTC.TabIndex = 1;
            this.rscContainerSTC.TabStop = false;
            this.rscContainerSTC.UseSplitterButtons = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerSTC.GetChildAt(1))).SplitterWidth = 10;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerSTC.GetChildAt(1))).EnableCollapsing = true;
            ((Telerik.WinControls.UI.SplitContainerElement)(this.rscContainerSTC.GetChildAt(1))).UseSplitterButtons = true;
            // 
            // spLeft
            // 
            this.spLeft.AutoScroll = true;
            this.spLeft.BackColor = System.Drawing.SystemColors.Control;
            this.spLeft.Controls.Add(this.flpLeft);
            this.spLeft.Location = new System.Drawing.Point(0, 0);
            this.spLeft.Name = "spLeft";
            // 
            // 
            // 
            this.spLeft.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.spLeft.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spLeft.Size = new System.Drawing.Size(310, 621);
            this.spLeft.SizeInfo.AbsoluteSize = new System.Drawing.Size(310, 200);
            this.spLeft.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.spLeft.SizeInfo.MaximumSize = new System.Drawing.Size(310, 0);
            this.spLeft.SizeInfo.MinimumSize = new System.Drawing.Size(1, 0);
            this.spLeft.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spLeft.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.spLeft.TabIndex = 3;
            this.spLeft.TabStop = false;
            this.spLeft.Text = "spLeft";
            // 
            // flpLeft
            // 
            this.flpLeft.AutoSize = true;
            this.flpLeft.Controls.Add(this.flpNotes);
            this.flpLeft.Controls.Add(this.flpSettings);
            this.flpLeft.Controls.Add(this.flpAdvSettings);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.flpLeft.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 269);
            this.flpLeft.TabIndex = 35;
            this.flpLeft.WrapContents = false;
            // 
            // flpNotes
            // 
            this.flpNotes.AutoSize = true;
            this.flpNotes.Controls.Add(this.lbNotes);
            this.flpNotes.Controls.Add(this.tbSTCnotes);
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
            // tbSTCnotes
            // 
            this.tbSTCnotes.AcceptsReturn = true;
            this.tbSTCnotes.AutoSize = true;
            this.tbSTCnotes.BackColor = System.Drawing.Color.Transparent;
            this.tbSTCnotes.EnableAnalytics = false;
            this.tbSTCnotes.Location = new System.Drawing.Point(3, 24);
            this.tbSTCnotes.MaximumSize = new System.Drawing.Size(294, 0);
            this.tbSTCnotes.MinimumSize = new System.Drawing.Size(294, 17);
            this.tbSTCnotes.Multiline = true;
            this.tbSTCnotes.Name = "tbSTCnotes";
            this.tbSTCnotes.NullText = "Type notes here...";
            // 
            // 
            // 
            this.tbSTCnotes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 24, 294, 17);
            this.tbSTCnotes.RootElement.MaxSize = new System.Drawing.Size(294, 0);
            this.tbSTCnotes.RootElement.MinSize = new System.Drawing.Size(294, 17);
            this.tbSTCnotes.ShowNullText = true;
            this.tbSTCnotes.Size = new System.Drawing.Size(294, 17);
            this.tbSTCnotes.TabIndex = 0;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbSTCnotes.GetChildAt(0))).BorderBoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbSTCnotes.GetChildAt(0))).BorderWidth = 0F;
            ((Telerik.WinControls.UI.RadTextBoxControlElement)(this.tbSTCnotes.GetChildAt(0))).BackColor = System.Drawing.Color.Transparent;
            // 
            // flpSettings
            // 
            this.flpSettings.AutoSize = true;
            this.flpSettings.Controls.Add(this.lbSettings);
            this.flpSettings.Controls.Add(this.gbKeypad);
            this.flpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpSettings.Location = new System.Drawing.Point(0, 50);
            this.flpSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.flpSettings.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpSettings.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpSettings.Name = "flpSettings";
            this.flpSettings.Size = new System.Drawing.Size(310, 107);
            this.flpSettings.TabIndex = 34;
            // 
            // lbSettings
            // 
            this.lbSettings.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbSettings.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSettings.ForeColor = System.Drawing.Color.White;
            this.lbSettings.Location = new System.Drawing.Point(0, 0);
            this.lbSettings.Margin = new System.Windows.Forms.Padding(0);
            this.lbSettings.Name = "lbSettings";
            this.lbSettings.Size = new System.Drawing.Size(310, 21);
            this.lbSettings.TabIndex = 33;
            this.lbSettings.Text = "Settings";
            this.lbSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbKeypad
            // 
            this.gbKeypad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKeypad.AutoSize = true;
            this.gbKeypad.Controls.Add(this.flowLayoutPanel1);
            this.gbKeypad.Location = new System.Drawing.Point(3, 24);
            this.gbKeypad.Name = "gbKeypad";
            this.gbKeypad.Padding = new System.Windows.Forms.Padding(3, 3, 3, 9);
            this.gbKeypad.Size = new System.Drawing.Size(304, 80);
            this.gbKeypad.TabIndex = 1;
            this.gbKeypad.TabStop = false;
            this.gbKeypad.Text = "Keypad";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.cbKeyPrinting);
            this.flowLayoutPanel1.Controls.Add(this.Label10);
            this.flowLayoutPanel1.Controls.Add(this.nudBacklightLevel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 18);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(298, 53);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "Keypad Style:";
            // 
            // cbKeyPrinting
            // 
            this.cbKeyPrinting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbKeyPrinting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flowLayoutPanel1.SetFlowBreak(this.cbKeyPrinting, true);
            this.cbKeyPrinting.FormattingEnabled = true;
            this.cbKeyPrinting.Location = new System.Drawing.Point(105, 3);
            this.cbKeyPrinting.Name = "cbKeyPrinting";
            this.cbKeyPrinting.Size = new System.Drawing.Size(100, 21);
            this.cbKeyPrinting.TabIndex = 15;
            // 
            // Label10
            // 
            this.Label10.Location = new System.Drawing.Point(3, 33);
            this.Label10.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(135, 15);
            this.Label10.TabIndex = 0;
            this.Label10.Text = "Backlight Level:";
            // 
            // nudBacklightLevel
            // 
            this.flowLayoutPanel1.SetFlowBreak(this.nudBacklightLevel, true);
            this.nudBacklightLevel.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBacklightLevel.Location = new System.Drawing.Point(144, 30);
            this.nudBacklightLevel.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudBacklightLevel.Name = "nudBacklightLevel";
            this.nudBacklightLevel.Size = new System.Drawing.Size(61, 20);
            this.nudBacklightLevel.TabIndex = 1;
            this.nudBacklightLevel.Tag = "100";
            this.nudBacklightLevel.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // flpAdvSettings
            // 
            this.flpAdvSettings.AutoSize = true;
            this.flpAdvSettings.Controls.Add(this.lbAdvSettings);
            this.flpAdvSettings.Controls.Add(this.gbComms);
            this.flpAdvSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpAdvSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpAdvSettings.Location = new System.Drawing.Point(0, 163);
            this.flpAdvSettings.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.flpAdvSettings.MaximumSize = new System.Drawing.Size(310, 0);
            this.flpAdvSettings.MinimumSize = new System.Drawing.Size(310, 0);
            this.flpAdvSettings.Name = "flpAdvSettings";
            this.flpAdvSettings.Size = new System.Drawing.Size(310, 106);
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
            this.gbComms.AutoSize = true;
            this.gbComms.Controls.Add(this.FlowLayoutPanel2);
            this.gbComms.Location = new System.Drawing.Point(3, 24);
            this.gbComms.Name = "gbComms";
            this.gbComms.Padding = new System.Windows.Forms.Padding(3, 3, 3, 9);
            this.gbComms.Size = new System.Drawing.Size(304, 79);
            this.gbComms.TabIndex = 1;
            this.gbComms.TabStop = false;
            this.gbComms.Text = "Communications";
            // 
            // FlowLayoutPanel2
            // 
            this.FlowLayoutPanel2.AutoSize = true;
            this.FlowLayoutPanel2.Controls.Add(this.Label12);
            this.FlowLayoutPanel2.Controls.Add(this.nudDataLossAddress);
            this.FlowLayoutPanel2.Controls.Add(this.label1);
            this.FlowLayoutPanel2.Controls.Add(this.nudDataLossTimeout);
            this.FlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayoutPanel2.Location = new System.Drawing.Point(3, 18);
            this.FlowLayoutPanel2.MaximumSize = new System.Drawing.Size(220, 0);
            this.FlowLayoutPanel2.MinimumSize = new System.Drawing.Size(220, 0);
            this.FlowLayoutPanel2.Name = "FlowLayoutPanel2";
            this.FlowLayoutPanel2.Size = new System.Drawing.Size(220, 52);
            this.FlowLayoutPanel2.TabIndex = 1;
            // 
            // Label12
            // 
            this.Label12.Location = new System.Drawing.Point(3, 6);
            this.Label12.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(135, 15);
            this.Label12.TabIndex = 3;
            this.Label12.Text = "Data Loss Address:";
            // 
            // nudDataLossAddress
            // 
            this.FlowLayoutPanel2.SetFlowBreak(this.nudDataLossAddress, true);
            this.nudDataLossAddress.Hexadecimal = true;
            this.nudDataLossAddress.Location = new System.Drawing.Point(144, 3);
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
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 15);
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
            this.nudDataLossTimeout.Location = new System.Drawing.Point(144, 29);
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
            this.spRight.Controls.Add(this.rscRHS);
            this.spRight.Location = new System.Drawing.Point(320, 0);
            this.spRight.Name = "spRight";
            this.spRight.Padding = new System.Windows.Forms.Padding(3);
            // 
            // 
            // 
            this.spRight.RootElement.ControlBounds = new System.Drawing.Rectangle(320, 0, 200, 200);
            this.spRight.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.spRight.Size = new System.Drawing.Size(729, 621);
            this.spRight.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.spRight.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.spRight.TabIndex = 1;
            this.spRight.TabStop = false;
            this.spRight.Text = "SplitPanel16";
            // 
            // rscRHS
            // 
            this.rscRHS.Controls.Add(this.spUpper);
            this.rscRHS.Controls.Add(this.spLower);
            this.rscRHS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscRHS.Location = new System.Drawing.Point(3, 3);
            this.rscRHS.Name = "rscRHS";
            this.rscRHS.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            this.rscRHS.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.rscRHS.Size = new System.Drawing.Size(723, 615);
            this.rscRHS.SplitterWidth = 8;
            this.rscRHS.TabIndex = 2;
            this.rscRHS.TabStop = false;
            // 
            // spUpper
            // 
            this.spUpper.Controls.Add(this.pbSTCimage);
            this.spUpper.Location = new System.Drawing.Point(0, 0);
            this.spUpper.Name = "spUpper";
            // 
            // 
            // 
            this.spUpper.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spUpper.Size = new System.Drawing.Size(723, 304);
            this.spUpper.TabIndex = 0;
            this.spUpper.TabStop = false;
            this.spUpper.Text = "splitPanel1";
            // 
            // pbSTCimage
            // 
            this.pbSTCimage.BackgroundImage = global::RenveLix.Properties.Resources.device_stc_0_Blank;
            this.pbSTCimage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSTCimage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSTCimage.Location = new System.Drawing.Point(0, 0);
            this.pbSTCimage.Name = "pbSTCimage";
            this.pbSTCimage.Size = new System.Drawing.Size(723, 304);
            this.pbSTCimage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSTCimage.TabIndex = 1;
            this.pbSTCimage.TabStop = false;
            // 
            // spLower
            // 
            this.spLower.Controls.Add(this.rpvRHS);
            this.spLower.Location = new System.Drawing.Point(0, 312);
            this.spLower.Name = "spLower";
            // 
            // 
            // 
            this.spLower.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spLower.Size = new System.Drawing.Size(723, 303);
            this.spLower.TabIndex = 1;
            this.spLower.TabStop = false;
            this.spLower.Text = "splitPanel2";
            // 
            // rpvRHS
            // 
            this.rpvRHS.Controls.Add(this.rpvpPatterns);
            this.rpvRHS.Controls.Add(this.rpvpPinConfig);
            this.rpvRHS.Controls.Add(this.rpvpLogic);
            this.rpvRHS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvRHS.Location = new System.Drawing.Point(0, 0);
            this.rpvRHS.Name = "rpvRHS";
            this.rpvRHS.SelectedPage = this.rpvpLogic;
            this.rpvRHS.Size = new System.Drawing.Size(723, 303);
            this.rpvRHS.TabIndex = 1;
            this.rpvRHS.SelectedPageChanged += new System.EventHandler(this.RpvRHS_SelectedPageChanged);
            // 
            // rpvRHS.rpvRHSElement
            // 
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).ItemAlignment = Telerik.WinControls.UI.StripViewItemAlignment.Near;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvpPatterns
            // 
            this.rpvpPatterns.ItemSize = new System.Drawing.SizeF(57F, 28F);
            this.rpvpPatterns.Location = new System.Drawing.Point(10, 10);
            this.rpvpPatterns.Name = "rpvpPatterns";
            this.rpvpPatterns.Size = new System.Drawing.Size(702, 255);
            this.rpvpPatterns.Text = "Patterns";
            // 
            // rpvpPinConfig
            // 
            this.rpvpPinConfig.ItemSize = new System.Drawing.SizeF(104F, 28F);
            this.rpvpPinConfig.Location = new System.Drawing.Point(10, 10);
            this.rpvpPinConfig.Name = "rpvpPinConfig";
            this.rpvpPinConfig.Size = new System.Drawing.Size(782, 255);
            this.rpvpPinConfig.Text = "I/O Configuration";
            // 
            // rpvpLogic
            // 
            this.rpvpLogic.ItemSize = new System.Drawing.SizeF(75F, 28F);
            this.rpvpLogic.Location = new System.Drawing.Point(10, 10);
            this.rpvpLogic.Name = "rpvpLogic";
            this.rpvpLogic.Padding = new System.Windows.Forms.Padding(10);
            this.rpvpLogic.Size = new System.Drawing.Size(702, 255);
            this.rpvpLogic.Text = "Logic Editor";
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
            // uc_STC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rscContainerSTC);
            this.Name = "uc_STC";
            this.Size = new System.Drawing.Size(1049, 621);
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerSTC)).EndInit();
            this.rscContainerSTC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLeft)).EndInit();
            this.spLeft.ResumeLayout(false);
            this.spLeft.PerformLayout();
            this.flpLeft.ResumeLayout(false);
            this.flpLeft.PerformLayout();
            this.flpNotes.ResumeLayout(false);
            this.flpNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSTCnotes)).EndInit();
            this.flpSettings.ResumeLayout(false);
            this.flpSettings.PerformLayout();
            this.gbKeypad.ResumeLayout(false);
            this.gbKeypad.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudBacklightLevel)).EndInit();
            this.flpAdvSettings.ResumeLayout(false);
            this.flpAdvSettings.PerformLayout();
            this.gbComms.ResumeLayout(false);
            this.gbComms.PerformLayout();
            this.FlowLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataLossTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spRight)).EndInit();
            this.spRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rscRHS)).EndInit();
            this.rscRHS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spUpper)).EndInit();
            this.spUpper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSTCimage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spLower)).EndInit();
            this.spLower.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvRHS)).EndInit();
            this.rpvRHS.ResumeLayout(false);
            this.cmsPinConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
