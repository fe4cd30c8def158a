/*
 * Hosts a Telerik list view bound to the current file's pin-configuration list and keeps that
 * list, the file's function text and the pattern table in step as rows are edited.
 * InitialiseConfig must run first: it attaches the control to its parent, resolves the main form,
 * reconciles the stored rows against a default table and binds the grid. Editing is routed through
 * the list view's events: modes are chosen from drop-downs, the amp limit is typed, and functions
 * are picked or renamed through dialogs that rewrite `#function` and `#parameter` lines in the
 * file's function string. After each function change, per-row flags such as HasParameters and
 * matchingFunction are recomputed by regex scans of that string, and the matching pattern-table
 * row is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static RenveLix.Serialise;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.Windows.Diagrams.Core;
using Point = System.Drawing.Point;



namespace RenveLix {
    public partial class uc_PinConfig : UserControl {
        /// <summary>
        /// Resolved from ParentForm in InitialiseConfig; most handlers dereference it without a
        /// null check, so they assume initialisation has already run.
        /// </summary>
        private frmMain parentForm;
        /// <summary>
        /// Shared menu passed in by the caller and shown on a right-click over empty grid space.
        /// </summary>
        private ContextMenuStrip contextMenu;

#nullable enable
        /// <summary>
        /// Holds the same list object as the current file's PinConfiguration, so changes made here
        /// through the grid are made to the file's data, and the grid's data source is this list.
        /// </summary>
        internal BindingList<PinConfig>? PinConfigRef;
        private BindingList<PatternData>? patternDataList;
        /// <summary>
        /// Written by the MouseDoubleClick handler and read by the item double-click handler, which
        /// needs the pointer position that the item event does not carry.
        /// </summary>
        private Point mouseClickPoint = new Point(0, 0);
        private RadPageViewPage LogicTab;
        /// <summary>
        /// True when either the main form is read-only or customer read-only mode is on; pin-6 mode
        /// editing checks only the main form's flag, so it still works in customer read-only mode.
        /// </summary>
        private bool _IsReadOnlyMode;
#nullable disable

        public uc_PinConfig() {
            InitializeComponent();
            // Fills whatever container InitialiseConfig later assigns as Parent.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Parent is set before ParentForm is read, so the main form can be found through the new
        /// parent chain. If the file has no pin configuration yet, an empty list is created and
        /// stored back on the file by the ??= assignment.
        /// </summary>
        public void InitialiseConfig<T>(ref T parentPanel, BindingList<PinConfig> defaultPinConfig, ref ContextMenuStrip ContextMenu, float fontSize, ref RadPageViewPage LogicTab) {
            Parent = parentPanel as Control;
            parentForm = ParentForm as frmMain;
            _IsReadOnlyMode = parentForm.IsReadOnlyMode || Utilities.CustomerModeReadOnly();
            PinConfigRef = parentForm.currentFile.PinConfiguration ??= new BindingList<PinConfig>();
            contextMenu = ContextMenu;
            this.LogicTab = LogicTab;
            // The grid is unbound while rows may be cleared, replaced or altered, then rebound
            // once the list is final.
            rlvPinConfig.DataSource = null; // disconnecting dataset before messing with levels improves performance
            rlvPinConfig.setNewFontSize(fontSize);
            // A count mismatch is only offered for replacement; if the user answers No, the old
            // rows stay and are partly updated by the loop below.
            if (PinConfigRef.Count != defaultPinConfig.Count) {
                // if the config does not match the required length, give it the option to replace the pin-array
                if (MessageBox.Show("WARNING!! POSSIBLE LOSS OF INFORMATION!!\n\r\n\r" +
                                    $"This device has an old pin configuration table with {PinConfigRef.Count} rows.\n\r\n\r" +
                                    $"To maintain program stability it should be replaced with the new default pin-configuration table with {defaultPinConfig.Count} rows.\n\r\n\r" +
                                    "Updating the pin-config will discard any existing pin-config information, including pin names, direction, functions and comments. " +
                                    "If the pin-config is not updated, you should not alter the existing pin-config in any way, or the program " +
                                    "may become unstable.\n\r\n\r" +
                                    "Would you like to replace the old pin configuration?",
                                    "Update Old Pin Configuration?",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning) == DialogResult.Yes) {
                    // first remove old data
                    PinConfigRef.Clear();
                    // The default items themselves are added, not copies, so those objects become
                    // the file's rows.
                    foreach (PinConfig item in defaultPinConfig) PinConfigRef.Add(item);
                }
            }

            // overwrite some of the existing data with the default pin-mode information
            for (int i = 0; i < Math.Min(PinConfigRef.Count, defaultPinConfig.Count); i++) {
                // Only indices present in both lists are touched, e.g. 20 stored rows against 24
                // defaults updates rows 0 to 19 and leaves the missing 4 absent.
                PinConfigRef[i].applyDefaultData(defaultPinConfig[i]);
            }

            rlvPinConfig.DataSource = PinConfigRef;
            rlvPinConfig.SelectedIndex = 0;

            // Function titles are resolved before parameters are checked, because
            // UpdateWhetherRowHasParams skips rows whose FunctionTitle is empty.
            patternDataList = parentForm.currentFile.sessionPatternData;
            CheckValidFunctionTitles();
            UpdateWhetherRowHasParams();
            CheckColumnWidths();
        }

        /// <summary>
        /// Sets HasParameters and matchingFunction for each row by locating its function block in
        /// the file's function string; it does nothing when there is no function string.
        /// </summary>
        internal void UpdateWhetherRowHasParams() {
            if (parentForm.currentFile.functionString == null) return;
            // Matches a line starting with optional whitespace, `#parameter `, then tabs, spaces,
            // C, O, I, colons, digits or an open bracket, then a quote followed by a non-quote
            // character, such as `#parameter O:1("Speed", ...`, meaning a parameter with a
            // non-empty quoted title.
            Regex paramMatch = new Regex("^[\\s]*#parameter [\\t COI:0-9(]+\"[^\"]", RegexOptions.Multiline);
            PinConfigRef!.ForEach(pin => {
                // Rows without a function can never have parameters, and skipping them avoids
                // building a regex from an empty title.
                if (string.IsNullOrEmpty(pin.FunctionTitle)) {
                    pin.HasParameters = false;
                    return;
                }

                // Captures from the line `#function "Title"` lazily up to the first `}` or the
                // next `#function`, so each row sees only its own block; the title is escaped so
                // dots or brackets in it match literally.
                Match match = new Regex("^#function \"" + Regex.Escape(pin.FunctionTitle) + "\"[\\s\\S]*?(}|#function)", RegexOptions.Multiline).Match(parentForm.currentFile.functionString);
                pin.HasParameters = match.Success && paramMatch.Match(match.Value).Success;
                // matchingFunction is refreshed only when parameters are found;
                // EditFunctionParameters relies on this by returning early unless HasParameters is
                // set.
                if (pin.HasParameters) pin.matchingFunction = match.Value;
            });
        }

        internal float GetFontSize() => rlvPinConfig.getFontSize();

        private void CheckColumnWidths() {
            // don't bother if there is no parent or a background operation is running, we will update after
            if (Parent == null || parentForm?.bwProgress != null && parentForm?.bwProgress?.IsBusy == true) return;

            // iterate through the visible columns and resize them so they fit
            foreach (ListViewDetailColumn column in rlvPinConfig.Columns) {
                // Hidden columns, which ColumnCreating produces for every unlisted field, are left
                // alone.
                if (column.Visible) column.BestFit();
            }
        }

        private void RlvPinConfig_DoubleClick(object sender, EventArgs e) {
        }

        private void rlvPinConfig_MouseDoubleClick(object? sender, MouseEventArgs e) {
            // Stored so that rlvPinConfig_ItemMouseDoubleClick can find the cell and offset that
            // were clicked.
            mouseClickPoint = new Point(e.Location.X, e.Location.Y);
        }

        private void rlvPinConfig_ItemMouseDoubleClick(object? sender, ListViewItemEventArgs e) {
            // Uses the last point stored by the MouseDoubleClick handler; if no data cell lies
            // there, the double-click is ignored.
            DetailListViewDataCellElement cet = rlvPinConfig.ElementTree.GetElementAtPoint<DetailListViewDataCellElement>(mouseClickPoint);
            if (cet == null) return;

            // get the relative X and Y coordinates within the cell
            Point mpr = new Point(mouseClickPoint.X - cet.ControlBoundingRectangle.Location.X, mouseClickPoint.Y - cet.ControlBoundingRectangle.Location.Y);

            // if no selection - do nothing
            if (rlvPinConfig.SelectedIndex < 0) return;

            PinConfig thisRow = (PinConfig)rlvPinConfig.SelectedItem.DataBoundItem;

            if (!_IsReadOnlyMode) {
                // additional cell specific logic - if function name is clicked within text and results in a parameter editor
                if (rlvPinConfig.CurrentColumn?.FieldName == "FunctionString") {
                    // if the function has parameters to edit
                    if (thisRow.FunctionString?.Length > 0 && thisRow.HasParameters) {
                        // The hit zone is worked out from text widths: with the title measuring 80
                        // px and " ···" measuring 24 px, an X offset of 81 to 103 opens the
                        // parameter editor, 104 or more does nothing, and 80 or less falls through
                        // to a normal edit.
                        int fieldOffset = mpr.X;
                        int width1 = TextRenderer.MeasureText(thisRow.FunctionString, rlvPinConfig.Font).Width;
                        // This must be the same suffix that CellFormatting appends to the
                        // FunctionString cell, or the measured zone would not line up with the
                        // drawn ellipsis.
                        int width2 = TextRenderer.MeasureText(" ···", rlvPinConfig.Font).Width;

                        // if clicked on the ellipsis after the function title - edit the parameters
                        if (fieldOffset > width1 && fieldOffset < width1 + width2) {
                            EditFunctionParameters(thisRow);
                            return;
                        }

                        // if clicked beyond the ellipsis - skip the edit
                        if (fieldOffset >= width1 + width2) {
                            return;
                        }
                    }
                }
                // For FunctionString this leads to ItemEditing, which cancels the in-grid edit and
                // opens the function selector dialog instead.
                rlvPinConfig.BeginEdit();
            }

            // Pin 6's mode column gets its own edit path that depends only on the main form's
            // read-only flag, so it still opens when _IsReadOnlyMode is set by customer mode
            // alone.
            if (!parentForm.IsReadOnlyMode && rlvPinConfig.CurrentColumn?.FieldName == "ModeText" && (thisRow?.PinName?.Trim() == "6" || thisRow?.PinName?.Trim() == "Pin6" || thisRow?.PinName?.Trim() == "P1.6")) {
                rlvPinConfig.BeginEdit();
            }
        }

        private void RlvPinConfig_ItemEditing(object? sender, ListViewItemEditingEventArgs e) {
            // The pin-6 test here must match the one in the double-click handler, or the edit
            // started there would be cancelled.
            PinConfig thisRow = (PinConfig)e?.Item?.Value;

            // mode editing for P1.6 is allowed even in customer read-only mode
            bool isEditablePin6Mode = !parentForm.IsReadOnlyMode && rlvPinConfig.CurrentColumn?.FieldName == "ModeText" && (thisRow?.PinName?.Trim() == "6" || thisRow?.PinName?.Trim() == "Pin6" || thisRow?.PinName?.Trim() == "P1.6");
            // Edits are refused when read-only, when nothing is selected, or on the pinNumber
            // column, unless this is the pin-6 mode exception.
            if (!isEditablePin6Mode && (_IsReadOnlyMode || rlvPinConfig.SelectedIndex < 0 || rlvPinConfig.CurrentColumn.FieldName == "pinNumber")) {
                e.Cancel = true;
                return;
            } else if (rlvPinConfig.Items[rlvPinConfig.SelectedIndex].DataBoundItem is PinConfig item && item.isReadOnly(rlvPinConfig.CurrentColumn.FieldName)) {
                e.Cancel = true;
                return;
            }

            // if an AuxRef - allow a dropdown list of functions to choose from
            if (rlvPinConfig.CurrentColumn.FieldName == "FunctionString") {
                // The grid never edits the function text directly; the value is set only through
                // the selector dialog below.
                e.Cancel = true;

                // launch the function selector
                using frmFunctionSelector myForm = new frmFunctionSelector {
                    parentFrmMain = parentForm,
                    FunctionString = thisRow.FunctionString,
                    isChained = false,
                    FunctionID = thisRow.FunctionID,
                    selectedPinConfigRow = thisRow,
                    nextFunctionID = Utilities.getNextFreeID(patternDataList, PinConfigRef)
                };
                // A new ID is computed before the dialog opens, so a function created inside the
                // selector can take it.
                if (myForm.ShowDialog(parentForm) == DialogResult.OK) {
                    rlvPinConfig.BeginUpdate();

                    PatternFunction newFunction = myForm.SelectedFunction();
                    if (newFunction != null && thisRow != null) {
                        // The row and the function text are updated from the clone returned here,
                        // not from the object the selector handed back.
                        newFunction = newFunction.Clone();
                        // replace the current function with a copy of the selected function
                        UpdateCurrentFunctionString(newFunction?.getFunctionString(), thisRow);

                        // update the pin config data
                        thisRow.FunctionID = newFunction.ID;
                        thisRow.FunctionString = newFunction.Title;
                        // Output pins keep their pattern-table link and input pins have it
                        // removed, the same rule used after a rename.
                        RefreshMatchingPatternTableRow(thisRow, !thisRow.isOutputMode());
                    } else if (myForm.tbSearch.Text == "<none>") {
                        // need to completely remove the function if it is currently set as user has asked to unset it - for this particular pin-reference
                        parentForm.currentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(thisRow.FunctionString, thisRow.FunctionID, newFunction?.getFunctionString(), parentForm.currentFile.functionString));

                        thisRow.FunctionTitle = null;
                        thisRow.FunctionID = 0;
                        RefreshMatchingPatternTableRow(thisRow, true);
                    }
                    // The function text has changed, so HasParameters and matchingFunction are
                    // recomputed for every row.
                    UpdateWhetherRowHasParams();

                    CheckColumnWidths();
                    rlvPinConfig.EndUpdate();
                }
            }
            // Runs whether or not the dialog was shown or confirmed.
            parentForm.SetCaption();
        }


        /// <summary>
        /// Pattern-table links are removed while the old rows still exist; the list is then cleared
        /// and refilled in place, so the grid stays bound to the same list object.
        /// </summary>
        internal void ResetPinCongRows(BindingList<PinConfig> newPinConfigs) {
            // start by unlinking the matching pattern table rows
            PinConfigRef?.ForEach(pinConfig => RefreshMatchingPatternTableRow(pinConfig, true));

            PinConfigRef?.Clear();
            newPinConfigs.ForEach(newItem => PinConfigRef?.Add(newItem));
        }

        /// <summary>
        /// The pattern table identifies the row by OutRefBit; RemoveReference true unlinks it,
        /// false refreshes it with the row's current FunctionTitle.
        /// </summary>
        private void RefreshMatchingPatternTableRow(PinConfig pinConfigRow, bool RemoveReference) => parentForm.ucPatternTable.RefreshPinConfigRow(pinConfigRow.OutRefBit, RemoveReference, pinConfigRow.FunctionTitle);

        /// <summary>
        /// Shows the parameter dialog near the cursor, and on OK replaces the row's stored block in
        /// the function string with the edited text.
        /// </summary>
        private void EditFunctionParameters(PinConfig row) {
            if (!row.HasParameters) return;
            using frmFunctionParamEditor pForm = new frmFunctionParamEditor { affectedPinConfigRow = row, StartPosition = FormStartPosition.Manual };
            pForm.InitialiseData(parentForm);
            Utilities.CentreFormAtCursor(pForm);

            if (pForm.ShowDialog(parentForm) == DialogResult.OK) {
                // update the current file function with the new matching function
                string UpdatedFunction = pForm.UpdatedFunction();
                // Plain text replacement of the block captured by UpdateWhetherRowHasParams; every
                // identical copy of that block in the function string is replaced.
                parentForm.currentFile.SetFunctionString(parentForm.currentFile.functionString.Replace(row.matchingFunction, UpdatedFunction));
                // Kept in step so a second edit in a row finds the new text.
                row.matchingFunction = UpdatedFunction;
                parentForm.SetCaption();
            }
        }

        /// <summary>
        /// Rewrites the O:1 and I:1 parameter lines of a function so the reference argument matches
        /// the pin's current direction, then writes the function into the file under the row's
        /// current title and ID.
        /// </summary>
        private void UpdateCurrentFunctionString(string NewFunction, PinConfig PinConfig) {
            // do in/out reference replacements if they are identified as function parameters
            if (!string.IsNullOrEmpty(NewFunction) && (PinConfig.isOutputMode() && !string.IsNullOrEmpty(PinConfig.OutRef) || !PinConfig.isOutputMode() && !string.IsNullOrEmpty(PinConfig.InRef))) {
                // Each `#parameter` line is parsed by ConfigParam; the original line text
                // (ParameterRow) is what gets replaced.
                IEnumerable<frmFunctionParamEditor.ConfigParam> Pconfigs = from Match m in new Regex("^[\\s]*#parameter.*$", RegexOptions.Multiline).Matches(NewFunction) select new frmFunctionParamEditor.ConfigParam(m.Value);
                Pconfigs.ForEach(pcp => {
                    // For an output pin the O:1 parameter, or for an input pin the I:1 parameter,
                    // with one or two comma items is rebuilt as `#parameter O:1("Title", <ref>,
                    // <first item>)`, inserting the pin's own reference.
                    if (pcp.Identifier == (PinConfig.isOutputMode() ? "O:1" : "I:1") && (pcp.CommaArray.Length == 1 || pcp.CommaArray.Length == 2)) {
                        // if described as a ref and is a reference, replace it
                        NewFunction = NewFunction.Replace(pcp.ParameterRow, "#parameter " + pcp.Identifier + "(\"" + pcp.Title + "\", " + (PinConfig.isOutputMode() ? PinConfig.OutRef : PinConfig.InRef) + ", " + pcp.CommaArray[0] + ")");
                    } else if (pcp.Identifier == (!PinConfig.isOutputMode() ? "O:1" : "I:1") && pcp.CommaArray.Length == 2) {
                        // The parameter for the opposite direction that has two comma items is
                        // rebuilt with only its second item after the title, dropping the
                        // reference it held.
                        NewFunction = NewFunction.Replace(pcp.ParameterRow, "#parameter " + pcp.Identifier + "(\"" + pcp.Title + "\", " + pcp.CommaArray[1] + ")");
                    }
                });
            }

            // Runs even when no parameters were rewritten, so the file always gets the given text
            // for this row's function.
            parentForm.currentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(PinConfig.FunctionString, PinConfig.FunctionID, NewFunction, parentForm.currentFile.functionString));
        }

        /// <summary>
        /// Only the two mode columns get a custom editor; for any other column e.Editor is left
        /// unset and the grid's default editor is used.
        /// </summary>
        private void RlvPinConfig_EditorRequired(object? sender, ListViewItemEditorRequiredEventArgs e) {
            if (rlvPinConfig.CurrentColumn.FieldName == "ModeText" || rlvPinConfig.CurrentColumn.FieldName == "ModeM2Text") {
                // populate the item cell with the appropriate available mode text from, and cell value inside the patterns value
                ListViewDropDownListEditor editor = new ListViewDropDownListEditor();
                PinConfig thisPinConfig = (PinConfig)e.Item.Value;

                // Reads as ModeText, or ModeM2Text on an input pin, because && binds tighter than
                // ||. An output pin's ModeM2Text therefore keeps the default text editor, which is
                // used for the amp limit.
                if (rlvPinConfig.CurrentColumn.FieldName == "ModeText" || rlvPinConfig.CurrentColumn.FieldName == "ModeM2Text" && !thisPinConfig.isOutputMode()) {
                    RadDropDownListElement dropdown = (RadDropDownListElement)editor.EditorElement;

                    if (rlvPinConfig.CurrentColumn.FieldName == "ModeText") {
                        dropdown.Items.AddRange(thisPinConfig.getAvailableModes(1));
                        // For pin name "6" the last entry of the mode list is removed from the
                        // drop-down.
                        if (thisPinConfig.PinName.Trim() == "6") dropdown.Items.RemoveLast();
                    } else {
                        dropdown.Items.AddRange(thisPinConfig.getAvailableModes(2));
                    }
                    dropdown.DropDownStyle = RadDropDownStyle.DropDownList;
                    // The row is carried in Tag, so EditorInitialized can preselect its current
                    // mode.
                    dropdown.Tag = thisPinConfig;
                    e.Editor = editor;
                }
            }
        }

        private void RlvPinConfig_EditorInitialized(object sender, ListViewItemEditorInitializedEventArgs e) {
            if (e.Editor is ListViewDropDownListEditor editor) {
                RadDropDownListElement dropdown = (RadDropDownListElement)editor.EditorElement;
                if (dropdown.Tag is PinConfig tagged) {
                    switch (rlvPinConfig.CurrentColumn.FieldName) {
                        case "ModeText":
                            // Preselects the entry matching the row's stored index, then opens the
                            // list at once, so a single double-click shows the choices.
                            SetSelectedDropdownIndex(tagged.ModeIndex, ref dropdown);
                            break;
                        case "ModeM2Text":
                            SetSelectedDropdownIndex(tagged.ModeM2Index, ref dropdown);
                            break;
                    }
                }

                dropdown.DropDownSizingMode = SizingMode.UpDownAndRightBottom;
                dropdown.ShowPopup();
            } else if (rlvPinConfig.CurrentColumn.FieldName == "ModeM2Text") {
                PinConfig editedItem = (PinConfig)e.VisualItem.Data.DataBoundItem;
                // AmpLimit is held in tenths: a stored 125 is shown in the editor as "12.5".
                if (editedItem.isOutputMode()) e.Editor.Value = (editedItem.AmpLimit / 10F).ToString("###.#");
            }
        }

        /// <summary>
        /// Finds the drop-down entry whose value, converted by NumericHelper.Val, equals the stored
        /// index; when the index is null or no entry matches, the selection is left as it is.
        /// </summary>
        private void SetSelectedDropdownIndex(uint? selectedIndex, ref RadDropDownListElement dropdown) {
            if (selectedIndex.HasValue) {
                // refresh the control with the selected index
                for (int i = 0; i < dropdown.Items.Count; i++) {
                    double ItemValue = NumericHelper.Val(dropdown.Items[i].Value);
                    if (ItemValue == selectedIndex) {
                        dropdown.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        private void RlvPinConfig_ItemValueChanging(object? sender, ListViewItemValueChangingEventArgs e) {
            // update the underlying PinConfig object mode text value and CboModes index with selected value
            PinConfig thisPinConfig = (PinConfig)e.Item.Value;
            if (rlvPinConfig.CurrentColumn.FieldName == "ModeText") {
                // The chosen text is turned back into a PinModes index, and the mode decides the
                // pattern-table link: input pins and pins without a function are unlinked.
                thisPinConfig.ModeIndex = thisPinConfig.getModeIndexFromText<PinModes>((string)e.NewValue);
                // refresh the pattern table's respective row with this reference - null it if it's no longer a valid input
                RefreshMatchingPatternTableRow(thisPinConfig, !thisPinConfig.isOutputMode() || string.IsNullOrEmpty(thisPinConfig.FunctionString));
                
                // if this pin has a function associated with it - and this function has a matching parameter which describes a pin reference - update it to match the change in IO mode
                if (thisPinConfig.HasParameters) {
                    // The row's own block is passed as the new text, so its references are swapped
                    // for the new direction and written back in place.
                    UpdateCurrentFunctionString(thisPinConfig.matchingFunction, thisPinConfig);
                    // functionString has changed, so matchingFunction is recomputed
                    UpdateWhetherRowHasParams();
                }
            } else if (rlvPinConfig.CurrentColumn.FieldName == "ModeM2Text") {
                if (thisPinConfig.isOutputMode()) {
                    // apply min/max bounds
                    float.TryParse(e.NewValue.ToString(), out float fltValue);
                    if (fltValue < thisPinConfig.AmpLimit_min) fltValue = thisPinConfig.AmpLimit_min;
                    if (fltValue > thisPinConfig.AmpLimit_max) fltValue = thisPinConfig.AmpLimit_max;

                    thisPinConfig.AmpLimit = (ushort)(fltValue * 10F);
                    // The clamped value replaces what the user typed, so the cell shows the
                    // bounded number.
                    e.NewValue = fltValue;
                } else {
                    // Input pins store a second-mode index chosen from the drop-down instead of an
                    // amp limit.
                    thisPinConfig.ModeM2Index = thisPinConfig.getModeIndexFromText<M2PinModes>((string)e.NewValue);
                }
            } else if (rlvPinConfig.CurrentColumn.FieldName == "FunctionString") {
                // we never want to directly edit the function title from the grid itself - only via a double-click / edit function dropdown selector
                e.Cancel = true;
            }
        }

        private void RlvPinConfig_ItemValueChanged(object sender, ListViewItemValueChangedEventArgs e) {
            CheckColumnWidths();
        }

        /// <summary>
        /// Every bound field starts at 50 px and sizes to its cells; fields not listed in the
        /// switch are hidden, so new PinConfig properties do not appear unless added here.
        /// </summary>
        private void RlvPinConfig_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e) {
            // set the min widths and set the columnwidths to the size of the cell contents
            e.Column.MinWidth = 50;
            e.Column.Width = 50;
            e.Column.AutoSizeMode = ListViewBestFitColumnMode.AllCells;

            switch (e.Column.FieldName) {
                case "PinName":
                    e.Column.HeaderText = "Pin";
                    break;
                case "UserName":
                    e.Column.HeaderText = "Name";
                    break;
                case "ModeM2Text":
                    // The second-mode column has a blank header and a narrower 40 px minimum.
                    e.Column.HeaderText = " ";
                    e.Column.MinWidth = e.Column.Width = 40;
                    break;
                case "ModeText":
                    e.Column.HeaderText = "Mode";
                    e.Column.MinWidth = e.Column.Width = 85;
                    break;
                case "FunctionString":
                    e.Column.HeaderText = "Function";
                    e.Column.MinWidth = e.Column.Width = 100;
                    break;
                case "Comment":
                    e.Column.HeaderText = "Comments";
                    e.Column.MinWidth = e.Column.Width = 100;
                    break;
                default:
                    e.Column.Visible = false;
                    break;
            }
        }

        private void RlvPinConfig_CellFormatting(object sender, ListViewCellFormattingEventArgs e) {
            if (e.CellElement is DetailListViewDataCellElement cellElement) {
                PinConfig thisRow = (PinConfig)cellElement.Row.DataBoundItem;
                // Read-only cells are greyed, except that the pin name stays black while the main
                // form is editable.
                if (parentForm.IsReadOnlyMode || thisRow.isReadOnly(cellElement.Data.FieldName)) {
                    if (!parentForm.IsReadOnlyMode && cellElement.Data.FieldName == "PinName") e.CellElement.ForeColor = Color.Black;
                    else e.CellElement.ForeColor = Color.DarkGray;
                } else
                    switch (cellElement.Data.FieldName) {
                        case "ModeM2Text":
                            cellElement.TextAlignment = ContentAlignment.MiddleRight;
                            if (thisRow.isOutputMode()) cellElement.Text = thisRow.getAmpLimitString();
                            // Local style values are reset in each branch so styling set for
                            // another row does not remain on a cell element that is reused.
                            e.CellElement.ResetValue(LightVisualElement.ForeColorProperty, ValueResetFlags.Local);
                            break;
                        case "FunctionString":
                            // Appends the ellipsis whose drawn width the double-click handler uses
                            // to open the parameter editor.
                            if (thisRow.HasParameters && thisRow.FunctionString?.Length > 0)
                                cellElement.Text += " ···";
                            // Ad-hoc functions are shown in dark green to set them apart from
                            // named ones.
                            if (thisRow.IsAdhoc) {
                                cellElement.ForeColor = Color.DarkGreen;
                                cellElement.GradientStyle = GradientStyles.Solid;
                            } else {
                                e.CellElement.ResetValue(LightVisualElement.ForeColorProperty, ValueResetFlags.Local);
                                e.CellElement.ResetValue(LightVisualElement.GradientStyleProperty, ValueResetFlags.Local);
                            }
                            break;
                        default:
                            e.CellElement.ResetValue(LightVisualElement.ForeColorProperty, ValueResetFlags.Local);
                            break;
                    }
            }
        }

        private void RlvPinConfig_Resize(object? sender, EventArgs e) {
            CheckColumnWidths();
        }

        private void RlvPinConfig_MouseClick(object? sender, MouseEventArgs e) {
            // only do anything for a right-click
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right || _IsReadOnlyMode) return;

            // The clicked cell becomes the selection and current column, so the menu actions act
            // on the row under the pointer; clicking outside any cell clears the selection.
            DetailListViewDataCellElement m = rlvPinConfig.ElementTree.GetElementAtPoint(e.Location) as DetailListViewDataCellElement;
            if (m != null) {
                rlvPinConfig.SelectedItem = m.Row;
                rlvPinConfig.CurrentColumn = m.Data;
            } else {
                rlvPinConfig.SelectedIndex = -1;
            }

            // The function menu needs the advanced user flag, exactly one selected row and the
            // Function column; rename is enabled together with edit, and only for rows that have a
            // title.
            if ((frmMain.UserAuth & frmMain.UA_ADV) != 0 && rlvPinConfig.SelectedItems.Count == 1 && rlvPinConfig.CurrentColumn.Name == "FunctionString") {
                editFunctionToolStripMenuItem.Enabled = rlvPinConfig.SelectedItems.Count == 1 && !string.IsNullOrEmpty(((PinConfig)rlvPinConfig.SelectedItem.DataBoundItem).FunctionTitle);
                renameFunctionToolStripMenuItem.Enabled = editFunctionToolStripMenuItem.Enabled;
                editFunctionParametersToolStripMenuItem.Enabled = rlvPinConfig.SelectedItems.Count == 1 && ((PinConfig)rlvPinConfig.SelectedItem.DataBoundItem).HasParameters;
                cmsEditFunction.Show(rlvPinConfig, e.X, e.Y);
            } else if (rlvPinConfig.SelectedIndex == -1) {
                // The shared menu appears only when the click was not on a data cell.
                contextMenu.Show(rlvPinConfig, e.X, e.Y);
            }
        }

        private void TsiEditFunctionItem_Click(object sender, EventArgs e) {
            // make the logic page the selected page
            ((RadPageView)LogicTab.Parent).SelectedPage = LogicTab;

            PinConfig thisPC = (PinConfig)rlvPinConfig.SelectedItem.DataBoundItem;
            parentForm.SharedLogicEditor.ScrollToFunction(thisPC.FunctionTitle);
        }

        private void EditFunctionParametersToolStripMenuItem_Click(object sender, EventArgs e) {
            PinConfig pConfig = (PinConfig)rlvPinConfig.SelectedItem.DataBoundItem;
            EditFunctionParameters(pConfig);
        }

        private void RenameFunctionToolStripMenuItem_Click(object sender, EventArgs e) {
            PinConfig thisPC = (PinConfig)rlvPinConfig.SelectedItem.DataBoundItem;
            // An empty result, as returned when the box is cancelled, leaves everything unchanged.
            string myInputBox = Interaction.InputBox("Please enter a new name for this function:", "Rename Function", thisPC.FunctionString);

            if (!string.IsNullOrEmpty(myInputBox)) {
                // if an ad-hoc pinconfig, create a new function string and function title id 
                if (thisPC.FunctionID == 0) {
                    thisPC.FunctionID = Utilities.getNextFreeID(patternDataList, PinConfigRef);
                    parentForm.currentFile.SetFunctionString(parentForm.currentFile.functionString.Replace("#function \"" + thisPC.FunctionString + "\"", "#function \"" + thisPC.FunctionTitle + "\""));
                }
                
                // This check comes after ID allocation, so an unchanged name still gets an ID and
                // a rewritten header.
                if (myInputBox == thisPC.FunctionString) return; // don't bother updating text if it's not changed
                // Ad-hoc names ending in a semicolon or space are rejected before the confirmation
                // prompt.
                if (thisPC.IsAdhoc && (myInputBox.EndsWith(";") || myInputBox.EndsWith(" "))) {
                    MessageBox.Show("The new name for an ad-hoc function cannot end in a space or semi-colon. Please choose another name, or edit the function in the function editor.", "Invalid New Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // If current pinconfig is an adhoc function - expand it once a name has been entered and the function is valid
                if (thisPC.IsAdhoc && MessageBox.Show("Are you sure you want to change an ad-hoc function to a named function?", "Expand Ad-hoc Function?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    return;
                }

                rlvPinConfig.BeginUpdate();

                // change the selected functions name, and all matching functions with the same function number
                parentForm.currentFile.SetFunctionString(thisPC.IsAdhoc ? parentForm.currentFile.functionString.Replace("#function \"" + thisPC.FunctionTitle + "\"", Utilities.GetExpandedAdhocFunction("#function \"" + thisPC.FunctionTitle + "\"", false, PinConfigRef.ToList(), thisPC.isOutputMode()).Replace("#function \"" + thisPC.FunctionTitle + "\"", $"#function \"{myInputBox}.{thisPC.FunctionID:000}\"")) : parentForm.currentFile.functionString.Replace("#function \"" + thisPC.FunctionTitle + "\"", $"#function \"{myInputBox}.{thisPC.FunctionID:000}\""));
                thisPC.FunctionString = myInputBox;

                rlvPinConfig.EndUpdate();

                // update any pattern table links to this function
                RefreshMatchingPatternTableRow(thisPC, !thisPC.isOutputMode());
                parentForm.SetCaption();
            }
        }

        /// <summary>
        /// Matches each row to a function in the file text by its ID, takes the displayed name from
        /// there, and clears titles whose function is gone.
        /// </summary>
        internal void CheckValidFunctionTitles() {
            if (parentForm == null || parentForm.currentFile.functionString == null || PinConfigRef == null) return;
            rlvPinConfig.BeginUpdate();
            foreach (ListViewDataItem item in rlvPinConfig.Items) {
                PinConfig thisRow = (PinConfig)item.DataBoundItem;

                // Rows without an ID or title get an empty title, which UpdateWhetherRowHasParams
                // treats as having no function.
                if (thisRow.FunctionTitle == null || thisRow.FunctionID == 0) {
                    thisRow.FunctionTitle = "";
                } else {
                    // Captures the text between `#function "` at the start of a line and `.NNN"`,
                    // where NNN is the ID padded to three digits; ID 7 in `#function "Blink.007"`
                    // yields "Blink".
                    Regex findFunctionTitle = new Regex($"(?<=^#function \").+?(?=\\.{thisRow.FunctionID:000}\")", RegexOptions.Multiline);
                    MatchCollection MatchedFunction = findFunctionTitle.Matches(parentForm.currentFile.functionString);
                    if (MatchedFunction.Count > 0) {
                        // Only the first match is used if several headers carry the same ID.
                        thisRow.FunctionString = MatchedFunction[0].Value;
                        RefreshMatchingPatternTableRow(thisRow, !thisRow.isOutputMode());
                    } else {
                        // just unlink the AuxRef and set the title back to blank
                        // remove the pattern table reference to this aux2 function, if a readonly function
                        if (thisRow.isOutputMode()) {
                            // check if this function is already in our readonly function list
                            PatternData removedReference = parentForm.ucPatternTable.patternReference.FirstOrDefault(p => p.Readonly && p.FunctionTitle == thisRow.FunctionTitle);
                            // For output pins whose function has disappeared, a read-only pattern
                            // reference with the same title is removed from the pattern table.
                            if (removedReference != null) parentForm.ucPatternTable.patternReference.Remove(removedReference);
                        }

                        thisRow.FunctionTitle = "";
                    }
                }
            }
            rlvPinConfig.EndUpdate();
        }

        /// <summary>
        /// Unbinds the grid from the list without changing the list itself.
        /// </summary>
        internal void CleanUp() => rlvPinConfig.DataSource = null;

        internal void KeypadPageChanged(frmMain? parentMainForm, bool isLogic, bool isPatterns, bool isIO, BaseFileType CurrentFile, RadPageViewPage LogicPage, RadSplitContainer LogicSplitContainer) {
            if (parentMainForm == null || parentMainForm.currentFile == null) return;
            parentMainForm.adjustContextButtonVisibility(false, isPatterns, isLogic, true);
            // The first split panel is collapsed while the logic page is shown and expanded
            // otherwise.
            LogicSplitContainer.SplitPanels[0].Collapsed = isLogic;

            if (isLogic) {
                // The logic editor gets the current pin rows as a new list, together with the
                // function titles from the session pattern data.
                parentMainForm.SharedLogicEditor.InitialiseLogic(ref LogicPage, CurrentFile.hcid, parentMainForm.patterns.Addresses, Utilities.getFunctionTitles(CurrentFile.sessionPatternData), parentMainForm.ucPinConfig.PinConfigRef?.ToList(), parentMainForm.logicErrorNumber, parentMainForm.patterns.getVarbase(CurrentFile.hcid), false);
            } else if (isPatterns) {
                parentMainForm.ucPatternTable.ResetPatternReference();
            } else if (isIO) {
                // The IO page shows this grid, so its columns are sized again when that page is
                // selected.
                CheckColumnWidths();
            }
        }
    }
}
