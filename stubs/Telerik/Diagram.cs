// Stand-in for Telerik UI for WinForms RadDiagram (Telerik.WinControls.UI.Diagrams, Telerik.Windows.Diagrams.Core):
// an owner-drawn canvas of shapes that are selected, moved, resized, rotated, relabelled, zoomed and panned.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Paint;
using Telerik.WinControls.UI.Diagrams;
using Telerik.Windows.Diagrams.Core;
using SelectionMode = Telerik.Windows.Diagrams.Core.SelectionMode;
using Point = System.Drawing.Point;

namespace Telerik.WinControls
{
    public class RoundRectShape
    {
        /// <summary>
        /// The radius is ignored and Paint always draws square corners, unlike Telerik, where this
        /// shape rounds the corners of the element it is set on.
        /// </summary>
        public RoundRectShape(int radius) { }
    }

    public class RadPropertyChangingEventArgs : CancelEventArgs
    {
        public RadPropertyChangingEventArgs(RadProperty property) { Property = property; }
        public RadProperty Property { get; }
        public object NewValue { get; set; }
    }
}

namespace Telerik.WinControls.Paint
{
    public class RadGdiGraphics : IDisposable
    {
        public RadGdiGraphics(Graphics graphics) { UnderlayGraphics = graphics; }
        public Graphics UnderlayGraphics { get; }
        public void Dispose() { }
    }
}

namespace Telerik.Windows.Diagrams.Core
{
    public enum MouseTool { PanTool }
    public enum SelectionMode { None, Extended }
    public record struct Point(double X, double Y);

    public static class DiagramConstants
    {
        public static double RotationAngleSnap { get; set; } = 5;
        public static double MinimumZoom { get; set; } = 0.5;
        public static double MaximumZoom { get; set; } = 5;
        public static double ZoomScaleFactor { get; set; } = 1.1;
    }

    public record struct Rect(double X, double Y, double Width, double Height)
    {
        public double Left => X;
        public double Top => Y;
        public double Right => X + Width;
        public double Bottom => Y + Height;
    }

    public class PropertyEventArgs : EventArgs
    {
        public PropertyEventArgs(string name) { PropertyName = name; }
        public string PropertyName { get; }
    }

    public class PointerArgs
    {
        public PointerArgs(System.Drawing.Point point) { Point = point; }
        public System.Drawing.Point Point { get; }
    }

    // Pans the view while the pointer is dragged from a place with no item under it.
    public class PanningTool
    {
        internal Telerik.WinControls.UI.RadDiagram Diagram;
        internal System.Drawing.Point Last;
        public bool IsActive { get; internal set; }
        public Telerik.WinControls.UI.RadDiagramShape HitItem { get; set; }

        public virtual bool MouseMove(PointerArgs e)
        {
            if (!IsActive || HitItem != null) return false;
            Diagram.Offset = new PointF(Diagram.Offset.X + e.Point.X - Last.X, Diagram.Offset.Y + e.Point.Y - Last.Y);
            Last = e.Point;
            Diagram.Invalidate();
            return true;
        }
    }

    public interface IToolService { }

    public class ToolService : IToolService
    {
        public List<PanningTool> ToolList { get; } = new List<PanningTool> { new PanningTool() };
    }

    public class ServiceLocator
    {
        readonly object[] services;
        internal ServiceLocator(params object[] services) { this.services = services; }
        public T GetService<T>() => services.OfType<T>().FirstOrDefault();
    }
}

namespace Telerik.WinControls.UI.Diagrams
{
    public enum ScrollBarVisibility { Hidden }

    public class DiagramZoomEventArgs : EventArgs { }

    public class ShapeRoutedEventArgs : EventArgs
    {
        public ShapeRoutedEventArgs(Telerik.WinControls.UI.RadDiagramShape shape, EventArgs original) { Shape = shape; OriginalEventArgs = original; }
        public Telerik.WinControls.UI.RadDiagramShape Shape { get; }
        public EventArgs OriginalEventArgs { get; }
    }
}

