// Stand-in for Telerik UI for WinForms RadRichTextEditor (Telerik.WinControls.RichTextEditor.UI and the editor control):
// a read-only view that draws the document's pages.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinForms.Documents.Model;

namespace Telerik.WinControls.RichTextEditor.UI
{
    /// <summary>
    /// Draws the document's pages one below another on a grey scrolling surface, scaled by
    /// ScaleFactor. The pages are laid out again on the next paint after the document, the scale or
    /// a table column width changes.
    /// </summary>
    public record struct Size(double Width, double Height);

    public struct Color
    {
        internal System.Drawing.Color Value;
        public static Color FromRgb(byte r, byte g, byte b) => System.Drawing.Color.FromArgb(r, g, b);
        public static implicit operator Color(System.Drawing.Color c) => new Color { Value = c };
    }

    public class FontFamily
    {
        public FontFamily(string source) { Source = source; }
        public string Source { get; }
    }

    public class Caret
    {
        public int Width { get; set; }
    }

    public class DocumentWebLayoutPresenter
    {
        public Caret Caret { get; } = new Caret();
    }
}

namespace Telerik.WinControls.UI
{
    public class RichTextEditorElement
    {
        public object ActiveEditorPresenter { get; internal set; }
    }

    public class RadRichTextEditor : RadControl
    {
        const int Gap = 10;
        RadDocument document = new RadDocument();
        SizeF scaleFactor = new SizeF(1, 1);
        System.Collections.Generic.List<DocumentPage> pages;

        public RadRichTextEditor()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.AppWorkspace;
        }

        public RadDocument Document { get => document; set { document = value; Relayout(); } }
        public SizeF ScaleFactor { get => scaleFactor; set { scaleFactor = new SizeF(Math.Max(0.2f, value.Width), Math.Max(0.2f, value.Height)); Relayout(); } }
        public RichTextEditorElement RichTextBoxElement { get; } = new RichTextEditorElement();
        /// <summary>
        /// IsReadOnly has no effect here because this view never edits; in Telerik it blocks
        /// editing.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public bool IsContextMenuEnabled { get; set; }
        public bool IsSelectionMiniToolBarEnabled { get; set; }
        public bool ShowItemToolTips { get; set; }
        public bool DocumentInheritsDefaultStyleSettings { get; set; }
        public bool Focusable { get; set; }

        public void ChangeTableGridColumnWidth(Table table, int columnIndex, TableWidthUnit width)
        {
            table.Grid.Columns[columnIndex].Width = (float)width.Value;
            Relayout();
        }

        public void PrintPreview(RadPrintDocument document)
        {
            document.AssociatedObject = this;
            using (var dialog = new RadPrintPreviewDialog(document)) dialog.ShowDialog();
        }

        public PrintSettingsDialog GetSettingsDialog(RadPrintDocument document) => new PrintSettingsDialog(document);

        void Relayout()
        {
            pages = null;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (pages == null)
            {
                pages = DocumentLayout.Pages(document);
                AutoScrollMinSize = new System.Drawing.Size((int)((pages.Select(p => p.Size.Width).DefaultIfEmpty().Max() + 2 * Gap) * scaleFactor.Width), (int)(pages.Sum(p => p.Size.Height + Gap) * scaleFactor.Height + Gap));
            }
            Graphics g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            g.ScaleTransform(scaleFactor.Width, scaleFactor.Height);
            float y = Gap;
            foreach (DocumentPage page in pages)
            {
                g.FillRectangle(Brushes.White, Gap, y, page.Size.Width, page.Size.Height);
                var state = g.Save();
                g.TranslateTransform(Gap, y);
                page.Paint(new GdiPainter(g));
                g.Restore(state);
                y += page.Size.Height + Gap;
            }
        }
    }
}
