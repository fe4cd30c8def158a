using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using RenveLix.Properties;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.Data;
using System.Runtime.InteropServices;
using Telerik.Windows.Diagrams.Core;
using static RenveLix.Serialise;
using Microsoft.VisualBasic;
using System.Xml.Linq;

namespace RenveLix
{
    public partial class uc_PatternTable : UserControl
    {
        #region Delegate functions
        /// <summary>
        /// Lets CheckColumnWidths run itself again on the UI thread with the same argument.
        /// </summary>
        internal delegate void checkColumnWidthsDelegate(bool OnlyCheckCurrentColumn);
        #endregion

        #region Variables
        // Mouse position
        private System.Drawing.Point mouseClickPoint = new System.Drawing.Point(0, 0);

        // Pointer to main form, so as to avoid long strings
        // to test functions from the child form.
        private frmMain parentForm;

        // Parent design (could be Pursuit, Vantage or FSN), to enable
        // testing of animations and/or toggling channels on/off
        private Object parentDesign;

        // All projects have a switch node, which in earlier versions of software
        // have been incorrectly nested in a visible tab, allowing editing by users.
        // As such, this user control should be capable of handling a visible control
        // within a tab, as well as the main window.
        private Telerik.WinControls.UI.RadPageViewPage LogicTab;

        // Reference and locking mechanism for the HCID of the controller to which
        // this pattern table is attached.
        private ushort CurrentHCID;

        // Reference to the pattern data used in this pattern table's relationship
        // with its parent form. This allows the process to be agnostic to whether
        // it is a Pursuit file or Vantage file. The reference is set when the
        // pattern table is created.
        private BaseFileType CurrentFile;

        // Readonly mode
        private bool _IsReadOnlyMode = false;

        // Data management
        internal BindingList<PatternData> patternReference;
        private BindingList<PinConfig> pinConfigList;
        #endregion

        #region Constructor

        // Class constructor
        public uc_PatternTable()
        {
            InitializeComponent();
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoubleBuffered = true;

            rlvPatternData.AllowDrop = false;

            // Set up the click event handler for all the menu items (any
            // other click action for a menu item will not be raised through
            // that event handler, so do not add more click event handlers).
            foreach (var controlItem in cmsConfig.Items)
            {
                ToolStripMenuItem cmsItem = controlItem as ToolStripMenuItem;
                if (cmsItem != null)
                {
                    cmsItem.Click += new EventHandler(RightClickContextMenuItem);
                }
            }
            rlvPatternData.LostFocus += RlvPatternData_LostFocus;
        }
        #endregion

        #region Methods

        // Change the HCID, in the rare case where the controller is replaced.
        internal void UpdateHCID(ushort NewHCID)
        {
            CurrentHCID = NewHCID;
        }

        // Used to initialise the current form
        internal void InitialisePattern<T>(UInt16 HCID,
                                            ref T parentPanel,
                                            ref Telerik.WinControls.UI.RadPageViewPage LogicTab,
                                            object parentControl,
                                            float tableFontSize,
                                            BindingList<PinConfig> pinConfigList = null)
        {
            // Force a display refresh
            Parent = parentPanel as Control;

            // Store the parent component, to enable it to test animations
            parentDesign = parentControl;

            // Store the HCID reference of the controller to which this pattern table
            // belongs.
            CurrentHCID = HCID;

            // Find the top window for the main form, to make calls to other functions
            parentForm = ParentForm as frmMain;
            // ParentForm above only resolves because Parent was assigned first; a null parentForm
            // would make this line throw. Read-only comes from the main form or from customer
            // mode.
            _IsReadOnlyMode = parentForm.IsReadOnlyMode || Utilities.CustomerModeReadOnly();
            CurrentFile = parentForm.currentFile;

            // Edit Function is only available to users with the UA_ADV bit.
            cmiPatEditFunc.Available = (frmMain.UserAuth & frmMain.UA_ADV) != 0;

            this.LogicTab = LogicTab;

            // Specify the reference for this pattern table, and then refresh with data.
            patternReference = CurrentFile.sessionPatternData;

            // Update the pattern menu.
            rlvPatternData.SuspendLayout();
            rlvPatternData.setNewFontSize(tableFontSize);
            // Rebinding runs while layout is suspended. CheckedMember is set again after the new
            // DataSource so the check boxes follow Animate on the rebound list.
            ResetPatternReference();
            rlvPatternData.CheckedMember = "Animate";
            // The first row is only selected when the table has rows.
            if (patternReference.Count > 0) rlvPatternData.SelectedIndex = 0;
            rlvPatternData.ResumeLayout();

            // Refresh the reference to the pin configurations
            this.pinConfigList = pinConfigList;

            // Purge any bad references to function titles, which can occur
            // with mass edits
            CheckValidFunctionTitles();

            // Compare parameters against the logic file
            UpdateWhetherRowHasParams();
        }