namespace Telerik.WinControls.UI
{
    public class DiagramShapeElement : LightVisualElement
    {
        double imageOpacity = 1;
        public double ImageOpacity { get => imageOpacity; set { imageOpacity = value; (Parent as RadDiagramShape)?.Diagram?.Invalidate(); } }
        public ImageLayout ImageLayout { get; set; }
        /// <summary>
        /// TextWrap is never read: Paint draws the text from a point with no width, so it is not
        /// wrapped to the shape's width, unlike Telerik with TextWrap on.
        /// </summary>
        public bool TextWrap { get; set; }
    }

    public class RadDiagramShape : VisualElement
    {
        static readonly RadProperty PositionProperty = new RadProperty("Position", Point.Empty);
        double x, y, width = 100, height = 100, rotationAngle;
        bool isSelected, isInEditMode;
        internal RadDiagram Diagram;

        public RadDiagramShape()
        {
            Children.Add(DiagramShapeElement);
            DiagramShapeElement.TextChanged += (s, e) => Diagram?.Invalidate();
        }

        public event EventHandler<PropertyEventArgs> PropertyChanged;
        public event EventHandler<RadPropertyChangingEventArgs> RadPropertyChanging;

        public string Name { get; set; }
        public DiagramShapeElement DiagramShapeElement { get; } = new DiagramShapeElement();
        public string ShapeText { get => DiagramShapeElement.Text; set => DiagramShapeElement.Text = value; }
        public string Text => ShapeText;
        public double X => x;
        public double Y => y;
        /// <summary>
        /// The position is kept in whole units in this stub, so fractions are cut off, unlike
        /// Telerik, where Position is a point of doubles.
        /// </summary>
        public Point Position
        {
            get => new Point((int)x, (int)y);
            set
            {
                var e = new RadPropertyChangingEventArgs(PositionProperty) { NewValue = new Telerik.Windows.Diagrams.Core.Point(value.X, value.Y) };
                RadPropertyChanging?.Invoke(this, e);
                if (e.Cancel) return;
                x = value.X;
                y = value.Y;
                Changed();
            }
        }
        public double Width { get => width; set { width = value; Changed(); } }
        public double Height { get => height; set { height = value; Changed(); } }
        public Size Size { get => new Size((int)width, (int)height); set { width = value.Width; height = value.Height; Changed(); } }
        public Size MinSize { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public double MaxHeight { get; set; } = double.PositiveInfinity;
        public Rectangle Bounds => new Rectangle((int)x, (int)y, (int)width, (int)height);
        public double RotationAngle { get => rotationAngle; set { rotationAngle = value; Changed(); } }
        public int ZIndex { get; set; }
        public RoundRectShape Shape { get; set; }
        public Brush BorderBrush { get; set; }
        public Padding BorderThickness { get; set; }
        public bool DrawBorder { get; set; }
        public bool IsSelected { get => isSelected; set { if (isSelected == value) return; isSelected = value; Diagram?.OnSelectionChanged(); } }
        public bool IsInEditMode { get => isInEditMode; set { isInEditMode = value; if (value) Diagram?.BeginEdit(this); } }
        public bool IsEditable { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public bool IsFocusable { get; set; } = true;
        public bool IsHitTestVisible { get; set; } = true;
        public bool IsDraggingEnabled { get; set; } = true;
        public bool IsResizingEnabled { get; set; } = true;
        public bool IsRotationEnabled { get; set; } = true;
        public bool IsConnectorsManipulationEnabled { get; set; }
        public bool CaptureOnMouseDown { get; set; } = true;
        public bool ShouldHandleMouseInput { get; set; } = true;

        void Changed()
        {
            PropertyChanged?.Invoke(this, new PropertyEventArgs("Bounds"));
            Diagram?.Invalidate();
        }

        internal PointF Center => new PointF((float)(x + width / 2), (float)(y + height / 2));

        // The point in the shape's own unrotated frame, its top left at 0,0.
        internal PointF ToLocal(PointF p)
        {
            using (var m = new Matrix())
            {
                m.RotateAt(-(float)rotationAngle, Center);
                var pts = new[] { p };
                m.TransformPoints(pts);
                return new PointF(pts[0].X - (float)x, pts[0].Y - (float)y);
            }
        }

        internal void Transform(Graphics g)
        {
            g.TranslateTransform(Center.X, Center.Y);
            g.RotateTransform((float)rotationAngle);
            g.TranslateTransform(-(float)width / 2, -(float)height / 2);
        }

        static PointF Align(ContentAlignment a, RectangleF area, SizeF size)
        {
            int v = (int)a;
            float left = (v & 0x111) != 0 ? area.Left : (v & 0x222) != 0 ? area.Left + (area.Width - size.Width) / 2 : area.Right - size.Width;
            float top = v < 16 ? area.Top : v < 256 ? area.Top + (area.Height - size.Height) / 2 : area.Bottom - size.Height;
            return new PointF(left, top);
        }

        public void Paint(RadGdiGraphics graphics, Rectangle clipRectangle, float angle, SizeF scale, bool useRelativeTransformation)
        {
            Graphics g = graphics.UnderlayGraphics;
            GraphicsState state = g.Save();
            Transform(g);
            var bounds = new RectangleF(0, 0, (float)width, (float)height);
            if (BackColor.A > 0) using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, bounds);
            DiagramShapeElement e = DiagramShapeElement;
            var inner = new RectangleF(e.Padding.Left, e.Padding.Top, bounds.Width - e.Padding.Horizontal, bounds.Height - e.Padding.Vertical);
            Font font = e.Font ?? Font ?? Control.DefaultFont;
            string text = e.Text ?? "";
            SizeF textSize = text.Length > 0 ? g.MeasureString(text, font) : SizeF.Empty;
            if (e.Image != null)
            {
                RectangleF area = inner;
                if (e.TextImageRelation == TextImageRelation.ImageAboveText) area.Height -= textSize.Height;
                float zoom = e.ImageLayout == ImageLayout.Zoom ? Math.Min(area.Width / e.Image.Width, area.Height / e.Image.Height) : 1;
                var size = new SizeF(e.Image.Width * zoom, e.Image.Height * zoom);
                PointF at = Align(e.ImageAlignment, area, size);
                using (var attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = (float)e.ImageOpacity });
                    g.DrawImage(e.Image, Rectangle.Round(new RectangleF(at, size)), 0, 0, e.Image.Width, e.Image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            if (text.Length > 0) using (var b = new SolidBrush(ForeColor.IsEmpty ? Color.Black : ForeColor)) g.DrawString(text, font, b, Align(e.TextAlignment, inner, textSize));
            if (BorderBrush != null && BorderThickness.Left > 0) using (var p = new Pen(BorderBrush, BorderThickness.Left)) g.DrawRectangle(p, 0, 0, bounds.Width, bounds.Height);
            if (DrawBorder) g.DrawRectangle(Pens.Gray, 0, 0, bounds.Width, bounds.Height);
            g.Restore(state);
        }
    }

    public class RadDiagramElement
    {
        readonly RadDiagram diagram;
        internal RadDiagramElement(RadDiagram diagram) { this.diagram = diagram; }
        public bool IsBackgroundSurfaceVisible { get; set; }
        public bool IsSettingsPaneEnabled { get; set; }
        public ComponentThemableElementTree ElementTree => diagram.ElementTree;
        public RadDiagramElement ItemsHost => this;
        public RadDiagramElement MainPanel => this;

        public IEnumerable<RadDiagramShape> GetChildren(ChildrenListOptions options) => options == ChildrenListOptions.ZOrdered ? diagram.Shapes.OrderBy(s => s.ZIndex) : diagram.Shapes;

        // A screen point in the zoomed surface, relative to the diagram's origin.
        public Point PointFromScreen(Point screen)
        {
            Point p = diagram.PointToClient(screen);
            return new Point((int)(p.X - diagram.Offset.X), (int)(p.Y - diagram.Offset.Y));
        }

        public Rect CalculateEnclosingBoundsWithoutTransform()
        {
            if (!diagram.Shapes.Any()) return new Rect();
            Rectangle r = diagram.Shapes.Select(s => s.Bounds).Aggregate(Rectangle.Union);
            return new Rect(r.X, r.Y, r.Width, r.Height);
        }

        // With the view's transform: the area the view shows.
        public Rect CalculateEnclosingBounds(bool includeConnections, bool includeAdorners, bool includeLayers) => new Rect(0, 0, diagram.ClientSize.Width, diagram.ClientSize.Height);

        // Centres the bounds in the view.
        public void BringIntoView(Rect bounds, bool animate)
        {
            // The animate argument is ignored and the view jumps at once, unlike Telerik, which
            // animates the move when it is true.
            double zoom = diagram.Zoom;
            diagram.Offset = new PointF((float)((diagram.ClientSize.Width - bounds.Width * zoom) / 2 - bounds.X * zoom), (float)((diagram.ClientSize.Height - bounds.Height * zoom) / 2 - bounds.Y * zoom));
            diagram.Invalidate();
        }

        public void BringIntoView(RadDiagramElement element, double zoom, bool animate)
        {
            diagram.Zoom = zoom;
            BringIntoView(element.CalculateEnclosingBoundsWithoutTransform(), animate);
        }
    }

    public class RadDiagram : RadControl
    {
        const int HandleSize = 6, RotateHandleGap = 20;
        readonly List<RadDiagramShape> shapes = new List<RadDiagramShape>();
        readonly ToolService toolService = new ToolService();
        double zoom = 1;
        Point down;
        Dictionary<RadDiagramShape, Point> dragStart;
        string handle;
        bool moved;
        TextBox editor;

        public RadDiagram()
        {
            DoubleBuffered = true;
            BackColor = RootElement.BackColor = Color.White;
            DiagramElement = new RadDiagramElement(this);
            ServiceLocator = new ServiceLocator(toolService);
        }

        public event EventHandler<ShapeRoutedEventArgs> ShapeClicked;
        public event EventHandler<ShapeRoutedEventArgs> ShapeDoubleClicked;
        public event EventHandler<DiagramZoomEventArgs> ZoomChanged;
        public event EventHandler SelectionChanged;

        public RadDiagramElement DiagramElement { get; }
        public ServiceLocator ServiceLocator { get; }
        /// <summary>
        /// Adding to Shapes or Items directly does not set the shape's Diagram, so its later
        /// changes neither repaint the view nor raise SelectionChanged; only AddShape links it,
        /// unlike Telerik, where adding to Items puts the shape into the diagram.
        /// </summary>
        public IList<RadDiagramShape> Shapes => shapes;
        public IList<RadDiagramShape> Items => shapes;
        public IEnumerable<RadDiagramShape> SelectedItems => shapes.Where(s => s.IsSelected);
        /// <summary>
        /// BackgroundPageGrid is a bare element and no grid is drawn, unlike Telerik, where it
        /// draws the page grid behind the shapes.
        /// </summary>
        public RadElement BackgroundPageGrid { get; } = new RadElement();
        /// <summary>
        /// ActiveTool is stored but never read: a left drag from empty space always pans, unlike
        /// Telerik, where only the pan tool pans and the pointer tool draws a selection rectangle.
        /// </summary>
        public MouseTool ActiveTool { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool IsResizingEnabled { get; set; } = true;
        public bool IsRotationEnabled { get; set; } = true;
        public bool IsSnapToGridEnabled { get; set; }
        /// <summary>
        /// IsSnapToItemsEnabled is never read, so shapes never snap to each other, unlike Telerik.
        /// </summary>
        public bool IsSnapToItemsEnabled { get; set; }
        public double SnapX { get; set; } = 10;
        public double SnapY { get; set; } = 10;
        /// <summary>
        /// This and the next two flags are only stored; no background surface, settings pane or
        /// information adorner is drawn, unlike Telerik.
        /// </summary>
        public bool IsBackgroundSurfaceVisible { get; set; }
        public bool IsSettingsPaneEnabled { get; set; }
        public bool IsInformationAdornerVisible { get; set; }
        /// <summary>
        /// Copy, cut and paste are not handled in this stub whatever these flags hold, unlike
        /// Telerik, where they enable the clipboard commands.
        /// </summary>
        public bool AllowCopy { get; set; }
        public bool AllowCut { get; set; }
        public bool AllowPaste { get; set; }
        /// <summary>
        /// Only Hidden exists and no scrollbars are ever shown, so the view moves only by panning
        /// and zooming, unlike Telerik, which can show scrollbars.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollbarVisibility { get; set; }
        public ScrollBarVisibility VerticalScrollbarVisibility { get; set; }
        internal PointF Offset { get; set; }

        public double Zoom
        {
            get => zoom;
            set
            {
                value = Math.Max(DiagramConstants.MinimumZoom, Math.Min(DiagramConstants.MaximumZoom, value));
                if (value == zoom) return;
                zoom = value;
                Invalidate();
                ZoomChanged?.Invoke(this, new DiagramZoomEventArgs());
            }
        }

        public void AddShape(RadDiagramShape shape)
        {
            shape.Diagram = this;
            shapes.Add(shape);
            Invalidate();
        }

        public void RemoveShape(RadDiagramShape shape)
        {
            shapes.Remove(shape);
            shape.IsSelected = false;
            shape.Diagram = null;
            Invalidate();
        }

        public void DeselectAll() => shapes.ForEach(s => s.IsSelected = false);

        internal void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        PointF ToDiagram(Point p) => new PointF((float)((p.X - Offset.X) / zoom), (float)((p.Y - Offset.Y) / zoom));

        RadDiagramShape ShapeAt(PointF p) => shapes.OrderBy(s => s.ZIndex).LastOrDefault(s => new RectangleF(0, 0, (float)s.Width, (float)s.Height).Contains(s.ToLocal(p)));

        RadDiagramShape OnlySelected => SelectedItems.Count() == 1 ? SelectedItems.First() : null;

        string HandleAt(PointF p)
        {
            RadDiagramShape s = OnlySelected;
            if (s == null || !IsEditable) return null;
            PointF l = s.ToLocal(p);
            float reach = (float)(HandleSize / zoom);
            if (IsResizingEnabled && s.IsResizingEnabled && Math.Abs(l.X - s.Width) < reach && Math.Abs(l.Y - s.Height) < reach) return "resize";
            if (IsRotationEnabled && s.IsRotationEnabled && Math.Abs(l.X - s.Width / 2) < reach && Math.Abs(l.Y + RotateHandleGap / zoom) < reach) return "rotate";
            return null;
        }

        static int Snap(double value, double step) => (int)(Math.Round(value / step) * step);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            EndEdit();
            PointF p = ToDiagram(e.Location);
            down = e.Location;
            moved = false;
            handle = e.Button == MouseButtons.Left ? HandleAt(p) : null;
            PanningTool tool = toolService.ToolList[0];
            tool.Diagram = this;
            tool.Last = e.Location;
            // A handle belongs to the selected shape, so the panning tool leaves its drag alone.
            tool.HitItem = handle != null ? OnlySelected : ShapeAt(p);
            tool.IsActive = e.Button == MouseButtons.Left;
            RadDiagramShape hit = tool.HitItem != null && tool.HitItem.IsHitTestVisible && tool.HitItem.IsEnabled ? tool.HitItem : null;
            if (handle == null && e.Button == MouseButtons.Left && SelectionMode != SelectionMode.None)
            {
                if (hit == null) { if (ModifierKeys != Keys.Control) DeselectAll(); }
                else if (ModifierKeys == Keys.Control) hit.IsSelected = !hit.IsSelected;
                else if (!hit.IsSelected) { DeselectAll(); hit.IsSelected = true; }
            }
            dragStart = (hit != null && hit.IsSelected ? SelectedItems : hit != null ? new[] { hit } : Enumerable.Empty<RadDiagramShape>())
                .Where(s => s.IsDraggingEnabled).ToDictionary(s => s, s => s.Position);
            base.OnMouseDown(e);
            if (hit != null) ShapeClicked?.Invoke(this, new ShapeRoutedEventArgs(hit, e));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PanningTool tool = toolService.ToolList[0];
            if (!tool.IsActive || tool.MouseMove(new PointerArgs(e.Location)) || !IsEditable) return;
            if (!moved && Math.Abs(e.X - down.X) + Math.Abs(e.Y - down.Y) < 3) return;
            moved = true;
            PointF p = ToDiagram(e.Location);
            RadDiagramShape single = OnlySelected;
            if (handle == "resize" && single != null)
            {
                PointF l = single.ToLocal(p);
                double w = Math.Min(single.MaxWidth, Math.Max(single.MinSize.Width, l.X)), h = Math.Min(single.MaxHeight, Math.Max(single.MinSize.Height, l.Y));
                single.Size = IsSnapToGridEnabled ? new Size(Snap(w, SnapX), Snap(h, SnapY)) : new Size((int)w, (int)h);
            }
            else if (handle == "rotate" && single != null)
            {
                double angle = Math.Atan2(p.Y - single.Center.Y, p.X - single.Center.X) * 180 / Math.PI + 90;
                single.RotationAngle = (Math.Round(angle / DiagramConstants.RotationAngleSnap) * DiagramConstants.RotationAngleSnap + 360) % 360;
            }
            else if (handle == null)
            {
                foreach (var start in dragStart)
                {
                    double x = start.Value.X + (e.X - down.X) / zoom, y = start.Value.Y + (e.Y - down.Y) / zoom;
                    start.Key.Position = IsSnapToGridEnabled ? new Point(Snap(x, SnapX), Snap(y, SnapY)) : new Point((int)x, (int)y);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            toolService.ToolList[0].IsActive = false;
            handle = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            double old = zoom;
            Zoom = zoom * Math.Pow(DiagramConstants.ZoomScaleFactor, e.Delta / 120.0);
            Offset = new PointF((float)(e.X - (e.X - Offset.X) * zoom / old), (float)(e.Y - (e.Y - Offset.Y) * zoom / old));
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            RadDiagramShape hit = ShapeAt(ToDiagram(e.Location));
            if (hit != null && hit.IsHitTestVisible && hit.IsEnabled) ShapeDoubleClicked?.Invoke(this, new ShapeRoutedEventArgs(hit, e));
        }

        internal void BeginEdit(RadDiagramShape shape)
        {
            if (!IsEditable || !shape.IsEditable) { shape.IsInEditMode = false; return; }
            EndEdit();
            editor = new TextBox { Text = shape.ShapeText, Tag = shape, Multiline = true };
            editor.Bounds = new Rectangle((int)(shape.X * zoom + Offset.X), (int)(shape.Y * zoom + Offset.Y), (int)(shape.Width * zoom), (int)(shape.Height * zoom));
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && !e.Shift) { e.SuppressKeyPress = true; EndEdit(); } };
            editor.Leave += (s, e) => EndEdit();
            Controls.Add(editor);
            editor.Focus();
        }

        void EndEdit()
        {
            if (editor == null) return;
            TextBox box = editor;
            editor = null;
            var shape = (RadDiagramShape)box.Tag;
            shape.ShapeText = box.Text;
            shape.IsInEditMode = false;
            Controls.Remove(box);
            box.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TranslateTransform(Offset.X, Offset.Y);
            g.ScaleTransform((float)zoom, (float)zoom);
            using (var radGraphics = new RadGdiGraphics(g))
                foreach (RadDiagramShape shape in DiagramElement.GetChildren(ChildrenListOptions.ZOrdered)) shape.Paint(radGraphics, e.ClipRectangle, 0, new SizeF(1, 1), true);
            RadDiagramShape single = OnlySelected;
            float h = (float)(HandleSize / zoom);
            using (var pen = new Pen(Color.DodgerBlue, (float)(1 / zoom)) { DashStyle = DashStyle.Dash })
                foreach (RadDiagramShape shape in SelectedItems)
                {
                    GraphicsState state = g.Save();
                    shape.Transform(g);
                    g.DrawRectangle(pen, 0, 0, (float)shape.Width, (float)shape.Height);
                    if (shape == single && IsEditable)
                    {
                        if (IsResizingEnabled && shape.IsResizingEnabled) g.FillRectangle(Brushes.DodgerBlue, (float)shape.Width - h / 2, (float)shape.Height - h / 2, h, h);
                        if (IsRotationEnabled && shape.IsRotationEnabled) g.FillEllipse(Brushes.DodgerBlue, (float)shape.Width / 2 - h / 2, -(float)(RotateHandleGap / zoom) - h / 2, h, h);
                    }
                    g.Restore(state);
                }
        }
    }
}
