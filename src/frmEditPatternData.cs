/*
 * A dialog for editing one pattern's rows, its title, its day and night intensity and its sync
 * channel. On Load it clones thisPatternData into newPatternData and binds that copy's Heads list
 * to the list view. Edit, menu and key handlers then change newPatternData in place, and most of
 * them end by calling UpdateHeadingsAndDuty. That method rebuilds the column headings and widths,
 * the window title and the duty estimate. OK copies the working copy back into thisPatternData,
 * while Cancel leaves it untouched. The isEditing flag is shared by the handlers to mute selection
 * and sync events while the code itself is changing rows or the sync value.
 */
using static RenveLix.Serialise;

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public partial class frmEditPatternData : Form
    {
        /// <summary>
        /// Only builds the controls. The caller must set thisPatternData, and parentPursuit or
        /// parentVantage, before the form loads, because Load clones thisPatternData straight away.
        /// </summary>
        public frmEditPatternData()
        {
            InitializeComponent();
        }
        #region "Form Events"

        /// <summary>
        /// Saves the window bounds and state so that Load can restore them the next time the dialog
        /// opens.
        /// </summary>
        private void FrmEditPatternData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A minimized form is skipped, so its iconic bounds are never stored as the saved
            // position.
            if (WindowState != FormWindowState.Minimized)
            {
                // The bounds are stored as "X,Y,Width,Height", which Load splits on commas and
                // parses in the same order. When the window is maximized, RestoreBounds holds the
                // normal-size bounds, so the saved size is the one the user gets back after
                // un-maximizing.
                if (WindowState == FormWindowState.Normal)
                    Properties.Settings.Default.PatternEditLocation = Location.X + "," + Location.Y + "," + Size.Width + "," + Size.Height;
                else
                    Properties.Settings.Default.PatternEditLocation = RestoreBounds.Location.X + "," + RestoreBounds.Location.Y + "," + RestoreBounds.Size.Width + "," + RestoreBounds.Size.Height;

                // The FormWindowState is stored as an int and cast back to FormWindowState in
                // Load.
                Properties.Settings.Default.EditPatternWindowState = (int)WindowState;
            }
        }
        #endregion
        /// <summary>
        /// The working copy that every edit changes. It is replaced by Load, by a text paste and by
        /// a file load, so no other object should keep a reference to it across those calls.
        /// </summary>
        internal PatternData newPatternData = new PatternData();
        /// <summary>
        /// Set in Load from whether parentPursuit was supplied. It decides which parent control
        /// receives the highlight, animation and preview calls.
        /// </summary>
        private bool isPursuit = false;
        /// <summary>
        /// Change marker. Load clears it, and row edits, file loads and intensity edits set it.
        /// </summary>
        private bool bChanged = false;
        /// <summary>
        /// While true, RddlSync_SelectedIndexChanged does not write back to newPatternData and a
        /// selection change does not highlight channels. It guards the code's own changes.
        /// </summary>
        private bool isEditing = false;
        /// <summary>
        /// Together with lastIndex, this holds the time just typed into a row whose time was 0. If
        /// the next row then gets the same time, the user is offered that time for every row.
        /// </summary>
        private ushort lastTime = 0;
        private int lastIndex = 0;
        /// <summary>
        /// Input and output of the dialog. Load reads it, and OK replaces it with a clone of the
        /// working copy.
        /// </summary>
        internal PatternData thisPatternData;
        internal ucPursuit parentPursuit;
        internal ucVantage parentVantage;
        internal List<string> defltPatterns;

        /// <summary>
        /// Rejects an empty title and puts focus back on the title box. Otherwise it publishes the
        /// edited copy and closes with OK.
        /// </summary>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(rtbPatternTitle.Text))
            {
                MessageBox.Show("Custom patterns cannot be blank. Please enter a new pattern name.", "Default Pattern Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // SelectionLength is set before SelectionStart so that the whole title text ends
                // up selected, starting from position 0.
                rtbPatternTitle.SelectionLength = rtbPatternTitle.Text.Length;
                rtbPatternTitle.SelectionStart = 0;
                rtbPatternTitle.Focus();
            }
            else
            {
                // A clone is stored, not newPatternData itself, so anything that later changes the
                // working copy does not reach the published result.
                thisPatternData = newPatternData.Clone();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Pushes newPatternData into every control. Load, text paste and file load call it each
        /// time the working copy is replaced.
        /// </summary>
        private void UpdateWithNewData()
        {
            rlvPatternData.BeginEdit();
            // An unphased pattern uses Heads1 for the selected channels and Heads2 for the
            // available ones. Each selected list is therefore cut down to the entries that also
            // appear in the available list, and then the row's colour is refreshed.
            if (newPatternData.getPhase() == 0)
            {
                foreach (PatternData.PhaseChannelData item in newPatternData.Heads)
                {
                    // Mask rows are left alone. Their channel columns follow other rules, which
                    // are set in ItemEdited.
                    if (!item.isMask())
                    {
                        List<PatternData.PhaseChannelData.HeadIntensity> temphead = new List<PatternData.PhaseChannelData.HeadIntensity>();
                        foreach (PatternData.PhaseChannelData.HeadIntensity c in item.Heads1List)
                        {
                            if (item.Heads2List.Contains(c))
                                temphead.Add(c);
                        }
                        item.Heads1List = temphead;
                        item.UpdateColour();
                    }
                }
            }
            // Binding the list replaces its rows. Columns are created through
            // rlvPatternData_ColumnCreating, and after that each visible column is sized to its
            // content.
            rlvPatternData.DataSource = newPatternData.Heads;
            foreach (ListViewDetailColumn col in rlvPatternData.Columns)
            {
                if (col.Visible)
                {
                    col.BestFit();
                }
            }
            rlvPatternData.EndEdit();
            rtbPatternTitle.Text = newPatternData.PatternTitle;

            // The stored day and night values are shown with a "%" suffix. Intensity_lostFocus
            // writes the box text back and then adds the suffix again.
            tbDay.Text = newPatternData.Day + "%";
            tbNight.Text = newPatternData.Night + "%";

            // Setting the sync value fires SelectedIndexChanged. The isEditing bracket stops that
            // handler from writing the same value back into newPatternData.
            isEditing = true;
            rddlSync.SelectedValue = newPatternData.Sync;
            isEditing = false;
            UpdateHeadingsAndDuty();
        }

        /// <summary>
        /// Builds the working copy and the sync choices, fills the controls and restores the saved
        /// window placement.
        /// </summary>
        private void frmEditPatternData_Load(object sender, EventArgs e)
        {
            // Pursuit mode is chosen only by the presence of parentPursuit. Otherwise the dialog
            // talks to parentVantage.
            if (parentPursuit != null)
                isPursuit = true;

            // The dialog edits a clone, so Cancel leaves thisPatternData as it was.
            newPatternData = thisPatternData.Clone();
            // Assigning each row's channel strings to themselves runs them once through their
            // property setters before the rows are bound.
            foreach (PatternData.PhaseChannelData head in newPatternData.Heads)
            {
                head.Heads1 = head.Heads1;
                head.Heads2 = head.Heads2;
            }
            rddlSync.Items.Clear();
            rddlSync.Items.Add(new RadListDataItem("Off", "off"));
            rddlSync.Items.Add(new RadListDataItem("Auto", "auto"));

            // Adds the channel items "Ch1" to "Ch8", with the values "1" to "8". Together with
            // "off" and "auto", these are the strings that can end up in newPatternData.Sync.
            for (int i = 1, loopTo = 8; i <= loopTo; i++)
                rddlSync.Items.Add(new RadListDataItem(string.Format("Ch{0}", i), i.ToString()));

            UpdateWithNewData();
            // The saved placement is expected as four comma-separated integers, written by
            // FrmEditPatternData_FormClosing. With nothing saved, the form centres on its parent.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.PatternEditLocation))
            {
                string[] startUpVals = Properties.Settings.Default.PatternEditLocation.Split(',');
                Utilities.setStartupPosition(this, new Point(int.Parse(startUpVals[0]), int.Parse(startUpVals[1])), new Size(int.Parse(startUpVals[2]), int.Parse(startUpVals[3])), (FormWindowState)Properties.Settings.Default.EditPatternWindowState);
            }
            else
                StartPosition = FormStartPosition.CenterParent;

            // The filter is attached after the controls are filled. From here on, the Auto item is
            // shown or hidden by FilterAutoItem.
            rddlSync.Filter = FilterAutoItem;
            // Filling the controls runs change handlers, so the marker is cleared last. This way
            // the dialog opens unchanged.
            bChanged = false;
        }

        /// <summary>
        /// Copies the chosen item's value string ("off", "auto" or "1" to "8") into the pattern,
        /// unless isEditing marks the change as made by the code.
        /// </summary>
        private void RddlSync_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (isEditing)
                return;
            newPatternData.Sync = (string)rddlSync.SelectedValue;
        }

        /// <summary>
        /// Filter for the sync list. Only the item whose text is "Auto" is tested: it stays while
        /// newPatternData.getTime() is at most 65535. Every other item always passes.
        /// </summary>
        private bool FilterAutoItem(RadListDataItem item)
        {
            if (item.Text == "Auto")
            {
                var head = newPatternData.getTime();
                return head <= 65535;
            }

            return true;
        }

        private void rtbPatternTitle_TextChanged(object sender, EventArgs e)
        {
            newPatternData.PatternTitle = rtbPatternTitle.Text;
        }

        /// <summary>
        /// Sets up each column as binding creates it. Every column starts at 140 pixels and is then
        /// hidden, fixed to a width or set to auto-size according to its bound field.
        /// </summary>
        private void rlvPatternData_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e)
        {
            e.Column.MinWidth = 140f;
            e.Column.Width = 140f;
            switch (e.Column.FieldName ?? "")
            {
                // These bound fields back the display columns. Time, for example, is edited
                // through TimeString, so these fields are hidden.
                case "Time":
                case "Heads1List":
                case "Heads2List":
                case "HasCustomColour":
                    {
                        e.Column.Visible = false;
                        break;
                    }
                // The Phase and TimeString columns are held at a fixed width.
                // UpdateHeadingsAndDuty adds their widths to the space it takes away from the two
                // channel columns.
                case "Phase":
                    {
                        e.Column.MinWidth = 40f;
                        e.Column.MaxWidth = 40f;
                        break;
                    }
                case "TimeString":
                    {
                        e.Column.MinWidth = 80f;
                        e.Column.MaxWidth = 80f;
                        break;
                    }
                case "Colour":
                    {
                        e.Column.AutoSizeMode = ListViewBestFitColumnMode.AllCells;
                        // The Colour column is shown only when frmMain.UserAuth has the UA_ENG bit
                        // set. When it is hidden, it is held at 1 pixel so it barely reduces the
                        // width given to the channel columns.
                        e.Column.Visible = (frmMain.UserAuth & frmMain.UA_ENG) != 0U;
                        if (!e.Column.Visible)
                        {
                            e.Column.MinWidth = 1f;
                            e.Column.MaxWidth = 1f;
                        }

                        break;
                    }
                case "Heads1":
                case "Heads2":
                    {
                        e.Column.AutoSizeMode = ListViewBestFitColumnMode.AllCells;
                        break;
                    }
            }
        }

        /// <summary>
        /// Highlights the selected row's channels on the parent control, except while the code
        /// itself is changing rows.
        /// </summary>
        private void rlvPatternData_SelectedItemChanged(object sender, EventArgs e)
        {
            if (!isEditing)
            {
                if (rlvPatternData.SelectedItems.Count > 0)
                {
                    highlightItems();
                }
            }
        }

   /// <summary>
   /// Sends the selected row's channels to the parent ucPursuit or ucVantage so they light up
   /// there. Any running animation is stopped first.
   /// </summary>
   private void highlightItems()
        {
            // Nothing is sent while the dialog lacks focus. The Shown handler calls this method
            // again once the form is visible.
            if (!ContainsFocus)
                return;

            if (isPursuit && parentPursuit == null) return;
            if (!isPursuit && parentVantage == null) return;

            animationOff();
            if (rlvPatternData.SelectedIndex >= 0 && newPatternData.Heads.Count > rlvPatternData.SelectedIndex)
            {
                // For an unphased pattern, only the selected (Heads1) channels are sent, wrapped
                // in a new row, so the available-only channels stay dark. A phased pattern sends
                // the whole row.
                if (newPatternData.getPhase() == 0)
                {
                    var h = new PatternData.PhaseChannelData()
                    {
                        Heads1List = newPatternData.Heads[rlvPatternData.SelectedIndex].Heads1List
                    };
                    if (isPursuit)
                        parentPursuit.highlightItems(h);
                    else
                        parentVantage.highlightItems(h);
                }
                else
                {
                    if (isPursuit)
                        parentPursuit.highlightItems(newPatternData.Heads[rlvPatternData.SelectedIndex]);
                    else
                        parentVantage.highlightItems(newPatternData.Heads[rlvPatternData.SelectedIndex]);
                }
            }
        }

        private void animationOff()
        {
            if (isPursuit && parentPursuit != null)
                parentPursuit.animationOff();
            else if (!isPursuit && parentVantage != null)
                parentVantage.animationOff();
        }

   /// <summary>
   /// Double-clicking below the header in empty space, or with no row selected, appends a new row.
   /// Double-clicking on a row starts editing the current cell.
   /// </summary>
   private void rlvPatternData_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The cast assumes the list raises DoubleClick with MouseEventArgs, because the
                // click position is needed to find the element under the pointer.
                var eMouse = (MouseEventArgs)e;
                if (eMouse is object && eMouse.Y > rlvPatternData.HeaderHeight)
                {
                    object o = rlvPatternData.ElementTree.GetElementAtPoint(eMouse.Location);
                    // A DetailListViewElement under the pointer means the click landed on the list
                    // background, not on a row or cell.
                    if (rlvPatternData.SelectedIndex < 0 || o is null || o.GetType() == typeof(DetailListViewElement))
                    {
                        if (rlvPatternData.IsEditing)
                            return;

                        rlvPatternData.BeginUpdate();
                        newPatternData.Heads.Add(new PatternData.PhaseChannelData());
                        // With more than two rows, the new last row takes its time from the row
                        // before it. So repeated double-clicks extend a run of equal steps.
                        if (newPatternData.Heads.Count > 2)
                        {
                            newPatternData.Heads[newPatternData.Heads.Count - 1].TimeString = newPatternData.Heads[newPatternData.Heads.Count - 2].TimeString;
                        }

                        rlvPatternData.EndUpdate();
                    }
                    else
                    {
                        rlvPatternData.BeginEdit();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finishes any open cell edit. On a right-click, it works out which menu commands fit the
        /// selection under the pointer and shows the context menu. A left-click on anything other
        /// than a data cell clears the selection.
        /// </summary>
        private void rlvPatternData_MouseDown(object sender, MouseEventArgs e)
        {
            if (rlvPatternData.IsEditing)
                rlvPatternData.EndEdit();
            if (e.Button == MouseButtons.Right)
            {
                if (rlvPatternData.ElementTree.GetElementAtPoint(e.Location) is DetailListViewDataCellElement)
                {
                    var celltemp = (DetailListViewDataCellElement)rlvPatternData.ElementTree.GetElementAtPoint(e.Location);
                    // Right-clicking an unselected row makes it the selection, so the menu acts on
                    // the row that was clicked.
                    if (!celltemp.RowElement.Selected)
                    {
                        rlvPatternData.SelectedItem = celltemp.RowElement.Data;
                    }

                    if (rlvPatternData.SelectedItems.Count > 0)
                    {
                        var indexes = getIndexes();
                        short fr = (short)indexes.First();
                        short lr = (short)indexes.Last();
                        // The enable rules keep row 0 fixed. Delete and Reverse need the first
                        // selected index above 0, Move Up needs it above 1, and Move Down also
                        // needs the last selected index before the final row. For example, with
                        // rows 1 and 2 selected out of 5, Move Up is off and Move Down is on.
                        MoveDownToolStripMenuItem.Enabled = lr < rlvPatternData.Items.Count - 1 && fr > 0;
                        MoveUpToolStripMenuItem.Enabled = fr > 1;
                        DeleteToolStripMenuItem.Enabled = fr > 0;
                        reverseOrderToolStripMenuItem.Enabled = fr > 0 && rlvPatternData.SelectedItems.Count >= 2;
                        copyToolStripMenuItem.Enabled = true;
                    }
                }
                else
                {
                    // This is not a DataCell
                    copyToolStripMenuItem.Enabled = MoveUpToolStripMenuItem.Enabled = MoveDownToolStripMenuItem.Enabled = DeleteToolStripMenuItem.Enabled = reverseOrderToolStripMenuItem.Enabled = false;
                }

                // Paste is offered for rows copied by CopySelection under the "PatternRow" format,
                // or for text that starts with "#PATTERN", which PasteClipboard parses as a whole
                // pattern.
                pasteToolStripMenuItem.Enabled = Clipboard.ContainsData("PatternRow") || Clipboard.ContainsText() && Clipboard.GetText().StartsWith("#PATTERN");
                cmsEditPattern.Show(rlvPatternData, e.Location);
            }
            else if (!(rlvPatternData.ElementTree.GetElementAtPoint(e.Location) is DetailListViewDataCellElement))
            {
                rlvPatternData.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Cancels edits on cells that cannot change. The Colour cell is never editable. On a mask
        /// row, Time is locked, Heads2 is locked in an unphased pattern, and Heads1 is locked once
        /// the row has a phase. Any exception breaks into an attached debugger.
        /// </summary>
        private void rlvPatternData_ItemEditing(object sender, ListViewItemEditingEventArgs e)
        {
            try
            {
                if (rlvPatternData.CurrentColumn.FieldName == "Colour")
                {
                    e.Cancel = true;
                    return;
                }

                var head = e.Item.DataBoundItem as PatternData.PhaseChannelData;
                if (head is object && head.isMask())
                {
                    if (rlvPatternData.CurrentColumn.FieldName == "TimeString")
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (rlvPatternData.CurrentColumn.FieldName == "Heads2" && newPatternData.getPhase() == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (rlvPatternData.CurrentColumn.FieldName == "Heads1" && !string.IsNullOrEmpty(head.Phase))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Checks a cell value before it is committed. It handles the switch between unphased and
        /// phased patterns and the offer to copy a time value to every row.
        /// </summary>
        private void rlvPatternData_ItemValueChanging(object sender, ListViewItemValueChangingEventArgs e)
        {
            try
            {
                if (rlvPatternData.CurrentColumn.FieldName == "Phase")
                {
                    var oldphase = newPatternData.getPhase();
                    // Moving from unphased to phased needs confirmation. On yes, Heads2 is emptied
                    // on every non-mask row, because in a phased pattern that column means phase
                    // 2, not "available".
                    if (oldphase == 0)
                    {
                        if (NumericHelper.Val(e.NewValue) > 0)
                        {
                            if (MessageBox.Show("Are you sure you want to change from an unphased pattern to a phased pattern?", "Change Phase Type?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }

                            foreach (PatternData.PhaseChannelData head in newPatternData.Heads)
                            {
                                if (!head.isMask())
                                {
                                    head.Heads2 = "";
                                }
                            }
                        }
                    }
                    else if (e.NewValue is null || NumericHelper.Val(e.NewValue) == 0)
                    {
                        // Leaving phased mode happens only when no other row still has a phase
                        // above 0. The row being edited is skipped, because its old value is about
                        // to be replaced.
                        bool foundphase = false;
                        for (int i = 0, loopTo = newPatternData.Heads.Count - 1; i <= loopTo; i++)
                        {
                            if (i != rlvPatternData.SelectedIndex)
                            {
                                if (NumericHelper.Val(newPatternData.Heads[i].Phase) > 0)
                                {
                                    foundphase = true;
                                    break;
                                }
                            }
                        }

                        if (!foundphase)
                        {
                            if (MessageBox.Show("Are you sure you want to change from an phased pattern to an unphased pattern? The Φ1 Channels column will be replaced with the Φ2 Channels column.", "Change Phase Type?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // On yes, the Phase 2 channels become each non-mask row's selected
                            // channels, as the prompt says.
                            foreach (PatternData.PhaseChannelData head in newPatternData.Heads)
                            {
                                if (!head.isMask())
                                {
                                    head.Heads1List = head.Heads2List;
                                }
                            }
                        }
                    }
                }
                else if (rlvPatternData.CurrentColumn.FieldName == "TimeString")
                {
                    if (e.NewValue is null)
                        e.NewValue = "0";
                    ushort newValue;
                    // A value that fails to parse leaves newValue at 0, and 0 never starts or
                    // matches the copy prompt.
                    ushort.TryParse(e.NewValue.ToString(), out newValue);
                    // Example: row 3 goes from 0 to 250, so lastTime becomes 250 and lastIndex
                    // becomes 3. If row 4 is then set to 250, the prompt appears. lastTime is
                    // cleared at once, so the prompt shows only once for that pair.
                    if (newValue == lastTime && lastTime > 0 && lastIndex == rlvPatternData.SelectedIndex - 1)
                    {
                        lastTime = 0;
                        if (MessageBox.Show("Would you like the Time to be set to " + e.NewValue.ToString() + " for all rows?", "Copy Time Value?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // On yes, the time is written to every non-mask row, including rows
                            // that already had a time.
                            foreach (PatternData.PhaseChannelData ph in newPatternData.Heads)
                            {
                                if (!ph.isMask())
                                    ph.Time = newValue;
                            }
                        }
                    }
                    else if (Convert.ToUInt16(e.OldValue) == 0)
                    {
                        // The first value typed into an empty time is remembered. Any other edit
                        // clears it, which breaks the chain.
                        lastTime = newValue;
                        lastIndex = rlvPatternData.SelectedIndex;
                    }
                    else
                        lastTime = 0;
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Runs after a cell edit is committed. It keeps phase rows consistent, then refits the
        /// columns, recalculates headings and duty, and refreshes the highlight.
        /// </summary>
        private void rlvPatternData_ItemEdited(object sender, ListViewItemEditedEventArgs e)
        {
            try
            {
                if (rlvPatternData.CurrentColumn is null || e.VisualItem.Data is null)
                {
                    return;
                }

                var head = (PatternData.PhaseChannelData)e.VisualItem.Data.DataBoundItem;
                bool ismask = head.isMask();
                switch (rlvPatternData.CurrentColumn.FieldName ?? "")
                {
                    // After a Phase edit, the row's channels are made to match the other rows of
                    // the same phase. isEditing stays set while the rows are changed.
                    case "Phase":
                        {
                            if (!string.IsNullOrEmpty(head.Phase))
                            {
                                isEditing = true;
                                // A row in phase 1 keeps only Heads1, and a row in phase 2 keeps
                                // only Heads2. A mask row starts with an empty Heads1.
                                if (head.Phase == "1")
                                    head.Heads2 = "";
                                if (head.Phase == "2")
                                    head.Heads1 = "";
                                if (ismask)
                                    head.Heads1 = "";
                                string newHeads1 = "";
                                string newHeads2 = "";
                                // Bit 1 records that a phase-1 row's channels were found, and bit
                                // 2 records the same for phase 2. The scan stops once both bits
                                // are set, that is, once foundphase equals 3.
                                byte foundphase = 0;
                                foreach (PatternData.PhaseChannelData phead in newPatternData.Heads)
                                {
                                    if (!string.IsNullOrEmpty(phead.Phase) && !phead.Equals(head))
                                    {
                                        if (phead.Phase.Contains("1"))
                                        {
                                            newHeads1 = phead.Heads1;
                                            foundphase = (byte)(foundphase | 0x1u);
                                        }

                                        if (phead.Phase.Contains("2"))
                                        {
                                            newHeads2 = phead.Heads2;
                                            foundphase = (byte)(foundphase | 0x2u);
                                        }

                                        if (foundphase == 1 + 2)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // If another row already holds that phase's channels, the edited
                                // row takes them. Otherwise it keeps its own, so the first row
                                // given a phase sets the channels for that phase.
                                if (head.Phase.Contains("1"))
                                {
                                    if ((foundphase & 1) == 0)
                                        newHeads1 = head.Heads1;
                                    head.Heads1 = newHeads1;
                                }

                                if (head.Phase.Contains("2"))
                                {
                                    if ((foundphase & 2) == 0)
                                        newHeads2 = head.Heads2;
                                    head.Heads2 = newHeads2;
                                }

                                if (head.Phase == "1")
                                    head.Heads2 = "";
                                if (head.Phase == "2")
                                    head.Heads1 = "";
                              // A mask row shows both phases in one column. Example: with Heads1
                              // "1,2" and Heads2 "3", it ends up with Heads1 "1,2,3" and an empty
                              // Heads2.
                              if (ismask)
                                {
                                    head.Heads1 = head.Heads1 + "," + head.Heads2;
                                    head.Heads2 = "";
                                }

                                isEditing = false;
                            }

                            // Any Phase or Time edit marks the dialog as changed. Channel edits
                            // reach the duty and headings but do not set this marker.
                            bChanged = true;
                            break;
                        }
                    case "TimeString":
                        {
                            bChanged = true;
                            break;
                        }
                    case "Heads1":
                    case "Heads2":
                        {
                            // In a phased pattern, a channel edit is copied to every other
                            // non-mask row with a phase. Heads1 is copied when both rows' Phase
                            // contain "1", and Heads2 when both contain "2". So all rows of one
                            // phase share one channel set.
                            if (newPatternData.getPhase() > 0)
                            {
                                if (head.Phase == "1" || string.IsNullOrEmpty(head.Phase))
                                    head.Heads2 = "";
                                if (head.Phase == "2")
                                    head.Heads1 = "";
                                string newHead1 = "";
                                string newHead2 = "";
                                foreach (PatternData.PhaseChannelData phead in newPatternData.Heads)
                                {
                                    if (!phead.isMask() && !string.IsNullOrEmpty(phead.Phase))
                                    {
                                        if ((head.Phase.Contains(phead.Phase) || phead.Phase.Contains(phead.Phase)) && !phead.Equals(head))
                                        {
                                            if ((head.Phase.Contains("1")) & (phead.Phase.Contains("1")))
                                            {
                                                phead.Heads1 = head.Heads1;
                                            }

                                            if ((head.Phase.Contains("2")) & (phead.Phase.Contains("2")))
                                            {
                                                phead.Heads2 = head.Heads2;
                                            }
                                        }

                                        if (phead.Phase.Contains("1"))
                                            newHead1 = phead.Heads1;
                                        if (phead.Phase.Contains("2"))
                                            newHead2 = phead.Heads2;
                                    }
                                }

                                // If row 0 has a phase, its Heads1 is rebuilt from the last
                                // phase-1 and phase-2 channel strings seen. For Phase "12" with
                                // "1,3" and "2,4", the result is "1,3,2,4".
                                if (newPatternData.Heads.Count > 0)
                                {
                                    if (!string.IsNullOrEmpty(newPatternData.Heads[0].Phase))
                                    {
                                        newPatternData.Heads[0].Heads1 = "";
                                        if (newPatternData.Heads[0].Phase.Contains("1"))
                                            newPatternData.Heads[0].Heads1 = newHead1;
                                        if (newPatternData.Heads[0].Phase.Contains("2"))
                                            newPatternData.Heads[0].Heads1 = newPatternData.Heads[0].Heads1 + "," + newHead2;
                                    }
                                }
                            }
                            else if (!ismask)
                            {
                                // In an unphased pattern, every selected channel that is missing
                                // from Heads2List is added to it, so the available channels always
                                // include the selected ones.
                                List<PatternData.PhaseChannelData.HeadIntensity> newHeads = head.Heads2List;
                                foreach (PatternData.PhaseChannelData.HeadIntensity item in head.Heads1List)
                                {
                                    if (!head.Heads2List.Contains(item))
                                    {
                                        newHeads.Add(item);
                                    }
                                }

                                head.Heads2List = newHeads;
                            }

                            // Channel changes can change the row colours, so the colour strings
                            // are rebuilt before the Colour column is refitted below.
                            newPatternData.UpdateColourStrings();
                            break;
                        }
                }
                rlvPatternData.BeginUpdate();
                rlvPatternData.CurrentColumn.BestFit();
                rlvPatternData.Columns["Colour"].BestFit();
                UpdateHeadingsAndDuty();
                highlightItems();
                rlvPatternData.EndUpdate();
            }
            catch (Exception)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Styles cells as they are painted. Where a colour can differ from row to row, it is
        /// either set or reset to its local value, because the list reuses cell elements for other
        /// rows as it scrolls. Any exception breaks into an attached debugger.
        /// </summary>
        private void rlvPatternData_CellFormatting(object sender, ListViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.CellElement is DetailListViewDataCellElement)
                {
                    var head = (PatternData.PhaseChannelData)((DetailListViewDataCellElement)e.CellElement).Row.DataBoundItem;
                    switch (e.CellElement.Data.FieldName ?? "")
                    {
                        case "TimeString":
                            {
                                e.CellElement.TextAlignment = ContentAlignment.MiddleCenter;
                                if (head is object && head.isMask())
                                {
                                    e.CellElement.ForeColor = Color.Gray;
                                }

                                break;
                            }
                        case "Colour":
                            {
                                e.CellElement.ForeColor = Color.Gray;
                                break;
                            }
                        case "Phase":
                            {
                                e.CellElement.TextAlignment = ContentAlignment.MiddleCenter;
                                break;
                            }
                        case "Heads1":
                            {
                              // Grey backgrounds mark the same locked mask cells that
                              // rlvPatternData_ItemEditing refuses to edit: Heads1 once the mask
                              // has a phase, and Heads2 always.
                              if (head.isMask() && !string.IsNullOrEmpty(head.Phase))
                                {
                                    e.CellElement.BackColor = Color.WhiteSmoke;
                                }
                                else
                                {
                                    e.CellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
                                }

                                break;
                            }
                        case "Heads2":
                            {
                                if (head.isMask())
                                {
                                    e.CellElement.BackColor = Color.WhiteSmoke;
                                }
                                else
                                {
                                    e.CellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
                                }

                                break;
                            }
                    }
                }
                else if (e.CellElement is DetailListViewHeaderCellElement)
                {
                    // The header colours are Time, Colour and Phase in light gray, Heads1 in light
                    // yellow and Heads2 in light green. These match the column headings built in
                    // UpdateHeadingsAndDuty.
                    e.CellElement.TextAlignment = ContentAlignment.TopCenter;
                    switch (e.CellElement.Data.FieldName ?? "")
                    {
                        case "TimeString":
                        case "Colour":
                        case "Phase":
                            {
                                e.CellElement.BackColor = Color.LightGray;
                                e.CellElement.BorderGradientStyle = GradientStyles.Solid;
                                break;
                            }
                        case "Heads1":
                            {
                                e.CellElement.BackColor = Color.LightYellow;
                                e.CellElement.BorderGradientStyle = GradientStyles.Solid;
                                break;
                            }
                        case "Heads2":
                            {
                                e.CellElement.BackColor = Color.LightGreen;
                                e.CellElement.BorderGradientStyle = GradientStyles.Solid;
                                break;
                            }
                        default:
                            {
                                e.CellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
                                break;
                            }
                    }
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// One channel's duty fraction, used by UpdateHeadingsAndDuty to find the busiest and
        /// least-used channels.
        /// </summary>
        private class dutyCalc
        {
            internal ushort channel;
            internal decimal duty;

            internal dutyCalc(ushort Channel)
            {
                channel = Channel;
                duty = 0;
            }
        }

        /// <summary>
        /// Rebuilds the column headings, splits the free width between the two channel columns and
        /// sets the window title. It then estimates each channel's on-time fraction and shows the
        /// highest and lowest in lblDuty.
        /// </summary>
        private void UpdateHeadingsAndDuty()
        {
            byte phase = newPatternData.getPhase();
            // Adds up the widths of the Phase, TimeString and Colour columns. The two channel
            // columns share whatever width is left.
            int startWidth = 0;
            foreach (ListViewDetailColumn c in rlvPatternData.Columns)
            {
                switch (c.FieldName ?? "")
                {
                    case "Phase":
                        {
                            c.HeaderText = headingFormat("Φ", phase.ToString());
                            startWidth += (int)c.Width;
                            break;
                        }
                    case "TimeString":
                        {
                            c.HeaderText = headingFormat("Time", newPatternData.getTime().ToString());
                            startWidth += (int)c.Width;
                            break;
                        }
                    case "Colour":
                        {
                            startWidth += (int)c.Width;
                            break;
                        }
                    case "Heads1":
                        {
                            c.HeaderText = headingFormat(phase == 0 ? "Selected Channels" : "Φ1 Channels", newPatternData.Heads1);
                            break;
                        }
                    case "Heads2":
                        {
                            c.HeaderText = headingFormat(phase == 0 ? "Available Channels" : "Φ2 Channels", newPatternData.Heads2);
                            break;
                        }
                }
            }

            // Example: a list 640 wide, with Phase 40, Time 80 and a hidden Colour column at 1,
            // gives (640 − 121) / 2 − 10 = 249.5 for each channel column.
            float newWidth = (float)((rlvPatternData.Width - startWidth) / 2.0 - 10.0);
            rlvPatternData.Columns["Heads1"].Width = rlvPatternData.Columns["Heads2"].Width = newWidth;
            Text = "Edit Pattern Data - " + (phase == 0 ? "Unphased Pattern" : phase + "-Phase Pattern");

            // First pass over the non-mask rows. It adds up their times and collects the channels
            // that are on in any row. In a phased pattern, a channel counts as on if it is in
            // either phase list.
            var duties = new List<dutyCalc>();
            var maxdurs = new List<ushort>();
            int totalTime = 0;
            foreach (PatternData.PhaseChannelData head in newPatternData.Heads)
            {
                if (head.isMask())
                    continue;
                totalTime += head.Time;
                IEnumerable<PatternData.PhaseChannelData.HeadIntensity> onChannels = phase == 0 ? head.Heads1List : head.Heads1List.Union(head.Heads2List);
                // A row with time 0 starts the count again. If it turns on any channel, those
                // channels take their intensity over 100 as their duty and the scan stops.
                // totalTime then stays 0, which skips the time-weighted pass.
                if (head.Time == 0)
                {
                    totalTime = 0;
                    maxdurs = new List<ushort>();
                    foreach (PatternData.PhaseChannelData.HeadIntensity c in onChannels)
                    {
                        if (c.Head != 0)
                        {
                            duties.Add(new dutyCalc(c.Head));
                            duties[duties.Count - 1].duty = (decimal)c.Intensity / 100.0m;
                        }
                    }

                    if (duties.Count > 0) // Data structure was good until a zero on time. Done computing.
                        break;
                }
                else
                {
                    foreach (PatternData.PhaseChannelData.HeadIntensity c in onChannels)
                    {
                        if (c.Head != 0)
                            maxdurs.Add(c.Head);
                    }
                }
            }

            // Each channel is weighted once, however many rows turn it on.
            maxdurs = maxdurs.Distinct().ToList();
            decimal mindur = 3.0m;
            decimal maxdur = 0;
            ushort minch = 0;
            ushort maxch = 0;
            if (totalTime > 0)
            {
                foreach (ushort c in maxdurs)
                {
                    duties.Add(new dutyCalc(c));
                    // Each channel's duty is the sum of row time / totalTime × intensity / 100
                    // over rows 1 and later. Example: totalTime 1000, and the channel on at
                    // intensity 100 in two rows of 250 each, gives a duty of 0.5.
                    for (int i = 1, loopTo = newPatternData.Heads.Count - 1; i <= loopTo; i++)
                    {
                        IEnumerable<PatternData.PhaseChannelData.HeadIntensity> onChannels = phase == 0 ? newPatternData.Heads[i].Heads1List : newPatternData.Heads[i].Heads1List.Union(newPatternData.Heads[i].Heads2List);
                        var onChannelList = onChannels.ToList();
                        // The row's entry for channel c is found by comparison with a
                        // HeadIntensity built for c. The Intensity of the entry found is then used
                        // as the weight.
                        int ch1index = onChannelList.IndexOf(new PatternData.PhaseChannelData.HeadIntensity(c, 100, ""));
                        if (ch1index >= 0)
                        {
                            // A channel that is on in a zero-time row gets duty 2. It is not added
                            // to after that, and the clamp below turns it into 100%.
                            if (newPatternData.Heads[i].Time == 0)
                                duties[duties.Count - 1].duty = 2;
                            else if (duties[duties.Count - 1].duty < 2)
                                duties[duties.Count - 1].duty = (decimal)newPatternData.Heads[i].Time / totalTime * ((decimal)onChannelList[ch1index].Intensity / 100.0m) + duties[duties.Count - 1].duty;
                        }
                    }
                }
            }

            // mindur starts at 3, so any real duty replaces it. With no duties at all, the label
            // shows Max 0% and a minimum of the full intensity, both for channel 0.
            foreach (dutyCalc ch in duties)
            {
                decimal dur = ch.duty;
                if (dur < mindur)
                {
                    minch = ch.channel;
                    mindur = dur;
                }

                if (dur > maxdur)
                {
                    maxch = ch.channel;
                    maxdur = dur;
                }
            }

            mindur = Math.Min(mindur, 1);
            maxdur = Math.Min(maxdur, 1);
            // Both percentages are scaled by the larger of the day and night intensities. Example:
            // a duty of 0.5, with Day 80 and Night 50, is shown as 40%.
            double tvalue = Math.Max(NumericHelper.Val(tbDay.Text), NumericHelper.Val(tbNight.Text)) / 100d;
            lblDuty.Text = string.Format("Duty:  Max {2}% (ch {3});  Min {0}% (ch {1});", Math.Round(mindur * (decimal)tvalue * 100.0m), minch, Math.Round(maxdur * (decimal)tvalue * 100.0m), maxch);

            newPatternData.refreshHeadSummary();
        }

        /// <summary>
        /// Puts the data on a second line in brackets. For example, ("Time", "1000") becomes
        /// "Time", a new line, then "(1000)". Empty data gives the heading alone.
        /// </summary>
        private string headingFormat(string Heading, string Data)
        {
             if (string.IsNullOrEmpty(Data))
            {
                return Heading;
            }

            return Heading + Environment.NewLine + "(" + Data + ")";
        }

        /// <summary>
        /// Turns the working copy's Animate flag on and restarts it on the parent's
        /// LocalAnimations. Turning the flag off stops the parent's animation.
        /// </summary>
        private void cbPreview_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPreview.Checked)
            {
                newPatternData.Animate = true;
                if (isPursuit && parentPursuit != null)
                    parentPursuit.LocalAnimations.RestartAnimation(newPatternData);
                else if (!isPursuit && parentVantage != null)
                    parentVantage.LocalAnimations.RestartAnimation(newPatternData);
            }
            else
            {
                newPatternData.Animate = false;
                animationOff();
            }
        }

        /// <summary>
        /// Shared click handler for the context menu. It works out the command from the sender and
        /// wraps it in BeginEdit, the isEditing flag and EndEdit, so the selection and sync
        /// handlers stay quiet. The headings and duty are then recalculated.
        /// </summary>
        private void ManipulateRow(object sender, EventArgs e)
        {
            rlvPatternData.BeginEdit();
            isEditing = true;
            if (sender.Equals(AddToolStripMenuItem))
            {
                // FirstOrDefault gives 0 when nothing is selected. Either way, the new row goes at
                // index 1 or later, so row 0 stays first.
                ushort minIndex = (ushort)getIndexes().FirstOrDefault();
                if (minIndex <= 0)
                {
                    minIndex = 1;
                }

                newPatternData.Heads.Insert(minIndex, new PatternData.PhaseChannelData());
            }
            else if (sender.Equals(DeleteToolStripMenuItem))
            {
                // The data items are collected before any removal, so the rows are removed as
                // objects rather than by index. Nothing happens if row 0 is the first row
                // selected.
                if (getIndexes().FirstOrDefault() > 0)
                {
                    var heads = new List<PatternData.PhaseChannelData>();
                    foreach (ListViewDataItem item in rlvPatternData.SelectedItems)
                    {
                        heads.Add((PatternData.PhaseChannelData)item.DataBoundItem);
                    }

                    foreach (PatternData.PhaseChannelData head in heads)
                    {
                        newPatternData.Heads.Remove(head);
                    }
                }
            }
            else if (sender.Equals(MoveDownToolStripMenuItem))
            {
                MoveRow(false);
            }
            else if (sender.Equals(MoveUpToolStripMenuItem))
            {
                MoveRow(true);
            }
            else if (sender.Equals(reverseOrderToolStripMenuItem))
            {
                // The selection is treated as one block: it starts at the lowest selected index
                // and has as many rows as are selected.
                var indexes = getIndexes();
                int first = indexes.First();
                var heads = new List<PatternData.PhaseChannelData>();
                // Removing from the end of the block backwards collects the rows in reverse order.
                // Example: indexes 2, 3 and 4 collect rows 4, 3 and 2, which are then inserted
                // back at 2, 3 and 4.
                for (int i = first + indexes.Count - 1, loopTo = first; i >= loopTo; i -= 1)
                {
                    heads.Add(newPatternData.Heads[i]);
                    newPatternData.Heads.RemoveAt(i);
                }

                var items = new List<ListViewDataItem>();
                for (int i = 0, loopTo1 = heads.Count - 1; i <= loopTo1; i++)
                {
                    newPatternData.Heads.Insert(first + i, heads[i]);
                    items.Add(rlvPatternData.Items[first + i]);
                }

                // The reversed block is selected again, so a second Reverse puts it back in order.
                rlvPatternData.Select(items.ToArray());
            }
            else if (sender.Equals(copyToolStripMenuItem))
            {
                CopySelection();
            }
            else if (sender.Equals(pasteToolStripMenuItem))
            {
                PasteClipboard();
            }

            isEditing = false;
            rlvPatternData.EndEdit();
            UpdateHeadingsAndDuty();
        }

        /// <summary>
        /// Ctrl+C, Ctrl+V, Ctrl+Up and Ctrl+Down copy, paste and move rows. Any other Ctrl
        /// combination still recalculates the headings. Delete goes through ManipulateRow, so the
        /// same row-0 check applies.
        /// </summary>
        private void rlvPatternData_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    CopySelection();
                }
                else if (e.KeyCode == Keys.V)
                {
                    PasteClipboard();
                }
                else if (e.KeyCode == Keys.Up)
                {
                    MoveRow(true);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    MoveRow(false);
                }

                UpdateHeadingsAndDuty();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // The Delete menu item is passed as the sender, because ManipulateRow decides what
                // to do by comparing the sender with its menu items.
                ManipulateRow(DeleteToolStripMenuItem, new EventArgs());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Puts the selected row objects on the clipboard as a list under the "PatternRow" format,
        /// which PasteClipboard and the paste menu item look for.
        /// </summary>
        private void CopySelection()
        {
            if (rlvPatternData.SelectedItems.Count < 1)
                return;
            List<PatternData.PhaseChannelData> heads = new List<PatternData.PhaseChannelData>();
            foreach (ListViewDataItem h in rlvPatternData.SelectedItems)
            {
                heads.Add((PatternData.PhaseChannelData)h.DataBoundItem);
            }

            Clipboard.SetData("PatternRow", heads);
        }

        /// <summary>
        /// Copied rows are inserted at the selection, or appended after the last row. Text that
        /// starts with "#PATTERN" replaces the whole pattern after confirmation. Any failure is
        /// shown in a message box. The headings are then recalculated, except after the
        /// invalid-text return.
        /// </summary>
        private void PasteClipboard()
        {
            try
            {
                if (Clipboard.ContainsData("PatternRow"))
                {
                    var newHeads = (List<PatternData.PhaseChannelData>)Clipboard.GetData("PatternRow");
                    rlvPatternData.BeginUpdate();
                    int insertRow = rlvPatternData.Items.Count;
                    if (rlvPatternData.SelectedItems.Count > 0)
                    {
                        insertRow = rlvPatternData.Items.IndexOf(rlvPatternData.SelectedItems[0]);
                    }

                    // Row 0 is never displaced. A paste at the selected last row goes after it.
                    // Example: with 5 rows and row 4 selected, insertRow becomes 5 and the rows
                    // are appended.
                    if (insertRow == 0)
                        insertRow = 1;
                    if (insertRow == newPatternData.Heads.Count - 1)
                        insertRow += 1;
                    for (int i = 0, loopTo = newHeads.Count - 1; i <= loopTo; i++)
                    {
                        // Pasted mask rows get time 0.
                        if (newHeads[i].isMask())
                            newHeads[i].Time = 0;
                        if (insertRow + i < newPatternData.Heads.Count)
                        {
                            newPatternData.Heads.Insert(insertRow + i, newHeads[i]);
                        }
                        else
                        {
                            newPatternData.Heads.Add(newHeads[i]);
                        }
                    }

                    // Only the pasted rows are selected, and the current item is the last of them.
                    var items = new ListViewDataItem[newHeads.Count];
                    rlvPatternData.SelectedItems.Clear();
                    for (int i = 0, loopTo1 = newHeads.Count - 1; i <= loopTo1; i++)
                    {
                        items[i] = rlvPatternData.Items[insertRow + i];
                    }

                    rlvPatternData.Select(items);
                    rlvPatternData.CurrentItem = rlvPatternData.Items[insertRow + newHeads.Count - 1];
                    rlvPatternData.EndUpdate();
                }
                else if (Clipboard.ContainsText())
                {
                    string pattxt = Clipboard.GetText().Trim();
                    // The text is split on the newline characters, and empty entries are dropped,
                    // so CR-LF pairs leave no blank lines. The first line builds the pattern and
                    // each later line adds a row.
                    string[] patfile = pattxt.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (!pattxt.StartsWith("#PATTERN") || patfile.Length < 2)
                    {
                        MessageBox.Show("The copied text does not appear to be valid pattern data.", "Cannot Paste Text", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    var newpat = new PatternData(patfile[0]);
                    for (int i = 1, loopTo2 = patfile.Length - 1; i <= loopTo2; i++)
                    {
                        newpat.addPatternRow(patfile[i]);
                    }

                    if (MessageBox.Show("Are you sure you want to replace existing data with the clipbard pattern '" + newpat.PatternTitle + "'?", "Replace Pattern Data?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The replaced pattern's FunctionTitle is carried over onto the pasted one
                        // before the controls are refilled.
                        string currfuncname = newPatternData.FunctionTitle;
                        newPatternData = newpat;
                        newPatternData.FunctionTitle = currfuncname;
                        UpdateWithNewData();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred pasting the data from the clipboard.\r\n\r\n{0}", ex), "Error Pasting Text", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            UpdateHeadingsAndDuty();
        }

        /// <summary>
        /// Moves every selected row one place up or down. Rows 0 and 1 are not moved up, and the
        /// final row is not moved down. The moved rows are selected again.
        /// </summary>
        private void MoveRow(bool MoveUp)
        {
            List<ushort> indexes = getIndexes();
            List<ListViewDataItem> newitems = new List<ListViewDataItem>();
            PatternData.PhaseChannelData swaptemp = null;
            if (indexes.Count == 0)
                return;
            if (indexes[0] <= 1 & MoveUp)
                return;
            if (indexes.Last() >= newPatternData.Heads.Count - 1 && !MoveUp)
                return;
            // When moving down, the rows are processed from the bottom. For example, selected rows
            // 3 and 4 move 4 to 5 first, then 3 to 4. So a row is never pushed into the place of a
            // selected row that has not moved yet.
            if (!MoveUp)
                indexes.Reverse();
            foreach (ushort i in indexes)
            {
                swaptemp = newPatternData.Heads[i];
                newPatternData.Heads.RemoveAt(i);
                newPatternData.Heads.Insert(i + (MoveUp ? -1 : 1), swaptemp);
                newitems.Add(rlvPatternData.Items[i + (MoveUp ? -1 : 1)]);
            }

            rlvPatternData.Select(newitems.ToArray());
        }

        /// <summary>
        /// Returns the selected rows' positions in the list, sorted ascending. Callers use the
        /// first entry for the lowest position and the last for the highest.
        /// </summary>
        private List<ushort> getIndexes()
        {
            var indexes = new List<ushort>();
            foreach (ListViewDataItem item in rlvPatternData.SelectedItems)
                indexes.Add((ushort)rlvPatternData.Items.IndexOf(item));
            indexes.Sort();
            return indexes;
        }

        /// <summary>
        /// Marks the dialog as changed when the numeric value of either box differs from the stored
        /// value. It then stores the box text, shows it again with a "%" suffix and recalculates
        /// the duty, because the duty is scaled by these intensities.
        /// </summary>
        private void Intensity_lostFocus(object sender, EventArgs e)
        {
             bChanged = newPatternData.Day != NumericHelper.Val(tbDay.Text).ToString() || newPatternData.Night != NumericHelper.Val(tbNight.Text).ToString();

            newPatternData.Day = tbDay.Text;
            newPatternData.Night = tbNight.Text;
            tbDay.Text = newPatternData.Day + "%";
            tbNight.Text = newPatternData.Night + "%";
            UpdateHeadingsAndDuty();
        }

        /// <summary>
        /// Saves the working copy as a condensed pattern in a .c3dnp file through
        /// Utilities.SaveFilesToZip. The FunctionTitle is cleared first, so the file carries only
        /// pattern data.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog() { Title = "Save C3-DNA Pattern", InitialDirectory = Utilities.DEFAULTSAVEFOLDER + "patterns\\", FileName = rtbPatternTitle.Text + ".c3dnp", OverwritePrompt = true, RestoreDirectory = true })
            {
                sfd.Filter += "C3-DNA Pattern Files|*.c3dnp";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    PatternDataCondensed saveData = newPatternData.getPatternDataCondensed();
                    saveData.FunctionTitle = null;
                    Utilities.SaveFilesToZip(new BaseFileType[] { saveData }, false, sfd.FileName, "", null);
                }
            }
        }

        /// <summary>
        /// Replaces the working copy with the first pattern in the chosen .c3dnp or .v2pat file,
        /// after confirmation. It is expanded against frmMain.DefaultInstance.patterns, and then
        /// all controls are refilled.
        /// </summary>
        private void btLoad_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog() { Title = "Open C3-DNA Pattern", InitialDirectory = Utilities.DEFAULTSAVEFOLDER + "patterns\\", Filter = "C3-DNA Pattern Files|*.c3dnp;*.v2pat", RestoreDirectory = true })
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    if (MessageBox.Show("Are you sure you want to replace the pattern information?", "Replace Pattern Information?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                    // DevicesWithoutSystem is taken as the list of entries read from the file. An
                    // empty list is reported and the current data is kept.
                    var pats = Utilities.GetFilesFromZip(ofd.FileName, (patternParse)null, false).DevicesWithoutSystem;
                    if (pats.Count == 0)
                    {
                        MessageBox.Show("An error occurred opening the pattern file.", "No Patterns Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    newPatternData = new PatternData((PatternDataCondensed)pats[0], frmMain.DefaultInstance.patterns);
                    UpdateWithNewData();
                    bChanged = true;
                }
            }
        }

        /// <summary>
        /// Runs once the form is visible, when the columns have real widths and highlightItems'
        /// focus check can pass.
        /// </summary>
        private void frmEditPatternData_Shown(object sender, EventArgs e)
        {
            UpdateHeadingsAndDuty();
            highlightItems();
        }

        private void frmEditPatternData_Resize(object sender, EventArgs e)
        {
            // This keeps the channel columns filling the list as the form resizes. Mono resizes the
            // form while it is built, before Load has bound the list.
            if (rlvPatternData.Columns["Heads1"] == null) return;
            UpdateHeadingsAndDuty();
        }
    }
}
