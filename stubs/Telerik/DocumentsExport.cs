// Stand-in for the Telerik UI for WinForms rich-text format providers: HTML is written directly, DOCX through
// DocumentFormat.OpenXml and PDF through PDFsharp (the laid-out pages drawn on PDF pages).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Telerik.WinForms.Documents.Layout;
using Telerik.WinForms.Documents.Model;
using W = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Telerik.WinForms.Documents.FormatProviders.Html
{
    public class HtmlFormatProvider
    {
        public void Export(RadDocument document, Stream output)
        {
            var sb = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head><body>\n");
            foreach (Section s in document.Sections)
            {
                sb.Append($"<div style=\"page-break-after:always;padding:{s.PageMargin.Top}px {s.PageMargin.Right}px {s.PageMargin.Bottom}px {s.PageMargin.Left}px\">\n");
                s.Blocks.ForEach(b => Block(sb, b, null));
                sb.Append("</div>\n");
            }
            sb.Append("</body></html>\n");
            byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
            output.Write(bytes, 0, bytes.Length);
        }

        static string Css(System.Drawing.Color c) => $"#{c.R:X2}{c.G:X2}{c.B:X2}";

        static void Block(StringBuilder sb, Block block, TableCell cell)
        {
            if (block is Paragraph p)
            {
                sb.Append($"<p style=\"margin:0;text-align:{p.AlignmentIn(cell).ToString().ToLower()}\">");
                foreach (Inline inline in p.Inlines)
                {
                    if (inline is Span span)
                        sb.Append($"<span style=\"font-family:'{span.FontFamily.Source}';font-size:{span.FontSize}px;white-space:pre-wrap\">{WebUtility.HtmlEncode(span.Text).Replace("\r\n", "<br/>").Replace("\n", "<br/>")}</span>");
                    else if (inline is ImageInline image)
                        sb.Append($"<img src=\"data:image/{image.Extension};base64,{Convert.ToBase64String(image.Data)}\" width=\"{image.Size.Width}\" height=\"{image.Size.Height}\"/>");
                    else if (inline is Break) sb.Append("<br/>");
                }
                sb.Append("</p>\n");
            }
            else if (block is Table table)
            {
                // Column widths, cell padding and the table's own borders are not written into the
                // HTML here, whereas the library's HTML export carries them as styles.
                sb.Append("<table style=\"border-collapse:collapse;margin:0 auto\">\n");
                foreach (TableRow row in table.Rows)
                {
                    sb.Append("<tr>");
                    foreach (TableCell c in row.Cells)
                    {
                        Border bottom = c.Borders?.Bottom;
                        sb.Append($"<td colspan=\"{c.ColumnSpan}\" rowspan=\"{c.RowSpan}\" style=\"padding:0;vertical-align:{(c.VerticalAlignment == RadVerticalAlignment.Center ? "middle" : "top")}"
                            + (c.Background.Value.A > 0 ? ";background:" + Css(c.Background.Value) : "")
                            + (bottom?.Style == BorderStyle.Single ? $";border-bottom:{bottom.Thickness}px solid {Css(bottom.Color.Value)}" : "") + "\">");
                        c.Blocks.ForEach(b => Block(sb, b, c));
                        sb.Append("</td>");
                    }
                    sb.Append("</tr>\n");
                }
                sb.Append("</table>\n");
            }
        }
    }
}

namespace Telerik.WinForms.Documents.FormatProviders.OpenXml.Docx
{
    public class DocxFormatProvider
    {
        const int Twips = 15, Emus = 9525;
        MainDocumentPart main;
        uint pictures;

