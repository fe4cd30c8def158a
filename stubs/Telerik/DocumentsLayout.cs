// Stand-in for the Telerik UI for WinForms rich-text layout: lays a RadDocument out in pages of drawing steps,
// which the editor, printing and the PDF export replay on their own surfaces.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.WinForms.Documents.Layout;

namespace Telerik.WinForms.Documents.Model
{
    internal interface IDocumentPainter
    {
        void Text(string text, string family, float size, float x, float y);
        void Image(ImageInline image, RectangleF bounds);
        void Fill(System.Drawing.Color color, RectangleF bounds);
        void Line(System.Drawing.Color color, float width, float x1, float y1, float x2, float y2);
    }

    internal class DocumentPage
    {
        public SizeF Size;
        public readonly List<Action<IDocumentPainter>> Steps = new List<Action<IDocumentPainter>>();
        public void Paint(IDocumentPainter painter) => Steps.ForEach(s => s(painter));
    }

    internal class GdiPainter : IDocumentPainter
    {
        readonly Graphics g;
        public GdiPainter(Graphics g) { this.g = g; }
        public void Text(string text, string family, float size, float x, float y) => g.DrawString(text, DocumentLayout.Font(family, size), Brushes.Black, x, y, DocumentLayout.Format);
        public void Image(ImageInline image, RectangleF bounds) => g.DrawImage(image.Image, bounds);
        public void Fill(System.Drawing.Color color, RectangleF bounds) { using (var b = new SolidBrush(color)) g.FillRectangle(b, bounds); }
        public void Line(System.Drawing.Color color, float width, float x1, float y1, float x2, float y2) { using (var p = new Pen(color, width)) g.DrawLine(p, x1, y1, x2, y2); }
    }

    internal static class DocumentLayout
    {
        internal static readonly StringFormat Format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap };
        static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
        static readonly Dictionary<(string, float), Font> fonts = new Dictionary<(string, float), Font>();
        const float DefaultLineHeight = 14.67f * 1.2f;

        internal static Font Font(string family, float size)
        {
            if (!fonts.TryGetValue((family, size), out Font font)) fonts[(family, size)] = font = new Font(family, size, GraphicsUnit.World);
            return font;
        }

        class Piece { public string Text; public Span Span; public ImageInline Image; public float Width, Height; }
        class Line { public readonly List<Piece> Pieces = new List<Piece>(); public float Width, Height; }

