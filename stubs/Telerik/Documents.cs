// Stand-in for the Telerik UI for WinForms rich-text document model (Telerik.WinForms.Documents.Model/.Layout).
// Lengths are in device-independent pixels (1/96 inch), as in the library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinForms.Documents.Layout;
using Size = Telerik.WinControls.RichTextEditor.UI.Size;
using Color = Telerik.WinControls.RichTextEditor.UI.Color;
using FontFamily = Telerik.WinControls.RichTextEditor.UI.FontFamily;

namespace Telerik.WinForms.Documents.Layout
{
    public enum RadTextAlignment { Left, Center, Right, Justify }
    public enum RadHorizontalAlignment { Center }
    public enum RadVerticalAlignment { Top, Center }

    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class LayoutBox
    {
        internal LayoutBox(RectangleF bounds) { ControlBoundingRectangle = bounds; }
        public RectangleF ControlBoundingRectangle { get; }
    }
}

namespace Telerik.WinForms.Documents.Model
{
    public enum BorderStyle { None, Single }
    public enum BreakType { LineBreak }
    public enum PageOrientation { Rotate0, Rotate90 }
    public enum PaperTypes { A4 }
    public enum TableLayoutMode { Fixed }

    public static class PaperTypeConverter
    {
        /// <summary>
        /// The argument is ignored and the A4 size is always returned, whereas the library gives
        /// each paper type its own size.
        /// </summary>
        public static Size ToSize(PaperTypes type) => new Size(793.7, 1122.5);
    }

    public static class RadDocumentDefaultStyles
    {
        public const string DefaultTableGridStyleName = "TableGrid";
    }

    public class RadDocument : IDisposable
    {
        public List<Section> Sections { get; } = new List<Section>();
        public Size SectionDefaultPageSize { get; set; } = PaperTypeConverter.ToSize(PaperTypes.A4);
        public void MeasureAndArrangeInDefaultSize() => DocumentLayout.Pages(this);
        public void Dispose() { }
    }

    public class Section : IDisposable
    {
        public List<Block> Blocks { get; } = new List<Block>();
        public Size PageSize { get; set; } = PaperTypeConverter.ToSize(PaperTypes.A4);
        public Layout.Padding PageMargin { get; set; } = new Layout.Padding(96);
        public PageOrientation PageOrientation { get; set; }
        public IEnumerable<T> EnumerateChildrenOfType<T>() => Blocks.OfType<T>();
        internal SizeF OrientedSize => PageOrientation == PageOrientation.Rotate90 ? new SizeF((float)PageSize.Height, (float)PageSize.Width) : new SizeF((float)PageSize.Width, (float)PageSize.Height);
        public void Dispose() { }
    }

    public abstract class Block
    {
        public LayoutBox FirstLayoutBox { get; internal set; }
    }

    public abstract class Inline { }

    public class Paragraph : Block
    {
        RadTextAlignment? alignment;
        public List<Inline> Inlines { get; } = new List<Inline>();
        public RadTextAlignment TextAlignment { get => alignment ?? RadTextAlignment.Left; set => alignment = value; }
        internal RadTextAlignment AlignmentIn(TableCell cell) => alignment ?? cell?.TextAlignment ?? RadTextAlignment.Left;
        public double LineSpacing { get; set; } = 1;
    }

    public class Span : Inline
    {
        public string Text { get; set; } = "";
        public FontFamily FontFamily { get; set; } = new FontFamily("Calibri");
        public double FontSize { get; set; } = 14.67;
    }

    public class Break : Inline
    {
        /// <summary>
        /// The break type is not stored, so every Break is treated as a line break by the exporters
        /// and the layout here, unlike the library, which keeps the type.
        /// </summary>
        public Break(BreakType type) { }
    }