        public void Export(RadDocument document, Stream output)
        {
            using (var ms = new MemoryStream())
            {
                using (var word = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
                {
                    main = word.AddMainDocumentPart();
                    var body = new W.Body();
                    main.Document = new W.Document(body);
                    for (int i = 0; i < document.Sections.Count; i++)
                    {
                        Section s = document.Sections[i];
                        float width = s.OrientedSize.Width - s.PageMargin.Left - s.PageMargin.Right;
                        s.Blocks.ForEach(b => body.Append(Block(b, null, width)));
                        var properties = new W.SectionProperties(
                            new W.PageSize { Width = (uint)(s.OrientedSize.Width * Twips), Height = (uint)(s.OrientedSize.Height * Twips), Orient = s.PageOrientation == PageOrientation.Rotate90 ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait },
                            new W.PageMargin { Top = s.PageMargin.Top * Twips, Bottom = s.PageMargin.Bottom * Twips, Left = (uint)(s.PageMargin.Left * Twips), Right = (uint)(s.PageMargin.Right * Twips), Header = 0U, Footer = 0U, Gutter = 0U });
                        if (i < document.Sections.Count - 1) body.Append(new W.Paragraph(new W.ParagraphProperties(properties)));
                        else body.Append(properties);
                    }
                }
                ms.WriteTo(output);
            }
        }

        static string Hex(System.Drawing.Color c) => $"{c.R:X2}{c.G:X2}{c.B:X2}";

        OpenXmlElement Block(Block block, TableCell cell, float width)
        {
            if (block is Paragraph p)
            {
                RadTextAlignment a = p.AlignmentIn(cell);
                var para = new W.Paragraph(new W.ParagraphProperties(
                    new W.SpacingBetweenLines { After = "0", Line = ((int)(240 * p.LineSpacing)).ToString(), LineRule = W.LineSpacingRuleValues.Auto },
                    new W.Justification { Val = a == RadTextAlignment.Center ? W.JustificationValues.Center : a == RadTextAlignment.Right ? W.JustificationValues.Right : a == RadTextAlignment.Justify ? W.JustificationValues.Both : W.JustificationValues.Left }));
                foreach (Inline inline in p.Inlines)
                {
                    if (inline is Span span)
                    {
                        var run = new W.Run(new W.RunProperties(new W.RunFonts { Ascii = span.FontFamily.Source, HighAnsi = span.FontFamily.Source }, new W.FontSize { Val = ((int)Math.Round(span.FontSize * 1.5)).ToString() }));
                        string[] lines = span.Text.Replace("\r\n", "\n").Split('\n');
                        for (int i = 0; i < lines.Length; i++)
                        {
                            if (i > 0) run.Append(new W.Break());
                            run.Append(new W.Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
                        }
                        para.Append(run);
                    }
                    else if (inline is ImageInline image) para.Append(new W.Run(Picture(image)));
                    else if (inline is Break) para.Append(new W.Run(new W.Break()));
                }
                return para;
            }
            var table = (Table)block;
            float[] widths = table.ColumnWidths(width);
            // Cell padding, the table-wide borders and the style name are not exported here,
            // whereas the library's DOCX export writes them.
            var t = new W.Table(new W.TableProperties(new W.TableJustification { Val = W.TableRowAlignmentValues.Center }, new W.TableLayout { Type = W.TableLayoutValues.Fixed }),
                new W.TableGrid(widths.Select(w => new W.GridColumn { Width = ((int)(w * Twips)).ToString() })));
            var places = table.Places();
            for (int r = 0; r < table.Rows.Count; r++)
            {
                var row = new W.TableRow();
                for (int c = 0; c < widths.Length; c++)
                {
                    var start = places.FirstOrDefault(pl => pl.Row == r && pl.Column == c);
                    var above = places.FirstOrDefault(pl => pl.Column == c && pl.Row < r && r < pl.Row + pl.Cell.RowSpan);
                    TableCell tc = start.Cell ?? above.Cell;
                    if (tc == null) continue;
                    var properties = new W.TableCellProperties(new W.TableCellWidth { Width = ((int)(widths.Skip(c).Take(tc.ColumnSpan).Sum() * Twips)).ToString(), Type = W.TableWidthUnitValues.Dxa });
                    if (tc.ColumnSpan > 1) properties.Append(new W.GridSpan { Val = tc.ColumnSpan });
                    if (tc.RowSpan > 1) properties.Append(new W.VerticalMerge { Val = start.Cell != null ? W.MergedCellValues.Restart : W.MergedCellValues.Continue });
                    Border bottom = tc.Borders?.Bottom;
                    if (bottom?.Style == BorderStyle.Single) properties.Append(new W.TableCellBorders(new W.BottomBorder { Val = W.BorderValues.Single, Size = (uint)(bottom.Thickness * 6), Color = Hex(bottom.Color.Value) }));
                    if (tc.Background.Value.A > 0) properties.Append(new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = Hex(tc.Background.Value) });
                    properties.Append(new W.TableCellVerticalAlignment { Val = tc.VerticalAlignment == RadVerticalAlignment.Center ? W.TableVerticalAlignmentValues.Center : W.TableVerticalAlignmentValues.Top });
                    var wordCell = new W.TableCell(properties);
                    if (start.Cell != null) tc.Blocks.ForEach(b => wordCell.Append(Block(b, tc, width)));
                    if (!wordCell.Elements<W.Paragraph>().Any()) wordCell.Append(new W.Paragraph());
                    row.Append(wordCell);
                    c += tc.ColumnSpan - 1;
                }
                t.Append(row);
            }
            return t;
        }

        W.Drawing Picture(ImageInline image)
        {
            ImagePart part = main.AddImagePart(image.Extension == "png" ? ImagePartType.Png : ImagePartType.Jpeg);
            using (var data = new MemoryStream(image.Data)) part.FeedData(data);
            long cx = (long)(image.Size.Width * Emus), cy = (long)(image.Size.Height * Emus);
            uint id = ++pictures;
            return new W.Drawing(new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.DocProperties { Id = id, Name = "Picture " + id },
                new A.Graphic(new A.GraphicData(
                    new PIC.Picture(
                        new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = 0U, Name = "Picture " + id }, new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(new A.Blip { Embed = main.GetIdOfPart(part) }, new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U });
        }
    }
}

namespace Telerik.WinForms.Documents.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        public void Export(RadDocument document, Stream output)
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new FileFontResolver();
            var pdf = new PdfDocument();
            foreach (DocumentPage page in DocumentLayout.Pages(document))
            {
                PdfPage pdfPage = pdf.AddPage();
                pdfPage.Width = XUnit.FromPoint(page.Size.Width * 0.75);
                pdfPage.Height = XUnit.FromPoint(page.Size.Height * 0.75);
                using (XGraphics g = XGraphics.FromPdfPage(pdfPage))
                {
                    g.ScaleTransform(0.75);
                    page.Paint(new PdfPainter(g));
                }
            }
            pdf.Save(output, false);
        }

