/*
 * Lets the user edit a keypad-mic file inside a page of the main form. initValues must run first:
 * it takes the parent frmMain and its current file, fills the controls, binds the key-printing
 * list, and gives the Patterns, I/O Configuration and Logic Editor pages to the parent's shared
 * editors. After that, any edit raises SomethingChanged through ValueChanged, and page changes
 * update the parent's buttons, the image and the logic editor. writeValues copies the control
 * values back into a file object.
 */
using static RenveLix.Serialise;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class ucKeypadMic : UserControl
    {

        /// <summary>
        /// This is the parent's currentFile cast in initValues. The page-change handler later reads
        /// hcid and session pattern data from it.
        /// </summary>
        private Serialise.KeypadMicFileType CurrentFile;
        /// <summary>
        /// Stays null until initValues runs, so the page-change handler exits early before that.
        /// </summary>
        private frmMain parentForm;
        /// <summary>
        /// The same list is the combo's data source, so cbKeyPrinting.SelectedIndex indexes it
        /// directly.
        /// </summary>
        List<frmMain.KeyPrintingListItem> keyPrintingItems;

        /// <summary>
        /// Handles the 'SomethingChanged' event raised from all controls on the panel
        /// Passes the event up to the parent form
        /// </summary>
        public event EventHandler SomethingChanged;
        /// <summary>
        /// Only wires handlers and picks the first tab here; no file data is loaded until
        /// initValues.
        /// </summary>
        public ucKeypadMic()
        {
            InitializeComponent();

            //Add event handlers
            this.Dock = DockStyle.Fill;
            // Each editable control reports through ValueChanged, so the host only has to listen
            // to SomethingChanged.
            tbNotes.TextChanged += ValueChanged;
            nudBacklightLevel.ValueChanged += ValueChanged;
            nudDataLossAddress.ValueChanged += ValueChanged;
            nudDataLossTimeout.ValueChanged += ValueChanged;
            cbKeyPrinting.SelectedValueChanged += ValueChanged;
            // Handlers run in the order they were added, so the change is reported before the
            // image is swapped.
            cbKeyPrinting.SelectedValueChanged += UpdateImage;
            // The designer wires SelectedPageChanged; only the Changing event is added here.
            rpvRHS.SelectedPageChanging += RpvRHS_SelectedPageChanging;
            resetBottomTab();
        }

        private void RpvRHS_SelectedPageChanging(object sender, Telerik.WinControls.UI.RadPageViewCancelEventArgs e)
        {
            // The pin rows are refreshed before the I/O Configuration page is shown, because this
            // is the Changing event, not Changed.
            if (e.Page == rpvpPinConfig) parentForm.ucPinConfig.UpdateWhetherRowHasParams();
        }

        internal void resetBottomTab()
        {
            // Pages[0] is the Patterns page, by the order the designer adds the pages.
            rpvRHS.SelectedPage = rpvRHS.Pages[0];
        }

        public void ValueChanged(object sender, EventArgs e)
        {
            // Forwards the original sender so the listener can tell which control changed; does
            // nothing when there are no subscribers.
            SomethingChanged?.Invoke(sender, e);
        }

        internal void setNewAuthLevel()
        {
            // Enables the key-style choice and hides the whole Advanced Settings block, including
            // the data-loss fields.
            cbKeyPrinting.Enabled = true;
            flpAdvSettings.Visible = false;
        }

        internal void activateLogicTab()
        {
            // Selecting the page raises SelectedPageChanged, which collapses the image panel and
            // initialises the logic editor.
            rpvRHS.SelectedPage = rpvpLogic;
        }

        private void UpdateImage(object sender, EventArgs e)
        {
            // Hidden controls skip the update; the page-change handler calls this again once the
            // control is shown.
            if (!Visible) return;
            pb123Image.BackgroundImageLayout = ImageLayout.Zoom;
            pb123Image.BackgroundImage = (Image)keyPrintingItems[cbKeyPrinting.SelectedIndex].Image;
            // The chosen key style is the background image. The guide is drawn over it as Image
            // only when the guide button is both visible and checked; the next line also puts the
            // style's thumbnail on the page tab that hosts this control.
            pb123Image.Image = parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked ? RenveLix.Properties.Resources.device_mic_guide : null;
            ((Telerik.WinControls.UI.RadPageViewPage)Parent).Image = (Image)keyPrintingItems[cbKeyPrinting.SelectedIndex].Thumbnail;
        }

        /// <summary>
        /// Pass the form object reference acros and initialise control settings
        /// </summary>
        /// <param name="KeyPrintingItems"></param>
        public void initValues(List<frmMain.KeyPrintingListItem> KeyPrintingItems)
        {
            // ParentForm is only set once the control sits on a form, so this must not be called
            // from the constructor.
            parentForm = ParentForm as frmMain;
            CurrentFile = (Serialise.KeypadMicFileType)parentForm.currentFile;
            // A stored level of 0 is shown as 1; any other value is kept as it is.
            if (CurrentFile.backlight_level == 0) CurrentFile.backlight_level = 1;
            // Both data-loss fields are cleared on every load, so the controls show 0 whatever the
            // file held.
            CurrentFile.datalossAddress = 0;
            CurrentFile.datalossTimeout = 0;
            //Basic settings
            nudBacklightLevel.Value = CurrentFile.backlight_level;

            //Advanced settings
            nudDataLossAddress.Value = CurrentFile.datalossAddress;
            // NumericUpDown throws if Value is outside its range; the designer sets 0–60000 for
            // backlight and timeout and 0–4095 for the address.
            nudDataLossTimeout.Value = CurrentFile.datalossTimeout;

            //Setup the combo box. A list of objects must be used as the datasource for the bitmaps are included in the binding
            keyPrintingItems = KeyPrintingItems;
            // Binding the list raises SelectedValueChanged, and with it ValueChanged and
            // UpdateImage. An out-of-range stored index falls back to the first entry: for
            // example, keyPrinting 5 with 3 items selects item 0.
            cbKeyPrinting.DataSource = new BindingSource(KeyPrintingItems, null);
            cbKeyPrinting.DisplayMember = "Text";
            cbKeyPrinting.ValueMember = "Image";
            //Select the appropriate position in the combo box
            cbKeyPrinting.SelectedIndex = CurrentFile.keyPrinting >= cbKeyPrinting.Items.Count ? 0 : CurrentFile.keyPrinting;

            //Notes
            tbNotes.Text = CurrentFile.notes;
            //IO Configuration

            parentForm.ucPatternTable.InitialisePattern(CurrentFile.hcid, ref rpvpPatterns, ref rpvpLogic, null, CurrentFile.patternTableFontSize, CurrentFile.PinConfiguration);

            //Update the guide image if neccessary when the 'SM' button is changed
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            // Removing the handler first keeps exactly one subscription when initValues is called
            // again for another file.
            parentForm.tsbGuide.CheckedChanged += UpdateImage;

            // Receives fresh default rows and the context menu, so the "Reset to Defaults" item
            // acts on this table.
            parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig,
                GetDefaultPinConfig(), ref cmsPinConfig, CurrentFile.pinTableFontSize, ref rpvpLogic);

            //Actions when first loading the file
            var rpvpFirstTab = rpvRHS.SelectedPage == null || (frmMain.UserAuth & frmMain.UA_LOG) == 0 ? rpvRHS.Pages[0] : rpvRHS.SelectedPage;
            // Clearing and then reselecting makes SelectedPageChanged fire even when the page does
            // not change. The first tab is Patterns unless a page was already selected and the
            // user has the UA_LOG right.
            rpvRHS.SelectedPage = null;
            rpvRHS.SelectedPage = rpvpFirstTab;
        }

        /// <summary>
        /// Builds a new list on each call, so a reset never shares row objects with the table being
        /// edited. There are ten rows, one per key, with every mode Null and every number 0.
        /// </summary>
        private BindingList<PinConfig> GetDefaultPinConfig()
        {
            return new BindingList<PinConfig> {new PinConfig("", "", "", "Key 1", "Level 1", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key 2", "Level 2", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key 3", "Level 3", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key L", "Alley Left", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key R", "Alley Right", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key U", "Takedown", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key D", "Clear", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key RAD", "Radio Rebroadcast", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key MAN", "Manual Siren", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin),
            new PinConfig("", "", "", "Key PTT", "Public Address", M2PinModes.Null, M2PinModes.Null, PinModes.Null, PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0,PinConfigColumns.Pin)};
        }

        /// <summary>
        /// Write the tab settings to the passed file object
        /// </summary>
        /// <param name="currentFile"></param>
        public void writeValues(Serialise.KeypadMicFileType currentFile)
        {
            //General Settings
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            // Font sizes are read from the parent's shared tables, not from this control.
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
            // Values are truncated by the casts. The address maximum of 4095 fits in a ushort.
            currentFile.backlight_level = (uint)nudBacklightLevel.Value;

            //Advanced Settings
            currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
            currentFile.datalossTimeout = (uint)nudDataLossTimeout.Value;
            // The combo index is stored as a byte and read back as the selected index by
            // initValues.
            currentFile.keyPrinting = (byte)cbKeyPrinting.SelectedIndex;
            currentFile.notes = tbNotes.Text;
            //Functions and Logic are loaded from the KeypadMicFile object
            currentFile.functionString = parentForm.currentFile.functionString;

        }

        /// <summary>
        /// Resizes the logic textbox when collapsing of patterns tab is toggled and ensures logic text is completed first
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
        {
            // Ignores page changes before initValues, including the one caused by resetBottomTab
            // in the constructor.
            if (parentForm == null || parentForm.currentFile == null) return;
            // A null page, which initValues sets briefly, counts as neither Logic nor Patterns.
            var isLogic = rpvRHS.SelectedPage?.Equals(rpvpLogic) ?? false;
            var isPattern = rpvRHS.SelectedPage?.Equals(rpvpPatterns) ?? false;
            parentForm.adjustContextButtonVisibility(false, isPattern, isLogic, true);
            // SplitPanels[0] is the top panel with the device image. It is hidden while Logic is
            // open and restored otherwise.
            rscRHS.SplitPanels[0].Collapsed = isLogic; //Collapse pattern table if logic tab is open
            if (isLogic)
            {
                // The shared logic editor is rebuilt on every visit, using the current pin rows,
                // which stay null when PinConfigRef is null.
                parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogic, CurrentFile.hcid, parentForm.patterns.Addresses,
                    Utilities.getFunctionTitles(CurrentFile.sessionPatternData),
                    parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber, parentForm.patterns.getVarbase(CurrentFile.hcid), false);
            }
            
            //Reset the reference of the pattern being edited
            else if (isPattern)
            {
                // Runs only when Patterns is the page just selected.
                parentForm.ucPatternTable.ResetPatternReference();
            }
            // Keeps the image and tab thumbnail in step with the new page.
            UpdateImage(sender, EventArgs.Empty);
        }

        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With YesNo buttons, only Yes goes on to the reset.
            if (MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?",
                    "Reset to Default Pin Configuration?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                == DialogResult.No) return;
            // Replaces the rows with a new default list from GetDefaultPinConfig.
            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
        }
    }
}