    public class ImageInline : Inline
    {
        public ImageInline(Stream stream, Size size, string extension)
        {
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            Data = copy.ToArray();
            Size = size;
            Extension = extension;
        }
        internal byte[] Data { get; }
        internal Size Size { get; }
        internal string Extension { get; }
        Image image;
        internal Image Image => image ?? (image = System.Drawing.Image.FromStream(new MemoryStream(Data)));
    }

    public class Border
    {
        public Border(BorderStyle style, Color color) : this(1, style, color) { }
        public Border(int thickness, BorderStyle style, Color color) { Thickness = thickness; Style = style; Color = color; }
        internal int Thickness { get; }
        internal BorderStyle Style { get; }
        internal Color Color { get; }
    }

    public class TableBorders
    {
        public TableBorders(Border all) { All = all; }
        internal Border All { get; }
    }

    public class TableCellBorders
    {
        internal Border Bottom { get; private set; }
        public TableCellBorders SetBottom(Border border) => new TableCellBorders { Bottom = border };
    }

    public class TableWidthUnit
    {
        public TableWidthUnit(double value) { Value = value; }
        internal double Value { get; }
    }

    public class Table : Block
    {
        public List<TableRow> Rows { get; } = new List<TableRow>();
        public TableGrid Grid => grid ?? (grid = new TableGrid(this));
        TableGrid grid;
        public RadHorizontalAlignment HorizontalAlignment { get; set; }
        public TableLayoutMode LayoutMode { get; set; }
        public string StyleName { get; set; }
        public Layout.Padding CellPadding { get; set; }
        public TableBorders Borders { get; set; }
        public TableWidthUnit PreferredWidth { get; set; }
        public string Tag { get; set; }

        // Column widths fitted into the space available: set widths, else the preferred table width shared out.
        internal float[] ColumnWidths(float available)
        {
            List<GridColumn> columns = Grid.Columns;
            float[] widths = columns.Select(c => c.Width > 0 ? c.Width : (float)(PreferredWidth?.Value ?? available) / columns.Count).ToArray();
            float scale = Math.Min(1, available / widths.Sum());
            return widths.Select(w => w * scale).ToArray();
        }

        // Each cell's grid row and column, leaving the places that row spans from above cover.
        internal List<(TableCell Cell, int Row, int Column)> Places()
        {
            var places = new List<(TableCell, int, int)>();
            var covered = new HashSet<(int, int)>();
            for (int r = 0; r < Rows.Count; r++)
            {
                int c = 0;
                foreach (TableCell cell in Rows[r].Cells)
                {
                    while (covered.Contains((r, c))) c++;
                    places.Add((cell, r, c));
                    for (int i = 0; i < cell.RowSpan; i++)
                        for (int j = 0; j < cell.ColumnSpan; j++) covered.Add((r + i, c + j));
                    c += cell.ColumnSpan;
                }
            }
            return places;
        }
    }

    public class TableGrid
    {
        readonly Table table;
        readonly List<GridColumn> columns = new List<GridColumn>();
        internal TableGrid(Table table) { this.table = table; }
        public List<GridColumn> Columns
        {
            get
            {
                var places = table.Places();
                int count = places.Count == 0 ? 0 : places.Max(p => p.Column + p.Cell.ColumnSpan);
                while (columns.Count < count) columns.Add(new GridColumn());
                if (columns.Count > count) columns.RemoveRange(count, columns.Count - count);
                return columns;
            }
        }
    }

    public class GridColumn
    {
        public float Width { get; set; }
        public TableWidthUnit PreferredWidth { get; set; }
    }

    public class TableRow
    {
        public List<TableCell> Cells { get; } = new List<TableCell>();
    }

    public class TableCell
    {
        public List<Block> Blocks { get; } = new List<Block>();
        public int ColumnSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
        public Color Background { get; set; }
        public TableCellBorders Borders { get; set; }
        public RadTextAlignment TextAlignment { get; set; }
        public RadVerticalAlignment VerticalAlignment { get; set; }
    }
}
