// Stand-in for ObjectListView (namespace BrightIdeasSoftware), written from how RenveLix calls it:
// a WinForms ListView that shows model objects through each column's AspectName, edits a cell in
// place on activation and writes the value back, and raises FormatCell, CellEditStarting,
// CellEditFinishing and CellRightClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum CellEditActivateMode { None, SingleClick, DoubleClick }
        public enum ColumnSelectBehaviour { None }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public CellEditActivateMode CellEditActivation;
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour;
        /// <summary>
        /// These flags are plain fields that nothing in this stub reads, so settings such as
        /// ShowSortIndicators or SelectAllOnControlA change nothing here, while ObjectListView acts
        /// on them.
        /// </summary>
        public bool UseCellFormatEvents, CellEditUseWholeCell, HasCollapsibleGroups, SelectAllOnControlA, SelectColumnsMenuStaysOpen, SelectColumnsOnRightClick, ShowFilterMenuOnRightClick, ShowSortIndicators;
        public event EventHandler<FormatCellEventArgs> FormatCell;
        public event EventHandler<CellEditEventArgs> CellEditStarting, CellEditFinishing;
        public event EventHandler<CellRightClickEventArgs> CellRightClick;
        private CellEditEventArgs editing;

        public ObjectListView()
        {
            View = View.Details;
        }

        public IEnumerable Objects { get; private set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        public IList SelectedObjects => SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToList();

        public object SelectedObject
        {
            get => SelectedItems.Count == 1 ? SelectedItems[0].Tag : null;
            set
            {
                foreach (ListViewItem it in Items) it.Selected = Equals(it.Tag, value);
                if (SelectedItems.Count > 0) SelectedItems[0].EnsureVisible();
            }
        }

        public void SetObjects(IEnumerable models)
        {
            ArrayList list = new ArrayList();
            foreach (object m in models ?? list) list.Add(m);
            Objects = list;
            BeginUpdate();
            Items.Clear();
            foreach (object m in list)
            {
                ListViewItem it = new ListViewItem { Tag = m, UseItemStyleForSubItems = false };
                Fill(it);
                Items.Add(it);
            }
            EndUpdate();
        }

        public void RefreshObjects(IList models)
        {
            foreach (ListViewItem it in Items) if (models.Contains(it.Tag)) Fill(it);
        }

        private void Fill(ListViewItem it)
        {
            while (it.SubItems.Count < Columns.Count) it.SubItems.Add("");
            foreach (OLVColumn c in Columns)
            {
                ListViewItem.ListViewSubItem s = it.SubItems[c.Index];
                s.Text = c.GetText(it.Tag);
                s.ForeColor = ForeColor;
                s.BackColor = BackColor;
                if (UseCellFormatEvents) FormatCell?.Invoke(this, new FormatCellEventArgs { Model = it.Tag, Column = c, SubItem = s });
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right) CellRightClick?.Invoke(this, new CellRightClickEventArgs());
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CellEditActivation == CellEditActivateMode.SingleClick) StartEdit(e.Location);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (CellEditActivation == CellEditActivateMode.DoubleClick) StartEdit(e.Location);
        }

        private void StartEdit(Point p)
        {
            ListViewHitTestInfo h = HitTest(p);
            if (editing != null || h.Item == null || h.SubItem == null) return;
            OLVColumn c = (OLVColumn)Columns[h.Item.SubItems.IndexOf(h.SubItem)];
            if (!c.IsEditable) return;
            Rectangle r = new Rectangle(h.SubItem.Bounds.X, h.SubItem.Bounds.Y, c.Width, h.SubItem.Bounds.Height);
            object value = c.GetValue(h.Item.Tag);
            // The editor is always a TextBox here, whereas ObjectListView picks an editor by the
            // value's type, such as a date picker for a DateTime.
            CellEditEventArgs e = new CellEditEventArgs { Column = c, RowObject = h.Item.Tag, Value = value, CellBounds = r, Control = new TextBox { Bounds = r, Text = Convert.ToString(value) } };
            CellEditStarting?.Invoke(this, e);
            if (e.Cancel) return;
            editing = e;
            Controls.Add(e.Control);
            e.Control.KeyDown += (s, k) => { if (k.KeyCode == Keys.Enter || k.KeyCode == Keys.Escape) { k.SuppressKeyPress = true; FinishEdit(k.KeyCode == Keys.Escape); } };
            e.Control.Leave += (s, a) => FinishEdit(false);
            e.Control.Focus();
        }

        private void FinishEdit(bool cancel)
        {
            CellEditEventArgs e = editing;
            if (e == null) return;
            editing = null;
            e.Cancel = cancel;
            e.NewValue = e.Control is NumericUpDown n ? n.Value : (object)e.Control.Text;
            CellEditFinishing?.Invoke(this, e);
            if (!e.Cancel)
            {
                e.Column.PutValue(e.RowObject, e.NewValue);
                RefreshObjects(new[] { e.RowObject });
            }
            Controls.Remove(e.Control);
            e.Control.Dispose();
            Focus();
        }
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName, AspectToStringFormat;
        public bool IsEditable = true, IsVisible = true, Groupable, Hideable, Searchable, Sortable, FillsFreeSpace;
        public int MinimumWidth;
        public HorizontalAlignment HeaderTextAlign;

        internal object GetValue(object model)
        {
            // AspectName is looked up as one member name, so a dotted path such as Owner.Name
            // finds nothing and gives null here, while ObjectListView follows each part of the
            // path.
            System.Reflection.PropertyInfo p = model.GetType().GetProperty(AspectName);
            return p != null ? p.GetValue(model) : model.GetType().GetField(AspectName)?.GetValue(model);
        }

        internal string GetText(object model)
        {
            object v = GetValue(model);
            return string.IsNullOrEmpty(AspectToStringFormat) ? Convert.ToString(v) : string.Format(AspectToStringFormat, v);
        }

        internal void PutValue(object model, object value)
        {
            System.Reflection.PropertyInfo p = model.GetType().GetProperty(AspectName);
            if (p != null) { if (p.CanWrite) p.SetValue(model, Convert.ChangeType(value, p.PropertyType)); }
            else
            {
                System.Reflection.FieldInfo f = model.GetType().GetField(AspectName);
                f?.SetValue(model, Convert.ChangeType(value, f.FieldType));
            }
        }
    }

    public class FormatCellEventArgs : EventArgs
    {
        public object Model;
        public OLVColumn Column;
        public ListViewItem.ListViewSubItem SubItem;
    }

    public class CellEditEventArgs : EventArgs
    {
        public OLVColumn Column;
        public object RowObject, Value, NewValue;
        public Rectangle CellBounds;
        public Control Control;
        public bool Cancel;
    }

    /// <summary>
    /// These arguments carry no model, column or menu, unlike ObjectListView's, which name the
    /// clicked cell and let the handler supply a context menu.
    /// </summary>
    public class CellRightClickEventArgs : EventArgs { }

    public class HeaderStateStyle { }

    public class HeaderFormatStyle
    {
        public HeaderStateStyle Hot, Normal, Pressed;
    }
}
