/*
 * Edits the keypad part of the parent form's current file. initValues reads the backlight level,
 * keypad style and notes from that file, builds the style list from resource images, and hands the
 * Patterns, I/O Configuration and Logic pages to the parent form's pattern table and pin
 * configuration controls. writeValues copies the edited values back. Edits to notes, backlight or
 * style raise SomethingChanged through ValueChanged. initValues must run before UpdateImage or
 * writeValues, because it sets parentForm, CurrentFile and keyPrintingItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using Keypad = RenveLix.Serialise.KeypadFileType;
using KeyPrintingListItem = RenveLix.frmMain.KeyPrintingListItem;

namespace RenveLix
{
    public partial class uc_Keypad : UserControl
    {
        /// <summary>
        /// ValueChanged invokes this directly, so a handler must be attached before initValues
        /// writes values into the watched controls.
        /// </summary>
        public event EventHandler SomethingChanged;

        Keypad CurrentFile;
        frmMain parentForm;
        /// <summary>
        /// One entry per device style, in the same order as the combo box entries, so
        /// cbKeyPrinting.SelectedIndex indexes straight into this list.
        /// </summary>
        List<KeyPrintingListItem> keyPrintingItems;

        public uc_Keypad()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            tbKeypadNotes.TextChanged += ValueChanged;
            nudBacklightLevel.ValueChanged += ValueChanged;

            cbKeyPrinting.SelectedValueChanged += ValueChanged;
            cbKeyPrinting.SelectedValueChanged += UpdateImage;
            // Pages[0] is Patterns, the first page added in InitializeComponent.
            resetBottomTab();
        }

        internal void resetBottomTab()
        {
            rpvRHS.SelectedPage = rpvRHS.Pages[0];
        }

        public void ValueChanged(object sender, EventArgs e)
        {
            SomethingChanged(sender, e);
        }

        internal void setNewAuthLevel()
        {
            cbKeyPrinting.Enabled = true;

            // The Logic tab header is shown only when UserAuth has the UA_LOG bit set.
            rpvpLogic.Item.Visibility = ((frmMain.UserAuth & frmMain.UA_LOG) > 0 ? ElementVisibility.Visible : ElementVisibility.Hidden);
        }
        internal void activateLogicTab()
        {
            rpvRHS.SelectedPage = rpvpLogic;
        }
        private void UpdateImage(object sender, EventArgs e)
        {
            //do nothing unless it's visible
            if (!Visible) return;

            pbKeypadImage.BackgroundImageLayout = ImageLayout.Zoom;

            // The picture box gets its own clones, so disposing the old image here never disposes
            // the bitmaps held in keyPrintingItems.
            pbKeypadImage.BackgroundImage?.Dispose();
            pbKeypadImage.BackgroundImage = (Bitmap)keyPrintingItems[cbKeyPrinting.SelectedIndex].Image.Clone();

            pbKeypadImage.Image?.Dispose();
            // The guide overlay is drawn only while the guide toolbar button is both visible and
            // checked.
            pbKeypadImage.Image = (parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked) ? (Bitmap)keyPrintingItems[cbKeyPrinting.SelectedIndex].GuideResource.Clone() : null;

            ((RadPageViewPage)Parent).Image?.Dispose();
            ((RadPageViewPage)Parent).Image = (Bitmap)keyPrintingItems[cbKeyPrinting.SelectedIndex].Thumbnail.Clone();
        }

        public void initValues()
        {
            parentForm = ParentForm as frmMain;
            Visible = false;
            if(parentForm != null)
            {
                spLeft.Enabled = (!parentForm.IsReadOnlyMode);
            }
            CurrentFile = (Keypad)parentForm.currentFile;

            // A zero level is treated as unset and replaced with 200 before it reaches the
            // spinner.
            if (CurrentFile.backlight_level == 0) CurrentFile.backlight_level = 200; //200 is the default backlight level
            nudBacklightLevel.Value = CurrentFile.backlight_level;

            //fill the key printing combo box
            keyPrintingItems?.ForEach(k => k.Dispose()); //dispose of any existing bitmaps so we don't leak memory
            keyPrintingItems = LoadKeyPrintingImages();
            // Clearing the source first detaches the old binding before the new list is bound.
            cbKeyPrinting.DataSource = null;
            cbKeyPrinting.DataSource = new BindingSource(keyPrintingItems, null);
            cbKeyPrinting.DisplayMember = nameof(KeyPrintingListItem.Text);
            cbKeyPrinting.ValueMember = nameof(KeyPrintingListItem.Image);

            // Matches the stored style by name; if no style has that name, the first style is
            // selected.
            cbKeyPrinting.SelectedItem = keyPrintingItems.Find(k => k.Text == CurrentFile.SelectedKeypadStyleName) ?? keyPrintingItems[0];

            tbKeypadNotes.Text = CurrentFile.notes;

            parentForm.ucPatternTable.InitialisePattern<RadPageViewPage>(
                HCID: CurrentFile.hcid,
                parentPanel: ref rpvpPatterns,
                LogicTab: ref rpvpLogic,
                parentControl: null,
                tableFontSize: CurrentFile.patternTableFontSize,
                pinConfigList: CurrentFile.PinConfiguration);

            // Removing before adding keeps exactly one handler on the guide button across repeated
            // initValues calls.
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            parentForm.tsbGuide.CheckedChanged += UpdateImage;

            parentForm.ucPinConfig.InitialiseConfig(
                parentPanel: ref rpvpPinConfig,
                defaultPinConfig: GetDefaultPinConfig(),
                ContextMenu: ref cmsPinConfig,
                fontSize: CurrentFile.pinTableFontSize,
                LogicTab: ref rpvpLogic);

            // Falls back to the first page when nothing is selected or the user lacks UA_LOG, so a
            // hidden Logic page is not restored.
            var prevSelectedPage = (rpvRHS.SelectedPage != null && ((frmMain.UserAuth & frmMain.UA_LOG) > 0)) ? rpvRHS.SelectedPage : rpvRHS.Pages[0];
            
            rpvRHS.SelectedPage = null; //required to reset the size of the active splitpanel when this table isn't always displayed

            Visible = true;

            flpSettings.Visible = true;

            // The style picker appears only when there are at least two styles; with one style
            // there is nothing to choose.
            BacklightLabel.Visible = nudBacklightLevel.Visible = CurrentFile.DeviceReference.GetCompatibilityInfo().HasBacklight();

            KeypadStyleLabel.Visible = cbKeyPrinting.Visible = (keyPrintingItems.Count > 1);

            // The whole Settings section is hidden when neither the backlight row nor the style
            // row is shown.
            flpSettings.Visible = (BacklightLabel.Visible || KeypadStyleLabel.Visible);

            // Read-only mode always opens on Patterns. Because SelectedPage was set to null above,
            // this assignment raises SelectedPageChanged and refreshes the image.
            rpvRHS.SelectedPage = parentForm.IsReadOnlyMode ? rpvpPatterns : prevSelectedPage;
        }

        private List<KeyPrintingListItem> LoadKeyPrintingImages()
        {
            var ret = new List<KeyPrintingListItem>();
            foreach (var style in CurrentFile.DeviceReference.Styles)
            {
                // style.Image and style.Guide are resource names looked up in the project
                // resources.
                var img = (Bitmap)Properties.Resources.ResourceManager.GetObject(style.Image);
                ret.Add(new KeyPrintingListItem(
                    style.Name,
                    img,
                    Utilities.createNewThumbImage(img, parentForm.ilTabImages.ImageSize),
                    Utilities.createNewThumbImage(img, new Size(200, 100)),
                    (Bitmap)Properties.Resources.ResourceManager.GetObject(style.Guide)
                    ));
            }
            return ret;
        }

        private BindingList<Serialise.PinConfig> GetDefaultPinConfig()
        {
            // A new list is built on each call, so resetting the defaults never hands out a list
            // the pin table already holds.
            var ret = new BindingList<Serialise.PinConfig>();
            foreach (var pinOption in CurrentFile.DeviceReference.GetPinConfigList())
            {
                ret.Add(pinOption);
            }
            return ret;
        }

        public void writeValues(Keypad currentFile)
        {
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
            // The spinner's maximum is 60000, so the whole-number value always fits in a uint.
            currentFile.backlight_level = (uint)nudBacklightLevel.Value;
            // The style is saved by name, which initValues matches on reload.
            currentFile.SelectedKeypadStyleName = keyPrintingItems[cbKeyPrinting.SelectedIndex].Text;
            currentFile.notes = tbKeypadNotes.Text;
            currentFile.functionString = parentForm.currentFile.functionString;
        }

        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only Yes continues to the reset.
            if (MessageBox.Show("Are you sure you want to clear your " +
                "Pin Configuration settings and revert to the defaults?",
                "Reset to Default Pin Configuration?",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.No) return;
            
            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
        }

        private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
        {
            // SelectedPageChanged can fire from InitializeComponent before initValues has set
            // parentForm; this guard skips those calls.
            if (parentForm == null || parentForm.currentFile == null) return;

            // At most one of the three flags is true. All three are false while SelectedPage is
            // null, as set in initValues.
            parentForm.ucPinConfig.KeypadPageChanged(parentForm,
                rpvRHS.SelectedPage?.Equals(rpvpLogic) ?? false,
                rpvRHS.SelectedPage?.Equals(rpvpPatterns) ?? false,
                rpvRHS.SelectedPage?.Equals(rpvpPinConfig) ?? false,
                CurrentFile, rpvpLogic, rscRHS);

            UpdateImage(sender, EventArgs.Empty);
        }

        

    }
}
