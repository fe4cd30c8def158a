// Stand-in for Telerik UI for WinForms: RadSplitContainer and SplitPanel, laid out on plain WinForms panels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI.Docking;

namespace Telerik.WinControls.UI.Docking
{
    /// <summary>
    /// Lays out panels in a row or a column with a splitter gap between them, skipping collapsed
    /// panels. When more than one panel shows, Absolute panels keep their fixed size and the others
    /// share the rest by weights taken from AutoSizeScale. Releasing a left-button drag that
    /// started on a gap moves size between the two panels beside it, saves it back into their size
    /// info and lays the panels out again.
    /// </summary>
    public enum SplitPanelSizeMode { Auto, Absolute }
}

namespace Telerik.WinControls.UI
{
    public class SplitPanelSizeInfo
    {
        internal Action Changed;
        SplitPanelSizeMode mode;
        Size absolute;
        SizeF scale;
        public SplitPanelSizeMode SizeMode { get => mode; set { mode = value; Changed?.Invoke(); } }
        public Size AbsoluteSize { get => absolute; set { absolute = value; Changed?.Invoke(); } }
        public SizeF AutoSizeScale { get => scale; set { scale = value; Changed?.Invoke(); } }
        public Size SplitterCorrection { get; set; }
        public Size MinimumSize { get; set; }
        public Size MaximumSize { get; set; }
    }

    public class SplitPanelElement : VisualElement { }
    public class SplitContainerElement : VisualElement
    {
        public int SplitterWidth { get; set; }
        public bool EnableCollapsing { get; set; }
        public bool UseSplitterButtons { get; set; }
    }
    public class SplitterElement : VisualElement { public bool Fixed { get; set; } }

    public class SplitPanel : RadControl
    {
        bool collapsed;
        public SplitPanel()
        {
            RootElement.Children.Add(new SplitPanelElement());
            SizeInfo.Changed = () => Parent?.PerformLayout();
        }
        public SplitPanelSizeInfo SizeInfo { get; } = new SplitPanelSizeInfo();
        public bool Collapsed { get => collapsed; set { collapsed = value; Visible = !value; Parent?.PerformLayout(); } }
    }

    // Panels sit side by side (Vertical) or stacked (Horizontal) with a draggable gap between them.
    public class RadSplitContainer : SplitPanel
    {
        readonly List<SplitPanel> panels = new List<SplitPanel>();
        Orientation orientation = Orientation.Vertical;
        int splitterWidth = 4, dragIndex = -1, dragStart;

        public RadSplitContainer() { RootElement.Children.Add(new SplitContainerElement()); }

        public IList<SplitPanel> SplitPanels => panels;
        public List<SplitterElement> Splitters { get; } = new List<SplitterElement>();
        public Orientation Orientation { get => orientation; set { orientation = value; PerformLayout(); } }
        public int SplitterWidth { get => splitterWidth; set { splitterWidth = value; PerformLayout(); } }
        /// <summary>
        /// EnableCollapsing and UseSplitterButtons are only stored here and no splitter buttons
        /// appear, unlike Telerik, where they add buttons that collapse panels.
        /// </summary>
        public bool EnableCollapsing { get; set; }
        public bool UseSplitterButtons { get; set; }
        public event SplitterEventHandler SplitterMoved;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is SplitPanel p)) return;
            panels.Add(p);
            if (panels.Count > 1) Splitters.Add(new SplitterElement());
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is SplitPanel p && panels.Remove(p) && Splitters.Count > 0) Splitters.RemoveAt(Splitters.Count - 1);
        }

        bool Vert => orientation == Orientation.Vertical;
        int Along(Size s) => Vert ? s.Width : s.Height;
        List<SplitPanel> Shown => panels.Where(p => !p.Collapsed).ToList();

        static int Clamp(SplitPanel p, int v, Func<Size, int> along)
        {
            int min = along(p.SizeInfo.MinimumSize), max = along(p.SizeInfo.MaximumSize);
            if (max > 0) v = Math.Min(v, max);
            return Math.Max(v, min);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            var shown = Shown;
            var area = DisplayRectangle;
            int total = Math.Max(0, Along(area.Size) - splitterWidth * Math.Max(0, shown.Count - 1));
            var sizes = new int[shown.Count];
            int rest = total; float weights = 0;
            for (int i = 0; i < shown.Count; i++)
            {
                var si = shown[i].SizeInfo;
                if (si.SizeMode == SplitPanelSizeMode.Absolute && shown.Count > 1) { sizes[i] = Clamp(shown[i], Along(si.AbsoluteSize), Along); rest -= sizes[i]; }
                else weights += Weight(shown[i]);
            }
            for (int i = 0; i < shown.Count; i++)
                if (!(shown[i].SizeInfo.SizeMode == SplitPanelSizeMode.Absolute && shown.Count > 1))
                    sizes[i] = weights > 0 ? (int)(Math.Max(0, rest) * Weight(shown[i]) / weights) : 0;
            if (weights == 0 && shown.Count > 0) sizes[shown.Count - 1] += rest;
            int pos = Vert ? area.X : area.Y;
            for (int i = 0; i < shown.Count; i++)
            {
                shown[i].Bounds = Vert ? new Rectangle(pos, area.Y, sizes[i], area.Height) : new Rectangle(area.X, pos, area.Width, sizes[i]);
                pos += sizes[i] + splitterWidth;
            }
            base.OnLayout(e);
        }

        float Weight(SplitPanel p) => Math.Max(0.05f, 1 + (Vert ? p.SizeInfo.AutoSizeScale.Width : p.SizeInfo.AutoSizeScale.Height));

        int SplitterAt(Point pt)
        {
            var shown = Shown;
            for (int i = 0; i < shown.Count - 1; i++)
            {
                int edge = Vert ? shown[i].Right : shown[i].Bottom, v = Vert ? pt.X : pt.Y;
                int idx = panels.IndexOf(shown[i]);
                if (v >= edge && v < edge + splitterWidth) return idx < Splitters.Count && Splitters[idx].Fixed ? -1 : i;
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragIndex = e.Button == MouseButtons.Left ? SplitterAt(e.Location) : -1;
            dragStart = Vert ? e.X : e.Y;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragIndex < 0) Cursor = SplitterAt(e.Location) >= 0 ? (Vert ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragIndex < 0) return;
            int delta = (Vert ? e.X : e.Y) - dragStart;
            var shown = Shown;
            SplitPanel a = shown[dragIndex], b = shown[dragIndex + 1];
            int sa = Along(a.Size), sb = Along(b.Size);
            delta = Math.Max(-sa, Math.Min(sb, delta));
            Resize(a, sa + delta, sa + sb);
            Resize(b, sb - delta, sa + sb);
            dragIndex = -1;
            PerformLayout();
            SplitterMoved?.Invoke(this, new SplitterEventArgs(e.X, e.Y, Vert ? a.Right : 0, Vert ? 0 : a.Bottom));
        }

        void Resize(SplitPanel p, int size, int pair)
        {
            var si = p.SizeInfo;
            if (si.SizeMode == SplitPanelSizeMode.Absolute)
                si.AbsoluteSize = Vert ? new Size(size, si.AbsoluteSize.Height) : new Size(si.AbsoluteSize.Width, size);
            else
            {
                float w = 2f * size / Math.Max(1, pair) - 1;
                si.AutoSizeScale = Vert ? new SizeF(w, si.AutoSizeScale.Height) : new SizeF(si.AutoSizeScale.Width, w);
            }
        }
    }
}