        /// <summary>
        /// Iterate through the patterns to see if any can be edited with the Pattern
        /// Parameter Editor, and draw the "···" part at the end of a function name.
        /// </summary>
        internal void UpdateWhetherRowHasParams()
        {
            // With no logic text nothing can be checked, and every row keeps the HasParameters
            // value it already had.
            if (CurrentFile.functionString == null) return;
            // Matches a line made of optional whitespace, then "#parameter ", then only tabs,
            // spaces, C, O, I, colons, digits or '(', then a quote followed by at least one
            // non-quote character. For example '  #parameter 2 "Rate"' matches, while a line whose
            // quoted name starts with another quote does not. Multiline lets ^ match at every line
            // start, so indented parameter lines inside a function body count.
            Regex paramMatch = new Regex(@"^[\s]*#parameter [\t COI:0-9(]+""[^""]", RegexOptions.Multiline);

            patternReference.ForEach(pat =>
            {
                // Rows with no function and Readonly rows, such as those added by
                // RefreshPinConfigRow, never get the parameter marker or the parameter editor.
                if (string.IsNullOrEmpty(pat.FunctionTitle) || pat.Readonly)
                {
                    pat.HasParameters = false;
                    return;
                }
                // Captures from a line starting with #function "<title>" up to the first '}' or
                // the next #function header, whichever comes first. Regex.Escape keeps dots and
                // other characters in titles such as "Name.012" from acting as regex syntax. Only
                // this captured span is searched for #parameter lines, so a parameter after the
                // first closing brace of the function is not seen.
                Regex fnRegex = new Regex(@"^#function """ + Regex.Escape(pat.FunctionTitle) + @"""[\s\S]*?(}|#function)", RegexOptions.Multiline);
                Match fnTitle = fnRegex.Match(CurrentFile.functionString);
                // HasParameters is true only when the function header is found and its span holds
                // a parameter line. matchingFunction is only written when it is true, so a row
                // that loses its parameters keeps its previous matchingFunction text.
                pat.HasParameters = fnTitle.Success && paramMatch.Match(fnTitle.Value).Success;
                if (pat.HasParameters) pat.matchingFunction = fnTitle.Value;
            });
        }

        // Function is called from ChangeArbitraryOutputChannels(). Because this allows
        // the user to reroute virtual "channel 33..36" channels, the Switch Node
        // diagram should show that reroute, as shown above. This function puts/removes
        // references to that pinConfigList in the Pattern Table, which can then by used
        // to create a temporary steady state for testing with all the functions editor.
        internal void RefreshPinConfigRow(String BitReferenceOut, bool RemoveReference, String patternFunctionString)
        {
            // Nothing happens before InitialisePattern has set patternReference, and nothing
            // happens for an empty BitReferenceOut.
            if (patternReference == null) return;

            // Used for testing with no leads/pursuit states
            var steadyPattern = parentForm.patterns.patternData.Find(f => f.PatternTitle == "Steady")?.Clone();

            // Find the entry in the pattern table that references this change in the Switch Node.
            if (!string.IsNullOrEmpty(BitReferenceOut))
            {
                // A temporary row is found by being Readonly, carrying the library Steady title
                // and having Heads1 equal to BitReferenceOut. That is why its phase-1 channels are
                // set from the same string when it is added.
                PatternData foundReference = patternReference?.FirstOrDefault(r => r.Readonly &&
                                                                                    r.PatternTitle == steadyPattern.PatternTitle &&
                                                                                    r.Heads1 == BitReferenceOut);
                if (foundReference != null)
                {
                    // If the request is to remove the reference, do it.
                    if (RemoveReference)
                    {
                        patternReference.Remove(foundReference);
                    }
                    else
                    {
                        // If the request is to add a temporary function string, then add that.
                        foundReference.FunctionTitle = patternFunctionString;
                        steadyPattern.UpdateHeads(BitReferenceOut, 1);
                    }

                }
                // Finally, if not found, then insert it if not specified to remove it
                else
                {
                    if (!RemoveReference)
                    {
                        // Add a temporary function string.
                        steadyPattern.FunctionTitle = patternFunctionString;

                        // Force the required parameters.
                        steadyPattern.Readonly = true;
                        // Temporary rows are Readonly with sync off and 100% day and night. The
                        // table greys them, refuses edits on them and disables copy, paste and
                        // delete while one is selected.
                        steadyPattern.Sync = @"off";
                        steadyPattern.Day = @"100";
                        steadyPattern.Night = @"100";
                        steadyPattern.Comment = "Automatically added";

                        // Finalise.
                        steadyPattern.UpdateHeads(BitReferenceOut, 1);
                        // Appended at the end, so existing row indexes do not move.
                        patternReference.Add(steadyPattern);
                    }
                }
            }
        }

        // Reset the Pattern Logic
        internal void ResetPatternReference()
        {
            // Unset the data source
            rlvPatternData.DataSource = null;

            // Reset the datasource
            if (patternReference != null)
            {
                // Head summaries are rebuilt for every row before binding; SetNewChannelOrder
                // relies on this call after changing the global channel order.
                patternReference.ForEach(pattern => pattern.refreshHeadSummary());
                // The DataSource was cleared just above, so this is a full rebind even when the
                // same list is set again.
                rlvPatternData.DataSource = patternReference;

                // Check and update the column widths
                CheckColumnWidths();
            }
        }

        // Change the arrow channels
        internal void ChangeArrowChannels()
        {
            // Show the form to change the arrow channels
            using (FrmArrowChannels frm = new FrmArrowChannels() { arrowChannels = CurrentFile.ArrowChannels })
            {
                DialogResult res = frm.ShowDialog(this);

                // If the result is ok and the strings are different,
                // apply to the current design
                if (res == DialogResult.OK && CurrentFile.ArrowChannels != frm.arrowChannels)
                {
                   
                    // Set the data
                    CurrentFile.ArrowChannels = frm.arrowChannels;

                    // Apply the changes to the design tabs, and refresh the current one.
                    parentForm.SetCaption(true);
                }
            }
        }

        // Get the text/font size of the table
        internal float GetFontSize()
        {
            return rlvPatternData.getFontSize();
        }

        // Re-sort the pattern contents
        internal void SetNewChannelOrder(bool NewOrder)
        {
            // Update the global variable.
            Utilities.DescendingChannelOrder = NewOrder;

            // Set the property that resets, the each time the app is started
            Settings.Default.DescendingChannelOrder = NewOrder;

            // Handle the change.
            ResetPatternReference();
        }

        /// <summary>
        /// Iterates through if any badly-linked function titles exist, and resets
        /// them if so.
        /// </summary>
        internal void CheckValidFunctionTitles()
        {
            // Load all the functions of the current file, having parsed
            // the internal logic, if required to parse current logic (e.g. when
            // error state = true).
            if (!(parentForm != null && CurrentFile.functionString != null) || patternReference == null)
            {
                // Without the main form, the logic text or the pattern list, there is nothing to
                // compare against.
                return;
            }
            rlvPatternData.BeginUpdate();
            // Parse through all the headers in the file to see which exist
            foreach (var row in rlvPatternData.Items)
            {
                var rowData = (PatternData)row.DataBoundItem;
                // Readonly rows keep their titles untouched.
                if (rowData.Readonly)
                {
                    continue;
                }
                // A row without a title or with ID 0 gets an empty title. A row with an ID has its
                // FunctionString reset from the logic, or emptied when no header carries that ID.
                if (rowData.FunctionTitle == null || rowData.FunctionID == 0)
                {
                    rowData.FunctionTitle = "";
                }
                else
                {
                    // The ID is formatted to three digits, so FunctionID 12 looks for a header
                    // like #function "Flash.012" and captures "Flash", the text between the
                    // opening quote and ".012". The lookbehind needs the header at a line start,
                    // and if the ID appears in more than one header only the first is used.
                    Regex fnRegex = new Regex(string.Format(@"(?<=^#function "").+?(?=\.{0:000}"")", rowData.FunctionID), RegexOptions.Multiline);
                    MatchCollection fnTitles = fnRegex.Matches(CurrentFile.functionString);
                    if (fnTitles.Count > 0)
                    {
                        rowData.FunctionString = fnTitles[0].Value;
                    }
                    else
                    {
                        rowData.FunctionString = "";
                    }
                }
            }
            // Runs before EndUpdate so the " ···" markers are redrawn once, together with the
            // refreshed names.
            UpdateWhetherRowHasParams();
            rlvPatternData.EndUpdate();
        }

        /// <summary>
        /// Iterates through the pattern tables columns, and ensures that the widths of the columns are as small as possible
        /// Set the OnlyCheckCurrentColumn to true if you are certain only the selected column's contents have changed.
        /// </summary>
        internal void CheckColumnWidths(bool OnlyCheckCurrentColumn = false)
        {
            // Check to see if this function was called from a different thread to the one on which the control
            // was created. This happens with BackgroundWorker events. If this call is detected, then invoke this
            // method using the thread of the form, in order to allow the cross-thread calls to set control properties.
            if (InvokeRequired)
            {
                checkColumnWidthsDelegate del = new checkColumnWidthsDelegate(CheckColumnWidths);
                // Invoke blocks the calling thread until the UI thread has run the check.
                Invoke(del, new object[] { OnlyCheckCurrentColumn });
            }
            else
            {
                // Check the control has been added before attempting to reset the column width.
                // (There is a query that runs an async background task that fails.)
                if (Parent == null
                    || parentForm?.bwProgress != null && parentForm?.bwProgress?.IsBusy == true) return;

                // Widths are left alone while the control has no parent or the main form's
                // background worker is busy. Only visible columns are refitted.
                foreach (DetailListViewDetailColumn column in rlvPatternData.Columns)
                {
                    if (column.Visible)
                        column.BestFit();
                }
            }
        }

        // Set up the phase context menu items
        internal void SetPhaseContextMenuItems(ToolStripMenuItem parentToolStripItem, int channelNumber)
        {
            // All phase items are re-enabled and the parent is then disabled, so each early return
            // below leaves the whole submenu unavailable.
            foreach (ToolStripMenuItem item in parentToolStripItem.DropDownItems)
            {
                item.Enabled = true;
            }
            parentToolStripItem.Enabled = false;

            // Phasing needs exactly one selected row and a channel of 0 or more.
            if (rlvPatternData.SelectedItems.Count != 1 || channelNumber < 0) return;

            var row = (PatternData)rlvPatternData.SelectedItem.DataBoundItem;
            byte patternPhase = row.getPhase();

            // Can't set phasing on a blank function
            if (row.Heads.Count == 0) return;

            // Is the current output enabled in heads 1 = 2 and/or 2?
            bool currentOutputHead1 = row.getHeadList(1, false).Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNumber, 100, ""));
            // Both lists are searched with a probe entry built from the channel number, 100 and an
            // empty string, so whether a match needs the same intensity depends on HeadIntensity's
            // equality.
            bool currentOutputHead2 = row.getHeadList(2, false).Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNumber, 100, ""));

            // Enable this menu
            parentToolStripItem.Enabled = true;

            // Loop through the sub menu items
            foreach (ToolStripMenuItem item in parentToolStripItem.DropDownItems)
            {
                // The second character of Tag is read as a digit: '0' is character code 48, so a
                // Tag whose second character is '2' gives 2. Every drop-down item needs a Tag of
                // at least two characters and must be a ToolStripMenuItem, or the foreach casts
                // throw.
                byte mnuVal = (byte)(item.Tag.ToString()[1] - 48);

                // Item 0 always behaves the same. It just handles the 'Normal' and 'Mask' off/on scenario.
                if (mnuVal == 0)
                {
                    item.Checked = row.getHeadList(1, true).Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNumber, 100, ""));
                }
                // Item 1 is ticked for an unphased pattern using the channel, or when the channel
                // is in phase 1 only. It is enabled for phased patterns, and for an unphased one
                // whose channel is also in phase 2.
                if (mnuVal == 1)
                {
                    // If the pattern is unphased, ensure Φ1 is "checked",
                    // the other items are disabled.
                    item.Checked = (patternPhase == 0 && currentOutputHead1)
                                    || (currentOutputHead1 && !currentOutputHead2);
                    item.Enabled = (patternPhase == 0 && currentOutputHead2)
                                    || patternPhase > 0;
                }
                else if (mnuVal == 2)
                {
                    // Items 2 and 3 need at least two phases. Item 2 is ticked when the channel is
                    // only in phase 2, and item 3 when it is in both phases.
                    item.Enabled = patternPhase > 1;
                    item.Checked = patternPhase > 1 && currentOutputHead2 && !currentOutputHead1;
                }
                else if (mnuVal == 3)
                {
                    item.Enabled = patternPhase > 1;
                    item.Checked = patternPhase > 1 && currentOutputHead1 && currentOutputHead2;
                }

            }
        }

        // Handler for clicks of the channel number links added as headers in the
        // Rialto studio, intended to quickly toggle Φ1 pattern.
        internal void PatternChannelClick(Int16 thisNumber)
        {
            if (rlvPatternData.SelectedItems.Count == 1)
            {
                // thisNumber must also fit in a byte, since Convert.ToByte throws for channel
                // numbers above 255.
                if (thisNumber >= 0)
                {
                    sbyte thisMode = -1;
                    var thisPatternData = (PatternData)rlvPatternData.SelectedItem.DataBoundItem;

                    // If a custom field is specified, capture it, and apply in any
                    // event advised.
                    if (rlvPatternData.CurrentColumn != null)
                    {
                        switch (rlvPatternData.CurrentColumn.FieldName)
                        {
                            case "Mask":
                                thisMode = 0;
                                break;
                            case "Heads1":
                                thisMode = 1;
                                break;
                            case "Heads2":
                                thisMode = 2;
                                break;
                        }
                    }

                    // Without a Mask, Φ1 or Φ2 column, only a plain Shift with no other modifier
                    // lets toggleHead run with mode -1.
                    if (thisMode < 0 && ModifierKeys != Keys.Shift)
                    {
                        MessageBox.Show(string.Format("Please select a Pattern Phase or Mask in which to toggle channel {0}, or hold <shift> to move it through available phases.", thisNumber), "No Pattern selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Φ2 toggles need a pattern with at least two phases.
                    if (thisMode == 2 && thisPatternData.getPhase() < 2)
                    {
                        MessageBox.Show(thisPatternData.PatternTitle + " is not a 2-phase pattern.", "Cannot edit second phase", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Otherwise invert the current head only.
                    thisPatternData.toggleHead(Convert.ToByte(thisNumber), ModifierKeys == Keys.Shift, thisMode);
                    thisPatternData.refreshHeadSummary();

                    // Toggle highlights on / off
                    HighlightItems();
                }
            }
        }

        // Used to highlight items for testing, if the first tab is visible
        private void HighlightItems()
        {
            if (parentDesign == null) return;

            // Check to see the type of design
            if (parentDesign is ucPursuit)
            {
                // Stop any animations if animations are not being previewed
                var thisUC = parentDesign as ucPursuit;
                // A null LocalAnimations makes the comparison false, so no highlight is drawn.
                if (thisUC.LocalAnimations?.IsAnimating == false)
                    thisUC.highlightItems();
            }
            else if (parentDesign is ucVantage)
            {
                // Stop any animations if animations are not being previewed
                var thisUC = parentDesign as ucVantage;
                if (thisUC.LocalAnimations?.IsAnimating == false)
                    thisUC.highlightItems();
            }
        }

        // Used to cease animations if current tab no longer displayed.
        private void AnimationOff()
        {
            // The call below is bound at run time; a parentDesign without an accessible
            // animationOff method throws there.
            if (parentDesign != null)
            {
                // Anyway let's call something dynamic to avoid class reference circular issues...
                ((dynamic)parentDesign).animationOff();
            }
        }

        private void RightClickContextMenuItem(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            // Stop any animations
            AnimationOff();

            if (menuItem.Equals(cmiPatEditPat))
            {
                try
                {
                    // Show the pattern editor for the selected pattern.
                    using (frmEditPatternData frm = new frmEditPatternData()
                    {
                        thisPatternData = rlvPatternData.SelectedItem.DataBoundItem as PatternData,
                        defltPatterns = parentForm.patterns.defaultPatternTitles,
                        parentPursuit = parentDesign as ucPursuit,
                        parentVantage = parentDesign as ucVantage
                    })
                    {
                        // Display the form
                        frm.ShowDialog(this);
                        // The pattern editor is given the parent design, so any preview it started
                        // is stopped again once it closes.
                        AnimationOff();
                        // Animate drives each row's check box through CheckedMember, so an edited
                        // pattern comes back unchecked.
                        frm.newPatternData.Animate = false;  // If changed, do not animate.

                        // If OK was pressed, then copy across the edited form
                        if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // The list view index is used directly as an index into
                            // patternReference. This needs the view to show patternReference in
                            // its own order, unsorted and unfiltered; the same rule applies
                            // wherever SelectedIndex indexes patternReference.
                            patternReference[rlvPatternData.SelectedIndex] = frm.newPatternData;

                            // Update the column widths
                            CheckColumnWidths();

                            // Local patterns may need to update
                            parentForm.refreshLocalFolderPatterns();

                            // Make sure output pattern figures can be refreshed
                            parentForm.SetCaption(true);
                        }
                    }
                    HighlightItems();
                }
                catch (Exception ex)
                {
                    // Any exception is only written to the debug output. The row is unchanged if
                    // the exception comes before the replacement above.
                    Debug.Print("configRightClick error: " + ex.ToString());
                }
            }
            else if (menuItem.Equals(cmiEditFunctionParameters))
            {
                // Edit the function parameters.
                PatternData row = (PatternData)rlvPatternData.SelectedItem.DataBoundItem;
                EditFunctionParameters(ref row);
            }
            else if (menuItem.Equals(cmiPatFuncRename))
            {
                // Get the selected pattern data.
                PatternData thisData = (PatternData)rlvPatternData.SelectedItem.DataBoundItem;

                // Prompt for a new name
                string newName = Interaction.InputBox("Rename Function", "Please enter a new name for this function:", thisData.FunctionString);

                if (!string.IsNullOrEmpty(newName))
                {
                    // If an ad-hoc function and title not defined, add
                    if (thisData.FunctionID == 0)
                    {
                        // An ad-hoc row first gets an ID from getNextFreeID; the header rewrite
                        // reads FunctionTitle after that assignment. Both happen before the checks
                        // below, so they stay in place even if the rename is then abandoned.
                        thisData.FunctionID = Utilities.getNextFreeID(patternReference, pinConfigList);
                        CurrentFile.SetFunctionString(CurrentFile.functionString.Replace("#function \"" + thisData.FunctionString + "\"","#function \"" + thisData.FunctionTitle + "\""));
                    }

                    // Check this is actually a change
                    if (newName == thisData.FunctionString) return;

                    // Check the new name, in the case where this is an ad-hoc
                    // change to a named function.
                    if (thisData.IsAdhoc && (newName.EndsWith(";") || newName.EndsWith(" ")))
                    {
                        // Ad-hoc names ending in ';' or a space are refused, and turning an ad-hoc
                        // function into a named one also needs a Yes.
                        MessageBox.Show("The new name for an ad-hoc function cannot end in a space or semi-colon. Please choose another name, or edit the function in the function editor.", "Invalid New Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (thisData.IsAdhoc && MessageBox.Show("Are you sure you want to change an ad-hoc function to a named function?", "Expand Ad-hoc Function?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }

                    // The new header is '#function "<name>.<ID as three digits>"', so newName
                    // "Beacon" with FunctionID 5 gives '#function "Beacon.005"'. For an ad-hoc
                    // function, GetExpandedAdhocFunction expands the header first, and the header
                    // inside that expansion is then renamed.
                    rlvPatternData.BeginUpdate();
                    // Replace the instances of the function in the function string.
                    CurrentFile.SetFunctionString(thisData.IsAdhoc
                                                                ? CurrentFile.functionString.Replace("#function \"" + thisData.FunctionTitle + "\"",
                                                                    Utilities.GetExpandedAdhocFunction("#function \"" + thisData.FunctionTitle + "\"", false)
                                                                        .Replace("#function \"" + thisData.FunctionTitle + "\"",
                                                                            string.Format("#function \"{0}.{1:000}\"", newName, thisData.FunctionID)))
                                                                : CurrentFile.functionString.Replace("#function \"" + thisData.FunctionTitle + "\"",
                                                                    string.Format("#function \"{0}.{1:000}\"", newName, thisData.FunctionID)));

                    // This method has been mainly added to make the names of thse functions to something memorable for the user. No logic is involved.
                    thisData.FunctionString = newName;
                    rlvPatternData.EndUpdate();

                    // Regenerate logic
                    parentForm.SetCaption(true);
                }
            }
            else if (menuItem.Equals(cmiPatInsert))
            {
                // Adding a new blank row
                AddBlankConfig();
            }
            else if (menuItem.Equals(cmiPatMoveUp) || menuItem.Equals(cmiPatMoveDown))
            {
                // Move the function up in the list.
                MoveFunction(menuItem.Equals(cmiPatMoveUp));
            }
            else if (menuItem.Equals(cmiPatDelete))
            {
                // Calling delete function
                DeleteSelection();
            }
            else if (menuItem.Equals(cmiPatCopy))
            {
                // Copy stuff
                CopySelection();
            }
            else if (menuItem.Equals(cmiPatPaste))
            {
                // Paste stuff
                HandleConfigPaste();
            }
            else if (menuItem.Equals(cmiPatChangeChannelPrefix))
            {
                // Change the channel prefixes of the selected pattern
                if (rlvPatternData.SelectedItems.Count == 1)
                {
                    PatternData row = (PatternData)rlvPatternData.SelectedItem.DataBoundItem;
                    var prefixes = row.getPrefixes();

                    rlvPatternData.BeginUpdate();
                    bool refresh = false;
                    // One address dialog is shown for each prefix in use, with no owner window,
                    // and its DialogResult is not checked; only a changed SelectedAddress is
                    // applied. Convert.ToByte throws when SelectedAddress does not fit in a byte.
                    foreach (var previousPrefix in prefixes)
                    {
                        using (var dummyFrm = new frmSelectNewAddress { SelectedAddress = previousPrefix })
                        {
                            dummyFrm.ShowDialog();
                            var newPrefix = Convert.ToByte(dummyFrm.SelectedAddress);
                            // if address changed, then change
                            if (previousPrefix != newPrefix)
                            {
                                row.changePrefix(previousPrefix, newPrefix);
                                refresh = true;
                            }
                        }
                    }
                    rlvPatternData.EndUpdate();

                    if (refresh)
                    {
                        parentForm.SetCaption(true);
                        CheckColumnWidths(true);
                    }
                }
            }
            else if (menuItem.Equals(cmiPatEditFunc))
            {
                ((RadPageView)LogicTab.Parent).SelectedPage = LogicTab;
                parentForm.SharedLogicEditor.ScrollToFunction(((PatternData)rlvPatternData.SelectedItem.DataBoundItem).FunctionTitle);
            }
            else
            {
                MessageBox.Show(((ToolStripMenuItem)sender).Text);
            }
        }

        // Add the config 'row' or 'line'
        private void AddBlankConfig()
        {
            // An addition to the Switch Node table has taken place. Also update the caption on the currently visible
            // parent tab, and update any of the other parent tabs to show that they are out of synch
            parentForm.SetCaption(true);

            // Lock the data
            rlvPatternData.BeginUpdate();

            // Create a new item...
            var newPatternRow = new PatternData();
            // Every new row gets a mask entry before it is inserted.
            newPatternRow.addMask();

            // Add to the end or after the selected item, as appropriate.
            if (rlvPatternData.SelectedIndex < 0)
            {
                patternReference.Add(newPatternRow);
                rlvPatternData.SelectedIndex = rlvPatternData.Items.Count - 1;
            }
            else
            {
                // With a selection the new row takes the selected index, so the previously
                // selected row moves down by one; with none it is appended and selected.
                patternReference.Insert(rlvPatternData.SelectedIndex, newPatternRow);

            }

            // Run verification checks
            UpdateWhetherRowHasParams();

            // Unlock the data
            rlvPatternData.EndUpdate();

            // Update highlights
            HighlightItems();
        }

        // Copied from the switch node function, to move a function up or down in the list.
        private void MoveFunction(bool bMoveUp)
        {
            // Check to see if a row is selected
            if (rlvPatternData.SelectedItems.Count == 0)
                return;

            rlvPatternData.BeginUpdate();

            int LastIndex = 0;
            List<int> LastIndexes = new List<int>();
            bool bMoveFailed = false;

            // Is this a single selection? if so, just use normal operations
            if (rlvPatternData.SelectedItems.Count == 1)
            {
                LastIndex = Convert.ToInt32(MoveOneObject(bMoveUp, (PatternData)rlvPatternData.SelectedItem.Value));
                bMoveFailed = LastIndex < 0;
            }
            else
            {
                // Multiple items, so we need to loop and to additional operations
                if (bMoveUp) // If moving up, going from top to bottom
                {
                    // SelectedItems is walked from first to last, which takes the top row first
                    // when the selection is in row order. With rows 2 and 3 selected, row 2 moves
                    // to 1 and row 3 then moves to 2. Taking row 3 first would swap the two
                    // selected rows and then swap them back.
                    for (int Counter = 0; Counter < rlvPatternData.SelectedItems.Count; Counter += 1)
                    {
                        LastIndex = Convert.ToInt32(MoveOneObject(bMoveUp, (PatternData)rlvPatternData.SelectedItems[Counter].Value));
                        LastIndexes.Add(LastIndex);
                        // The loop stops at the first row that cannot move. Rows already moved
                        // stay moved, and the selection is not rebuilt.
                        if (LastIndex < 0)
                        {
                            bMoveFailed = true;
                            break;
                        }
                    }
                }
                else // Otherwise, it's a going down, so going from bottom to top
                {
                    // For a downward move the bottom row is taken first, for the same reason:
                    // adjacent selected rows must not swap with each other.
                    for (int Counter = rlvPatternData.SelectedItems.Count - 1; Counter >= 0; Counter-=1)
                    {
                        LastIndex = Convert.ToInt32(MoveOneObject(bMoveUp, (PatternData)rlvPatternData.SelectedItems[Counter].Value));
                        LastIndexes.Add(LastIndex);
                        if (LastIndex < 0)
                        {
                            bMoveFailed = true;
                            break;
                        }
                    }
                }
            }

            // We need to refresh the row selections based on what happened
            if (!bMoveFailed)
            {
                if (rlvPatternData.SelectedItems.Count == 1)
                    rlvPatternData.SelectedIndex = LastIndex;
                else
                {
                    rlvPatternData.SelectedItems.Clear();
                    // Calculate new locations

                    List<ListViewDataItem> NewItems = new List<ListViewDataItem>();
                    // LastIndexes holds each moved row's new index, so the same rows are
                    // reselected one step up or down.
                    foreach (var OneItem in LastIndexes)
                    {
                        NewItems.Add(rlvPatternData.Items[OneItem]);
                    }
                    rlvPatternData.Select(NewItems.ToArray());
                }
            }

            rlvPatternData.EndUpdate();
        }

        // Move one item up, torwards the start of the list.
        private object MoveOneObject(bool bMoveUp, PatternData model)
        {
            if (model == null)
            {
                return -1;
            }

            // Find the current and the new position of the object.
            int idx = patternReference.IndexOf(model);
            // For example, row 3 moving up targets row 2, and moving down targets row 4.
            int NewIdx = idx + (bMoveUp ? -1 : 1);

            // Scenario 1.: Overflow at the upper part of the list
            if (NewIdx < 0)
            {
                // Moving the first row up, or the last row down, returns -1 and leaves the list
                // and the caption untouched.
                return -1;
            }

            // Scenario 2: Overflow at the lower part of the list
            if (NewIdx > (patternReference.Count - 1))
            {
                return -1;
            }


            // Yeah, we are going to push it in front of the other
            parentForm.SetCaption(true);


            // The caption was marked as changed just above, once the swap was certain. Between
            // these two assignments the list holds the neighbour at both indexes. MoveFunction
            // wraps the calls in BeginUpdate so the view is not drawn in that state.
            PatternData newChildRow = patternReference[NewIdx];
            patternReference[idx] = newChildRow;
            patternReference[NewIdx] = model;

            return NewIdx;

        }

        // Deletion of a selection
        private void DeleteSelection()
        {
            // Stop any animations
            AnimationOff();

            // Check that at least one item is selected
            if (rlvPatternData.SelectedItems.Count == 0) return;

            // Show a message box to verify; avoid use of \'s to also determine singular/plural for both prompts.
            var sPlural = rlvPatternData.SelectedItems.Count == 1 ? "" : "s";
            // The count and the plural come from the same selection, so three rows give "Delete 3
            // Rows?".
            if (MessageBox.Show("Are you sure you want to delete the selected row" + sPlural + "?",
                string.Format("Delete {0} Row{1}?", rlvPatternData.SelectedItems.Count,sPlural),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;

            // Each row's function is removed from the logic before the row itself, while its name
            // and ID can still be read.
            rlvPatternData.BeginUpdate();

            // Make a copy, as removing them as we go will change the underlying structure.
            foreach (var elem in rlvPatternData.SelectedItems.ToList())
            {
                // Remove any functions from the logic string.
                CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(((PatternData)elem.DataBoundItem).FunctionString,
                                        ((PatternData)elem.DataBoundItem).FunctionID, null, CurrentFile.functionString));

                // Remove from underlying list
                rlvPatternData.Items.Remove(elem);
            }

            // Ensure none selected, otherwise can be difficult to determine next selection.
            rlvPatternData.SelectedIndex = -1;
            rlvPatternData.EndUpdate();

            // Something changed...
            parentForm.SetCaption(true);
        }

        // Copy the current selection, allowing the user to paste it for additional operations
        private void CopySelection()
        {
            // Make sure at least 1 item is selected
            if (rlvPatternData.SelectedItems.Count == 0) return;

            // Duplicate to a copy then copy to clipboard
            List<PatternData> tempList = new List<PatternData>();
            // Function text is only copied for users with the UA_LOG bit.
            var isLoggedIn = (frmMain.UserAuth & frmMain.UA_LOG) != 0;

            // Loop through all selected items, adding to the list
            foreach (var item in rlvPatternData.SelectedItems)
            {
                // Copying over to the list...
                tempList.Add(((PatternData)item.DataBoundItem).Clone());
                // Named functions travel as their full text in the clone's FunctionString, which
                // HandleConfigPaste splits back into header and body. Ad-hoc rows, and users
                // without UA_LOG, copy only the row.
                if (!tempList.Last().IsAdhoc && isLoggedIn)
                {
                    // Named functions need to be copied too, only if logged in.
                    Match m = new Regex(@"#function """ + Regex.Escape(tempList.Last().FunctionTitle) + @"""[\t \r\n]+({[\s\S]+?})?[ \r\n]+").Match(CurrentFile.functionString);
                    // The pattern needs whitespace after the header, then an optional {...} block
                    // matched lazily, then at least one space or line break. When nothing matches,
                    // the clone keeps its own FunctionString. The overwrite only ever touches the
                    // clone, never the row in the table.
                    if (m.Success) tempList.Last().FunctionString = m.Value;
                }
            }

            // Copy to clipboard for pasting...
            Clipboard.Clear();
            // "PatternData" is the private clipboard format that HandleConfigPaste and the Paste
            // menu state both test for, so the name must stay the same in all three places.
            Clipboard.SetData("PatternData", tempList);
        }

        // Paste
        private bool HandleConfigPaste()
        {
            // Check that the clipboard contains data
            if (!Clipboard.ContainsData("PatternData")) return false;

            // Typecast the data paste
            var pastedList = (List<PatternData>)Clipboard.GetData("PatternData");
            // A null or empty list returns false, so Ctrl+V is not suppressed.
            if (pastedList == null || pastedList.Count == 0) return false;

            // Original paste position
            int idx = rlvPatternData.Items.Count;

            // Update based on the last selected row
            if (rlvPatternData.SelectedIndex >= 0)
            {
                // With a selection, pasted rows are inserted at the selected index, so the
                // previously selected row ends up below the pasted block. Without one they are
                // appended.
                idx = rlvPatternData.SelectedIndex;
            }

            // Suspend the display
            rlvPatternData.BeginUpdate();
            int defaultIndex = idx;

            // Loop through insert all pasted rows
            foreach (var thisPast in pastedList)
            {
                // Only entries whose runtime type is exactly PatternData are inserted.
                if (thisPast.GetType() == typeof(PatternData))
                {
                    PatternData thisPasted = (PatternData)thisPast;
                    bool bFunctionMatch = false;

                    // Check if this is a default pattern, where we need to renumber it to avoid duplicates
                    foreach (var DefaultPattern in parentForm.patterns.DefaultFunctions)
                    {
                        // A pasted row whose title matches a default function gets its own clone
                        // of that function, under a new ID and added to the logic. Pasting the
                        // same default function twice therefore creates two separate entries.
                        if (DefaultPattern.Title == thisPasted.FunctionTitle)
                        {
                            PatternFunction NewFunction = DefaultPattern.Clone();
                            NewFunction.ID = Utilities.getNextFreeID(patternReference, pinConfigList);
                            CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction("", 0, NewFunction?.getFunctionString(), CurrentFile.functionString));
                            thisPasted.FunctionTitle = NewFunction.Title;
                            thisPasted.FunctionID = NewFunction.ID;
                            bFunctionMatch = true;
                            break;
                        }
                    }

                    // If haven't found a match, try to see if this exists in this Pursuit studio file. If it does, there
                    // is no need to create a new function or entry.
                    if (!bFunctionMatch)
                    {
                        // Only bother testing if logged in.
                        bool bPasted = false;
                        // Without the UA_LOG bit, no pasted function is added to the logic, and
                        // every pasted row that is not a default function loses its function
                        // title.
                        if ((frmMain.UserAuth & frmMain.UA_LOG) != 0)
                        {
                            if (thisPasted.IsAdhoc)
                            {
                                PatternFunction NewFunction = new PatternFunction();
                                NewFunction.ID = Utilities.getNextFreeID(patternReference, pinConfigList);
                                // For ad-hoc rows the whole FunctionString is used as the new
                                // function's title, as it stands.
                                NewFunction.Title = thisPasted.FunctionString;
                                CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction("", 0, NewFunction?.getFunctionString(), CurrentFile.functionString));
                                thisPasted.FunctionTitle = NewFunction.Title;
                                thisPasted.FunctionID = NewFunction.ID;
                                bPasted = true;
                            }
                            else
                            {
                                // Could be something else that still works.
                                PatternFunction NewFunction = new PatternFunction();
                                // The copied function is added again under an ID from
                                // getNextFreeID rather than the ID it was copied with.
                                NewFunction.ID = Utilities.getNextFreeID(patternReference, pinConfigList);

                                // Usually SourceName \n Source, but Source only if-chained.
                                string[] Result = thisPasted.FunctionString.Split(new char[] { '{', '}' }
                                                    , StringSplitOptions.RemoveEmptyEntries);
                                if (Result.Length > 1)
                                {
                                    // Only the text inside the first pair of braces becomes the
                                    // body, trimmed of line breaks and spaces at both ends.
                                    NewFunction.FunctionDef = Result[1].Trim(new char[] { '\r', '\n', ' ' });
                                    // Extract the function title too
                                    string[] DatabaseFunctionTitle = Result[0].Split(new char[] { '"', '.' }
                                                    , StringSplitOptions.RemoveEmptyEntries);
                                    // Splitting the header on quotes and dots turns '#function
                                    // "Flash.012"' into "#function ", "Flash", "012", so entry 1
                                    // is the name without its old ID. A name that itself contains
                                    // a dot keeps only the part before that dot.
                                    if (DatabaseFunctionTitle.Length > 1)
                                    {
                                        NewFunction.Title = DatabaseFunctionTitle[1];

                                        // Append the function database logic
                                        CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction("", 0, NewFunction?.getFunctionString(), CurrentFile.functionString));
                                        thisPasted.FunctionTitle = NewFunction.Title;
                                        thisPasted.FunctionID = NewFunction.ID;
                                        bPasted = true;
                                    }
                                }
                            }
                        }

                        // If not found, then I guess just clear the function string name and keep all
                        // the underlying data as is.
                        if (!bPasted) thisPasted.FunctionTitle = "";
                    }

                    // Add to the end or after the selected item, as appropriate.
                    patternReference.Insert(idx, thisPasted);
                    // Each row is inserted before the next one is handled, so IDs already given to
                    // earlier pasted rows are in patternReference when getNextFreeID runs again.
                    idx += 1;
                }
            }

            // Save selections
            List<ListViewDataItem> itemList = new List<ListViewDataItem>();
            // The pasted rows occupy defaultIndex up to defaultIndex + pastedList.Count - 1. For
            // example, three rows pasted with row 5 selected land at 5, 6 and 7 and are
            // reselected.
            for (int i = defaultIndex; i < defaultIndex + pastedList.Count; i++)
            {
                itemList.Add(rlvPatternData.Items[i]);
            }

            rlvPatternData.EndUpdate();

            // Change selection to the added files
            rlvPatternData.SelectedItems.Clear();
            rlvPatternData.Select(itemList.ToArray());

            // Apply the changes to the design tabs, and refresh the current one.
            parentForm.SetCaption(true);

            return true;
        }

        // Get the cell element, if there was one near the point.
        private DetailListViewDataCellElement GetElementUnderMouse(EventArgs e)
        {
            // Both callers pass events raised by the mouse; any other EventArgs makes this cast
            // throw, so the null check below only covers a null e.
            MouseEventArgs me = (MouseEventArgs)e;

            // Check outside of header
            DetailListViewDataCellElement cellClicked = null;
            // Points within HeaderHeight (24 in the designer) count as no cell, so a click on the
            // header never picks a row.
            if (me != null && me.Y > rlvPatternData.HeaderHeight)
            {
                cellClicked = rlvPatternData.ElementTree.GetElementAtPoint(me.Location) as DetailListViewDataCellElement;
            }

            return cellClicked;
        }

        // Handles selection changed even, in order to highlight them
        private void RlvPatternData_SelectionChanged(object sender, EventArgs e)
        {
            HighlightItems();
        }

        // Handle keydowns
        private void RlvPatternData_KeyDown(object sender, KeyEventArgs e)
        {
            // Handle navigation directly
            if (e.Modifiers == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        // CopySelection clears the clipboard too and returns early with no
                        // selection, so Ctrl+C with nothing selected leaves the clipboard empty.
                        Clipboard.Clear();
                        CopySelection();
                        e.SuppressKeyPress = true;
                        break;
                    case Keys.V:
                        // The key is only suppressed when rows were actually pasted.
                        e.SuppressKeyPress = HandleConfigPaste();
                        break;
                    case Keys.Up:
                        MoveFunction(true);
                        break;
                    case Keys.Down:
                        MoveFunction(false);
                        break;
                }
            }

            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelection();
            }
        }

        // Allow the pattern table to highlight overridden but unused configurations, as well as
        // to hide the 'chain' icons when ot needed.
        internal void RlvPatternData_VisualItemFormatting(object sender, ListViewVisualItemEventArgs e)
        {
            // Get the pattern data referenced in this row.
            var patternData = (PatternData)((DetailListViewVisualItem)e.VisualItem).Data.DataBoundItem;

            // Hide the button that duplicates the chained item.
            ((DetailListViewVisualItem)e.VisualItem).ToggleElement.Visibility = patternData.Chained ? ElementVisibility.Hidden : ElementVisibility.Visible;

            // Over-ride unused items with a light grey
            if (patternData.FunctionID == 0xffff) e.VisualItem.BackColor = Color.LightGray;
            else e.VisualItem.ResetValue(VisualElement.BackColorProperty);
        }

        // Set the checked column to days or nights.
        private void RlvPatternData_ItemCheckedChanged(object sender, ListViewItemEventArgs e)
        {
            // Send the USB Message before attempting anything else
            parentForm.ucUSB.sendUSBmessage(CurrentHCID, rlvPatternData);

            // Reset the animations of the parent design, if it has any
            if (parentDesign != null && ((dynamic)parentDesign).LocalAnimations != null)
                ((dynamic)parentDesign).resetAnimations(ref rlvPatternData);
        }

        // Right click to show the context menu
        private void RlvPatternData_MouseClick(object sender, MouseEventArgs e)
        {
            // Verify if within bounds
            if (e.Button == MouseButtons.Right && !_IsReadOnlyMode)
            {
                DetailListViewDataCellElement cellClicked = rlvPatternData.ElementTree.GetElementAtPoint(e.Location) as DetailListViewDataCellElement;
                if (cellClicked != null)
                {
                    // Right-clicking an unselected row selects only that row, while right-clicking
                    // inside a multi-selection keeps it. CurrentColumn is set so
                    // PatternChannelClick and the menu actions see the clicked column.
                    if (!cellClicked.RowElement.Selected)
                        rlvPatternData.SelectedItem = cellClicked.Row;

                    rlvPatternData.CurrentColumn = cellClicked.Data;
                }
                else
                {
                    rlvPatternData.SelectedIndex = -1;
                }

                // Set up the context menu
                PatternData row = (PatternData)rlvPatternData.SelectedItems.FirstOrDefault()?.DataBoundItem;

                // Chained boolean
                bool isChained = row?.Chained ?? false;

                // Control enable states
                bool containsReadonly = rlvPatternData.SelectedItems.Any(p => ((PatternData)p.DataBoundItem).Readonly);
                // Copy from the menu needs exactly one row, while Ctrl+C copies every selected
                // row.
                cmiPatCopy.Enabled = !containsReadonly && rlvPatternData.SelectedItems.Count == 1;
                // Paste needs at most one selected row and data in the private clipboard format.
                cmiPatPaste.Enabled = !containsReadonly && rlvPatternData.SelectedItems.Count <= 1 && Clipboard.ContainsData("PatternData");
                cmiPatInsert.Enabled = true;
                cmiPatDelete.Enabled = !containsReadonly && rlvPatternData.SelectedItems.Count > 0;
                cmiPatMoveSep.Available = cmiPatMoveUp.Available = cmiPatMoveDown.Available = false;
                if (rlvPatternData.SelectedItems.Count == 1)
                {
                    // Up is refused on the first row, and a chained row at index 1 cannot move to
                    // index 0, where no row comes before it to link to.
                    cmiPatMoveSep.Available = cmiPatMoveUp.Available = cmiPatMoveDown.Available = true;

                    // Layout up matters a little differently when chained is selected as the
                    // first row, making the chained off/on thing weird.
                    cmiPatMoveUp.Enabled = patternReference != null && rlvPatternData.SelectedIndex > 0 && patternReference.Count > 1 && // Not first..
                                            !(rlvPatternData.SelectedIndex == 1 && isChained); // Cannot be second if chained.
                    cmiPatMoveDown.Enabled = patternReference != null && rlvPatternData.SelectedIndex < patternReference.Count - 1 && // Not the last
                                                patternReference.Count > 1;  // More than 1 pattern!

                }
                else if (rlvPatternData.SelectedItems.Count > 1)
                {
                    // First and Last of SelectedItems are taken as the top and bottom of the
                    // selection, and isChained comes from the first selected row.
                    cmiPatMoveSep.Available = cmiPatMoveUp.Available = cmiPatMoveDown.Available = true;

                    // Layout up matters a little differently when chained is selected as the
                    // first row, making the chained off/on thing weird.
                    cmiPatMoveUp.Enabled = rlvPatternData.Items.IndexOf(rlvPatternData.SelectedItems.First()) > 0 && // Not first.
                                                !(rlvPatternData.Items.IndexOf(rlvPatternData.SelectedItems.First()) == 1 && isChained); // Cannot be second if chained.
                    cmiPatMoveDown.Enabled = rlvPatternData.Items.IndexOf(rlvPatternData.SelectedItems.Last()) < rlvPatternData.Items.Count - 1; // Not the last
                }

                // Option to edit the Pattern will show when only one selected and isn't referred to
                // in the LOGIC: section - i.e. there is no reference to it in the JSON library file.
                cmiPatEditPat.Visible = !containsReadonly && (frmMain.UserAuth & frmMain.UA_ADV) != 0;
                // Keep the count test first, since row is null with an empty selection. Patterns
                // with a Uid cannot be opened in the pattern editor.
                cmiPatEditPat.Enabled = rlvPatternData.SelectedItems.Count == 1 && string.IsNullOrEmpty(row.Uid);
                cmiPatEditFunc.Enabled = !containsReadonly && rlvPatternData.SelectedItems.Count == 1 && !string.IsNullOrEmpty(row.FunctionTitle);
                cmiEditFunctionParameters.Visible = (frmMain.UserAuth & frmMain.UA_ADV) != 0;
                cmiEditFunctionParameters.Enabled = rlvPatternData.SelectedItems.Count == 1 && row.HasParameters;

                // Command to rename a function, which is only available if not read only
                cmiPatFuncRename.Enabled = !containsReadonly && rlvPatternData.SelectedItems.Count == 1 && !string.IsNullOrEmpty(row.FunctionString);
                cmiPatFuncRename.Visible = (frmMain.UserAuth & frmMain.UA_ADV) != 0;

                // Command to edit the output channels allocated to a pattern
                cmiPatChangeChannelPrefix.Enabled = !containsReadonly && rlvPatternData.SelectedItems.Count >= 1;
                if (rlvPatternData.SelectedItems.Count > 1)
                {
                    // Prefix change is disabled unless every selected item has the same type.
                    for (int i = 1; i < rlvPatternData.SelectedItems.Count; i++)
                        if (rlvPatternData.SelectedItems[i].GetType() !=  rlvPatternData.SelectedItems[i - 1].GetType())
                            cmiPatChangeChannelPrefix.Enabled = false;
                }

                // Show the context menu
                cmsConfig.Show(rlvPatternData, e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Clear the selection if nothing was clicked (when ctrl not pressed)
                if (GetElementUnderMouse(e) == null)
                {
                    if (rlvPatternData.SelectedItems.Count > 0)
                    {
                        rlvPatternData.SelectedItems.Clear();
                    }
                }
            }
        }

        // Handle double-clicks to edit text
        private void RlvPatternData_DoubleClick(object sender, EventArgs e)
        {
            // Ignore if the first column clicked
            if (mouseClickPoint.X > 18 && !_IsReadOnlyMode)     // Ignore the first column..
            {
                // Stop any animations
                AnimationOff();

                // Add new if selection is blank
                if (rlvPatternData.SelectedIndex < 0 && GetElementUnderMouse(e) == null)
                {
                    // A double-click on empty space with no selection appends a blank row and
                    // selects it.
                    AddBlankConfig();
                    rlvPatternData.SelectedIndex = rlvPatternData.Items.Count - 1;
                    return;
                }
            }
        }

        // Event used to track the clicked mouse position for ItemMouseDoubleClick
        private void rlvPatternData_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mouseClickPoint = new System.Drawing.Point(e.Location.X,e.Location.Y);
        }

        // Handle poorly documented double-click on label item
        private void rlvPatternData_ItemMouseDoubleClick(object sender, ListViewItemEventArgs e)
        {
            // Stop any animations
            AnimationOff();

            // This event is really poorly documented. I have confirmed the order of operations
            // is: SelectChanged (getter) -> Selection queried here -> SelectionChanged (setter).
            // Do not use this to trigger anaimations to change.

            // Get the ListViewDetailCell and related element
            DetailListViewDataCellElement cellClicked = rlvPatternData.ElementTree.GetElementAtPoint<DetailListViewDataCellElement>(mouseClickPoint);
            if (cellClicked == null) return;

            // Relative mouse position
            System.Drawing.Point relClick = new System.Drawing.Point(mouseClickPoint.X - cellClicked.ControlBoundingRectangle.Location.X,
                                                                        mouseClickPoint.Y - cellClicked.ControlBoundingRectangle.Location.Y);

            // Ignore if the first column clicked, or not the function string (for pattern parameter editors)
            if (mouseClickPoint.X > 18 && !_IsReadOnlyMode)     // Ignore the first column..
            {
                // BeginEdit only runs when FunctionParameterEditorRequired returns false. True
                // means the parameter editor has already been shown, and null means the click fell
                // past the marker; neither starts an edit.
                if (rlvPatternData.CurrentColumn?.FieldName != "FunctionString"
                    || FunctionParameterEditorRequired(relClick.X) == false)
                {
                    // Start editing the current cell
                    rlvPatternData.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Returns true after it has itself opened the parameter editor, false when the row has no
        /// parameters or the click lands on the function name, and null when the click is right of
        /// the " ···" marker. mouseX is measured from the left edge of the list.
        /// </summary>
        private bool? FunctionParameterEditorRequired(int mouseX)
        {
            var row = (PatternData)rlvPatternData.SelectedItem.DataBoundItem;
            if (row.FunctionString?.Length > 0 && row.HasParameters)
            {
                // The marker starts after 18 pixels for the check-box column, plus the widths of
                // the visible columns before Function, plus the measured width of the name. For
                // example, 200 pixels of columns and a 60-pixel name put it at 278; with a
                // 25-pixel marker, clicks between 278 and 303 open the editor.
                float textWidth = 18 + rlvPatternData.Columns.Where(c => c.Visible)
                                    .TakeWhile(c => c.FieldName != "FunctionString")
                                    .Sum(c => c.Width) +
                                    TextRenderer.MeasureText(row.FunctionString, rlvPatternData.Font).Width;
                // This text must match what CellFormatting appends, or the clickable area will not
                // line up with the drawn marker.
                int ellipsisWidth = TextRenderer.MeasureText(@" ···", rlvPatternData.Font).Width;
                if (mouseX > textWidth && mouseX < textWidth + ellipsisWidth)
                {
                    EditFunctionParameters(ref row);
                    return true;
                }
                else if (mouseX >= textWidth + ellipsisWidth)
                {
                    // Inconclusive
                    return null;
                }
                else
                {
                    // No function parameters for this
                    return false;
                }
            }
            else
            {
                // No function parameters for this
                return false;
            }
        }

        // When new columns are to be created, set the column widths here
        // It is worth noting that the column creation pre-populates the values,
        // so discounting the sort column, changing the column order does not
        // affect the underlying BindingList object.
        internal void RlvPatternData_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e)
        {
            // Width options
            e.Column.AutoSizeMode = Telerik.WinControls.UI.ListViewBestFitColumnMode.AllCells;
            float colWidth;

            // Specify header title names, as well as their width
            switch (e.Column.FieldName)
            {
                case "FunctionString":
                    e.Column.HeaderText = "Function";
                    e.Column.MinWidth = e.Column.Width = colWidth = 200;
                    break;
                case "PatternTitle":
                    e.Column.HeaderText = "Pattern";
                    e.Column.MinWidth = e.Column.Width = colWidth = 200;
                    break;
                case "FunctionID":
                    // Do not display
                    e.Column.Visible = false;
                    break;
                case "FunctionTitle":
                    // Do not display
                    e.Column.Visible = false;
                    break;
                case "IsAdhoc":
                    e.Column.Visible = false;
                    break;
                case "Chained":
                    // Do not display
                    e.Column.Visible = false;
                    break;
                case "Mask":
                    e.Column.HeaderText = e.Column.FieldName;
                    e.Column.MinWidth = e.Column.Width = colWidth = 50;
                    break;
                case "Heads1":
                    e.Column.HeaderText = @"Φ1 Channels";
                    e.Column.MinWidth = e.Column.Width = colWidth = 100;
                    break;
                case "Heads2":
                    e.Column.HeaderText = @"Φ2 Channels";
                    e.Column.MinWidth = e.Column.Width = colWidth = 100;
                    break;
                case "Day":
                    e.Column.HeaderText = e.Column.FieldName;
                    e.Column.MinWidth = e.Column.Width = colWidth = 50;
                    break;
                case "Night":
                    e.Column.HeaderText = e.Column.FieldName;
                    e.Column.MinWidth = e.Column.Width = colWidth = 50;
                    break;
                case "Animate":
                    e.Column.Visible = false;
                    break;
                case "Sync":
                    e.Column.HeaderText = e.Column.FieldName;
                    e.Column.MinWidth = e.Column.Width = colWidth = 55;
                    break;
                case "Comment":
                    e.Column.HeaderText = e.Column.FieldName;
                    e.Column.MinWidth = e.Column.Width = colWidth = 200;
                    break;
                case "Heads":
                    e.Column.Visible = false;
                    break;
                case "uri":
                    e.Column.Visible = false;
                    break;
                case "Source":
                    e.Column.Visible = false;
                    break;
                // Properties not listed above, including any new ones on PatternData, stay hidden.
                default:
                    e.Column.Visible = false;
                    break;
            }
        }

        private void RlvPatternData_LostFocus(object sender, EventArgs e)
        {
            // The RadTextBoxEditor does not release focus after editing, and this can
            // present confusion when this element is in a control, for which LargeScreenMode
            // clobbers the appearance. As such, remove the focus if the exit code was not
            // the escape key, which ends edit mode and restores the original value.
            if (rlvPatternData.IsEditing)
            {
                rlvPatternData.EndEdit();
            }
        }

        // Editing has started
        private void RlvPatternData_ItemEditing(object sender, ListViewItemEditingEventArgs e)
        {
            // Stop any animations
            AnimationOff();

            // Non-editable if logged in, chained data but not day/night/sync.
            if (_IsReadOnlyMode
                || (patternReference[rlvPatternData.SelectedIndex].Chained &&
                    new string[] { "Day", "Night", "Sync", "Mask" }.Contains(rlvPatternData.CurrentColumn.FieldName))
                || patternReference[rlvPatternData.SelectedIndex].Readonly
                || !new string[] { "PatternTitle", "Mask", "FunctionString", "Day", "Night", "Sync", "Heads1", "Heads2", "Comment" }.Contains(rlvPatternData.CurrentColumn.FieldName))
            {
                // Editing is refused in read-only mode, on Readonly rows, on chained rows in the
                // Day, Night, Sync and Mask columns, and in any column outside the nine listed. A
                // selected row is required, since SelectedIndex indexes patternReference directly.
                e.Cancel = true;
                return;
            }

            // Catch phase two on a single phase
            var thisPhase = patternReference[rlvPatternData.SelectedIndex].getPhase();
            // getPhase 0 is unphased and 1 is single-phase; only 2 or more allow the Φ2 column.
            if (thisPhase <= 1 && rlvPatternData.CurrentColumn.FieldName == "Heads2")
            {
                e.Cancel = true;
                MessageBox.Show(patternReference[rlvPatternData.SelectedIndex].PatternTitle + " is not a 2-phase pattern.", "Cannot edit second phase", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if ((rlvPatternData.CurrentColumn.FieldName == "Heads1"
                        || rlvPatternData.CurrentColumn.FieldName == "Heads2")
                     && !(patternReference[rlvPatternData.SelectedIndex].Heads.Count > 1))
            {
                // Heads1 and Heads2 need more than one Heads entry, since entry 0 holds the mask,
                // as the Mask edit in ItemValueChanging sets it.
                e.Cancel = true;
                return; // Ignore, once passed check.
            }

            // Adding a new function
            else if (rlvPatternData.CurrentColumn.FieldName == "PatternTitle")
            {
                // Create a new context menu
                ContextMenuStrip newContextMenu = new ContextMenuStrip();

                // Collect a list of all titles. This will be used to determine whether the pattern
                // in the class has changed.
                List<string> allPatternTitles = new List<string>();

                // Then the default templates
                parentForm.patterns.patternData.ForEach(p =>
                {
                    // Ignore if not correct authentication level
                    if (p.Auth == 0 || (p.Auth & frmMain.UserAuth) != 0)
                    {
                        // Set up the menu itself

                        ToolStripMenuItem subMenu = null;
                        // Submenus are created on first use and found again by their text, so
                        // patterns sharing a Submenu string are grouped under one heading wherever
                        // they appear in the list.
                        if (p.Submenu.Length > 0)
                        {
                            // Does this sub menu exist?
                            for (int i = 0; i < newContextMenu.Items.Count; i++)
                            {
                                // Get the item as a toolstrip menu item
                                ToolStripMenuItem toolItem = newContextMenu.Items[i] as ToolStripMenuItem;
                                if (toolItem != null && toolItem.Text == p.Submenu)
                                {
                                    // Yep, this sub-menu exists!
                                    subMenu = toolItem;
                                    break;
                                }
                            }
                            if (subMenu == null)
                            {
                                subMenu = new ToolStripMenuItem(p.Submenu);
                                newContextMenu.Items.Add(subMenu);
                            }
                        }

                        // If this title is a separator, add a separator
                        if (p.PatternTitle.Length > 0 && p.PatternTitle.StartsWith("--"))
                        {
                            // Titles starting with "--" become separators, always at the top
                            // level, even when the pattern names a submenu.
                            newContextMenu.Items.Add(new ToolStripSeparator());
                        }
                        else
                        {
                            // Compare patterns
                            if (!(CurrentFile.ArrowChannelCount != 0 && p.ChannelCount != 0)
                                || CurrentFile.ArrowChannelCount == p.ChannelCount)
                            {
                                // Otherwise, create the toolstrip menu, and indicate
                                // whether it is already selected.
                                byte pPhase = p.getPhase();
                                // Patterns are offered when either channel count is 0 or both are
                                // equal: in a 6-channel file, 0- and 6-channel patterns appear and
                                // an 8-channel one does not. Patterns without a Uid are black
                                // "Standard" items and the rest are green "Lite" ones, with
                                // tooltips such as "Standard 2 phase pattern".
                                var newMenuItem = string.IsNullOrEmpty(p.Uid)
                                                    ? PatternContextMenuItem(p, Color.Black, "Standard " + (pPhase > 0 ? pPhase + " phase" : "unphased") + " pattern")
                                                    : PatternContextMenuItem(p, Color.Green, "\"Lite\" " + (pPhase > 0 ? pPhase + " phase" : "unphased") + " pattern");
                                if (subMenu == null)
                                {
                                    // This menu is not under a submenu
                                    newContextMenu.Items.Add(newMenuItem);
                                }
                                else
                                {
                                    // This is under a submenu heading
                                    subMenu.DropDownItems.Add(newMenuItem);
                                    // A submenu is ticked when it holds the row's current pattern.
                                    if (newMenuItem.Checked) subMenu.Checked = true;
                                }

                                // Finalise by adding the new pattern title to the list of usable patterns.
                                allPatternTitles.Add(p.PatternTitle);
                            }
                        }
                    }
                });

                // Finally, manually add the locally stored patterns over here
                if (parentForm.localFolderPatterns.Count > 0)
                {
                    newContextMenu.Items.Add(CustomSubmenu(parentForm.localFolderPatterns, "Saved Patterns", Color.Blue));
                    parentForm.localFolderPatterns.ForEach(p => allPatternTitles.Add(p.PatternTitle));
                }

                // Then the 'separator' bit.
                newContextMenu.Items.Insert(0, new ToolStripSeparator());

                // Add them in reverse order...
                newContextMenu.Items.Insert(0, PatternContextMenuItem(null, Color.Black, ""));

                // Finalise
                newContextMenu.ShowItemToolTips = true;
                newContextMenu.Show(rlvPatternData,
                    rlvPatternData.PointToClient(Cursor.Position));

                // The in-place editor never opens; PatternMenuItem_Click applies the chosen entry.
                e.Cancel = true;
            }

            // Editing a function
            else if (rlvPatternData.CurrentColumn.FieldName == "FunctionString")
            {
                // In-place editing of Function is always cancelled; changes go through the
                // parameter editor or the selector dialog below.
                e.Cancel = true;
                bool? showFunctionParamEditor = FunctionParameterEditorRequired
                                        (e.ListViewElement.PointFromScreen(Cursor.Position).X);

                // A null result (click past the marker) does nothing, and true means the parameter
                // editor has already been shown.
                if (!showFunctionParamEditor.HasValue || showFunctionParamEditor.Value == true) return;

                // Get pattern row data
                var row = (PatternData)e.Item.Value;

                // This is an edit in place
                using (frmFunctionSelector Cancel = new frmFunctionSelector
                {
                    parentFrmMain = parentForm,
                    FunctionString = row.FunctionString,
                    isChained = row.Chained,
                    FunctionID = row.FunctionID,
                    nextFunctionID = Utilities.getNextFreeID(patternReference, pinConfigList)
                })
                {


                    // Show the function selection form
                    if (Cancel.ShowDialog(parentForm) == DialogResult.OK)
                    {
                        rlvPatternData.BeginUpdate();

                        // Update the function string, in case it has been adhoc-set to null initially.
                        if (CurrentFile.functionString == null) CurrentFile.functionString = "";
                        PatternFunction newFunction = Cancel.SelectedFunction();

                        // Refresh current function in the function logic to the one selected.
                        if (newFunction != null && row != null)
                        {
                            // Only add back if it doesn't exist. This may not matter in the new rules.
                            if (newFunction.parentIndex?.Contains((short)rlvPatternData.SelectedIndex) == false)
                            {
                                // With a null parentIndex the comparison is not false, so nothing
                                // is recorded. The row index is stored as a short.
                                newFunction.parentIndex.Add((short)rlvPatternData.SelectedIndex);
                            }

                            newFunction = newFunction.Clone(); // Clone before using it, incase we use it again, since this function can cause several iterations of step 2.

                            // The row's old function, found by its name and ID, is replaced by the
                            // selected one in the logic. The row then takes the new ID and title
                            // and is no longer chained.
                            CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(row.FunctionString, row.FunctionID, newFunction?.getFunctionString(), CurrentFile.functionString));
                            row.FunctionID = newFunction.ID;
                            row.FunctionString = newFunction.Title;
                            row.Chained = false;
                        }

                        // Otherwise, if linked to the previous pattern then remove from function database
                        else if (Cancel.tbSearch.Text == "(link pattern)")
                        {
                            // These sentinels are compared with tbSearch.Text exactly, so they
                            // must stay equal to the texts the selector uses for the link and none
                            // choices.
                            CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(row.FunctionString, row.FunctionID, newFunction?.getFunctionString(), CurrentFile.functionString));
                            row.FunctionTitle = null;
                            row.FunctionID = 0;
                            // A chained row has no function of its own. It shows the chain icon in
                            // Function and blank Day, Night, Mask and Sync cells.
                            row.Chained = true;
                        }

                        // Otherwise, if none then remove from function database
                        else if (Cancel.tbSearch.Text == "<none>")
                        {
                            CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(row.FunctionString, row.FunctionID, newFunction?.getFunctionString(), CurrentFile.functionString));
                            row.FunctionTitle = null;
                            row.FunctionID = 0;
                            row.Chained = false;
                        }

                        // Update whether the pattern has a function linked to it with parameters
                        UpdateWhetherRowHasParams();

                        // Auto-changing test
                        e.ListViewElement.SynchronizeVisualItems();

                        // Unlock and refresh the data, which can't be done easily within this window due to a bizarre
                        // stack trace I don't have any further clues about. The simplest solution is to do this with a
                        // slight delay, to avoid exceptions being thrown however much I try and defend various calls...
                        rlvPatternData.BeginInvoke(new Action(() =>
                        {
                            // The BeginUpdate above is only closed by this queued call, which runs
                            // after ItemEditing has returned. Any new early return between the two
                            // would leave the list locked.
                            rlvPatternData.EndUpdate();

                            // See if anything has changed and offer to save...
                            parentForm.SetCaption(true);

                            // Figure where to resize columns
                            CheckColumnWidths(true);
                        }));
                    }
                }
            } // References to other editors

            // Handle saving after self editing
            else parentForm.SetCaption(true);
        }

        // Release the data source of the table
        internal void CleanUp()
        {
            rlvPatternData.DataSource = null;
        }
        #endregion

        // Edit the pattern parameters
        private void EditFunctionParameters (ref PatternData row)
        {
            // If the pattern function does not have parameters, skip
            if (!row.HasParameters || row.Readonly) return;

            // Create a new dynamic form
            using (frmFunctionParamEditor frmParams = new frmFunctionParamEditor
            {
                affectedPatternDataRow = row,
                StartPosition = FormStartPosition.Manual  // To allow it to be opened at the mouse position
            })
            {
                // Show the dynamic form at the mouse position
                frmParams.InitialiseData(parentForm);
                Utilities.CentreFormAtCursor(frmParams);

                // matchingFunction is updated below so the next parameter edit starts from the new
                // text without calling UpdateWhetherRowHasParams.
                if (frmParams.ShowDialog(parentForm) == DialogResult.OK)
                {
                    // Apply a change in the pattern data logic...
                    string functionLogicMod = frmParams.UpdatedFunction();

                    // The edited function text replaces the old one in the logic, found by the
                    // row's name and ID.
                    CurrentFile.SetFunctionString(Utilities.getInputStringReplacedFunction(row.FunctionString, row.FunctionID, functionLogicMod, CurrentFile.functionString));

                    // Adjust the UI
                    row.matchingFunction = functionLogicMod;

                    // Something changed...
                    parentForm.SetCaption(true);
                }
            }
        }

        // Setting custom/sub menu items
        private ToolStripMenuItem CustomSubmenu(List<PatternData> Patterns, string Title, Color ForeColour)
        {
            // Create the sub menu heading
            ToolStripMenuItem customSubmenuItem = new ToolStripMenuItem(Title) { ForeColor = ForeColour };
            customSubmenuItem.DropDown.ShowItemToolTips = true;

            // This is the same code from switch node context menus, which also need refactoring out...
            Patterns.ForEach(p =>
            {
                byte pPhase = p.getPhase();
                ToolStripMenuItem newMenuItem = PatternContextMenuItem(p, ForeColour, "Saved " + (pPhase > 0 ? pPhase + " phase" : "unphased") + " pattern");
                customSubmenuItem.DropDownItems.Add(newMenuItem);
                if (newMenuItem.Checked) customSubmenuItem.Checked = true;
            });

            // Return the custom sub menu item
            return customSubmenuItem;
        }
        private ToolStripMenuItem PatternContextMenuItem(PatternData Pattern, Color ForeColour, string ToolTipText)
        {
            // Create the item, indicating whether it is already selected.
            ToolStripMenuItem cmItem = new ToolStripMenuItem(Pattern == null ? "<none>" : Pattern.PatternTitle)
            {
                ForeColor = ForeColour,
                ToolTipText = ToolTipText,
                Tag = Pattern,
                Checked = Pattern?.PatternTitle == patternReference[rlvPatternData.SelectedIndex].PatternTitle
            };
            cmItem.Click += new EventHandler(PatternMenuItem_Click);

            // Return the menu item
            return cmItem;
        }
        private void PatternMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item != null)
            {
                parentForm.SetCaption(true);
                PatternData targetRow = patternReference[rlvPatternData.SelectedIndex];
                PatternData sourceRow = (PatternData)item.Tag;

                // See if default top level patterns match
                bool bMatchingNames = false;
                // A row whose title matches a library or saved pattern can be swapped without
                // warning. Any other non-empty title counts as customised, and replacing it with a
                // different pattern needs a Yes.
                foreach (PatternData Pattern in parentForm.patterns.patternData)
                {
                    if (targetRow.PatternTitle == Pattern.PatternTitle)
                    {
                        bMatchingNames = true;
                        break;
                    }
                }

                // Otherwise check for local folder patterns
                if (!bMatchingNames)
                {
                    foreach (PatternData Pattern in parentForm.localFolderPatterns)
                    {
                        if (targetRow.PatternTitle == Pattern.PatternTitle)
                        {
                            bMatchingNames = true;
                            break;
                        }
                    }
                }

                // Check to see whether going from a named pattern to another pattern,
                // and offer a warning that the named pattern will be lost.
                if (sourceRow != null
                     && !bMatchingNames 
                     && !string.IsNullOrEmpty(targetRow.PatternTitle)
                     && targetRow.PatternTitle != sourceRow.PatternTitle)
                {
                    // Both No and Cancel leave the row unchanged.
                    if (MessageBox.Show(@"This is a customised pattern. " +
                                        "If you change to a new pattern, the current pattern will be lost.\n" +
                                        @"Are you sure you want to continue?",
                                        @"Discard Custom Pattern?",
                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // A change has taken place, as such also update the caption on the currently visible
                // parent tab, and update any of the other parent tabs to show that they are out of synch
                if (sourceRow != null && targetRow != null)
                {
                    // The keep-channels question is only asked when the row already has phase
                    // channels or a mask; a blank row takes the new pattern's channels directly.
                    if (!(string.IsNullOrEmpty(targetRow.Heads1) && string.IsNullOrEmpty(targetRow.Heads2)) || !string.IsNullOrEmpty(targetRow.Mask))
                    {
                        // Ask the user whether they would like to preserve the current channel allocations?
                        DialogResult keepChannels = MessageBox.Show("Preserve current pattern channels?" + Environment.NewLine +
                                                                    "Select Yes to use current channels where possible, " +
                                                                    "No to use the default pattern channels, or " +
                                                                    "Cancel to leave the pattern unchanged.",
                                                                        "Preserve current pattern channels?",
                                                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (keepChannels == DialogResult.Cancel) return;

                        if (keepChannels == DialogResult.Yes)
                        {
                            // Store the existing strings.
                            string oldHeads1 = targetRow.Heads1;
                            string oldHeads2 = targetRow.Heads2;
                            var oldPrefixes = targetRow.getPrefixes();
                            string oldMask = targetRow.Mask;

                            // Update the title and heads...
                            targetRow.PatternTitle = sourceRow.PatternTitle;
                            // Heads are taken from a clone so the row never shares
                            // PhaseChannelData objects with the library or saved pattern lists.
                            targetRow.Heads = new BindingList<PatternData.PhaseChannelData>(sourceRow.Clone().Heads);
                            targetRow.refreshHeadSummary();

                            // Copy day/night/sync strings
                            targetRow.Day = sourceRow.Day;
                            // Day and night come from the source first. ucPursuit is then tested
                            // before the switch node: a Steady pattern on ucPursuit gets 75% for
                            // both, every pattern on a switch node gets 100%, and other designs
                            // keep the source values.
                            targetRow.Night = sourceRow.Night;

                            // Default steady state settings, which will likely not be 100% depending, so force to 100%
                            // via a number of tests...
                            if (parentDesign is ucPursuit && sourceRow.PatternTitle == "Steady") targetRow.Night = targetRow.Day = "75";
                            else if (parentDesign is uc_frmMain_SwitchNode) targetRow.Night = targetRow.Day = "100";

                            // So back to our regularly scheduled program
                            targetRow.Sync = sourceRow.Sync;
                            targetRow.Uid = sourceRow.Uid;

                            // If only using one prefix, try and update it to the original prefix.
                            var newPrefixes = targetRow.getPrefixes();
                            // When the old channels and the new pattern each use exactly one
                            // prefix and the old prefix is above zero, the new pattern is moved
                            // onto the old prefix. For example, a library pattern on prefix 1
                            // replacing one on prefix 2 ends up on prefix 2.
                            if (oldPrefixes.Count == 1 && oldPrefixes[0] > 0
                                && newPrefixes.Count == 1)
                                targetRow.changePrefix(newPrefixes[0], oldPrefixes[0]);

                            // Try and find the phases, if phase currently exists.
                            targetRow.UpdateHeads(oldHeads1, 1);
                            // Old phase-1 channels were laid onto the new pattern first. Phase-2
                            // channels are only restored when the new pattern is phased, so moving
                            // to an unphased pattern drops them.
                            if (targetRow.getPhase() > 0) targetRow.UpdateHeads(oldHeads2, 2);

                            // The old mask is restored last, after the heads have been replaced.
                            targetRow.Mask = oldMask;
                            targetRow.refreshHeadSummary();

                            // Refresh the display
                            rlvPatternData.BeginUpdate();
                            // An empty BeginUpdate/EndUpdate pair forces the list to redraw the
                            // changed row.
                            rlvPatternData.EndUpdate();
                            return;
                        }
                    }

                    // Update the title and heads...
                    targetRow.PatternTitle = sourceRow.PatternTitle;
                    targetRow.Heads = new BindingList<PatternData.PhaseChannelData>(sourceRow.Clone().Heads);

                    // Copy day/night/sync strings
                    targetRow.Day = sourceRow.Day;
                    targetRow.Night = sourceRow.Night;

                    // Default steady state settings, which will likely not be 100% depending, so force to 100%
                    // via a number of tests...
                    if (parentDesign is ucPursuit && sourceRow.PatternTitle == "Steady") targetRow.Night = targetRow.Day = "75";
                    else if (parentDesign is uc_frmMain_SwitchNode) targetRow.Night = targetRow.Day = "100";

                    // So back to our regularly scheduled program
                    targetRow.Sync = sourceRow.Sync;
                    targetRow.Uid = sourceRow.Uid;

                    // Of the pattern originated from a library, then remap the output channels to match the order of the channels in
                    // the original file, where possible.
                    if (sourceRow.ChannelCount > 0 && !string.IsNullOrEmpty(CurrentFile.ArrowChannels))
                    {
                        // Get the current channel layout
                        string[] channels = CurrentFile.ArrowChannels.Split(new char[] { ',' });

                        // Reset the channel outputs
                        for (int i = 0; i < targetRow.Heads.Count; i++)
                        {
                            // This remap only runs when the user answered No to keeping channels,
                            // or when the row had no channels or mask; Yes and Cancel return
                            // earlier. targetRow.Heads was just cloned from sourceRow.Heads, so
                            // sourceRow.Heads[i] exists for every i. Both phases are cleared so
                            // only remapped channels remain.
                            targetRow.Heads[i].Heads1 = "";
                            targetRow.Heads[i].Heads2 = "";

                            for (int c = 0; c < channels.Length; c++)
                            {
                                if (sourceRow.Heads[i].HeadContains(1, (ushort)(c + 1)))
                                {
                                    // Library channel numbers map through ArrowChannels in reverse
                                    // order. With ArrowChannels "3,4,5,6", library channel 1 (c =
                                    // 0) becomes output 6 and channel 4 becomes output 3. Every
                                    // entry must parse as a UInt16, or Convert.ToUInt16 throws.
                                    targetRow.Heads[i].HeadAdd(1, Convert.ToUInt16(channels[channels.Length - c - 1]));
                                    // Entries after the first also get the same channel in phase
                                    // 2; entry 0 only gets phase 1.
                                    if (i > 0) targetRow.Heads[i].HeadAdd(2, Convert.ToUInt16(channels[channels.Length - c - 1]));
                                }
                            }
                        }
                    }

                    // Refresh the summary after making all the changes above.
                    targetRow.refreshHeadSummary();

                    // Refresh the display
                    rlvPatternData.BeginUpdate();
                    rlvPatternData.EndUpdate();
                }
                else
                {
                    // Clearing a referenced (non-default/custom) function pattern leaves it an ad-hoc function
                    // So close it
                    if (item.Text == "<none>")
                    {
                        targetRow.PatternTitle = "<none>";
                        targetRow.Uid = "";
                        targetRow.PatternTitle = "";
                        targetRow.Heads = new BindingList<PatternData.PhaseChannelData>();
                        targetRow.refreshHeadSummary();

                        // Refresh the display
                        rlvPatternData.BeginUpdate();
                        rlvPatternData.EndUpdate();
                    }
                }
            }
        }

        // Handle gear buttons to change editors when edit in place has been called
        private void RlvPatternData_EditorRequired(object sender, ListViewItemEditorRequiredEventArgs e)
        {
            if (rlvPatternData.CurrentColumn.FieldName == "Sync")
            {
                // Creating a dropdown type information...
                ListViewDropDownListEditor dropDownEditor = new ListViewDropDownListEditor();
                RadDropDownListElement dropDownElement = (RadDropDownListElement)dropDownEditor.EditorElement;

                // Calculate the number of seconds required for syncing
                var intTime = ((PatternData)rlvPatternData.SelectedItem.DataBoundItem).getTime();

                // Add sync options
                dropDownElement.Items.Add(new RadListDataItem("Off", 0));
                // Auto (-1) is only offered while getTime() is at most 0xffff (65535). Off is 0,
                // and Ch 1 to Ch 8 carry the values 1 to 8.
                if (intTime <= 0xffff) dropDownElement.Items.Add(new RadListDataItem("Auto", -1));
                for (Int16 i = 1; i <= 8; i++)
                {
                    dropDownElement.Items.Add(new RadListDataItem(string.Format(@"Ch {0}", i), i));
                }

                dropDownElement.DropDownStyle = RadDropDownStyle.DropDownList;
                dropDownElement.Tag = (PatternData)e.Item.Value;
                e.Editor = dropDownEditor;
            }
        }

        // In order to do in-place, animation-free updates, we define a custom dropdown handler
        // the dropdown will still become visible (as it is only a list view editor), and so the use of this
        // SelectedIndexChanging handler to get around that.
        private void RlvPatternData_EditorInitialized(object sender, ListViewItemEditorInitializedEventArgs e)
        {
            // Modify the selected index changing event to not do anything, so that the structure holding the
            // selection isn't updated. However, because this is an event, we need to insert the selected item
            // into the underlying control tag element for the update afterwards.
            ListViewDropDownListEditor dropDownEditor = e.Editor as ListViewDropDownListEditor;
            if (dropDownEditor != null)
            {
                RadDropDownListElement dropDownElement = (RadDropDownListElement)dropDownEditor.EditorElement;
                // Removing before adding keeps a reused editor element from holding the handler
                // twice; removing a handler that is not attached does nothing.
                dropDownElement.SelectedIndexChanging -= TemporaryDropdown_SelectedIndexChanging;
                dropDownElement.SelectedIndexChanging += TemporaryDropdown_SelectedIndexChanging;

                // Select the item with the same sync value
                PatternData r = dropDownElement.Tag as PatternData;
                if (r != null && rlvPatternData.CurrentColumn.FieldName == "Sync")
                {
                    for (int i = 0; i < dropDownElement.Items.Count; i++)
                    {
                        // The stored Sync string is matched either by value or by text, ignoring
                        // case. "3" selects Ch 3 by value, and "off", as RefreshPinConfigRow sets
                        // it, selects Off by text.
                        if (dropDownElement.Items[i].Value.ToString() == r.Sync
                            || string.Equals(dropDownElement.Items[i].Text, r.Sync, StringComparison.OrdinalIgnoreCase)
                            )
                        {
                            dropDownElement.SelectedIndex = i;
                            break;
                        }
                    }
                }

                dropDownElement.DropDownSizingMode = SizingMode.UpDownAndRightBottom;
                // The list opens straight away, so one click completes the choice.
                dropDownElement.ShowPopup();
            }
        }

        private void TemporaryDropdown_SelectedIndexChanging(object sender, Telerik.WinControls.UI.Data.PositionChangingCancelEventArgs e)
        {
            // Get the radDropDown element
            RadDropDownListElement dropDown = (RadDropDownListElement)((ListViewDropDownListEditor)rlvPatternData.ActiveEditor).EditorElement;
            // The item at the incoming position is kept in the list view's Tag; e.Position is the
            // new index, not the current one.
            if (dropDown.SelectedItem != null) rlvPatternData.Tag = dropDown.Items[e.Position];
        }

        // Handle validation and have to handle collections caused here
        private void RlvPatternData_ItemValueChanging(object sender, ListViewItemValueChangingEventArgs e)
        {
            // Get the underlying PatternData object
            PatternData r = (PatternData)e.Item.Value;

            if (rlvPatternData.CurrentColumn.FieldName == "FunctionString")
            {
                // Function text is never written in place; it only changes through the selector or
                // parameter dialogs.
                e.Cancel = true;
                return;
            }
            else if (rlvPatternData.CurrentColumn.FieldName == "Heads1"
                        || rlvPatternData.CurrentColumn.FieldName == "Heads2")
            {
                // Check for null value
                if (e.NewValue == null) e.NewValue = "";

                // Ignore any zeros entered
                if (e.NewValue.ToString() == "0")
                {
                    // An entered "0" is discarded without changing the row.
                    e.Cancel = true;
                    return;
                }
                // Heads are only updated with at least two entries. The last character of the
                // field name gives the phase: "Heads1" gives 1 and "Heads2" gives 2.
                if (r.Heads.Count > 1)
                {
                    // Only update the heads if at least 2 phases
                    r.UpdateHeads(e.NewValue.ToString(), byte.Parse(rlvPatternData.CurrentColumn.FieldName.Last().ToString()), true);
                }
                r.refreshHeadSummary();
            }
            else if (rlvPatternData.CurrentColumn.FieldName == "Mask")
            {
                // Mask edits need at least two Heads entries. Entry 0 is converted to a mask if it
                // is not one yet, and takes the new text as its phase-1 channels.
                if (r.Heads.Count > 1)
                {
                    if (!r.Heads[0].isMask())
                    {
                        r.Heads[0].setAsMask();
                    }
                    r.Heads[0].Heads1 = (string)e.NewValue;
                }
            }
            HighlightItems();
        }

        // Handle edit completion here and refresh column widths
        private void RlvPatternData_ItemEdited(object sender, ListViewItemEditedEventArgs e)
        {
            // Adapt columns as needed
            CheckColumnWidths(true);
        }

        // Handle text colour as well as hide the chained icons...
        internal void RlvPatternData_CellFormatting(object sender, ListViewCellFormattingEventArgs e)
        {
            // Headers just need simple alignment
            DetailListViewDataCellElement cell = e.CellElement as DetailListViewDataCellElement;
            if (cell != null)
            {
                // Get the containing data
                var rowData = (PatternData)cell.Row.DataBoundItem;
                // Cells are greyed when the main form is read-only or the row itself is Readonly.
                // Otherwise the local colour is reset, because cell elements are reused for other
                // rows as the list scrolls.
                bool disableCells = (parentForm?.IsReadOnlyMode ?? false) || rowData.Readonly;

                // Check for read only
                if (disableCells)
                {
                    cell.ForeColor = Color.Gray;
                }
                else
                {
                    cell.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
                }

                // Editing Mask, Head1 or head2 show a green border
                if (!disableCells && cell.Row.Selected && cell.Data.Current &&
                    new string[] { "Mask", "Heads1", "Heads2" }.Contains(cell.Data.FieldName))
                {
                    cell.BorderColor = Color.Green;
                    cell.BorderGradientStyle = GradientStyles.Solid;
                    cell.BorderWidth = 2;
                }
                else
                {
                    cell.ResetValue(LightVisualElement.BorderColorProperty, ValueResetFlags.Local);
                    cell.ResetValue(LightVisualElement.BorderGradientStyleProperty, ValueResetFlags.Local);
                    cell.ResetValue(LightVisualElement.BorderWidthProperty, ValueResetFlags.Local);
                }

                // Obtain details of chained item
                var isChained = rowData.Chained;

                // Cell styles
                switch (cell.Data.FieldName)
                {
                    case "FunctionString":
                        // If read only, show the read only string
                        if (disableCells)
                        {
                            cell.Text = rowData.FunctionString;
                            break;
                        }

                        // This column contains a picture if new functions can be added.
                        if (isChained)
                        {
                            cell.Image = Resources.chain;
                            cell.Text = "";
                            cell.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
                            cell.ResetValue(LightVisualElement.GradientStyleProperty, ValueResetFlags.Local);
                        }
                        else
                        {
                            // Add a show editor button if space not an adhoc message, and parameters required
                            if (rowData.HasParameters && rowData.FunctionString?.Length > 0)
                                cell.Text += @" ···";

                            // Rows with ID 0xffff keep black text over their grey row background.
                            if (rowData.FunctionID == 0xffff)
                            {
                                cell.ForeColor = Color.Black;
                            }
                            else if (string.IsNullOrEmpty(cell.Text))
                            {
                                if (rowData.FunctionID > 0) cell.Text = string.Format("?.{0:000}", rowData.FunctionID);
                                else cell.Text = @"<none>";
                                cell.ForeColor = Color.DarkRed;
                                cell.GradientStyle = GradientStyles.Solid;
                            }
                            else if (rowData.IsAdhoc)
                            {
                                cell.ForeColor = Color.DarkGreen;
                                cell.GradientStyle = GradientStyles.Solid;
                            }
                            else
                            {
                                cell.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
                                cell.ResetValue(LightVisualElement.GradientStyleProperty, ValueResetFlags.Local);
                            }
                        }
                        break;
                    case "PatternTitle":
                        // Ignore for readonly patterns (chained)
                        if (disableCells) return;

                        if (string.IsNullOrEmpty(cell.Text) && rowData.FunctionID != 0xffff)
                        {
                            cell.Text = @"<none>";
                            cell.ForeColor = Color.DarkRed;
                            cell.GradientStyle = GradientStyles.Solid;
                        }
                        else if (!string.IsNullOrEmpty(rowData.Uid))
                        {
                            cell.ForeColor = Color.Green;
                            cell.GradientStyle = GradientStyles.Solid;
                        }
                        else
                        {
                            cell.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
                            cell.ResetValue(LightVisualElement.GradientStyleProperty, ValueResetFlags.Local);
                        }
                        break;
                    case "Day":
                        cell.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                        // Chained rows and rows without a pattern show a blank Day; otherwise "75"
                        // is drawn as "75%".
                        if (isChained || string.IsNullOrEmpty(rowData.PatternTitle)) cell.Text = ""; else cell.Text += "%";
                        break;
                    case "Mask":
                        if (isChained || string.IsNullOrEmpty(rowData.PatternTitle)) cell.Text = ""; 
                        break;
                    case "Heads2":
                        // Unphased patterns show nothing under Φ2, even if Heads2 holds text.
                        if (rowData.getPhase() == 0) cell.Text = ""; 
                        break;
                    case "Night":
                        cell.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                        if (isChained || string.IsNullOrEmpty(rowData.PatternTitle)) cell.Text = "";
                        else cell.Text += "%";
                        break;
                    case "Sync":
                        cell.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                        if (isChained || string.IsNullOrEmpty(rowData.PatternTitle)) cell.Text = "";
                        break;
                }


            }
            else if (e.CellElement is DetailListViewHeaderCellElement)
            {
                e.CellElement.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                switch (e.CellElement.Data.FieldName)
                {
                    case "Heads1":
                        e.CellElement.BackColor = Color.LightYellow;
                        e.CellElement.GradientStyle = GradientStyles.Solid;
                        break;
                    case "Heads2":
                        e.CellElement.BackColor = Color.LightGreen;
                        e.CellElement.GradientStyle = GradientStyles.Solid;
                        break;
                    default:
                        // Reset to the default theme colours
                        e.CellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
                        e.CellElement.ResetValue(LightVisualElement.GradientStyleProperty, ValueResetFlags.Local);
                        break;
                }
            }
        }
    }
}
