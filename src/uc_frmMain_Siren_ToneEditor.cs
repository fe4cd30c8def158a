/*
 * Edits a siren file's custom tone script in a syntax-highlighted box and reads tone blocks back
 * out of that text. InitToneEditor loads the text and links the parent form, whose built-in tone
 * definitions GetToneList and GetCustomToneString consult. Each edit re-highlights the changed
 * range and, once loading is over, calls the parent's SetCaption. GetToneList merges built-in
 * tones, script tones and WAV titles into one list. GetCustomToneString returns the script with
 * custom tone titles renamed so that none repeats a built-in or earlier title.
 */
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using static RenveLix.Serialise;
using static RenveLix.patternParse;

namespace RenveLix
{
    public partial class uc_frmMain_Siren_ToneEditor : UserControl
    {
        private frmMain parentForm;
        private readonly TextStyle BlueStyle = new TextStyle(Brushes.Blue, null, FontStyle.Regular);
        private readonly TextStyle GrayStyle = new TextStyle(Brushes.Gray, null, FontStyle.Regular);
        private readonly TextStyle FaintBlueStyle = new TextStyle(Brushes.CornflowerBlue, null, FontStyle.Regular);
        private readonly TextStyle GreenStyle = new TextStyle(Brushes.Green, null, FontStyle.Regular);
        private readonly TextStyle BrownStyle = new TextStyle(Brushes.Brown, null, FontStyle.Regular);
        private readonly TextStyle StringStyle = new TextStyle(Brushes.Purple, null, FontStyle.Regular);
        private readonly ReadOnlyStyle readOnlyStyle = new ReadOnlyStyle();
        private readonly MarkerStyle ErrorStyle = new MarkerStyle(new SolidBrush(Color.FromArgb(60, Color.Red)));
        /// <summary>
        /// Matches each block from a line starting with #tone up to the first closing brace, since
        /// the match is lazy; a block with nested braces is cut at its first }.
        /// </summary>
        private readonly Regex toneNameRegEx = new Regex(@"^#tone[\s\S]*?}", RegexOptions.Multiline);

        /// <summary>
        /// True while text is set in code, so that TextChanged does not call SetCaption; it starts
        /// true and stays so until InitToneEditor finishes.
        /// </summary>
        private bool bLoading = true;

        public uc_frmMain_Siren_ToneEditor()
        {
            InitializeComponent();
        }
        private void Uc_frmMain_Siren_ToneEditor_Load(object sender, EventArgs e)
        {
            this.Dock = DockStyle.Fill;
        }

        internal void InitToneEditor(frmMain parentForm, SirenFileType currentFile)
        {
            bLoading = true;
            this.parentForm = parentForm;
            fctbTones.ReadOnly = parentForm.IsReadOnlyMode;
            fctbTones.Text = currentFile.customTones;
            // Selecting everything lets DoAutoIndent reindent the whole loaded text before the
            // caret is put back at the start.
            fctbTones.SelectAll();
            fctbTones.DoAutoIndent();
            fctbTones.Selection.End = new Place(0, 0);// scroll to top
            bLoading = false;
        }

        internal void SetReadOnly(bool Enable)
        {
            fctbTones.ReadOnly = Enable;
            fctbTones.BackColor = Enable ? Color.LightGray : Color.White;
        }

