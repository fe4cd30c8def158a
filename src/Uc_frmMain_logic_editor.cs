/*
 * Hosts a syntax-highlighted editor for a device's logic script and keeps the current file in step
 * with it. InitialiseLogic attaches the control to its page and loads the saved working text or
 * the stored function string. It builds the autocomplete list from global defines plus the given
 * addresses, reformats the text through ReplaceText and restores the saved scroll and selection.
 * From then on every edit is restyled and written back to parentForm.currentFile, both as raw text
 * and with its bracketed annotations removed. Declutter runs FunctionLogic to write addresses into
 * "[#]" placeholders and append an address table, and Clean strips them again. Every handler
 * dereferences parentForm, which only InitialiseLogic sets, so that call must come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public class Uc_frmMain_logic_editor : UserControl
    {
        private const byte SPACING = 4;

        /// <summary>
        /// Base id handed to FunctionLogic during declutter; it is raised by one when Shift is
        /// held.
        /// </summary>
        public ushort deviceHCID;
        /// <summary>
        /// Script text as loaded in InitialiseLogic, with leading and trailing CR/LF removed; later
        /// edits are not written back here.
        /// </summary>
        private string functions;
        private List<PatternData> patternTableReference;
        private List<Serialise.PinConfig> pinConfigTableReference;
        /// <summary>
        /// Passed unchanged to FunctionLogic as its variable base.
        /// </summary>
        private int Varbase;
        /// <summary>
        /// Global defines first, then the addresses passed in. Declutter works on clones of these
        /// entries, so defines found in the text never reach this list.
        /// </summary>
        private List<AutocompleteAddress> AddressList;
        private readonly AutocompleteMenu autoCompleteMenu;
        /// <summary>
        /// Set in InitialiseLogic through ParentForm; the text and selection handlers use it
        /// without a null check.
        /// </summary>
        private frmMain parentForm;
        private FastColoredTextBox fctbFunctions;
        private readonly TextStyle BlueStyle = new TextStyle(Brushes.Blue, null, FontStyle.Regular);
        private readonly TextStyle GrayStyle = new TextStyle(Brushes.Gray, null, FontStyle.Regular);
        private readonly TextStyle FaintBlueStyle = new TextStyle(Brushes.CornflowerBlue, null, FontStyle.Regular);
        private readonly TextStyle GreenStyle = new TextStyle(Brushes.Green, null, FontStyle.Regular);
        private readonly TextStyle BrownStyle = new TextStyle(Brushes.Brown, null, FontStyle.Regular);
        private readonly TextStyle StringStyle = new TextStyle(Brushes.Purple, null, FontStyle.Regular);
        private readonly ReadOnlyStyle readOnlyStyle = new ReadOnlyStyle();
        /// <summary>
        /// Translucent red background used to flag whole lines that carry a "?]" marker.
        /// </summary>
        private readonly MarkerStyle ErrorStyle = new MarkerStyle(new SolidBrush(System.Drawing.Color.FromArgb(60, System.Drawing.Color.Red)));
        /// <summary>
        /// One-based number of the line to mark pink in the gutter; -1 means no marker, because the
        /// paint check subtracts one and no line index is -2.
        /// </summary>
        private int markerLine = -1;
        private IContainer components = null;
        /// <summary>
        /// Raised after each text change, once the text has been written back to the current file.
        /// </summary>
        public event EventHandler SomethingChanged;

        public Uc_frmMain_logic_editor()
        {
            InitializeComponent();

            //Add Styles to dictionary (Prevent Flickering)
            fctbFunctions.AddStyle(GreenStyle);
            fctbFunctions.AddStyle(ErrorStyle);
            fctbFunctions.AddStyle(GrayStyle);
            fctbFunctions.AddStyle(StringStyle);
            fctbFunctions.AddStyle(BrownStyle);
            fctbFunctions.AddStyle(FaintBlueStyle);
            fctbFunctions.AddStyle(BlueStyle);

            // The menu is bound to the editor here, but its items are only filled in
            // InitialiseLogic and replaced during declutter.
            autoCompleteMenu = new AutocompleteMenu(fctbFunctions);
            fctbFunctions.KeyDown += FctbFunctions_KeyDown;
            fctbFunctions.PaintLine += FctbFunctions_PaintLine;
            fctbFunctions.LostFocus += FctbFunctions_LostFocus;
            fctbFunctions.TextChanged += FctbFunctions_TextChanged;
            fctbFunctions.SelectionChanged += FctbFunctions_SelectionChanged;

            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Function titles live in this text, so leaving the editor prompts the pattern table and
        /// pin config views to recheck the titles they reference. Each check runs only if the file
        /// holds that kind of data.
        /// </summary>
        private void FctbFunctions_LostFocus(object sender, EventArgs e)
        {
            if (parentForm?.currentFile != null)
            {
                if (parentForm.currentFile.HasPatternData()) parentForm.ucPatternTable.CheckValidFunctionTitles();
                if (parentForm.currentFile.HasPinConfig())
                {
                    parentForm.ucPinConfig.CheckValidFunctionTitles();
                    parentForm.ucPinConfig.UpdateWhetherRowHasParams();
                }
            }
        }

        private void FctbFunctions_PaintLine(object sender, PaintLineEventArgs e)
        {
            // Fills the gutter up to ten pixels short of the text area. For example, markerLine 5
            // paints line index 4, the fifth visible line.
            if (e.LineIndex == markerLine - 1) e.Graphics.FillRectangle(Brushes.Pink, 0, e.LineRect.Top, fctbFunctions.LeftIndent - 10, e.LineRect.Height);
        }

        /// <summary>
        /// Expects parentPanel to be a RadPageViewPage, because its Item is used without a null
        /// check. The page tab stays collapsed unless the user's rights include the UA_LOG bit.
        /// </summary>
        public void InitialiseLogic<T>(ref T parentPanel, ushort HCID, List<AutocompleteAddress> ListOfAddresses, List<PatternData> PatternTableRef, List<Serialise.PinConfig> PinTableRef, int MarkerLine, int varbase, bool isDualLed32 = false)
        {
            Parent = parentPanel as Control;
            Parent.Padding = new Padding(0);
            Parent.Margin = new Padding(3);
            Parent.Text = "Logic Editor";
            // ParentForm follows the parent chain, so Parent has to be set above before this cast
            // can find the main form.
            parentForm = (frmMain)ParentForm;
            RadPageViewPage panel = parentPanel as RadPageViewPage;
            panel.Item.Visibility = (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            Varbase = varbase;
            deviceHCID = HCID;
            AddressList = new List<AutocompleteAddress>();
            AddressList.AddRange(parentForm.GetGlobalDefines(false, ListOfAddresses));
            AddressList.AddRange(ListOfAddresses);
            // Unsaved working text, when present, wins over the file's stored function string.
            functions = parentForm.currentFile.LogicWorkingVals?.FunctionString ?? parentForm.currentFile.functionString;
            // Creating the working values before ReplaceText matters, because the TextChanged
            // handler writes into them without a null check.
            if (parentForm.currentFile.LogicWorkingVals == null) parentForm.currentFile.LogicWorkingVals = new Serialise.LogicWorkingValues();
            // The saved scroll and selection are read from this Clone result, taken before
            // ReplaceText raises text and selection events that overwrite LogicWorkingVals.
            Serialise.LogicWorkingValues localWorkingVals = parentForm.currentFile.LogicWorkingVals.Clone() as Serialise.LogicWorkingValues;
            patternTableReference = PatternTableRef;
            pinConfigTableReference = PinTableRef;
            if (functions == null) functions = "";
            // Trims only '\r' and '\n' from both ends, so leading indentation on the first line
            // survives.
            functions = functions.Trim(Environment.NewLine.ToCharArray());
            markerLine = MarkerLine;
            ReplaceText(functions, true);
            autoCompleteMenu.MinFragmentLength = 1;
            autoCompleteMenu.AlwaysShowTooltip = true;
            autoCompleteMenu.ToolTipDuration = 60000;
            autoCompleteMenu.AllowTabKey = true;
            UpdateAutocompleteItems(AddressList);
            this.Invoke(new Action(() =>
            {
                // The saved scroll position is clamped to the current maximum, because the
                // reformatted text may be shorter than when the position was saved.
                if (fctbFunctions.VerticalScroll.Visible) fctbFunctions.VerticalScroll.Value = Math.Min(localWorkingVals.VerticalScrollPosition, fctbFunctions.VerticalScroll.Maximum);
                fctbFunctions.SelectionStart = localWorkingVals.SelectionStart;
                fctbFunctions.SelectionLength = localWorkingVals.SelectionLength;
                fctbFunctions.PerformLayout();
                fctbFunctions.Focus();
                // Puts the snapshot back as the file's working values, replacing the values the
                // selection handler wrote during loading.
                parentForm.currentFile.LogicWorkingVals = localWorkingVals;
            }));
        }

        internal void SetReadOnly(bool Enable)
        {
            fctbFunctions.ReadOnly = Enable;
            // The gray background is the only visual hint of the read-only state.
            fctbFunctions.BackColor = Enable ? Color.LightGray : Color.White;
        }

        private void UpdateAutocompleteItems(List<AutocompleteAddress> newList)
        {
            Utilities.SetAutocompleteItems(newList, autoCompleteMenu);
        }

        private void FctbFunctions_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+K forces the autocomplete menu open; marking the key handled stops the editor
            // from acting on it as well.
            if (e.KeyData == (Keys.Control | Keys.K))
            {
                autoCompleteMenu.Show(true);
                e.Handled = true;
            }
        }
        private void FctbFunctions_TextChanged(object sender, TextChangedEventArgs e)
        {
            HighlightSyntax(e);
            // The stored function string is the annotation-free form from GetLogicString, while
            // the working values keep the exact text shown, including bracketed addresses.
            parentForm.currentFile.functionString = GetLogicString();
            parentForm.currentFile.LogicWorkingVals.FunctionString = GetText();
            SomethingChanged.Invoke(sender, e);
        }
        private void FctbFunctions_SelectionChanged(object sender, EventArgs e)
        {
            // Selection events can occur before working values exist; in that case there is
            // nothing to record.
            if (parentForm.currentFile.LogicWorkingVals == null) return;
            parentForm.currentFile.LogicWorkingVals.SelectionStart = fctbFunctions.SelectionStart;
            parentForm.currentFile.LogicWorkingVals.SelectionLength = fctbFunctions.SelectionLength;
            parentForm.currentFile.LogicWorkingVals.VerticalScrollPosition = fctbFunctions.VerticalScroll.Value;
        }

        internal void FrmMain_tsbDeclutter_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                markerLine = -1;
                // Holding Shift raises the id by one and passes false as the converter's last
                // argument instead of true.
                bool bsm = ModifierKeys == Keys.Shift;
                ushort HCIDOffse = (ushort)(deviceHCID + (bsm ? 1 : 0));
                // Works on clones so tab-local defines can be added without touching AddressList.
                // Entries flagged SelectedTab are dropped and rebuilt from the current text below.
                List<AutocompleteAddress> localCopy = new List<AutocompleteAddress>(AddressList.Select(x => x.Clone()));
                localCopy.RemoveAll(a => a.SelectedTab);
                FunctionLogic converter = new FunctionLogic(GetText(), patternTableReference, pinConfigTableReference, HCIDOffse, localCopy, parentForm.tsbData.Checked, Varbase, !bsm);
                // BitConverter gives "01-02-03-04-05-06"; every fourth dash becomes a space,
                // giving "01-02-03-04 05-06".
                string functionDataText = Regex.Replace(BitConverter.ToString(converter.GetFunctionData()), "([^-]*-[^-]*-[^-]*-[^-]*)-", "$1 ");
                // Each 12-character group ("01-02-03-04 ") fits three times into 36 characters, so
                // each line holds twelve bytes; a shorter tail is left without a line break.
                functionDataText = Regex.Replace(functionDataText, ".{36}", "$0" + Environment.NewLine);
                string input = converter.ParsedInputString.TrimStart();
                // Each #define line in the parsed text becomes an autocomplete entry marked "(in
                // this tab)". Entries are skipped if the title is empty, contains "[?]" or is
                // already listed.
                foreach (Match m in new Regex("^#define[\\s\\S]*?$", RegexOptions.Multiline).Matches(input))
                {
                    using (AutocompleteAddress newAddress = new AutocompleteAddress(m.ToString(), true))
                    {
                        if (!string.IsNullOrEmpty(newAddress.Title) && !newAddress.Title.Contains("[?]") && !localCopy.Any(address => address.Title == newAddress.Title))
                        {
                            newAddress.Description = "#define " + newAddress.Title + " " + (newAddress.Value ?? newAddress.Address.ToString()) + "\r\n(in this tab)";
                            localCopy.Add(newAddress);
                        }
                    }
                }
                UpdateAutocompleteItems(localCopy);

                StringBuilder sb = new StringBuilder();
                // Splitting on both '\r' and '\n' with RemoveEmptyEntries also drops every blank
                // line from the output.
                string[] tempInput = input.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string[] functionDataAddresses = Regex.Split(functionDataText, Environment.NewLine);
                int index = 0;
                for (int i = 0; i < tempInput.Length; i++)
                {
                    // Each "[#]" placeholder on a line without a "?]" marker takes the next data
                    // line that has no ':'. For example, the first placeholder receives the first
                    // such line, trimmed, in square brackets.
                    if (tempInput[i].Contains("[#]") && !tempInput[i].Contains("?]"))
                    {
                        while (index < functionDataAddresses.Length - 1 && functionDataAddresses[index].Contains(":")) { index++; }
                        sb.Append(tempInput[i].Replace("[#]", "[" + functionDataAddresses[index].Trim() + "]")).Append(Environment.NewLine);
                        index++;
                    }
                    else
                    {
                        // Lines not filled get their placeholder removed instead.
                        sb.Append(tempInput[i].Replace("[#]", "")).Append(Environment.NewLine);
                    }
                }
                sb.Append("\r\n// [Address Index Table:]\r\n").Append(converter.GetStringFunctionData(HCIDOffse));
                // Undo history is kept here, so a declutter can be undone in the editor.
                ReplaceText(sb.ToString(), false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred resolving the logic. Unable to parse.\r\n\r\n" + ex.ToString(), "Logic Error Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after both success and error, so the wait cursor never stays on.
            Cursor = Cursors.Default;
        }

        internal void FrmMain_tsbClean_Click(object sender, EventArgs e)
        {
            // Reformats the text with all bracketed annotations removed; undo history is kept.
            ReplaceText(GetLogicString(), false);
        }

        /// <summary>
        /// Regex steps run in order, so the specific forms are handled before the catch-all.
        /// "[x]\"" becomes a quote, "//[x]" becomes "//", "[x]," becomes a comma, and any other
        /// "[x]" becomes a space. For example, "#function \"Door[0A]\"" becomes "#function
        /// \"Door\"".
        /// </summary>
        public string GetLogicString()
        {
            string stringToFormat = GetText();
            stringToFormat = new Regex("\\[(.*?)\\]\"").Replace(stringToFormat, "\"");
            stringToFormat = new Regex("//\\[(.*?)\\]").Replace(stringToFormat, "//");
            stringToFormat = new Regex("\\[(.*?)\\],").Replace(stringToFormat, ",");
            stringToFormat = new Regex("\\[(.*?)\\]").Replace(stringToFormat, " ");
            // A #function header whose title ends in a character before a dot-style suffix plus
            // three digits, such as "Door .101", loses its following braced block up to the first
            // '}'. Only the header line is kept, with trailing spaces and newlines trimmed.
            stringToFormat = new Regex("^#function[^\\r\\n]+[; ].[0-9]{3}\\\"[\\t \\r\\n]+{[\\s\\S]+?}", RegexOptions.Multiline).Replace(stringToFormat, m =>
            {
                string text = m.Value.Split('{')[0].TrimEnd('\n', '\r', ' ');
                return text.Replace("  .", " .");
            }); // Fix Erroneous Gap Between function Name and Address
            stringToFormat = new Regex("\\/\\/[ |\\t]*(?=\\r\\n|\\r|\\n)").Replace(stringToFormat, " "); // Remove Empty Trailing Comments
            return stringToFormat;
        }

        private string FixVerticalSpacing(string txt)
        {
            // If either of the last two lines of the Header block before the next #function has
            // text, a newline is added so a blank line separates them.
            string text = new Regex("#function \"Header\"[\\s\\S]+?(?=#function)").Replace(txt, m =>
            {
                string[] lines = Regex.Split(m.Value, Environment.NewLine);
                return (lines.Length >= 2 && (!string.IsNullOrEmpty(lines.Last().Trim()) || !string.IsNullOrEmpty(lines[lines.Length - 2].Trim()))) ? (m.Value + Environment.NewLine) : m.Value;
            });
            // A Footer function directly after a line with text gets an extra line break in front
            // of it.
            text = new Regex("(?<=\\S) *\\r\\n#function \"Footer\"").Replace(text, m => "\r\n" + m.Value);
            text = new Regex("#function[^\\r\\n]+[; ].[0-9]{3}\\\"[^{]+[; ]\\.[0-9]{3}\\\"").Replace(text, m =>
            {
                // Leading whitespace after each line break is removed, and runs of such breaks
                // collapse to one.
                return new Regex("(\\r\\n\\s+)+").Replace(m.Value, "\r\n");
            }); // Handle Any Garbage Newlines Between Function Name and Open Bracket
            return text;
        }

        internal void ResolveAndHighlight(int MarkerLine)
        {
            // Declutter resets markerLine to -1, so the new marker must be set after it, not
            // before.
            FrmMain_tsbDeclutter_Click(new object(), EventArgs.Empty);
            markerLine = MarkerLine;
            // MarkerLine is one-based and Navigate takes a zero-based index; out-of-range values
            // leave the view where it is.
            if (MarkerLine > 0 && MarkerLine - 1 < fctbFunctions.LinesCount) fctbFunctions.Navigate(MarkerLine - 1);
        }

        private string GetText()
        {
            return fctbFunctions.Text;
        }

        /// <summary>
        /// Makes two passes. The first measures the width of up to four whitespace-separated fields
        /// on statement lines outside #config, #setting and #tone blocks; a #define contributes
        /// only its name, to the second column. The second pass pads every line to those columns.
        /// </summary>
        private string AddPadding(string stringToFormat)
        {
            string formattedScript = "";
            bool function = false;
            string[] lines = Regex.Split(stringToFormat, Environment.NewLine);
            // Minimum column widths before rounding.
            int[] maxWidths = new int[] { 4, 8, 4, 8 };
            foreach (string line in lines)
            {
                string stripped = line.Trim();
                if (stripped.Contains("//"))
                {
                    stripped = stripped.Substring(0, stripped.IndexOf("//")).Trim();
                }
                if (stripped.StartsWith("#config") || stripped.StartsWith("#setting") || stripped.StartsWith("#tone")) function = true;
                if (stripped.StartsWith("}")) function = false;
                if (!string.IsNullOrEmpty(stripped) && !function && !stripped.StartsWith("#function") && !stripped.StartsWith("{") && !stripped.StartsWith("}"))
                {
                    string[] parts = stripped.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length > 1)
                    {
                        if (!parts[0].StartsWith("#"))
                        {
                            if (parts.Length > 0) maxWidths[0] = Math.Max(maxWidths[0], parts[0].Length);
                            if (parts.Length > 1) maxWidths[1] = Math.Max(maxWidths[1], parts[1].Length);
                            if (parts.Length > 2) maxWidths[2] = Math.Max(maxWidths[2], parts[2].Length);
                            if (parts.Length > 3) maxWidths[3] = Math.Max(maxWidths[3], parts[3].Length);
                        }
                        else if (parts[0] == "#define")
                        {
                            if (parts.Length > 1) maxWidths[1] = Math.Max(maxWidths[1], parts[1].Length);
                        }
                    }
                }
            }
            int totalWidth = 4;
            for (int y = 0; y < maxWidths.Length; y++)
            {
                // Rounds up to the next multiple of four, and an exact multiple still gains four.
                // For example, 4 becomes 8, 8 becomes 12 and 5 becomes 8, so the default widths
                // total 4+8+12+8+12 = 44.
                maxWidths[y] += 4 - maxWidths[y] % 4;
                totalWidth += maxWidths[y];
            }
            bool active = false;
            foreach (string text in lines)
            {
                string stripped = text.Trim();
                string comment = "";
                if (stripped.Contains("//"))
                {
                    comment = stripped.Substring(stripped.IndexOf("//"));
                    stripped = stripped.Substring(0, stripped.IndexOf("//")).Trim();
                    // A bare "//" with no text is dropped rather than copied to the output.
                    if (comment == "//") comment = "";
                }
                if (stripped.StartsWith("#config") || stripped.StartsWith("#setting") || stripped.StartsWith("#tone")) function = true;
                if (!string.IsNullOrEmpty(stripped) && (!stripped.StartsWith("#") || stripped.StartsWith("#define")) && !stripped.StartsWith("{") && !stripped.StartsWith("}"))
                {
                    string paddedLine = "";
                    // Inside #config, #setting or #tone blocks, lines are indented by four spaces
                    // instead of split into columns, and padded only when a comment follows.
                    if (function)
                    {
                        paddedLine = " ".PadRight(4, ' ') + stripped;
                        if (!string.IsNullOrEmpty(comment)) paddedLine = paddedLine.PadRight(maxWidths[0] + maxWidths[1] + maxWidths[2]) ;
                    }
                    else
                    {
                        string[] strPart = stripped.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                        for (int k = 0; k < 4; k++)
                        {
                            // Inside braces, an ordinary first field is indented four spaces. A
                            // label containing ':', or any line outside braces, instead gets the
                            // four spaces after its first field, so labels stay at the left
                            // margin.
                            if (k == 0 && (active && !strPart[k].Contains(":"))) paddedLine += " ".PadRight(4, ' ');
                            if (k < strPart.Length) paddedLine += strPart[k].PadRight(k < maxWidths.Length ? maxWidths[k] : 4);
                            else paddedLine += " ".PadRight(k < maxWidths.Length ? maxWidths[k] : 4);
                            if (k == 0 && (!active || strPart[k].Contains(":"))) paddedLine += " ".PadRight(4, ' ');
                        }
                        if (string.IsNullOrEmpty(comment)) paddedLine = paddedLine.TrimEnd();
                        // Lines with a comment keep their trailing padding so comments line up,
                        // but are capped at the total column width.
                        if (paddedLine.Length > totalWidth) paddedLine = paddedLine.Substring(0, totalWidth);
                    }
                    formattedScript += paddedLine;
                }
                else
                {
                    // Headers, braces and other directives are kept as written plus a trailing
                    // space; #parameter lines are indented four spaces.
                    if (!string.IsNullOrEmpty(stripped)) formattedScript += (stripped.StartsWith("#parameter") ? " ".PadRight(4, ' ') : "") + stripped + " ";
                }
                if (stripped == "{") active = true;
                if (stripped == "}") { active = false; function = false; }
                formattedScript += comment.Trim() + Environment.NewLine;
            }
            return formattedScript;
        }

        internal void ScrollToFunction(string FunctionTitle)
        {
            // Regex.Escape makes the quoted title match literally. Only the first occurrence is
            // selected and scrolled into view.
            Regex regex = new Regex(Regex.Escape("\"" + FunctionTitle + "\""));
            Match match = regex.Match(fctbFunctions.Text);
            if (match.Success)
            {
                fctbFunctions.SelectionStart = match.Index;
                fctbFunctions.SelectionLength = match.Length;
                fctbFunctions.DoSelectionVisible();
            }
        }

        private void ReplaceText(string newText, bool cleanStart)
        {
            int scrollValue = fctbFunctions.VerticalScroll.Value;
            // Spacing is fixed before padding, and the result always ends in exactly one newline,
            // added after trimming.
            newText = AddPadding(FixVerticalSpacing(newText)).TrimEnd(Environment.NewLine.ToCharArray()); //Handle initial vertical spacing issues
            newText += Environment.NewLine;
            // A monospaced font is needed for the padded columns to line up.
            fctbFunctions.Font = new Font("Consolas", 10);
            // Setting Text raises TextChanged, which restyles the text and writes it back to the
            // current file.
            fctbFunctions.Text = newText;
            scrollValue = Math.Min(scrollValue, fctbFunctions.VerticalScroll.Maximum);
            if (fctbFunctions.VerticalScroll.Visible) fctbFunctions.VerticalScroll.Value = scrollValue;
            // On first load the undo history is cleared, so undo cannot return to the text shown
            // before loading.
            if (cleanStart) fctbFunctions.ClearUndo();

            fctbFunctions.PerformLayout();
            fctbFunctions.Focus();
        }

        private void HighlightSyntax(TextChangedEventArgs e)
        {
            // Bracket highlighting is narrowed to parentheses on every change, replacing the
            // braces and parentheses set at design time.
            fctbFunctions.LeftBracket = '(';
            fctbFunctions.RightBracket = ')';
            fctbFunctions.LeftBracket2 = '\0';
            fctbFunctions.RightBracket2 = '\0';
            e.ChangedRange.ClearStyle(readOnlyStyle, BlueStyle, ErrorStyle, GrayStyle, FaintBlueStyle, GreenStyle, BrownStyle);
            // Any line containing "?]" gets the translucent red error background.
            e.ChangedRange.SetStyle(ErrorStyle, ".*\\?\\].*\\n");
            e.ChangedRange.SetStyle(GrayStyle, @"\[\S+\]", RegexOptions.Singleline);
            // Brown covers decimal and exponent numbers, hex literals, three-character
            // colon-separated tokens and "v:"/"V:" prefixed words.
            e.ChangedRange.SetStyle(BrownStyle, @"\b\d+[\.]?\d*([eE]\-?\d+)?[lLdDfF]?\b|\b0x[a-fA-F\d]+\b|\S{3}:\S:\S+|\b(v:|V:)\S+\b");
            e.ChangedRange.SetStyle(BrownStyle, @"#define\b|#function\b|#varbase\b|#setting\b|#config\b|#tone\b");
            // The greedy match colors from the first to the last quote on a line.
            e.ChangedRange.SetStyle(StringStyle, @"""(.*)""");
            // Comparison and assignment operators are colored only when surrounded by whitespace.
            e.ChangedRange.SetStyle(BlueStyle, @"\b(if|and|AND|or|OR|then|also|else|always|NV|AL|_OUTPUT|_INPUT|TRUE)\b|#region\b|#endregion\b|\s(==|!=|<|>|<=|>=|LT|GT|LE|GE|:=|\+=|-=|&=|\|=|\^=|\*=|<<=|>>=|:=~)\s");
            e.ChangedRange.SetStyle(FaintBlueStyle, @"(\balso|\s#parameter)\b");
            e.ChangedRange.SetStyle(GreenStyle, @"//.*$", RegexOptions.Multiline);
            // Grays the three-digit suffix just before a closing quote, as in function titles such
            // as "Door .101".
            e.ChangedRange.SetStyle(GrayStyle, ".[0-9]{3}(?=\")");
            e.ChangedRange.ClearFoldingMarkers();
            e.ChangedRange.SetFoldingMarkers("{", "}");
            e.ChangedRange.SetFoldingMarkers(@"/\*", @"\*/");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup for the text box. The bracket characters set here are replaced by
        /// HighlightSyntax on each change, and the "X" text is replaced when InitialiseLogic loads
        /// the script.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Uc_frmMain_logic_editor));
            fctbFunctions = new FastColoredTextBox();
            ((ISupportInitialize)fctbFunctions).BeginInit();
            SuspendLayout();
            //
            // fctbFunctions
            //
            fctbFunctions.AutoCompleteBracketsList = new char[] { '(', ')', '{', '}', '[', ']', '"', '"', '\'', '\'' };
            fctbFunctions.AutoIndent = false;
            fctbFunctions.AutoIndentChars = false;
            fctbFunctions.AutoScrollMinSize = new Size(35, 14);
            fctbFunctions.BackBrush = null;
            fctbFunctions.CharHeight = 14;
            fctbFunctions.CharWidth = 8;
            fctbFunctions.CurrentLineColor = Color.Yellow;
            fctbFunctions.Cursor = Cursors.IBeam;
            fctbFunctions.DelayedTextChangedInterval = 200;
            fctbFunctions.DisabledColor = Color.FromArgb(100, 180, 180, 180);
            fctbFunctions.Dock = DockStyle.Fill;
            fctbFunctions.IsReplaceMode = false;
            fctbFunctions.LeftBracket = '{';
            fctbFunctions.LeftBracket2 = '(';
            fctbFunctions.Location = new Point(0, 0);
            fctbFunctions.Name = "fctbFunctions";
            fctbFunctions.Paddings = new Padding(0);
            fctbFunctions.RightBracket = '}';
            fctbFunctions.RightBracket2 = ')';
            fctbFunctions.SelectionColor = Color.FromArgb(60, 0, 0, 255);
            fctbFunctions.ServiceColors = (ServiceColors)resources.GetObject("fctbFunctions.ServiceColors");
            fctbFunctions.Size = new Size(991, 608);
            fctbFunctions.TabIndex = 0;
            fctbFunctions.Text = "X";
            fctbFunctions.Zoom = 100;
            //
            // Uc_frmMain_logic_editor
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(fctbFunctions);
            Name = "uc_frmMain_logic_editor";
            Size = new Size(991, 608);
            ((ISupportInitialize)fctbFunctions).EndInit();
            ResumeLayout(false);
        }
    }
}
