/*
 * Acts as the editor for one keypad file: initValues reads the main form's current file into the
 * controls, binds the key-printing list and hands the pattern, logic and pin pages to shared
 * editors owned by the parent form, and writeValues copies the control values back into a file
 * object. Edits to notes, numeric fields or the key-printing choice all pass through ValueChanged,
 * which raises SomethingChanged. Switching pages in the lower page view updates the parent's
 * context buttons, collapses the image panel for the logic page and redraws the device image.
 * initValues has to run first, because UpdateImage and the page handlers rely on parentForm,
 * CurrentFile and keyPrintingItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public partial class ucKeypadTrio : UserControl
    {
        public ucKeypadTrio()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            tbNotes.TextChanged += ValueChanged;
            nudBacklightLevel.ValueChanged += ValueChanged;
            nudDataLossAddress.ValueChanged += ValueChanged;
            nudDataLossTimeout.ValueChanged += ValueChanged;
            cbKeyPrinting.SelectedValueChanged += ValueChanged;
            cbKeyPrinting.SelectedValueChanged += UpdateImage;
            rpvRHS.SelectedPageChanging += RpvRHS_SelectedPageChanging;
            resetBottomTab();
        }

        /// <summary>
        /// Runs before the switch completes, so the shared pin editor refreshes its row parameter
        /// state before its page is shown.
        /// </summary>
        private void RpvRHS_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            if (e.Page == rpvpPinConfig) parentForm.ucPinConfig.UpdateWhetherRowHasParams();
        }

        internal void resetBottomTab()
        {
            rpvRHS.SelectedPage = rpvRHS.Pages[0];
        }

        /// <summary>
        /// Cast from parentForm.currentFile in initValues, then read again for hcid and session
        /// data whenever the logic page opens.
        /// </summary>
        Serialise.KeypadTrioFileType CurrentFile;
        private frmMain parentForm;

        /// <summary>
        /// Occurs when the file is 'modified'.
        /// </summary>
        public event EventHandler SomethingChanged;

        public void ValueChanged(object sender, EventArgs e)
        {
            SomethingChanged(sender, e);
        }

        /// <summary>
        /// Hides the Advanved Settings
        /// </summary>
        internal void setNewAuthLevel()
        {
            cbKeyPrinting.Enabled = true;
            flpAdvSettings.Visible = false;
        }

        /// <summary>
        /// The same list that backs cbKeyPrinting, so the combo's SelectedIndex indexes both.
        /// </summary>
        List<frmMain.KeyPrintingListItem> keyPrintingItems;

        internal void activateLogicTab()
        {
            rpvRHS.SelectedPage = rpvpLogic;
        }

        private void UpdateImage(object sender, EventArgs e)
        {
            // Returns early while hidden; the tsbGuide subscription stays in place, so later
            // toggles still reach this method.
            if (!Visible) return;
            pbImage.BackgroundImageLayout = ImageLayout.Zoom;
            pbImage.BackgroundImage = (Image)keyPrintingItems[cbKeyPrinting.SelectedIndex].Image;
            // The guide overlay appears only when the guide button is both visible and checked; a
            // portrait background (for example 300 wide by 600 high) picks the vertical guide,
            // otherwise the horizontal one. The next line also requires this control's Parent to
            // be a RadPageViewPage, whose tab icon becomes the item's thumbnail.
            pbImage.Image = parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked ? pbImage.BackgroundImage.Height > pbImage.BackgroundImage.Width ? Properties.Resources.device_trio_guidev : Properties.Resources.device_trio_guideh : null;
            ((RadPageViewPage)Parent).Image = (Image)keyPrintingItems[cbKeyPrinting.SelectedIndex].Thumbnail;
        }

        public void initValues(List<frmMain.KeyPrintingListItem> KeyPrintingItems)
        {
            parentForm = this.ParentForm as frmMain;
            CurrentFile = (Serialise.KeypadTrioFileType)parentForm.currentFile;
            // A stored level above 100, for example 150, is replaced by 1; values from 0 to 100
            // pass through.
            if (CurrentFile.backlight_level > 100) CurrentFile.backlight_level = 1;
            // Both data loss fields are zeroed in the file before loading, so those two controls
            // always open at 0.
            CurrentFile.datalossAddress = 0;
            CurrentFile.datalossTimeout = 0;
            nudBacklightLevel.Value = CurrentFile.backlight_level;
            nudDataLossAddress.Value = CurrentFile.datalossAddress;
            nudDataLossTimeout.Value = CurrentFile.datalossTimeout;

            //Keypad
            keyPrintingItems = KeyPrintingItems;
            // Binding the list can raise SelectedValueChanged and so call UpdateImage, which is
            // why keyPrintingItems is assigned just above.
            cbKeyPrinting.DataSource = new BindingSource(KeyPrintingItems, null);
            cbKeyPrinting.DisplayMember = "Text";
            cbKeyPrinting.ValueMember = "Image";
            // A stored index past the end falls back to the first item; with 3 items, a stored 5
            // selects 0.
            cbKeyPrinting.SelectedIndex = CurrentFile.keyPrinting >= cbKeyPrinting.Items.Count ? 0 : CurrentFile.keyPrinting;

            tbNotes.Text = CurrentFile.notes;

            //Logic
            parentForm.ucPatternTable.InitialisePattern(CurrentFile.hcid, ref rpvpPatterns, ref rpvpLogic, null, CurrentFile.patternTableFontSize, CurrentFile.PinConfiguration);
            parentForm.adjustContextButtonVisibility(false, rpvRHS.SelectedPage == rpvpPatterns, rpvRHS.SelectedPage == rpvpLogic, true);

            // Removing the handler before adding it keeps repeated initValues calls from stacking
            // duplicate subscriptions.
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            parentForm.tsbGuide.CheckedChanged += UpdateImage;

            //Pin Configuration            
            parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig, GetDefaultPinConfig(), ref cmsPinConfig, CurrentFile.pinTableFontSize, ref rpvpLogic); 

            // The current page is kept only when the user's auth flags include UA_LOG; otherwise
            // the first page is used.
            var NewPage = rpvRHS.SelectedPage != null && (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? rpvRHS.SelectedPage : rpvRHS.Pages[0];
            // Clearing the selection first makes the next assignment count as a change even for
            // the same page, so RpvRHS_SelectedPageChanged runs its setup.
            rpvRHS.SelectedPage = null;
            rpvRHS.SelectedPage = NewPage;
        }

        /// <summary>
        /// Builds a new list on each call, three rows from Key 3 down to Key 1 with null modes and
        /// zero numbers, so a reset never shares rows with the earlier table.
        /// </summary>
        BindingList<Serialise.PinConfig> GetDefaultPinConfig()
        {
            return new BindingList<Serialise.PinConfig>()
            {
                new Serialise.PinConfig("","", "", "Key 3", "Level 3", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0,0, Serialise.PinConfigColumns.Pin),
                new Serialise.PinConfig("","", "", "Key 2", "Level 2", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0,0, Serialise.PinConfigColumns.Pin),
                new Serialise.PinConfig("","", "", "Key 1", "Level 1", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0,0, Serialise.PinConfigColumns.Pin),
            };
        }

        public void writeValues(Serialise.KeypadTrioFileType currentFile)
        {
            //Keypad
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize(); 
            currentFile.backlight_level = (uint)nudBacklightLevel.Value;
            currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
            currentFile.datalossTimeout = (uint)nudDataLossTimeout.Value;
            currentFile.keyPrinting = (byte)cbKeyPrinting.SelectedIndex;

            currentFile.notes = tbNotes.Text;
            currentFile.functionString = parentForm.currentFile.functionString;
        }

        private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
        {
            // Page changes fired during InitializeComponent or before initValues arrive with no
            // parent form or file and are ignored.
            if (parentForm == null || parentForm.currentFile == null) return;

            var selectedLogic = rpvRHS.SelectedPage?.Equals(rpvpLogic) ?? false;
            var selectedPattern = rpvRHS.SelectedPage?.Equals(rpvpPatterns) ?? false;

            parentForm.adjustContextButtonVisibility(false, selectedPattern, selectedLogic, true);

            // The upper image panel is collapsed only while the logic page is selected.
            rscRHS.SplitPanels[0].Collapsed = selectedLogic;

            if (selectedLogic)
            {
                // The shared logic editor is reinitialised on every visit to the logic page, using
                // the current pin rows and this file's session patterns.
                parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogic, CurrentFile.hcid, parentForm.patterns.Addresses, Utilities.getFunctionTitles(CurrentFile.sessionPatternData), parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber, parentForm.patterns.getVarbase(CurrentFile.hcid), false);
            }
            else if (selectedPattern)
            {
                parentForm.ucPatternTable.ResetPatternReference();
            }

            UpdateImage(sender, EventArgs.Empty);
        }

        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a No answer cancels; Yes replaces the pin rows with the default set.
            if (DialogResult.No == MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?", "Reset to Default Pin Configuration?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) return;
            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
        }
    }
}