        internal List<RadListDataItem> GetToneList(SirenFileType.SirenToneConfig toneRow, bool ChAchanging, string[] WAVFileTitles)
        {
            var tones = new List<RadListDataItem>();
            var wavTones = WAVFileTitles.Select(Title => new RadListDataItem(Title, null) { ForeColor = Color.Blue });

            if ((frmMain.UserAuth & frmMain.UA_ENG) != 0)
            {
                tones.Add(new RadListDataItem("Load WAV...", null));
            }

            // With WAV data present, the list holds only the optional Load WAV entry, the built-in
            // "-" item and the WAV titles; no script tones are offered.
            if (toneRow.HasWAVData(!ChAchanging))
            {
                tones.Add(parentForm.patterns.RetrieveToneDefinitionList().Find(tone => tone.Text == "-"));
                tones.AddRange(wavTones);
                return tones;
            }

            List<ToneDefinition> definedTones = new List<ToneDefinition>();
            // the following is called on load to allow the selectedIndex to be assigned
            foreach (Match match in toneNameRegEx.Matches(fctbTones.Text))
            {
                ToneDefinition tone = new ToneDefinition(match.ToString());
                if (tone.isValid())
                    definedTones.Add(tone);
            }

            // prioritise known tone definitions
            tones.AddRange(parentForm.patterns.RetrieveToneDefinitionList());

            foreach (ToneDefinition tone in definedTones)
            {
                RadListDataItem newItem = new RadListDataItem(tone.Title, tone);

                // Compared by text against everything already in the list, so a script tone named
                // like a built-in tone or like an earlier script tone is dropped.
                bool bFound = false;
                foreach (var existingItem in tones)
                {
                    if (newItem.Text == existingItem.Text)
                    {
                        bFound = true;
                        break;
                    }
                }

                if (!bFound)
                {
                    newItem.ForeColor = Color.Blue;     // only in this tone list
                    tones.Add(newItem);
                }
            }

            tones.AddRange(wavTones);
            return tones;
        }

        internal ToneDefinition GetToneDefinition(string Title)
        {
            // The title is escaped and quoted, so Wail matches a line starting #tone "Wail"
            // through the first }; the doubled }} is a literal brace in the interpolated string,
            // and a null title becomes empty.
            Regex toneNameRegEx = new Regex($"^#tone \"{Regex.Escape(Title ?? "")}\"[\\s\\S]*?}}", RegexOptions.Multiline);

            Match match = toneNameRegEx.Match(fctbTones.Text);
            return new ToneDefinition(match.ToString());
        }

        private void FctbTones_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Styles are cleared and reapplied only on the changed range, and folding markers are
            // rebuilt there, so each edit rehighlights just what changed.
            e.ChangedRange.ClearStyle(new Style[] { readOnlyStyle, BlueStyle, ErrorStyle, GrayStyle, FaintBlueStyle, GreenStyle, BrownStyle });

            e.ChangedRange.SetStyle(GreenStyle, @"//.*$", RegexOptions.Multiline);
            // Any line containing ?] is marked as an error; the pattern needs that line's trailing
            // newline.
            e.ChangedRange.SetStyle(ErrorStyle, @".*\?\].*\n");   // errors
            e.ChangedRange.SetStyle(GrayStyle, @"\[\S+\]", RegexOptions.IgnoreCase);                            // value names
            // Numbers such as 12, 1.5e-3 or 0x1F, colon-separated tokens like abc:d:e, and words
            // starting v: or V: all get the number colour.
            e.ChangedRange.SetStyle(BrownStyle, @"\b\d+[\.]?\d*([eE]\-?\d+)?[lLdDfF]?\b|\b0x[a-f_A-F\d]+\b|\S{3}:\S:\S+|\b(v:|V:)\S+\b");
            e.ChangedRange.SetStyle(BrownStyle, @"#tone\b");

            e.ChangedRange.SetStyle(StringStyle, "\"(.*)\"");   // tone names

            // Bold; if..else params; operators and spaces around
            e.ChangedRange.SetStyle(BlueStyle, @"\b(if|and|then|also|else|always|NV|AL|_OUTPUT|_INPUT|TRUE)\b|#region\b|#endregion\b|\s(==|!=|<|>|<=|>=|LT|GT|LE|GE|:=|\+=|-=|&=|\|=|\^=|\*=|<<=|>>=|:=~)\s");
            e.ChangedRange.SetStyle(FaintBlueStyle, @"(\balso|\s#parameter)\b");

            e.ChangedRange.ClearFoldingMarkers();
            e.ChangedRange.SetFoldingMarkers("{", "}");
            e.ChangedRange.SetFoldingMarkers(@"/\*", @"\*/");

            // Skipped until a parent is linked and loading is over, so only user edits report a
            // change.
            if (parentForm != null && !bLoading)
                parentForm.SetCaption(true, null);
        }

