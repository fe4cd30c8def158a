/*
 * Hosts a FastColoredTextBox for editing custom-settings text, which is filled by
 * initCustomSettings and read back with getCustomSettingsText. Each text change restyles only the
 * changed range with regex highlighting and rebuilds brace and block-comment folding. Once loading
 * is over, each change also tells the parent form through SetCaption(true, null).
 */
using FastColoredTextBoxNS;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class uc_CustomSettings2 : UserControl
    {
        private frmMain parentForm;

        /// <summary>
        /// Used when no text is given: empty #setting and #config blocks with CRLF line breaks.
        /// </summary>
        private string defaultCustomSettings = "#setting\r\n{\r\n  \r\n}\r\n\r\n#config\r\n{\r\n  \r\n}\r\n";

        TextStyle BlueStyle = new TextStyle(Brushes.Blue, null, FontStyle.Regular);
        TextStyle GrayStyle = new TextStyle(Brushes.Gray, null, FontStyle.Regular);
        TextStyle FaintBlueStyle = new TextStyle(Brushes.CornflowerBlue, null, FontStyle.Regular);
        TextStyle GreenStyle = new TextStyle(Brushes.Green, null, FontStyle.Regular);
        TextStyle BrownStyle = new TextStyle(Brushes.Brown, null, FontStyle.Regular);
        TextStyle StringStyle = new TextStyle(Brushes.Purple, null, FontStyle.Regular);
        ReadOnlyStyle readOnlyStyle = new ReadOnlyStyle();
        MarkerStyle ErrorStyle = new MarkerStyle(new SolidBrush(Color.FromArgb(60, Color.Red)));
        MarkerStyle SameWordsStyle = new MarkerStyle(new SolidBrush(Color.FromArgb(40, Color.Gray)));

        /// <summary>
        /// Starts true so that no change counts as an edit until the first initCustomSettings call
        /// finishes.
        /// </summary>
        bool bLoading = true;

        public uc_CustomSettings2()
        {
            InitializeComponent();
        }

        internal void initCustomSettings(frmMain parentForm, string initialStringValue)
        {
            // Setting Text fires TextChanged, so the flag is raised first to keep the load from
            // marking the parent form changed.
            bLoading = true;
            this.parentForm = parentForm;
            fctbSettings.Text = initialStringValue ?? defaultCustomSettings;
            // Selecting everything makes DoAutoIndent cover the whole text; the caret is then put
            // back at the start.
            fctbSettings.SelectAll();
            fctbSettings.TabLength = 2;
            fctbSettings.DoAutoIndent();  //highlights syntax
            fctbSettings.Selection.End = new Place(0, 0);
            bLoading = false;
        }

        internal string getCustomSettingsText()
        {
            return fctbSettings.Text;
        }

        private void fctbSettings_TextChanged(object sender, TextChangedEventArgs e)
        {
            //clear style of changed range
            e.ChangedRange.ClearStyle(readOnlyStyle, BlueStyle, ErrorStyle, GrayStyle, FaintBlueStyle, GreenStyle, BrownStyle);

            //comment highlighting
            e.ChangedRange.SetStyle(GreenStyle, @"//.*$", RegexOptions.Multiline);
            // Without Multiline the pattern needs a trailing newline, so a final line containing
            // "?]" with no line break after it is not marked.
            e.ChangedRange.SetStyle(ErrorStyle, @".*\?\].*\n");

            //custom setting highlighting
            e.ChangedRange.SetStyle(GrayStyle, @"\[\S+\]", RegexOptions.Singleline); // [insert replacable text]
            e.ChangedRange.SetStyle(BrownStyle, @"\b\d+[\.]?\d*([eE]\-?\d+)?[lLdDfF]?\b|\b0x[a-f_A-F\d]+\b|\S{3}:\S:\S+|\b(v:|V:)\S+\b"); //numbers, hex numbers, ch:u:[number], msc:p:avProg, v:chNum
            e.ChangedRange.SetStyle(BrownStyle, @"#(config|setting)\b"); //custom setting headers
            e.ChangedRange.SetStyle(StringStyle, "\"(.*)\"");// "strings"
            e.ChangedRange.SetStyle(BlueStyle, @"\b(if|and|then|also|else|always|NV|AL|_OUTPUT|_INPUT|TRUE)\b|#region\b|#endregion\b|\s(==|!=|<|>|<=|>=|LT|GT|LE|GE|:=|\+=|-=|&=|\|=|\^=|\*=|<<=|>>=|:=~)\s");//custom setting keywords
            e.ChangedRange.SetStyle(FaintBlueStyle, @"(\balso|\s#parameter)\b");//custom setting keywords

            e.ChangedRange.ClearFoldingMarkers();
            e.ChangedRange.SetFoldingMarkers("{", "}");
            e.ChangedRange.SetFoldingMarkers(@"/\*", @"\*/");

            // parentForm stays null until initCustomSettings runs, so any earlier change is
            // ignored.
            if (parentForm != null && !bLoading)
                parentForm.SetCaption(true, null);
        }
    }
}
