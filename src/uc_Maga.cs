/*
 * Edits the settings of one device file. The constructor routes every editor's change event to
 * ValueChanged, which raises SomethingChanged. InitValues reads the file held by the hosting main
 * form into the controls, binds the keypad style list, and hands the bottom tab pages to the
 * form's shared pattern, pin configuration and logic editors. writeValues copies the control
 * values back into a file object. Changing the bottom tab collapses the image panel for the logic
 * page and re-initialises the editor for the page shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class uc_Maga : UserControl
    {
        /// <summary>
        /// Set by InitValues from the main form's current file; the tab handler later reads hcid
        /// and session pattern data from it.
        /// </summary>
        private Serialise.MagaFileType CurrentFile;
        private frmMain parentForm;
        /// <summary>
        /// UpdateImage indexes this list by the combo's SelectedIndex, so it must keep the same
        /// order as the combo's data source.
        /// </summary>
        private List<frmMain.KeyPrintingListItem> keyPrintingItems;

        public uc_Maga()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            tbMaganotes.TextChanged += new EventHandler(ValueChanged);
            nudBacklightLevel.ValueChanged += new EventHandler(ValueChanged);
            nudDataLossAddress.ValueChanged += new EventHandler(ValueChanged);
            nudDataLossTimeout.ValueChanged += new EventHandler(ValueChanged);
            cbKeyPrinting.SelectedValueChanged += new EventHandler(ValueChanged);
            cbKeyPrinting.SelectedValueChanged += new EventHandler(UpdateImage);
            // parentForm is still null here, so the page-changed handler this triggers returns at
            // once.
            resetBottomTab();
        }

        internal void resetBottomTab()
        {
            rpvRHS.SelectedPage = rpvRHS.Pages[0];
        }

        public event EventHandler SomethingChanged;

        public void ValueChanged(object sender, EventArgs e)
        {
            // Passes on the original sender and event arguments unchanged.
            SomethingChanged(sender, e);
        }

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
            // Skips updates while hidden; the page-changed handler calls this again, so the image
            // catches up later.
            if (!Visible)
                return;

            pbMagaimage.BackgroundImageLayout = ImageLayout.Zoom;
            pbMagaimage.BackgroundImage = keyPrintingItems[cbKeyPrinting.SelectedIndex].Image;
            // The guide overlay is drawn over the keypad background only when the guide button is
            // both visible and checked; otherwise the overlay is cleared.
            pbMagaimage.Image = (parentForm.tsbGuide.Visible == true && parentForm.tsbGuide.Checked == true) ? Properties.Resources.device_maga_guide : null;
            (Parent as Telerik.WinControls.UI.RadPageViewPage).Image = keyPrintingItems[cbKeyPrinting.SelectedIndex].Thumbnail;
        }

        public void InitValues(List<frmMain.KeyPrintingListItem> KeyPrintingItems)
        {
            parentForm = ParentForm as frmMain;
            CurrentFile = (Serialise.MagaFileType)parentForm.currentFile;

            // A zero backlight level becomes 200, matching the designer's default value.
            if (CurrentFile.backlight_level == 0)
                CurrentFile.backlight_level = 200;
            // Both data-loss fields are set to zero on every load, so these controls always start
            // at zero.
            CurrentFile.datalossAddress = 0;
            CurrentFile.datalossTimeout = 0;

            nudBacklightLevel.Value = CurrentFile.backlight_level;
            nudDataLossAddress.Value = CurrentFile.datalossAddress;
            nudDataLossTimeout.Value = CurrentFile.datalossTimeout;

            keyPrintingItems = KeyPrintingItems;
            cbKeyPrinting.DataSource = new BindingSource(KeyPrintingItems, null);
            cbKeyPrinting.DisplayMember = "Text";
            cbKeyPrinting.ValueMember = "Image";
            // An out-of-range stored style falls back to the first entry; for example, a stored 5
            // with three items selects item 0.
            cbKeyPrinting.SelectedIndex = (CurrentFile.keyPrinting >= cbKeyPrinting.Items.Count) ? 0 : CurrentFile.keyPrinting;

            tbMaganotes.Text = CurrentFile.notes;

            parentForm.ucPatternTable.InitialisePattern(
                CurrentFile.hcid, ref rpvpPatterns, ref rpvpLogic, null,
                CurrentFile.patternTableFontSize, CurrentFile.PinConfiguration);

            // Removing the handler before adding it keeps repeated InitValues calls from attaching
            // UpdateImage more than once.
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            parentForm.tsbGuide.CheckedChanged += UpdateImage;

            parentForm.ucPinConfig.InitialiseConfig(
                ref rpvpPinConfig, GetDefaultPinConfig(), ref cmsPinConfig,
                CurrentFile.pinTableFontSize, ref rpvpLogic);


            // The current page is kept only when the user has the UA_LOG right; otherwise the
            // first page is used. Setting null first makes the page-changed event fire even when
            // the same page is reselected.
            var selectedPage = rpvRHS.SelectedPage != null && (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? rpvRHS.SelectedPage : rpvRHS.Pages[0];
            rpvRHS.SelectedPage = null;
            rpvRHS.SelectedPage = selectedPage;
        }

        private BindingList<Serialise.PinConfig> GetDefaultPinConfig()
        {
            return new BindingList<Serialise.PinConfig>();
        }

        public void writeValues(Serialise.MagaFileType currentFile)
        {
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();

            currentFile.backlight_level = (uint)nudBacklightLevel.Value;
            // The control's maximum of 4095 keeps this cast within ushort range.
            currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
            currentFile.datalossTimeout = (uint)nudDataLossTimeout.Value;

            currentFile.keyPrinting = (byte)cbKeyPrinting.SelectedIndex;

            currentFile.notes = tbMaganotes.Text;

            // This value comes from the main form's current file, not from any control here.
            currentFile.functionString = parentForm.currentFile.functionString;
        }

        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?",
                "Reset to Default Pin Configuration?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;

            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
        }

        private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
        {
            if (parentForm == null || parentForm.currentFile == null)
                return;

            // Both flags are false when no page is selected.
            bool visible_logic = rpvRHS.SelectedPage?.Equals(rpvpLogic) ?? false, visible_patterns = rpvRHS.SelectedPage?.Equals(rpvpPatterns) ?? false;

            parentForm.adjustContextButtonVisibility(false, visible_patterns, visible_logic, true);
            // The first split panel, which holds the device image, is collapsed while the logic
            // page is shown.
            rscRHS.SplitPanels.First().Collapsed = visible_logic;

            if (visible_logic)
                parentForm.SharedLogicEditor.InitialiseLogic(
                    ref rpvpLogic, CurrentFile.hcid,
                    parentForm.patterns.Addresses, Utilities.getFunctionTitles(CurrentFile.sessionPatternData),
                    parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber, parentForm.patterns.getVarbase(CurrentFile.hcid), false);
            else if (visible_patterns)
                parentForm.ucPatternTable.ResetPatternReference();

            UpdateImage(sender, EventArgs.Empty);
        }
    }
}