        internal string GetCustomToneString()
        {
            string original = fctbTones.Text.Trim();

            List<string> usedNames = new List<string>();

            foreach (ToneDefinition tone in parentForm.patterns.toneDefinitions)
                usedNames.Add(tone.Title);

            // Each match is the whitespace and opening quote after #tone plus the title up to its
            // closing quote; for #tone "Wail" that is a space, a quote and Wail.
            string result = new Regex(@"(?<=#tone)\s+""[\s\S]*?(?="")").Replace(original, delegate (Match match)
            {
                string Title = match.Value.Trim().Substring(1);

                // A clashing title gets a numeric suffix: Wail becomes Wail.1, or Wail.2 if Wail.1
                // is taken. Yelp.x, whose second part is not numeric, becomes Yelp.x.1. Everything
                // from a second dot on is dropped.
                if (usedNames.Contains(Title))
                {
                    List<string> splitTitle = Title.Split('.').ToList();

                    if (splitTitle.Count == 1)
                        splitTitle.Add("1");

                    if (!NumericHelper.IsNumeric(splitTitle[1]))
                    {
                        splitTitle[0] = Title;
                        splitTitle[1] = "1";
                    }

                    string TestString = splitTitle[0] + "." + splitTitle[1];

                    while (usedNames.Contains(TestString))
                    {
                        splitTitle[1] = (NumericHelper.Val(splitTitle[1]) + 1).ToString();
                        TestString = splitTitle[0] + "." + splitTitle[1];
                    }

                    // Every chosen name, renamed or not, joins usedNames so that later duplicates
                    // in the text are renamed too; a renamed match has its leading whitespace
                    // reduced to one space.
                    usedNames.Add(TestString);
                    return " \"" + TestString;
                }
                else
                {
                    usedNames.Add(Title);
                    return match.Value;
                }
            });

            // Only the returned string holds the new titles; the editor text is left unchanged.
            return result;
        }

        /// <summary>
        /// Designer setup: one FastColoredTextBox fills the control and auto-completes brackets and
        /// quotes, and its TextChanged is wired to the highlighter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc_frmMain_Siren_ToneEditor));
            this.fctbTones = new FastColoredTextBoxNS.FastColoredTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.fctbTones)).BeginInit();
            this.SuspendLayout();
            // 
            // fctbTones
            // 
            this.fctbTones.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fctbTones.AutoIndentChars = false;
            this.fctbTones.AutoScrollMinSize = new System.Drawing.Size(27, 14);
            this.fctbTones.BackBrush = null;
            this.fctbTones.CharHeight = 14;
            this.fctbTones.CharWidth = 8;
            this.fctbTones.CurrentLineColor = System.Drawing.Color.Yellow;
            this.fctbTones.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctbTones.DelayedTextChangedInterval = 200;
            this.fctbTones.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.fctbTones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctbTones.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.fctbTones.IsReplaceMode = false;
            this.fctbTones.LeftBracket = '{';
            this.fctbTones.LeftBracket2 = '(';
            this.fctbTones.Location = new System.Drawing.Point(0, 0);
            this.fctbTones.Name = "fctbTones";
            this.fctbTones.Paddings = new System.Windows.Forms.Padding(0);
            this.fctbTones.RightBracket = '}';
            this.fctbTones.RightBracket2 = ')';
            this.fctbTones.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.fctbTones.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("fctbTones.ServiceColors")));
            this.fctbTones.Size = new System.Drawing.Size(648, 358);
            this.fctbTones.TabIndex = 1;
            this.fctbTones.Zoom = 100;
            this.fctbTones.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.FctbTones_TextChanged);
            // 
            // uc_frmMain_Siren_ToneEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fctbTones);
            this.Name = "uc_frmMain_Siren_ToneEditor";
            this.Size = new System.Drawing.Size(648, 358);
            this.Load += new System.EventHandler(this.Uc_frmMain_Siren_ToneEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fctbTones)).EndInit();
            this.ResumeLayout(false);

        }

        #region Initialisation
        private IContainer components = null;
        private FastColoredTextBox fctbTones;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