        static List<Line> Lines(Paragraph p, float width)
        {
            var lines = new List<Line> { new Line() };
            void Add(Piece piece)
            {
                Line line = lines.Last();
                if (line.Pieces.Count > 0 && line.Width + piece.Width > width) lines.Add(line = new Line());
                line.Pieces.Add(piece);
                line.Width += piece.Width;
                line.Height = Math.Max(line.Height, piece.Height);
            }
            foreach (Inline inline in p.Inlines)
            {
                if (inline is Break) lines.Add(new Line());
                else if (inline is ImageInline image) Add(new Piece { Image = image, Width = (float)image.Size.Width, Height = (float)image.Size.Height });
                else if (inline is Span span)
                {
                    string[] parts = span.Text.Replace("\r\n", "\n").Split('\n');
                    Font font = Font(span.FontFamily.Source, (float)span.FontSize);
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i > 0) lines.Add(new Line());
                        foreach (Match m in Regex.Matches(parts[i], @"\s*\S+\s*|\s+"))
                        {
                            lock (measure)
                                Add(new Piece { Text = m.Value, Span = span, Width = measure.MeasureString(m.Value, font, PointF.Empty, Format).Width, Height = (float)(span.FontSize * 1.2 * p.LineSpacing) });
                        }
                    }
                }
            }
            lines.ForEach(l => { if (l.Height == 0) l.Height = (float)(DefaultLineHeight * p.LineSpacing); });
            return lines;
        }

        static void Emit(DocumentPage page, Line line, float x, float y, float width, RadTextAlignment alignment)
        {
            // Justify is placed like Left here, whereas the library spreads justified lines across
            // the full width.
            float px = x + (alignment == RadTextAlignment.Center ? (width - line.Width) / 2 : alignment == RadTextAlignment.Right ? width - line.Width : 0);
            for (int i = 0; i < line.Pieces.Count; i++)
            {
                Piece piece = line.Pieces[i];
                float top = y + line.Height - piece.Height, left = px;
                px += piece.Width;
                if (piece.Image != null) page.Steps.Add(d => d.Image(piece.Image, new RectangleF(left, top, piece.Width, piece.Height)));
                else
                {
                    string text = piece.Text;
                    for (; i + 1 < line.Pieces.Count && line.Pieces[i + 1].Span == piece.Span; i++)
                    {
                        text += line.Pieces[i + 1].Text;
                        px += line.Pieces[i + 1].Width;
                    }
                    page.Steps.Add(d => d.Text(text, piece.Span.FontFamily.Source, (float)piece.Span.FontSize, left, top));
                }
            }
        }

        class Flow
        {
            public readonly List<DocumentPage> Pages = new List<DocumentPage>();
            public DocumentPage Page;
            public float Y, Top, Bottom, Left, Width;
            Section section;
            public void NewPage(Section s)
            {
                section = s;
                SizeF size = s.OrientedSize;
                Pages.Add(Page = new DocumentPage { Size = size });
                Top = Y = s.PageMargin.Top;
                Bottom = size.Height - s.PageMargin.Bottom;
                Left = s.PageMargin.Left;
                Width = size.Width - s.PageMargin.Left - s.PageMargin.Right;
            }
            public void Need(float height) { if (Y + height > Bottom && Y > Top) NewPage(section); }
        }

        internal static List<DocumentPage> Pages(RadDocument document)
        {
            var flow = new Flow();
            foreach (Section section in document.Sections)
            {
                flow.NewPage(section);
                foreach (Block block in section.Blocks)
                {
                    float top = flow.Y;
                    if (block is Paragraph p)
                    {
                        foreach (Line line in Lines(p, flow.Width))
                        {
                            flow.Need(line.Height);
                            Emit(flow.Page, line, flow.Left, flow.Y, flow.Width, p.TextAlignment);
                            flow.Y += line.Height;
                        }
                    }
                    else if (block is Table t) LayoutTable(t, flow);
                    block.FirstLayoutBox = new LayoutBox(new RectangleF(flow.Left, top, flow.Width, flow.Y - top));
                }
            }
            return flow.Pages;
        }

        static void LayoutTable(Table table, Flow flow)
        {
            var places = table.Places();
            if (places.Count == 0) return;
            float[] widths = table.ColumnWidths(flow.Width);
            float x0 = flow.Left + (flow.Width - widths.Sum()) / 2;
            Layout.Padding pad = table.CellPadding;

            var cells = places.Select(pl =>
            {
                float w = widths.Skip(pl.Column).Take(pl.Cell.ColumnSpan).Sum();
                // Only paragraphs in a cell are laid out, so a table nested in a cell is not
                // drawn, although the library lays nested tables out.
                var blocks = pl.Cell.Blocks.OfType<Paragraph>().Select(b => (Paragraph: b, Lines: Lines(b, w - pad.Left - pad.Right))).ToList();
                return new { pl.Cell, pl.Row, pl.Column, Width = w, Blocks = blocks, Height = blocks.Sum(b => b.Lines.Sum(l => l.Height)) + pad.Top + pad.Bottom, Span = Math.Min(pl.Cell.RowSpan, table.Rows.Count - pl.Row) };
            }).ToList();

            float[] heights = new float[table.Rows.Count];
            foreach (var c in cells.Where(c => c.Span == 1)) heights[c.Row] = Math.Max(heights[c.Row], c.Height);
            foreach (var c in cells.Where(c => c.Span > 1))
            {
                float spanned = heights.Skip(c.Row).Take(c.Span).Sum();
                if (c.Height > spanned) heights[c.Row + c.Span - 1] += c.Height - spanned;
            }

            var rowPage = new DocumentPage[heights.Length];
            var rowY = new float[heights.Length];
            for (int r = 0; r < heights.Length; r++)
            {
                flow.Need(heights[r]);
                rowPage[r] = flow.Page;
                rowY[r] = flow.Y;
                flow.Y += heights[r];
            }

            foreach (var c in cells)
            {
                DocumentPage page = rowPage[c.Row];
                float x = x0 + widths.Take(c.Column).Sum(), y = rowY[c.Row];
                float h = Enumerable.Range(c.Row, c.Span).Where(r => rowPage[r] == page).Sum(r => heights[r]);
                var box = new RectangleF(x, y, c.Width, h);
                if (c.Cell.Background.Value.A > 0) page.Steps.Add(d => d.Fill(c.Cell.Background.Value, box));
                float ly = y + pad.Top + (c.Cell.VerticalAlignment == RadVerticalAlignment.Center ? (h - c.Height) / 2 : 0);
                foreach (var b in c.Blocks)
                    foreach (Line line in b.Lines)
                    {
                        Emit(page, line, x + pad.Left, ly, c.Width - pad.Left - pad.Right, b.Paragraph.AlignmentIn(c.Cell));
                        ly += line.Height;
                    }
                Border bottom = c.Cell.Borders?.Bottom;
                if (bottom?.Style == BorderStyle.Single) page.Steps.Add(d => d.Line(bottom.Color.Value, bottom.Thickness, box.Left, box.Bottom, box.Right, box.Bottom));
            }
        }
    }
}
