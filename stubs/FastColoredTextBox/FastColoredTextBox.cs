// Stand-in for FastColoredTextBox and its AutocompleteMenu (namespace FastColoredTextBoxNS), written
// from how RenveLix calls them: a RichTextBox with a line-number gutter. Text and positions use
// "\r\n" line breaks; styles are kept per character (the style registered first wins) and drawn as
// RichTextBox colours. Code folding is not drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public struct Place
    {
        public int iChar, iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }
    }

    public abstract class Style
    {
        internal Brush Fore, Back;
        internal FontStyle FontStyle;
        internal bool ReadOnly;
    }

    public class TextStyle : Style
    {
        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            Fore = foreBrush;
            Back = backgroundBrush;
            FontStyle = fontStyle;
        }
    }

    public class MarkerStyle : Style
    {
        public MarkerStyle(Brush backgroundBrush)
        {
            Back = backgroundBrush;
        }
    }

    public class ReadOnlyStyle : Style
    {
        public ReadOnlyStyle()
        {
            ReadOnly = true;
        }
    }

    public class ServiceColors { }

    public class TextSource
    {
        public FastColoredTextBox CurrentTB;
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }

        public Range ChangedRange { get; }
    }

    public class PaintLineEventArgs : PaintEventArgs
    {
        public PaintLineEventArgs(int iLine, Rectangle rect, Graphics gr, Rectangle clipRect) : base(gr, clipRect)
        {
            LineIndex = iLine;
            LineRect = rect;
        }

        public int LineIndex { get; }
        public Rectangle LineRect { get; }
    }

    public class Range
    {
        private readonly FastColoredTextBox tb;
        private readonly bool isSelection;
        internal int from, to;

        internal Range(FastColoredTextBox tb, int from, int to, bool isSelection)
        {
            this.tb = tb;
            this.from = from;
            this.to = to;
            this.isSelection = isSelection;
        }

        public Place End
        {
            set
            {
                to = tb.IndexOf(value);
                if (isSelection) tb.rtb.Select(Math.Min(from, to), Math.Abs(to - from));
            }
        }

        public void SetStyle(Style style, string regexPattern) => SetStyle(style, regexPattern, RegexOptions.None);

        public void SetStyle(Style style, string regexPattern, RegexOptions options)
        {
            foreach (Match m in new Regex(regexPattern, options).Matches(tb.text.Substring(from, to - from)))
                tb.Mark(style, from + m.Index, from + m.Index + m.Length);
        }

        public void ClearStyle(params Style[] styles)
        {
            int bits = 0;
            foreach (Style s in styles) if (tb.styles.Contains(s)) bits |= 1 << tb.styles.IndexOf(s);
            for (int i = from; i < to; i++) tb.masks[i] &= ~bits;
        }

        public void ClearFoldingMarkers() { }

        public void SetFoldingMarkers(string startFoldingPattern, string finishFoldingPattern) { }
    }

    public class FastColoredTextBox : UserControl, ISupportInitialize
    {
        internal readonly RichTextBox rtb = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, WordWrap = false, HideSelection = false, DetectUrls = false, AcceptsTab = true };
        private readonly Panel gutter = new Panel { Dock = DockStyle.Left, Width = 40 };
        internal readonly List<Style> styles = new List<Style>();
        internal readonly List<int> masks = new List<int>();
        internal string text = "";
        private bool rendering, showLineNumbers = true;
        private int selStart, selLength;
        private static readonly bool Mono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// This stub only stores these public fields. In FastColoredTextBox they take effect:
        /// AutoIndent indents new lines as they are typed, AutoCompleteBracketsList closes
        /// brackets, and Zoom scales the text.
        /// </summary>
        public char[] AutoCompleteBracketsList;
        public bool AutoIndent, AutoIndentChars, IsReplaceMode;
        public Brush BackBrush;
        public int CharHeight, CharWidth, DelayedTextChangedInterval, Zoom = 100, TabLength = 4;
        public Color CurrentLineColor, DisabledColor, SelectionColor;
        public char LeftBracket, RightBracket, LeftBracket2, RightBracket2;
        public Padding Paddings;
        public ServiceColors ServiceColors;
        public TextSource TextSource { get; } = new TextSource();

        public new event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler<PaintLineEventArgs> PaintLine;

        public FastColoredTextBox()
        {
            Controls.Add(rtb);
            Controls.Add(gutter);
            BackColor = Color.White;
            rtb.TextChanged += Rtb_TextChanged;
            // SelectionChanged tells only of a change from the selection the box had when its handle was made
            // (RichTextBox under Mono raises it also while the handle is made and on every caret scroll).
            rtb.HandleCreated += (s, e) => { selStart = rtb.SelectionStart; selLength = rtb.SelectionLength; };
            rtb.SelectionChanged += (s, e) =>
            {
                if (rendering || !rtb.IsHandleCreated || (rtb.SelectionStart == selStart && rtb.SelectionLength == selLength)) return;
                selStart = rtb.SelectionStart;
                selLength = rtb.SelectionLength;
                SelectionChanged?.Invoke(this, e);
            };
            rtb.KeyDown += (s, e) => OnKeyDown(e);
            rtb.LostFocus += (s, e) => OnLostFocus(e);
            rtb.VScroll += (s, e) => gutter.Invalidate();
            rtb.Resize += (s, e) => gutter.Invalidate();
            gutter.Paint += Gutter_Paint;
        }

        public override string Text
        {
            get => text.Replace("\n", "\r\n");
            set
            {
                rtb.Text = (value ?? "").Replace("\r\n", "\n");
                // A new text drops every colour of the RichTextBox, also on the lines that stay as they were.
                Render(0, text.Length);
            }
        }

        public bool ReadOnly
        {
            get => rtb.ReadOnly;
            set => rtb.ReadOnly = value;
        }

        public bool ShowLineNumbers
        {
            get => showLineNumbers;
            set => gutter.Visible = showLineNumbers = value;
        }

        public int LeftIndent => showLineNumbers ? gutter.Width : 0;

        public int LinesCount => text.Count(c => c == '\n') + 1;

        public int SelectionStart
        {
            get => Pos(rtb.SelectionStart);
            set => rtb.SelectionStart = Idx(value);
        }

        public int SelectionLength
        {
            get => Pos(rtb.SelectionStart + rtb.SelectionLength) - SelectionStart;
            set => rtb.SelectionLength = Idx(SelectionStart + value) - rtb.SelectionStart;
        }

        public Range Selection => new Range(this, rtb.SelectionStart, rtb.SelectionStart + rtb.SelectionLength, true);

        public int AddStyle(Style style)
        {
            if (!styles.Contains(style)) styles.Add(style);
            return styles.IndexOf(style);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        public new bool Focus() => rtb.Focus();

        public void SelectAll() => rtb.SelectAll();

        public void Clear() => rtb.Clear();

        public void ClearUndo() => rtb.ClearUndo();

        /// <summary>
        /// In this stub BeginUpdate only suspends layout, so TextChanged still fires on each
        /// change. FastColoredTextBox holds its change events back until the matching EndUpdate and
        /// then raises one for the whole updated range.
        /// </summary>
        public void BeginUpdate() => SuspendLayout();

        public void EndUpdate() => ResumeLayout();

        public void DoSelectionVisible() => rtb.ScrollToCaret();

        public void GoEnd()
        {
            rtb.Select(rtb.TextLength, 0);
            rtb.ScrollToCaret();
        }

        public void Navigate(int iLine)
        {
            rtb.Select(rtb.GetFirstCharIndexFromLine(iLine), 0);
            rtb.ScrollToCaret();
            gutter.Invalidate();
        }

        public void AppendText(string text) => rtb.AppendText(text.Replace("\r\n", "\n"));

        public void AppendText(string text, Style style)
        {
            int start = this.text.Length;
            AppendText(text);
            Mark(style, start, this.text.Length);
            Render(start, this.text.Length);
        }

        // Each selected line is indented by TabLength per enclosing { } block.
        public void DoAutoIndent()
        {
            string[] lines = text.Split('\n');
            int first = rtb.GetLineFromCharIndex(rtb.SelectionStart), last = rtb.GetLineFromCharIndex(rtb.SelectionStart + rtb.SelectionLength), depth = 0;
            for (int i = 0; i <= last && i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (i >= first && line.Length > 0) lines[i] = new string(' ', Math.Max(line.StartsWith("}") ? depth - 1 : depth, 0) * TabLength) + lines[i].TrimStart();
                depth += line.Count(c => c == '{') - line.Count(c => c == '}');
            }
            Text = string.Join("\n", lines);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            rtb.BackColor = BackColor;
            Render(0, text.Length);
        }

        internal int IndexOf(Place p)
        {
            int i = 0;
            for (int l = 0; l < p.iLine; l++) i = text.IndexOf('\n', i) + 1;
            return Math.Min(i + p.iChar, text.Length);
        }

        // RichTextBox index to a position in Text, where each line break counts two characters.
        private int Pos(int i) => i + text.Take(i).Count(c => c == '\n');

        private int Idx(int pos)
        {
            int i = 0;
            for (int p = 0; i < text.Length && p < pos; i++) p += text[i] == '\n' ? 2 : 1;
            return i;
        }

        internal void Mark(Style style, int from, int to)
        {
            int bit = 1 << AddStyle(style);
            for (int i = from; i < to; i++) masks[i] |= bit;
        }

        private void Rtb_TextChanged(object sender, EventArgs e)
        {
            if (rendering) return;
            string t = rtb.Text, o = text;
            int p = 0, s = 0, n = Math.Min(t.Length, o.Length);
            while (p < n && t[p] == o[p]) p++;
            while (s < n - p && t[t.Length - 1 - s] == o[o.Length - 1 - s]) s++;
            masks.RemoveRange(p, o.Length - s - p);
            masks.InsertRange(p, new int[t.Length - s - p]);
            text = t;
            // The changed range covers whole lines, each with its line break.
            int end = t.IndexOf('\n', t.Length - s);
            Range changed = new Range(this, p == 0 ? 0 : t.LastIndexOf('\n', p - 1) + 1, end < 0 ? t.Length : end + 1, false);
            TextChanged?.Invoke(this, new TextChangedEventArgs(changed));
            Render(changed.from, changed.to);
            gutter.Invalidate();
        }

        private void Render(int from, int to)
        {
            rendering = true;
            int selStart = rtb.SelectionStart, selLength = rtb.SelectionLength;
            for (int i = from, j; i < to; i = j)
            {
                for (j = i + 1; j < to && masks[j] == masks[i]; j++) { }
                Color? fore = null, back = null;
                FontStyle fontStyle = FontStyle.Regular;
                bool readOnly = false;
                for (int k = 0; k < styles.Count; k++)
                {
                    if ((masks[i] >> k & 1) == 0) continue;
                    fore = fore ?? Col(styles[k].Fore);
                    back = back ?? Col(styles[k].Back);
                    if (fontStyle == FontStyle.Regular) fontStyle = styles[k].FontStyle;
                    readOnly |= styles[k].ReadOnly;
                }
                // Mono's RichTextBox fails on a selection of line breaks alone, which have nothing to colour there.
                if (Mono && text.Substring(i, j - i).Trim('\n').Length == 0) continue;
                rtb.Select(i, j - i);
                rtb.SelectionColor = fore ?? ForeColor;
                rtb.SelectionBackColor = back ?? rtb.BackColor;
                rtb.SelectionFont = fontStyle == FontStyle.Regular ? Font : new Font(Font, fontStyle);
                rtb.SelectionProtected = readOnly;
            }
            rtb.Select(selStart, selLength);
            rendering = false;
        }

        // A translucent brush is blended with the background, as RichTextBox colours are opaque.
        private Color? Col(Brush brush)
        {
            if (!(brush is SolidBrush b)) return null;
            Color c = b.Color, g = rtb.BackColor;
            return Color.FromArgb((c.R * c.A + g.R * (255 - c.A)) / 255, (c.G * c.A + g.G * (255 - c.A)) / 255, (c.B * c.A + g.B * (255 - c.A)) / 255);
        }

        private void Gutter_Paint(object sender, PaintEventArgs e)
        {
            for (int i = rtb.GetLineFromCharIndex(rtb.GetCharIndexFromPosition(Point.Empty)); i < LinesCount; i++)
            {
                int y = rtb.GetPositionFromCharIndex(rtb.GetFirstCharIndexFromLine(i)).Y;
                if (y > gutter.Height) break;
                Rectangle r = new Rectangle(0, y, gutter.Width, Font.Height);
                // This stub raises PaintLine only while the gutter is painted, with the gutter's
                // Graphics and a rectangle as wide as the gutter, so a handler can draw only
                // there. FastColoredTextBox raises it for each visible line with a rectangle that
                // runs from the left indent across the text area.
                PaintLine?.Invoke(this, new PaintLineEventArgs(i, r, e.Graphics, e.ClipRectangle));
                TextRenderer.DrawText(e.Graphics, (i + 1).ToString(), Font, r, Color.Teal, TextFormatFlags.Right);
            }
        }
    }

    public class AutocompleteItem
    {
        public string Text, MenuText, ToolTipTitle, ToolTipText;

        /// <summary>
        /// This stub ignores imageIndex. FastColoredTextBox's AutocompleteItem keeps it as
        /// ImageIndex and shows that image from the menu's ImageList beside the item.
        /// </summary>
        public AutocompleteItem(string text, int imageIndex, string menuText, string toolTipTitle, string toolTipText)
        {
            Text = text;
            MenuText = menuText;
            ToolTipTitle = toolTipTitle;
            ToolTipText = toolTipText;
        }

        public override string ToString() => MenuText;
    }

    public class AutocompleteListView : ListBox
    {
        internal List<AutocompleteItem> all = new List<AutocompleteItem>();

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items) => all = items.ToList();
    }

    // Lists the items starting with the word left of the caret, below the caret, when that word is
    // typed or on Ctrl+Space (both from MinFragmentLength letters; Show(true) also for none); Up/Down
    // choose, Enter (and Tab when allowed) or a double-click inserts, Escape closes.
    public class AutocompleteMenu
    {
        private readonly FastColoredTextBox tb;
        private readonly ToolTip tip = new ToolTip();
        private bool typed;
        public int MinFragmentLength = 2, ToolTipDuration = 3000;
        public bool AlwaysShowTooltip, AllowTabKey;

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            this.tb = tb;
            // In this stub the list is a ListBox placed inside the text box, so it is clipped at
            // the box's edges. In FastColoredTextBox the menu is a drop-down that can extend
            // beyond the box.
            tb.Controls.Add(Items);
            tb.rtb.KeyPress += (s, e) => typed = !char.IsControl(e.KeyChar);
            tb.rtb.KeyDown += Rtb_KeyDown;
            tb.rtb.TextChanged += (s, e) =>
            {
                if (typed || Items.Visible) Show(false);
                typed = false;
            };
            Items.DoubleClick += (s, e) => Insert();
            Items.SelectedIndexChanged += (s, e) => ShowTip();
        }

        public AutocompleteListView Items { get; } = new AutocompleteListView { Visible = false, Size = new Size(220, 120), TabStop = false, IntegralHeight = false };

        public void Show(bool forced)
        {
            string fragment = Fragment();
            Items.Items.Clear();
            if (forced || fragment.Length >= MinFragmentLength) Items.Items.AddRange(Items.all.Where(i => i.Text.StartsWith(fragment, StringComparison.OrdinalIgnoreCase)).ToArray());
            if (Items.Items.Count == 0)
            {
                Hide();
                return;
            }
            Point p = tb.rtb.GetPositionFromCharIndex(tb.rtb.SelectionStart);
            Items.Location = new Point(tb.rtb.Left + p.X, tb.rtb.Top + p.Y + tb.Font.Height);
            Items.Visible = true;
            Items.BringToFront();
            Items.SelectedIndex = 0;
        }

        private string Fragment() => Regex.Match(tb.text.Substring(0, tb.rtb.SelectionStart), @"[\w\.]*\z").Value;

        private void Hide()
        {
            Items.Visible = false;
            tip.Hide(tb);
        }

        private void ShowTip()
        {
            if (!AlwaysShowTooltip || !(Items.SelectedItem is AutocompleteItem i)) return;
            tip.ToolTipTitle = i.ToolTipTitle;
            tip.Show(i.ToolTipText ?? "", tb, Items.Right + 3, Items.Top, ToolTipDuration);
        }

        private void Insert()
        {
            AutocompleteItem item = Items.SelectedItem as AutocompleteItem;
            Hide();
            if (item != null)
            {
                int n = Fragment().Length;
                tb.rtb.Select(tb.rtb.SelectionStart - n, n);
                tb.rtb.SelectedText = item.Text;
            }
            tb.rtb.Focus();
        }

        private void Rtb_KeyDown(object sender, KeyEventArgs e)
        {
            if (!Items.Visible && e.KeyData != (Keys.Control | Keys.Space)) return;
            switch (e.KeyCode)
            {
                case Keys.Space when e.Modifiers == Keys.Control:
                    Show(false);
                    break;
                case Keys.Up:
                case Keys.Down:
                    Items.SelectedIndex = Math.Max(0, Math.Min(Items.Items.Count - 1, Items.SelectedIndex + (e.KeyCode == Keys.Up ? -1 : 1)));
                    break;
                case Keys.Escape:
                    Hide();
                    break;
                case Keys.Tab when AllowTabKey:
                case Keys.Enter:
                    Insert();
                    break;
                default:
                    return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }
    }
}
