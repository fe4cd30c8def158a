/*
 * Edits one JBox2 file held by the host frmMain. initValues copies the file's notes and two
 * numeric settings into the controls, has the parent's shared pattern table and pin configuration
 * controls fill the three tab pages, and applies the user's rights; writeValues copies the edited
 * values back. Edits to the notes and both numbers reach SomethingChanged through ValueChanged.
 * initValues must run once the control sits inside a frmMain, because it sets parentForm and
 * CurrentFile, which the tab handler, writeValues and the reset menu use.
 */
using RenveLix.Properties;
using static RenveLix.Serialise;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class ucJBox2 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// ValueChanged raises this with no null check, so a handler must be attached before
        /// initValues runs, since setting tbNotes.Text and the two values there already fires it.
        /// </summary>
        public event EventHandler SomethingChanged;


        /// <summary>
        /// Null until initValues runs; RpvConfig_SelectedPageChanged returns early while it is
        /// null.
        /// </summary>
        private frmMain parentForm;
        /// <summary>
        /// The parent's currentFile cast in initValues; the tab handler reads its hcid when it
        /// builds the logic editor.
        /// </summary>
        private JBox2FileType CurrentFile;
        public ucJBox2()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;

            tbNotes.TextChanged += ValueChanged;
            rpvConfig.SelectedPageChanged += this.RpvConfig_SelectedPageChanged;

            nudDataLossAddress.ValueChanged += ValueChanged;
            nudPinSyncChannel.ValueChanged += ValueChanged;

            // Overrides the designer's choice of Output Patterns so the first page, Pin
            // Configuration, is shown. parentForm is still null here, so the page-change handler
            // does nothing.
            resetBottomTab();
        }

        internal void resetBottomTab()
        {
            rpvConfig.SelectedPage = rpvConfig.Pages[0];
        }

        /// <summary>
        /// Lays the guide image over the stretched background only while the parent's guide button
        /// is both visible and checked; otherwise Image is cleared and only the background shows.
        /// </summary>
        private void UpdateImage(object sender, EventArgs e)
        {
            if (!pbImage.Visible) return;
            pbImage.Image = parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked ? Resources.device_jbox2_guide : null;
        }


        internal void initValues()
        {
            parentForm = ParentForm as frmMain;

            // The control stays hidden while the pages are filled and is shown again at the end of
            // the method.
            Visible = false;
            if (parentForm != null)
            {
                spLeft.Enabled = !parentForm.IsReadOnlyMode;
            }
            this.CurrentFile = (JBox2FileType)parentForm.currentFile;
            tbNotes.Text = CurrentFile.notes;

            // A stored 0 counts as unset and shows 2560, which the hexadecimal control displays as
            // A00. A stored value above the control's maximum of 4095 makes the Value setter
            // throw.
            nudDataLossAddress.Value = CurrentFile.datalossAddress == 0 ? 2560 : CurrentFile.datalossAddress;
            // This control holds datalossTimeout; a stored value above its maximum of 65535
            // throws.
            nudPinSyncChannel.Value = CurrentFile.datalossTimeout;

            parentForm.ucPatternTable.InitialisePattern(CurrentFile.hcid,
                                                        ref rpvpOutputPatterns,
                                                        ref rpvpLogicEditor,
                                                        null,
                                                        CurrentFile.patternTableFontSize,
                                                        CurrentFile.PinConfiguration);

            parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig, GetDefaultPinConfig(), ref cmsPinConfig, CurrentFile.pinTableFontSize, ref rpvpLogicEditor);


            // The logic editor tab is collapsed unless the UA_LOG bit is set in UserAuth.
            rpvpLogicEditor.Item.Visibility = ((frmMain.UserAuth & frmMain.UA_LOG) == 0)
                                                        ? Telerik.WinControls.ElementVisibility.Collapsed
                                                        : Telerik.WinControls.ElementVisibility.Visible;


            resetToDefaultsToolStripMenuItem.Visible = (frmMain.UserAuth & frmMain.UA_ADV) > 0;

            // Falls back to the first page when nothing is selected or the user lacks UA_LOG, so a
            // hidden logic tab never stays selected.
            var prevSelectedPage = rpvConfig.SelectedPage == null || (frmMain.UserAuth & frmMain.UA_LOG) == 0
                ? rpvConfig.Pages[0]
                : rpvConfig.SelectedPage;
            // Clearing first makes SelectedPageChanged fire even when the same page is chosen
            // again, so the handler now runs with parentForm set.
            rpvConfig.SelectedPage = null;
            rpvConfig.SelectedPage = prevSelectedPage;

            // Removing before adding leaves exactly one UpdateImage handler, however often
            // initValues runs.
            parentForm.tsbGuide.CheckedChanged -= UpdateImage;
            parentForm.tsbGuide.CheckedChanged += UpdateImage;
            Visible = true;
        }

        internal void writeValues(JBox2FileType currentFile)
        {
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
            currentFile.notes = tbNotes.Text;

            // These casts cannot overflow, because the controls' maxima (4095 and 65535) fit
            // ushort and uint.
            currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
            currentFile.datalossTimeout = (uint)nudPinSyncChannel.Value;

            // Taken from the parent's currentFile, not from the controls, so it matters only when
            // a different file object is passed in.
            currentFile.functionString = parentForm.currentFile.functionString;
        }
        public void ValueChanged(object sender, EventArgs e)
        {
            SomethingChanged(sender, e);
        }

        internal void activateLogicTab()
        {
            rpvConfig.SelectedPage = rpvpLogicEditor;
        }

        /// <summary>
        /// Builds a new list on each call, so a reset never shares row objects with the live table.
        /// There are 13 input rows, of which P1.1 and P1.4 can also act as outputs, and a final
        /// P1.6 Sync row with no address and an extra column-flag argument.
        /// </summary>
        private BindingList<PinConfig> GetDefaultPinConfig()
        {
            var defaultPinConfig = new BindingList<PinConfig>
            {
                new PinConfig("22x:0:0", "", "", "P2.1", "Input 1", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:1", "", "", "P2.5", "Input 2", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:2", "", "", "P2.2", "Input 3", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:3", "", "", "P2.6", "Input 4", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:4", "", "", "P2.3", "Input 5", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:5", "", "", "P2.7", "Input 6", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:6", "", "", "P2.4", "Input 7", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:7", "", "", "P2.8", "Input 8", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:8", "22x:2:0", "", "P1.1", "Input 9 / Out 1", M2PinModes.Null, M2PinModes.Null,
                    PinModes.InputH | PinModes.OutputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 1),
                new PinConfig("22x:0:9", "22x:2:1", "", "P1.4", "Input 10 / Out 2", M2PinModes.Null, M2PinModes.Null,
                    PinModes.InputH | PinModes.OutputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 1),
                new PinConfig("22x:0:10", "", "", "P1.2", "Input 11", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:11", "", "", "P1.5", "Input 12", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),
                new PinConfig("22x:0:12", "", "", "P1.3", "Input 13", M2PinModes.Null, M2PinModes.Null, PinModes.InputH,
                    PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0),


                new PinConfig("", "", "", "P1.6", "Sync", M2PinModes.Null, M2PinModes.Null, PinModes.Null,
                    PinModes.Null, 0, 0, 0, 0, 0, 0, 0, 0, 0, PinConfigColumns.Pin | PinConfigColumns.Name |
                                                               PinConfigColumns.M2 | PinConfigColumns.Mode |
                                                               PinConfigColumns.Function | PinConfigColumns.UserParams)
            };


            return defaultPinConfig;
        }

        private void RpvConfig_SelectedPageChanged(object sender, EventArgs e)
        {

            // Guards the calls made from the constructor and the null selection in initValues,
            // which happen before a file is loaded.
            if (parentForm == null || parentForm.currentFile == null) return;

            // SelectedPage is briefly null during initValues, so a null selection counts as
            // neither page.
            var isLogicPage = rpvConfig.SelectedPage?.Equals(rpvpLogicEditor) ?? false;
            var isOutputPage = rpvConfig.SelectedPage?.Equals(rpvpOutputPatterns) ?? false;
            parentForm.adjustContextButtonVisibility(false, isOutputPage, isLogicPage, true);
            this.UpdateImage(this, EventArgs.Empty);

            if (isLogicPage)
            {
                // The logic editor is rebuilt on every visit with a fresh copy of the current pin
                // rows, so pin edits made on the other tab show up. The picture panel is collapsed
                // to give the editor room.
                parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogicEditor,
                        CurrentFile.hcid,
                        this.parentForm.patterns.Addresses,
                        Utilities.getFunctionTitles(parentForm.ucPatternTable.patternReference),
                        parentForm.ucPinConfig.PinConfigRef?.ToList(),
                        parentForm.logicErrorNumber,
                        parentForm.patterns.getVarbase(CurrentFile.hcid));
                spPicture.Collapsed = true;
            }
            else
            {
                spPicture.Collapsed = false;
            }

            if (isOutputPage)
            {
                // Each visit to the output page resets the pattern table's reference.
                this.parentForm.ucPatternTable.ResetPatternReference();
            }

        }

        private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog offers only Yes and No, so anything but No goes on to the reset.
            if (MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?",
                                "Reset to Default Pin Configuration?",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning) == DialogResult.No) return;

            parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());

        }

        internal void setNewAuthLevel()
        {
            
        }
    }
}
