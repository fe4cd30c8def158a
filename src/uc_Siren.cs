/*
 * Loads the siren file held by the parent form into a notes box, a reduced-SPL checkbox, a tone
 * editor and a list of tone rows, and writeValues writes them back, packing each row's two
 * channels into one byte block. initValues must run before writeValues or any tone edit, because
 * it sets the parent form they use. It binds the tone list straight to the file's ToneConfig and
 * hands the pattern and logic pages, and the pin page when the file has pin rows, to the parent's
 * shared controls. Tone cells are edited through a drop-down whose WAV entries reuse data already
 * on a row or load a new .wav into the edited channel. Edits reach the parent through
 * ValueChanged, which raises SomethingChanged.
 */
using static RenveLix.Serialise;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace RenveLix
{
    /// <summary>
    /// Edits a SirenFileType. Notes, the reduced-SPL flag, the tone rows and the tone script live here; the pin
    /// table, pattern table and logic editor are shared controls owned by frmMain and placed in
    /// this control's tabs.
    /// </summary>
    public class uc_Siren : UserControl
    {
        #region Variables

        /// <summary>
        /// Null until initValues sets it, which RpvConfig_SelectedPageChanged checks; writeValues,
        /// GetToneData and LoadWAV's callers need it set.
        /// </summary>
        private frmMain parentForm;
        /// <summary>
        /// The file being shown; the tone list is bound to its ToneConfig, so adding, deleting or
        /// editing a row changes this file's own rows.
        /// </summary>
        private SirenFileType currentSirenFile;

        private SplitContainer scMain;
        private FlowLayoutPanel flpLeft;
        private Label lbNotes;
        internal TextBox tbNotes;
        internal CheckBox cbReducedSPL;
        private RadPageView rpvConfig;
        private RadPageViewPage rpvpTones;
        private RadPageViewPage rpvpPinConfig;
        private RadPageViewPage rpvpOutputPatterns;
        private RadPageViewPage rpvpLogicEditor;
        internal uc_frmMain_Siren_ToneEditor ucToneEditor;
        internal RadListView rlvTones;
        private ContextMenuStrip cmsTones;
        private ToolStripMenuItem tsmiAddToneRow;
        private ToolStripMenuItem tsmiDeleteToneRow;
        private ContextMenuStrip cmsPinConfig;

        private IContainer components = null;

        #endregion Variables

        /// <summary>
        /// Raised with the original sender and arguments for notes and checkbox edits, tone cell
        /// value changes and tone row adds and deletes.
        /// </summary>
        public event EventHandler SomethingChanged;

        #region Constructor/Destructors

        public uc_Siren()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            // Hooked after InitializeComponent, since the controls exist only from then on.
            tbNotes.TextChanged += ValueChanged;
            cbReducedSPL.CheckedChanged += ValueChanged;
            rpvConfig.SelectedPageChanged += RpvConfig_SelectedPageChanged;

            resetBottomTab();
        }

        /// <summary>
        /// Pages[0] is the Tones page.
        /// </summary>
        internal void resetBottomTab()
        {
            rpvConfig.SelectedPage = rpvConfig.Pages[0];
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

        internal void initValues()
        {
            // Precondition: the control must already sit on a frmMain; otherwise parentForm is
            // null and the next line throws.
            parentForm = ParentForm as frmMain;
            // The control stays hidden while its fields and tabs are replaced, and is shown again
            // at the end, before the tone list is bound.
            Visible = false;
            // Disabling the panel locks the notes box and the checkbox together in read-only mode.
            flpLeft.Enabled = !parentForm.IsReadOnlyMode;

            // The cast throws InvalidCastException if the parent's current file is not a
            // SirenFileType.
            currentSirenFile = (SirenFileType)parentForm.currentFile;
            // When these values differ from what is shown, the change events fire, so loading a
            // file can itself raise SomethingChanged through ValueChanged.
            tbNotes.Text = currentSirenFile.notes;
            cbReducedSPL.Checked = currentSirenFile.reducedSPLWarning;

            ucToneEditor.InitToneEditor(parentForm, currentSirenFile);
            ucToneEditor.SetReadOnly(parentForm.IsReadOnlyMode);
            rlvTones.AllowEdit = !parentForm.IsReadOnlyMode;
            // With no context menu in read-only mode, tone rows can be neither added nor deleted.
            rlvTones.ContextMenuStrip = parentForm.IsReadOnlyMode ? null : cmsTones;

            // The siren file's own pin rows are its defaults; without any, the pin tab is hidden.
            rpvpPinConfig.Item.Visibility = currentSirenFile.PinConfiguration != null ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            // The pattern table is set up for every file and is passed PinConfiguration even when
            // that is null.
            parentForm.ucPatternTable.InitialisePattern(currentSirenFile.hcid, ref rpvpOutputPatterns, ref rpvpLogicEditor, null, currentSirenFile.patternTableFontSize, currentSirenFile.PinConfiguration);
            if (currentSirenFile.PinConfiguration != null)
                parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig, currentSirenFile.PinConfiguration, ref cmsPinConfig, currentSirenFile.pinTableFontSize, ref rpvpLogicEditor);

            // Logic editor visibility is settled before a page is chosen below, so a logic page
            // hidden by the user's rights is not kept selected.
            SetNewAuthLevel();

            // Reselecting the page runs RpvConfig_SelectedPageChanged for the new file.
            RadPageViewPage selectedRPVP = rpvConfig.SelectedPage != null && rpvConfig.SelectedPage.Item.Visibility == ElementVisibility.Visible ? rpvConfig.SelectedPage : rpvConfig.Pages[0];
            rpvConfig.SelectedPage = null;
            rpvConfig.SelectedPage = selectedRPVP;

            Visible = true;
            // Bound last, to the file's own list rather than a copy, so cell edits write straight
            // into currentSirenFile's rows.
            rlvTones.DataSource = currentSirenFile.ToneConfig;
        }

        /// <summary>
        /// This writes into the file that is passed in. functionString is copied from the parent's
        /// current file rather than from this control.
        /// </summary>
        internal void writeValues(SirenFileType currentFile)
        {
            // Everything but functionString comes from this control's editors or the parent's
            // shared controls.
            currentFile.notes = tbNotes.Text;
            currentFile.reducedSPLWarning = cbReducedSPL.Checked;
            currentFile.customTones = ucToneEditor.GetCustomToneString();
            // Built from the rows of the file passed in, not from currentSirenFile, so those rows
            // must already hold the edits; they do when it is the same object.
            currentFile.WAVdata = GetToneData(currentFile.ToneConfig);
            currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
            currentFile.functionString = parentForm.currentFile.functionString;
        }

        public void ValueChanged(object sender, EventArgs e)
        {
            SomethingChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// The V2_BLOCK_M5SIREN_TONE_DATA data: for each row, channel A then B, a word with the byte
        /// count, then the channel's WAV data or its tone's values (ToneDefinition.Bytes), padded to
        /// a whole word. The hcdefs tones come first, as in GetToneList.
        /// </summary>
        private byte[] GetToneData(IEnumerable<SirenFileType.SirenToneConfig> rows)
        {
            // Worked example: channel A with 5 bytes gives a count word, the 5 bytes and 3 zero
            // bytes; channel B with 8 bytes gives a count word and the 8 bytes with no padding.
            // Each channel block ends on a multiple of four, and every row adds two blocks.
            var data = new List<byte>();
            foreach (var row in rows)
            {
                foreach (bool channelA in new[] { true, false })
                {
                    string title = channelA ? row.ToneA : row.ToneB;
                    // Lookup order: WAV data held on the row, then the parent's toneDefinitions by
                    // title, then the tone editor's own definition.
                    List<byte> bytes = row.HasWAVData(channelA) ? (channelA ? row.WAVdataA : row.WAVdataB).ToList()
                        : (parentForm.patterns.toneDefinitions.Find(tone => tone.Title == title) ?? ucToneEditor.GetToneDefinition(title)).Bytes;
                    Utilities.addUINT32(ref data, (uint)bytes.Count);
                    data.AddRange(bytes);
                    while (data.Count % 4 != 0) data.Add(0);
                }
            }
            return data.ToArray();
        }

        /// <summary>The titles of the WAV data the rows hold.</summary>
        private string[] GetWAVTitles() => currentSirenFile.ToneConfig
            .SelectMany(row => new[] { row.HasWAVData(true) ? row.ToneA : null, row.HasWAVData(false) ? row.ToneB : null })
            .Where(title => title != null).Distinct().ToArray();

        /// <summary>
        /// Scans rows in order, channel A before B within a row, and returns the first WAV data
        /// stored under title. It returns null when no channel holds WAV data with that title,
        /// which the caller then stores to drop a channel's data.
        /// </summary>
        private byte[] GetWAVData(string title) => currentSirenFile.ToneConfig
            .Select(row => row.HasWAVData(true) && row.ToneA == title ? row.WAVdataA : row.HasWAVData(false) && row.ToneB == title ? row.WAVdataB : null)
            .FirstOrDefault(data => data != null);

        /// <summary>Reads a .wav the user picks; returns its title, or null when none was read.</summary>
        private string LoadWAV(out byte[] data)
        {
            // Set first, so every early return leaves data null.
            data = null;
            // The dialog title reuses DropDownWAV, the same text as the drop-down entry that opens
            // it.
            using (var ofd = new OpenFileDialog { Title = frmMain.DropDownWAV, Filter = "WAV files (*.wav)|*.wav" })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK) return null;
                try
                {
                    // The whole file is read into memory; the WAVFile is disposed once its data
                    // without metadata has been taken.
                    using (var wav = new WAVFile(File.ReadAllBytes(ofd.FileName)))
                        data = wav.GetDataWithoutMeta();
                    // The title is the file name without its extension, so "yelp.wav" gives
                    // "yelp". It becomes the cell value, and GetWAVTitles then offers it in later
                    // drop-downs.
                    return Path.GetFileNameWithoutExtension(ofd.FileName);
                }
                catch (Exception ex)
                {
                    // Any exception while reading or parsing is shown to the user and gives null,
                    // which makes the caller cancel the edit.
                    MessageBox.Show(this, "'" + ofd.FileName + "' cannot be read as a WAV file." + Environment.NewLine + ex.Message, frmMain.DropDownWAV, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
        }

        internal void SetNewAuthLevel()
        {
            // The logic tab shows only while the UA_LOG bit is set in UserAuth.
            rpvpLogicEditor.Item.Visibility = (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
        }

        #endregion

        #region Primary Events/On Commands

        private void RpvConfig_SelectedPageChanged(object sender, EventArgs e)
        {
            // The constructor's resetBottomTab fires this handler before initValues has set
            // parentForm.
            if (parentForm == null || parentForm.currentFile == null) return;
            // A null SelectedPage, as while initValues clears it, counts as neither page.
            var logicEditorSelected = rpvConfig.SelectedPage?.Equals(rpvpLogicEditor) ?? false;
            var patternSelected = rpvConfig.SelectedPage?.Equals(rpvpOutputPatterns) ?? false;
            parentForm.adjustContextButtonVisibility(false, patternSelected, logicEditorSelected, true);

            if (logicEditorSelected)
            {
                // Re-initialised on every selection, with the current pattern reference, pin rows
                // and variable base, so it reflects edits made on the other tabs.
                parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogicEditor, currentSirenFile.hcid, parentForm.patterns.Addresses, Utilities.getFunctionTitles(parentForm.ucPatternTable.patternReference),
                                                              parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber,
                                                              parentForm.patterns.getVarbase(currentSirenFile.hcid), false);
            }
            else if (rpvConfig.SelectedPage?.Equals(rpvpPinConfig) ?? false)
            {
                parentForm.ucPinConfig.UpdateWhetherRowHasParams();
            }
            else if (patternSelected)
            {
                parentForm.ucPatternTable.ResetPatternReference();
            }
        }

        private void RlvTones_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e)
        {
            // Every column whose field is not ToneA is labelled Channel B.
            e.Column.HeaderText = e.Column.FieldName == nameof(SirenFileType.SirenToneConfig.ToneA) ? "Channel A" : "Channel B";
            e.Column.Width = 180;
        }

        private void RlvTones_ItemMouseDoubleClick(object sender, ListViewItemEventArgs e)
        {
            rlvTones.BeginEdit();
        }

        private void RlvTones_EditorRequired(object sender, ListViewItemEditorRequiredEventArgs e)
        {
            var editor = new ListViewDropDownListEditor();
            var dropdown = (RadDropDownListElement)editor.EditorElement;
            // Choices come from the tone editor for this row and channel, plus the titles of WAV
            // data already in the file, so a loaded WAV can be reused on other channels.
            dropdown.Items.AddRange(ucToneEditor.GetToneList((SirenFileType.SirenToneConfig)e.Item.DataBoundItem, rlvTones.CurrentColumn.FieldName == nameof(SirenFileType.SirenToneConfig.ToneA), GetWAVTitles()));
            // DropDownList style allows no free text, so the value is always one of the listed
            // entries.
            dropdown.DropDownStyle = RadDropDownStyle.DropDownList;
            e.Editor = editor;
        }

        private void RlvTones_EditorInitialized(object sender, ListViewItemEditorInitializedEventArgs e)
        {
            var row = (SirenFileType.SirenToneConfig)e.VisualItem.Data.DataBoundItem;
            // The editor opens on the cell's current value with its list already dropped down.
            e.Editor.Value = rlvTones.CurrentColumn.FieldName == nameof(row.ToneA) ? row.ToneA : row.ToneB;
            ((RadDropDownListElement)((ListViewDropDownListEditor)e.Editor).EditorElement).ShowPopup();
        }

        /// <summary>
        /// A channel set to a WAV title plays that WAV's data; "Load WAV..." reads a new one into the
        /// channel; any other tone drops the channel's WAV data.
        /// </summary>
        private void RlvTones_ItemValueChanging(object sender, ListViewItemValueChangingEventArgs e)
        {
            var row = (SirenFileType.SirenToneConfig)e.Item.DataBoundItem;
            // Looked up before the Load WAV check; for that entry LoadWAV's out argument replaces
            // it.
            byte[] data = GetWAVData((string)e.NewValue);
            if ((string)e.NewValue == frmMain.DropDownWAV)
            {
                string title = LoadWAV(out data);
                if (title == null)
                {
                    // Cancelling keeps the old cell value and leaves the channel's WAV data as it
                    // was.
                    e.Cancel = true;
                    return;
                }
                // The cell stores the file's title, not the text of the Load WAV entry.
                e.NewValue = title;
            }
            // The data goes to the channel being edited; for a tone that is not a WAV title it is
            // null.
            if (rlvTones.CurrentColumn.FieldName == nameof(row.ToneA))
                row.WAVdataA = data;
            else
                row.WAVdataB = data;
        }

        private void TsmiAddToneRow_Click(object sender, EventArgs e)
        {
            // The new row is added to the file's own list with default values.
            currentSirenFile.ToneConfig.Add(new SirenFileType.SirenToneConfig());
            ValueChanged(sender, e);
        }

        private void TsmiDeleteToneRow_Click(object sender, EventArgs e)
        {
            // With no row selected nothing is removed and no change is raised.
            if (rlvTones.SelectedItem == null) return;
            currentSirenFile.ToneConfig.Remove((SirenFileType.SirenToneConfig)rlvTones.SelectedItem.DataBoundItem);
            ValueChanged(sender, e);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.flpLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbNotes = new System.Windows.Forms.TextBox();
            this.cbReducedSPL = new System.Windows.Forms.CheckBox();
            this.rpvConfig = new Telerik.WinControls.UI.RadPageView();
            this.rpvpTones = new Telerik.WinControls.UI.RadPageViewPage();
            this.ucToneEditor = new RenveLix.uc_frmMain_Siren_ToneEditor();
            this.rlvTones = new Telerik.WinControls.UI.RadListView();
            this.cmsTones = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddToneRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteToneRow = new System.Windows.Forms.ToolStripMenuItem();
            this.rpvpPinConfig = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpOutputPatterns = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpLogicEditor = new Telerik.WinControls.UI.RadPageViewPage();
            this.cmsPinConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.flpLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvConfig)).BeginInit();
            this.rpvConfig.SuspendLayout();
            this.rpvpTones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rlvTones)).BeginInit();
            this.cmsTones.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.flpLeft);
            this.scMain.Panel2.Controls.Add(this.rpvConfig);
            this.scMain.Size = new System.Drawing.Size(915, 568);
            this.scMain.SplitterDistance = 310;
            this.scMain.TabIndex = 0;
            // 
            // flpLeft
            // 
            this.flpLeft.AutoScroll = true;
            this.flpLeft.Controls.Add(this.lbNotes);
            this.flpLeft.Controls.Add(this.tbNotes);
            this.flpLeft.Controls.Add(this.cbReducedSPL);
            this.flpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpLeft.Location = new System.Drawing.Point(0, 0);
            this.flpLeft.Name = "flpLeft";
            this.flpLeft.Size = new System.Drawing.Size(310, 568);
            this.flpLeft.TabIndex = 0;
            this.flpLeft.WrapContents = false;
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
            this.lbNotes.TabIndex = 0;
            this.lbNotes.Text = "Notes";
            this.lbNotes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbNotes
            // 
            this.tbNotes.Location = new System.Drawing.Point(3, 24);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNotes.Size = new System.Drawing.Size(294, 150);
            this.tbNotes.TabIndex = 1;
            // 
            // cbReducedSPL
            // 
            this.cbReducedSPL.AutoSize = true;
            this.cbReducedSPL.Location = new System.Drawing.Point(3, 183);
            this.cbReducedSPL.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.cbReducedSPL.Name = "cbReducedSPL";
            this.cbReducedSPL.Size = new System.Drawing.Size(240, 17);
            this.cbReducedSPL.TabIndex = 2;
            this.cbReducedSPL.Text = "Reduced sound level (print SPL warning)";
            // 
            // rpvConfig
            // 
            this.rpvConfig.Controls.Add(this.rpvpTones);
            this.rpvConfig.Controls.Add(this.rpvpPinConfig);
            this.rpvConfig.Controls.Add(this.rpvpOutputPatterns);
            this.rpvConfig.Controls.Add(this.rpvpLogicEditor);
            this.rpvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvConfig.Location = new System.Drawing.Point(0, 0);
            this.rpvConfig.Name = "rpvConfig";
            this.rpvConfig.SelectedPage = this.rpvpTones;
            this.rpvConfig.Size = new System.Drawing.Size(601, 568);
            this.rpvConfig.TabIndex = 0;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvConfig.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            // 
            // rpvpTones
            // 
            this.rpvpTones.Controls.Add(this.ucToneEditor);
            this.rpvpTones.Controls.Add(this.rlvTones);
            this.rpvpTones.ItemSize = new System.Drawing.SizeF(50F, 28F);
            this.rpvpTones.Location = new System.Drawing.Point(10, 10);
            this.rpvpTones.Name = "rpvpTones";
            this.rpvpTones.Size = new System.Drawing.Size(580, 520);
            this.rpvpTones.Text = "Tones";
            // 
            // ucToneEditor
            // 
            this.ucToneEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucToneEditor.Location = new System.Drawing.Point(0, 0);
            this.ucToneEditor.Name = "ucToneEditor";
            this.ucToneEditor.Size = new System.Drawing.Size(580, 520);
            this.ucToneEditor.TabIndex = 1;
            // 
            // rlvTones
            // 
            this.rlvTones.ContextMenuStrip = this.cmsTones;
            this.rlvTones.Dock = System.Windows.Forms.DockStyle.Top;
            this.rlvTones.Location = new System.Drawing.Point(0, 0);
            this.rlvTones.Name = "rlvTones";
            this.rlvTones.ShowGridLines = true;
            this.rlvTones.Size = new System.Drawing.Size(580, 150);
            this.rlvTones.TabIndex = 0;
            this.rlvTones.ColumnCreating += new Telerik.WinControls.UI.ListViewColumnCreatingEventHandler(this.RlvTones_ColumnCreating);
            this.rlvTones.ItemMouseDoubleClick += new Telerik.WinControls.UI.ListViewItemEventHandler(this.RlvTones_ItemMouseDoubleClick);
            this.rlvTones.EditorRequired += new Telerik.WinControls.UI.ListViewItemEditorRequiredEventHandler(this.RlvTones_EditorRequired);
            this.rlvTones.EditorInitialized += new Telerik.WinControls.UI.ListViewItemEditorInitializedEventHandler(this.RlvTones_EditorInitialized);
            this.rlvTones.ItemValueChanging += new Telerik.WinControls.UI.ListViewItemValueChangingEventHandler(this.RlvTones_ItemValueChanging);
            this.rlvTones.ItemValueChanged += new Telerik.WinControls.UI.ListViewItemValueChangedEventHandler(this.ValueChanged);
            // 
            // cmsTones
            // 
            this.cmsTones.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiAddToneRow, this.tsmiDeleteToneRow });
            this.cmsTones.Name = "cmsTones";
            // 
            // tsmiAddToneRow
            // 
            this.tsmiAddToneRow.Name = "tsmiAddToneRow";
            this.tsmiAddToneRow.Text = "Add Tone Row";
            this.tsmiAddToneRow.Click += new System.EventHandler(this.TsmiAddToneRow_Click);
            // 
            // tsmiDeleteToneRow
            // 
            this.tsmiDeleteToneRow.Name = "tsmiDeleteToneRow";
            this.tsmiDeleteToneRow.Text = "Delete Tone Row";
            this.tsmiDeleteToneRow.Click += new System.EventHandler(this.TsmiDeleteToneRow_Click);
            // 
            // rpvpPinConfig
            // 
            this.rpvpPinConfig.ItemSize = new System.Drawing.SizeF(104F, 28F);
            this.rpvpPinConfig.Location = new System.Drawing.Point(10, 10);
            this.rpvpPinConfig.Name = "rpvpPinConfig";
            this.rpvpPinConfig.Size = new System.Drawing.Size(580, 520);
            this.rpvpPinConfig.Text = "Pin Configuration";
            // 
            // rpvpOutputPatterns
            // 
            this.rpvpOutputPatterns.ItemSize = new System.Drawing.SizeF(96F, 28F);
            this.rpvpOutputPatterns.Location = new System.Drawing.Point(10, 10);
            this.rpvpOutputPatterns.Name = "rpvpOutputPatterns";
            this.rpvpOutputPatterns.Size = new System.Drawing.Size(580, 520);
            this.rpvpOutputPatterns.Text = "Output Patterns";
            // 
            // rpvpLogicEditor
            // 
            this.rpvpLogicEditor.ItemSize = new System.Drawing.SizeF(75F, 28F);
            this.rpvpLogicEditor.Location = new System.Drawing.Point(10, 10);
            this.rpvpLogicEditor.Name = "rpvpLogicEditor";
            this.rpvpLogicEditor.Size = new System.Drawing.Size(580, 520);
            this.rpvpLogicEditor.Text = "Logic Editor";
            // 
            // cmsPinConfig
            // 
            this.cmsPinConfig.Name = "cmsPinConfig";
            this.cmsPinConfig.Size = new System.Drawing.Size(61, 4);
            // 
            // uc_Siren
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scMain);
            this.Name = "uc_Siren";
            this.Size = new System.Drawing.Size(915, 568);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.flpLeft.ResumeLayout(false);
            this.flpLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvConfig)).EndInit();
            this.rpvConfig.ResumeLayout(false);
            this.rpvpTones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rlvTones)).EndInit();
            this.cmsTones.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