        class PdfPainter : IDocumentPainter
        {
            readonly XGraphics g;
            public PdfPainter(XGraphics g) { this.g = g; }
            static XColor X(System.Drawing.Color c) => XColor.FromArgb(c.A, c.R, c.G, c.B);
            public void Text(string text, string family, float size, float x, float y) => g.DrawString(text, new XFont(family, size), XBrushes.Black, x, y, XStringFormats.TopLeft);
            public void Image(ImageInline image, System.Drawing.RectangleF r) { using (var s = new MemoryStream(image.Data)) g.DrawImage(XImage.FromStream(s), r.X, r.Y, r.Width, r.Height); }
            public void Fill(System.Drawing.Color color, System.Drawing.RectangleF r) => g.DrawRectangle(new XSolidBrush(X(color)), r.X, r.Y, r.Width, r.Height);
            public void Line(System.Drawing.Color color, float width, float x1, float y1, float x2, float y2) => g.DrawLine(new XPen(X(color), width), x1, y1, x2, y2);
        }

        // Serves TrueType files from the Windows font folder or /usr/share/fonts (DejaVu under Linux).
        class FileFontResolver : IFontResolver
        {
            /// <summary>
            /// Every family is mapped to just one sans and one monospace face, so a span's own font
            /// is not used in the PDF, unlike the library, which embeds the document's fonts.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(Regex.IsMatch(familyName, "consol|courier|mono", RegexOptions.IgnoreCase) ? "mono" : "sans");

            public byte[] GetFont(string faceName)
            {
                string[] files = faceName == "mono" ? new[] { "consola.ttf", "DejaVuSansMono.ttf" } : new[] { "arial.ttf", "DejaVuSans.ttf" };
                foreach (string folder in new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" }.Where(Directory.Exists))
                    foreach (string file in files)
                    {
                        string path = Directory.GetFiles(folder, file, SearchOption.AllDirectories).FirstOrDefault();
                        if (path != null) return File.ReadAllBytes(path);
                    }
                return null;
            }
        }
    }
}
