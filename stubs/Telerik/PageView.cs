// Stand-in for Telerik UI for WinForms: RadPageView (tabbed pages), drawn on a plain WinForms control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Draws a tab strip along one edge of the control, sizes each tab from its text and image,
    /// shows only the selected page docked in the remaining area, and lets a left-button drag that
    /// is released on another tab reorder the pages. A page added either to Pages or to Controls is
    /// attached to the view. Removing a page or clearing the pages first raises an event that can
    /// cancel it.
    /// </summary>
    public enum StripViewButtons { None, Auto }
    public enum StripViewAlignment { Top, Bottom, Left, Right }
    public enum StripViewItemAlignment { Near, Center, Far }
    public enum StripViewItemFitMode { None, Fill }

    public class RadPageViewCancelEventArgs : CancelEventArgs
    {
        public RadPageViewCancelEventArgs(RadPageViewPage page) { Page = page; }
        public RadPageViewPage Page { get; }
    }
    public class RadPageViewIndexChangingEventArgs : CancelEventArgs
    {
        public RadPageViewIndexChangingEventArgs(RadPageViewPage page, int newIndex) { Page = page; NewIndex = newIndex; }
        public RadPageViewPage Page { get; }
        public int NewIndex { get; }
    }
    public class RadPageViewItemDroppedEventArgs : EventArgs { }

    // The tab strip: lays out and hit-tests the page items; the RadPageView draws it.
    public class RadPageViewStripElement : VisualElement
    {
        internal RadPageView Owner;
        StripViewAlignment alignment;
        public StripViewAlignment StripAlignment { get => alignment; set { alignment = value; Owner.UpdateStrip(); } }
        /// <summary>
        /// StripButtons, ItemAlignment and ItemFitMode are only stored here, and UpdateStrip never
        /// reads them; in Telerik they add strip buttons, align the items and stretch them to fill
        /// the strip.
        /// </summary>
        public StripViewButtons StripButtons { get; set; }
        public StripViewItemAlignment ItemAlignment { get; set; }
        public StripViewItemFitMode ItemFitMode { get; set; }
        internal bool Vertical => alignment == StripViewAlignment.Left || alignment == StripViewAlignment.Right;
        public RadPageViewItem ItemFromPoint(Point p) =>
            Owner.Pages.Select(pg => pg.Item).FirstOrDefault(i => i.IsElementVisible && i.Bounds.Contains(p));
    }

    public class RadPageViewItem : LightVisualElement
    {
        internal RadPageViewItem(RadPageViewPage page) { Page = page; }
        public RadPageViewPage Page { get; }
        public RadPageViewItemButtonsPanel ButtonsPanel { get; } = new RadPageViewItemButtonsPanel();
        public bool IsSelected => Page.Owner?.SelectedPage == Page;
        internal Rectangle Bounds;
        public Point PointFromControl(Point p) => new Point(p.X - Bounds.X, p.Y - Bounds.Y);
        protected override void OnPropertyChanged(RadProperty p) { Page.Owner?.UpdateStrip(); }
    }

    public class RadPageViewItemButtonsPanel : RadElement
    {
        public RadElement CloseButton { get; } = new RadElement();
    }

    public class RadPageViewPage : Panel
    {
        public RadPageViewPage() { Item = new RadPageViewItem(this); }
        public RadPageViewItem Item { get; }
        internal RadPageView Owner => Parent as RadPageView;
        SizeF itemSize;
        public SizeF ItemSize { get => itemSize.IsEmpty ? Item.Bounds.Size : itemSize; set { itemSize = value; Owner?.UpdateStrip(); } }
        internal SizeF FixedItemSize => itemSize;
        Image image;
        public Image Image { get => image; set { image = value; Owner?.UpdateStrip(); } }
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.ImageBeforeText;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Owner?.UpdateStrip(); }
    }

    public class RadPageViewPageCollection : Collection<RadPageViewPage>
    {
        readonly RadPageView owner;
        internal RadPageViewPageCollection(RadPageView owner) { this.owner = owner; }
        protected override void InsertItem(int index, RadPageViewPage page)
        {
            base.InsertItem(index, page);
            owner.Attach(page);
        }
        protected override void RemoveItem(int index)
        {
            var page = this[index];
            var e = new RadPageViewCancelEventArgs(page);
            owner.OnPageRemoving(e);
            if (e.Cancel) return;
            base.RemoveItem(index);
            owner.Detach(page, index);
        }
        internal void Move(RadPageViewPage page, int to) { Items.Remove(page); Items.Insert(to, page); }
        protected override void ClearItems()
        {
            var e = new CancelEventArgs();
            owner.OnPagesClearing(e);
            if (e.Cancel) return;
            for (int i = Count - 1; i >= 0; i--) RemoveItem(i);
            owner.OnPagesCleared();
        }
    }

    public class RadPageView : RadControl
    {
        RadPageViewPage selected;
        RadPageViewItem dragged;
        MouseButtons lastButton;

        public RadPageView()
        {
            Pages = new RadPageViewPageCollection(this);
            ViewElement = new RadPageViewStripElement { Owner = this };
            RootElement.Children.Add(ViewElement);
            DoubleBuffered = true;
            ResizeRedraw = true;
            UpdateStrip();
        }

        public RadPageViewPageCollection Pages { get; }
        public RadPageViewStripElement ViewElement { get; }

        public event EventHandler SelectedPageChanged;
        public event EventHandler<RadPageViewCancelEventArgs> SelectedPageChanging;
        public event EventHandler<RadPageViewCancelEventArgs> PageRemoving;
        public event EventHandler<RadPageViewIndexChangingEventArgs> PageIndexChanging;
        public event EventHandler<RadPageViewItemDroppedEventArgs> ItemDropped;
        /// <summary>
        /// NewPageRequested is never raised by this stub, whereas Telerik raises it from the
        /// strip's new-page item.
        /// </summary>
        public event EventHandler NewPageRequested;
        public event CancelEventHandler PagesClearing;
        public event EventHandler PagesCleared;

        internal void OnPageRemoving(RadPageViewCancelEventArgs e) => PageRemoving?.Invoke(this, e);
        internal void OnPagesClearing(CancelEventArgs e) => PagesClearing?.Invoke(this, e);
        internal void OnPagesCleared() => PagesCleared?.Invoke(this, EventArgs.Empty);

        public RadPageViewPage SelectedPage
        {
            get => selected;
            set
            {
                if (value == selected || (value != null && !Pages.Contains(value))) return;
                if (value != null)
                {
                    var e = new RadPageViewCancelEventArgs(value);
                    SelectedPageChanging?.Invoke(this, e);
                    if (e.Cancel) return;
                }
                var old = selected;
                selected = value;
                if (value != null) { value.Visible = true; value.BringToFront(); }
                if (old != null && old.Parent == this) old.Visible = false;
                Invalidate();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void Attach(RadPageViewPage page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            if (page.Parent != this) Controls.Add(page);
            UpdateStrip();
            if (selected == null) SelectedPage = page;
        }

        internal void Detach(RadPageViewPage page, int index)
        {
            if (page == selected)
                SelectedPage = Pages.Count == 0 ? null : Pages[Math.Min(index, Pages.Count - 1)];
            Controls.Remove(page);
            UpdateStrip();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadPageViewPage page && !Pages.Contains(page)) Pages.Add(page);
        }

        // Lays out the tab items along the strip and keeps the page area clear of it.
        internal void UpdateStrip()
        {
            if (ViewElement == null) return;
            bool vertical = ViewElement.Vertical;
            int pos = 0, thick = 0;
            foreach (var page in Pages)
            {
                var item = page.Item;
                if (!item.IsElementVisible) { item.Bounds = Rectangle.Empty; continue; }
                Size s = Size.Ceiling(page.FixedItemSize);
                if (s.IsEmpty)
                {
                    Size t = TextRenderer.MeasureText(page.Text, Font);
                    if (vertical) t = new Size(t.Height, t.Width);
                    Size img = page.Image?.Size ?? Size.Empty;
                    s = page.TextImageRelation == TextImageRelation.ImageAboveText
                        ? new Size(Math.Max(t.Width, img.Width) + 16, t.Height + img.Height + 10)
                        : new Size(t.Width + img.Width + 16, Math.Max(t.Height, img.Height) + 10);
                    if (vertical) s = new Size(Math.Max(s.Width, 28), s.Height); else s = new Size(s.Width, Math.Max(s.Height, 28));
                }
                item.Bounds = vertical ? new Rectangle(0, pos, s.Width, s.Height) : new Rectangle(pos, 0, s.Width, s.Height);
                pos += vertical ? s.Height : s.Width;
                thick = Math.Max(thick, vertical ? s.Width : s.Height);
            }
            foreach (var page in Pages)
            {
                var b = page.Item.Bounds;
                if (b.IsEmpty) continue;
                if (vertical) b.Width = thick; else b.Height = thick;
                switch (ViewElement.StripAlignment)
                {
                    case StripViewAlignment.Bottom: b.Y = ClientSize.Height - thick; break;
                    case StripViewAlignment.Right: b.X = ClientSize.Width - thick; break;
                }
                page.Item.Bounds = b;
            }
            switch (ViewElement.StripAlignment)
            {
                case StripViewAlignment.Top: Padding = new Padding(0, thick, 0, 0); break;
                case StripViewAlignment.Bottom: Padding = new Padding(0, 0, 0, thick); break;
                case StripViewAlignment.Left: Padding = new Padding(thick, 0, 0, 0); break;
                default: Padding = new Padding(0, 0, thick, 0); break;
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { UpdateStrip(); base.OnResize(e); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); UpdateStrip(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            if (!ViewElement.BackColor.IsEmpty)
                using (var b = new SolidBrush(ViewElement.BackColor)) g.FillRectangle(b, StripBounds);
            foreach (var page in Pages)
            {
                var r = page.Item.Bounds;
                if (r.IsEmpty) continue;
                bool sel = page == selected;
                g.FillRectangle(sel ? SystemBrushes.Window : SystemBrushes.Control, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                var inner = Rectangle.Inflate(r, -4, -4);
                if (page.Image != null)
                {
                    var isz = page.Image.Size;
                    var ip = page.TextImageRelation == TextImageRelation.ImageAboveText
                        ? new Point(inner.X + (inner.Width - isz.Width) / 2, inner.Y)
                        : new Point(inner.X, inner.Y + (inner.Height - isz.Height) / 2);
                    g.DrawImage(page.Image, new Rectangle(ip, isz));
                    if (page.TextImageRelation == TextImageRelation.ImageAboveText) inner = Rectangle.FromLTRB(inner.Left, ip.Y + isz.Height, inner.Right, inner.Bottom);
                    else inner = Rectangle.FromLTRB(ip.X + isz.Width, inner.Top, inner.Right, inner.Bottom);
                }
                var color = page.Enabled ? ForeColor : SystemColors.GrayText;
                if (ViewElement.Vertical)
                    using (var sf = new StringFormat(StringFormatFlags.DirectionVertical) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    using (var b = new SolidBrush(color)) g.DrawString(page.Text, Font, b, inner, sf);
                else
                    TextRenderer.DrawText(g, page.Text, Font, inner, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        Rectangle StripBounds
        {
            get
            {
                var c = ClientRectangle; var p = Padding;
                if (p.Top > 0) return new Rectangle(0, 0, c.Width, p.Top);
                if (p.Bottom > 0) return new Rectangle(0, c.Height - p.Bottom, c.Width, p.Bottom);
                if (p.Left > 0) return new Rectangle(0, 0, p.Left, c.Height);
                return new Rectangle(c.Width - p.Right, 0, p.Right, c.Height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var item = ViewElement.ItemFromPoint(e.Location);
            if (item != null && e.Button == MouseButtons.Left) SelectedPage = item.Page;
            dragged = e.Button == MouseButtons.Left ? item : null;
            base.OnMouseDown(e);
        }

        // Dropping a tab on another moves its page to that place.
        protected override void OnMouseUp(MouseEventArgs e)
        {
            lastButton = e.Button;
            var target = ViewElement.ItemFromPoint(e.Location);
            if (dragged != null && target != null && target != dragged)
            {
                var args = new RadPageViewIndexChangingEventArgs(dragged.Page, Pages.IndexOf(target.Page));
                PageIndexChanging?.Invoke(this, args);
                if (!args.Cancel)
                {
                    Pages.Move(dragged.Page, args.NewIndex);
                    UpdateStrip();
                    ItemDropped?.Invoke(this, new RadPageViewItemDroppedEventArgs());
                }
            }
            dragged = null;
            base.OnMouseUp(e);
        }
        protected override void OnClick(EventArgs e) => base.OnClick(AsMouse(e));
        protected override void OnDoubleClick(EventArgs e) => base.OnDoubleClick(AsMouse(e));
        EventArgs AsMouse(EventArgs e) => e as MouseEventArgs ?? new MouseEventArgs(lastButton, 1, PointToClient(MousePosition).X, PointToClient(MousePosition).Y, 0);
    }
}
