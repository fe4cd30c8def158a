// Stand-in for Telerik UI for WinForms: RadListView in details mode, on a WinForms ListView bound to a list
// through DataSource, with its cell/item formatting, editing and checking events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public enum ListViewType { ListView, IconsView, DetailsView }
    public enum ListViewBestFitColumnMode { None, HeaderCells, DataCells, AllCells }

    public class ListViewDataItem
    {
        readonly RadListView owner;
        ToggleState check;
        internal ListViewItem Native;
        internal ListViewDataItem(RadListView owner, object bound) { this.owner = owner; DataBoundItem = bound; }
        public object DataBoundItem { get; internal set; }
        public object Value => DataBoundItem;
        public bool Selected => Native?.Selected == true;
        public ToggleState CheckState
        {
            get => owner.CheckedProperty(DataBoundItem) is PropertyDescriptor p ? (Equals(p.GetValue(DataBoundItem), true) ? ToggleState.On : ToggleState.Off) : check;
            set
            {
                if (value == CheckState) return;
                check = value;
                if (owner.CheckedProperty(DataBoundItem) is PropertyDescriptor p) p.SetValue(DataBoundItem, value == ToggleState.On);
                // The row shows again with its formatting, reading the bound item's values as they are now.
                owner.RefreshRow(this);
                owner.OnItemCheckedChanged(this);
            }
        }
    }

    public class ListViewDetailColumn
    {
        internal RadListView Owner;
        internal PropertyDescriptor Property;
        internal ColumnHeader Header;
        string header;
        float width = 100;
        bool visible = true;
        internal ListViewDetailColumn(RadListView owner, PropertyDescriptor property) { Owner = owner; Property = property; FieldName = property.Name; header = property.Name; }
        public string FieldName { get; }
        public string Name => FieldName;
        public string HeaderText { get => header; set { header = value; if (Header != null) Header.Text = value; } }
        public bool Visible { get => visible; set { visible = value; Owner.RebuildColumns(); } }
        public float MinWidth { get; set; }
        public float MaxWidth { get; set; }
        public float Width
        {
            get => width;
            set { width = Math.Max(MinWidth, MaxWidth > 0 ? Math.Min(MaxWidth, value) : value); if (Header != null && Header.Width != (int)width) Header.Width = (int)width; }
        }
        public ListViewBestFitColumnMode AutoSizeMode { get; set; }
        public bool Current => Owner.CurrentColumn == this;
        public void BestFit() => Owner.BestFit(this);
    }

    public class DetailListViewDetailColumn : ListViewDetailColumn
    {
        internal DetailListViewDetailColumn(RadListView owner, PropertyDescriptor property) : base(owner, property) { }
    }

    public class ListViewColumnCollection : Collection<ListViewDetailColumn>
    {
        public ListViewDetailColumn this[string name] => this.FirstOrDefault(c => c.Name == name);
    }

    public class ListViewDataItemCollection : IReadOnlyList<ListViewDataItem>
    {
        readonly RadListView owner;
        internal readonly List<ListViewDataItem> List = new List<ListViewDataItem>();
        internal ListViewDataItemCollection(RadListView owner) { this.owner = owner; }
        public int Count => List.Count;
        public ListViewDataItem this[int i] => List[i];
        public int IndexOf(ListViewDataItem item) => List.IndexOf(item);
        public void Remove(ListViewDataItem item) => (owner.DataSource as IList)?.Remove(item.DataBoundItem);
        public void Clear() => owner.ClearItems();
        public IEnumerator<ListViewDataItem> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ListViewSelectedItemCollection : IReadOnlyList<ListViewDataItem>
    {
        readonly RadListView owner;
        internal ListViewSelectedItemCollection(RadListView owner) { this.owner = owner; }
        List<ListViewDataItem> Current => owner.NativeSelected().ToList();
        public int Count => owner.NativeSelected().Count();
        public ListViewDataItem this[int i] => Current[i];
        public void Clear() => owner.SelectedIndices.Clear();
        public IEnumerator<ListViewDataItem> GetEnumerator() => Current.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DetailListViewElement : LightVisualElement
    {
        internal RadListView Owner;
        public void BestFitColumns() { foreach (var c in Owner.Columns) if (c.Visible) c.BestFit(); }
    }

    public class RadListViewElement : LightVisualElement
    {
        internal RadListView Owner;
        public DetailListViewElement ViewElement { get; internal set; }
        public void SynchronizeVisualItems() => Owner.RefreshRows();
        public Point PointFromScreen(Point p) => Owner.PointToClient(p);
    }

    public class DetailListViewCellsContainer : LightVisualElement
    {
        public DetailListViewElement Context { get; internal set; }
    }

    public class DetailListViewVisualItem : LightVisualElement
    {
        internal DetailListViewVisualItem(ListViewDataItem data, DetailListViewElement view)
        {
            Data = data;
            CellsContainer = new DetailListViewCellsContainer { Context = view };
        }
        public ListViewDataItem Data { get; }
        public bool Selected => Data.Selected;
        public RadElement ToggleElement { get; } = new RadElement();
        public DetailListViewCellsContainer CellsContainer { get; }
    }

    public abstract class DetailListViewCellElement : LightVisualElement
    {
        protected DetailListViewCellElement(ListViewDetailColumn column) { Data = column; }
        public ListViewDetailColumn Data { get; }
        public Rectangle ControlBoundingRectangle { get; internal set; }
    }

    public class DetailListViewHeaderCellElement : DetailListViewCellElement
    {
        public DetailListViewHeaderCellElement(ListViewDetailColumn column) : base(column) { }
    }

    public class DetailListViewDataCellElement : DetailListViewCellElement
    {
        public DetailListViewDataCellElement(DetailListViewVisualItem owner, ListViewDetailColumn column) : base(column)
        {
            RowElement = owner;
            CreateChildElements();
        }
        public DetailListViewVisualItem RowElement { get; }
        public ListViewDataItem Row => RowElement.Data;
        protected virtual void CreateChildElements() { }
        protected virtual Type ThemeEffectiveType => GetType();
        public virtual void Synchronize() { Text = Data.Owner.CellText(Row, Data); }
        /// <summary>
        /// This stub never calls IsCompatible, because it builds new cell elements on every
        /// refresh. Telerik reuses cell elements and asks IsCompatible whether an existing element
        /// can serve a column.
        /// </summary>
        public virtual bool IsCompatible(ListViewDetailColumn data, object context) => true;
    }

    public abstract class BaseInputEditor
    {
        internal Control Control;
        public abstract object Value { get; set; }
    }

    public class ListViewTextBoxEditor : BaseInputEditor
    {
        public override object Value { get => Control.Text; set => Control.Text = value?.ToString(); }
    }

    public class ListViewDropDownListEditor : BaseInputEditor
    {
        readonly RadDropDownListElement element = new RadDropDownListElement();
        public RadElement EditorElement => element;
        public override object Value
        {
            get => element.SelectedItem?.Text;
            set => element.SelectedIndex = element.Items.ToList().FindIndex(i => Equals(i.Text, value) || Equals(i.Value, value));
        }
    }

    public class ListViewColumnCreatingEventArgs : EventArgs
    {
        public ListViewColumnCreatingEventArgs(ListViewDetailColumn column) { Column = column; }
        public ListViewDetailColumn Column { get; }
    }
    public class ListViewCellFormattingEventArgs : EventArgs
    {
        public ListViewCellFormattingEventArgs(DetailListViewCellElement cell) { CellElement = cell; }
        public DetailListViewCellElement CellElement { get; }
    }
    public class ListViewCellElementCreatingEventArgs : EventArgs
    {
        public ListViewCellElementCreatingEventArgs(DetailListViewCellElement cell) { CellElement = cell; }
        public DetailListViewCellElement CellElement { get; set; }
    }
    public class ListViewVisualItemEventArgs : EventArgs
    {
        public ListViewVisualItemEventArgs(DetailListViewVisualItem item) { VisualItem = item; }
        public DetailListViewVisualItem VisualItem { get; }
    }
    public class ListViewItemEventArgs : EventArgs
    {
        public ListViewItemEventArgs(ListViewDataItem item) { Item = item; }
        public ListViewDataItem Item { get; }
    }
    public class ListViewItemCancelEventArgs : CancelEventArgs
    {
        public ListViewItemCancelEventArgs(ListViewDataItem item) { Item = item; }
        public ListViewDataItem Item { get; }
    }
    public class ListViewItemEditingEventArgs : ListViewItemCancelEventArgs
    {
        public ListViewItemEditingEventArgs(ListViewDataItem item, RadListViewElement element) : base(item) { ListViewElement = element; }
        public RadListViewElement ListViewElement { get; }
    }
    public class ListViewItemEditedEventArgs : EventArgs
    {
        public ListViewItemEditedEventArgs(DetailListViewVisualItem item) { VisualItem = item; }
        public DetailListViewVisualItem VisualItem { get; }
    }
    public class ListViewItemEditorRequiredEventArgs : ListViewItemEventArgs
    {
        public ListViewItemEditorRequiredEventArgs(ListViewDataItem item) : base(item) { }
        public BaseInputEditor Editor { get; set; }
    }
    public class ListViewItemEditorInitializedEventArgs : EventArgs
    {
        public ListViewItemEditorInitializedEventArgs(BaseInputEditor editor, DetailListViewVisualItem item) { Editor = editor; VisualItem = item; }
        public BaseInputEditor Editor { get; }
        public DetailListViewVisualItem VisualItem { get; }
    }
    public class ListViewItemValueChangingEventArgs : ListViewItemCancelEventArgs
    {
        public ListViewItemValueChangingEventArgs(ListViewDataItem item, object newValue, object oldValue) : base(item) { NewValue = newValue; OldValue = oldValue; }
        public object NewValue { get; set; }
        public object OldValue { get; }
    }
    public class ListViewItemValueChangedEventArgs : ListViewItemEventArgs
    {
        public ListViewItemValueChangedEventArgs(ListViewDataItem item) : base(item) { }
    }

    public delegate void ListViewColumnCreatingEventHandler(object sender, ListViewColumnCreatingEventArgs e);
    public delegate void ListViewCellFormattingEventHandler(object sender, ListViewCellFormattingEventArgs e);
    public delegate void ListViewCellElementCreatingEventHandler(object sender, ListViewCellElementCreatingEventArgs e);
    public delegate void ListViewVisualItemEventHandler(object sender, ListViewVisualItemEventArgs e);
    public delegate void ListViewItemEventHandler(object sender, ListViewItemEventArgs e);
    public delegate void ListViewItemEditingEventHandler(object sender, ListViewItemEditingEventArgs e);
    public delegate void ListViewItemEditedEventHandler(object sender, ListViewItemEditedEventArgs e);
    public delegate void ListViewItemEditorRequiredEventHandler(object sender, ListViewItemEditorRequiredEventArgs e);
    public delegate void ListViewItemEditorInitializedEventHandler(object sender, ListViewItemEditorInitializedEventArgs e);
    public delegate void ListViewItemValueChangingEventHandler(object sender, ListViewItemValueChangingEventArgs e);
    public delegate void ListViewItemValueChangedEventHandler(object sender, ListViewItemValueChangedEventArgs e);

    public class RadListView : ListView, ISupportInitialize
    {
        object dataSource;
        string checkedMember;
        int updates;
        bool syncing, focusingEditor, selectionPending, allowCheck;
        ListViewDataItem lastSelected, editItem;
        int lastCount;
        ListViewDetailColumn editColumn;
        MouseButtons lastButton;
        int downClicks;
        bool clicked;
        // Mono lays its header control below the rows when the header shows only after the list was created;
        // ordering the children again then puts it on top.
        static readonly MethodInfo MonoChildrenZOrder = Type.GetType("Mono.Runtime") == null ? null
            : typeof(Control).GetMethod("UpdateChildrenZOrder", BindingFlags.Instance | BindingFlags.NonPublic);

        public RadListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Items = new ListViewDataItemCollection(this);
            SelectedItems = new ListViewSelectedItemCollection(this);
            var view = new DetailListViewElement { Owner = this };
            ListViewElement = new RadListViewElement { Owner = this, ViewElement = view };
            RootElement.Children.Add(ListViewElement);
            ElementTree = new ComponentThemableElementTree(RootElement, HitTestElement);
            if (MonoChildrenZOrder != null && typeof(ListView).GetField("header_control", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this) is Control header)
                header.VisibleChanged += (s, e) => { if (header.Visible && IsHandleCreated) MonoChildrenZOrder.Invoke(this, null); };
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public ComponentThemableElementTree ElementTree { get; }
        public RadListViewElement ListViewElement { get; }
        /// <summary>
        /// ThemeName is only stored in this stub and changes nothing on screen, unlike Telerik,
        /// where setting it applies the named theme to the control.
        /// </summary>
        public string ThemeName { get; set; }
        public virtual string ThemeClassName => GetType().FullName;
        public bool EnableAnalytics { get; set; }
        /// <summary>
        /// ViewType is only stored in this stub, which always shows the details layout set in the
        /// constructor, unlike Telerik, where ViewType switches the control between list, icons and
        /// details layouts.
        /// </summary>
        public ListViewType ViewType { get; set; } = ListViewType.DetailsView;
        /// <summary>
        /// HeaderHeight is only stored in this stub, so the native header keeps its own height,
        /// unlike Telerik, where the value sets the height of the column header row.
        /// </summary>
        public float HeaderHeight { get; set; } = 25;
        /// <summary>
        /// ItemSpacing, AllowArbitraryItemHeight, AllowArbitraryItemWidth, AllowRemove and
        /// AllowDragDrop are only stored in this stub and change nothing. In Telerik they set the
        /// space between items, let items size to their content, let the Delete key remove the
        /// selected item, and let items be dragged.
        /// </summary>
        public int ItemSpacing { get; set; }
        public bool AllowArbitraryItemHeight { get; set; }
        public bool AllowArbitraryItemWidth { get; set; }
        public bool AllowRemove { get; set; }
        public bool AllowEdit { get; set; } = true;
        public bool AllowDragDrop { get; set; }
        public bool ShowGridLines { get => GridLines; set => GridLines = value; }
        public bool ShowCheckBoxes { get => CheckBoxes; set { CheckBoxes = value; RefreshRows(); } }
        public string CheckedMember { get => checkedMember; set { checkedMember = value; RefreshRows(); } }

        public new ListViewColumnCollection Columns { get; } = new ListViewColumnCollection();
        public new ListViewDataItemCollection Items { get; }
        public new ListViewSelectedItemCollection SelectedItems { get; }
        public List<ListViewDataItem> CheckedItems => Items.Where(i => i.CheckState == ToggleState.On).ToList();
        public ListViewDetailColumn CurrentColumn { get; set; }
        public BaseInputEditor ActiveEditor { get; private set; }
        public bool IsEditing => ActiveEditor != null;

        public event ListViewColumnCreatingEventHandler ColumnCreating;
        public event ListViewCellFormattingEventHandler CellFormatting;
        public event ListViewCellElementCreatingEventHandler CellCreating;
        public event ListViewVisualItemEventHandler VisualItemFormatting;
        public event ListViewItemEditingEventHandler ItemEditing;
        public event ListViewItemEditedEventHandler ItemEdited;
        public event ListViewItemEditorRequiredEventHandler EditorRequired;
        public event ListViewItemEditorInitializedEventHandler EditorInitialized;
        public event ListViewItemValueChangingEventHandler ItemValueChanging;
        public event ListViewItemValueChangedEventHandler ItemValueChanged;
        public event ListViewItemEventHandler ItemCheckedChanged;
        public event ListViewItemEventHandler ItemMouseDoubleClick;
        public event EventHandler SelectedItemChanged;

        public void BeginInit() { }
        public void EndInit() { }

        // Binding: columns come from the item type's public properties, rows from the list.
        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList old) old.ListChanged -= OnListChanged;
                EndEdit();
                dataSource = value;
                Columns.Clear();
                if (value != null)
                {
                    foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(value))
                    {
                        var col = new DetailListViewDetailColumn(this, p);
                        ColumnCreating?.Invoke(this, new ListViewColumnCreatingEventArgs(col));
                        Columns.Add(col);
                    }
                }
                if (value is IBindingList bl) bl.ListChanged += OnListChanged;
                RebuildColumns();
            }
        }

        internal PropertyDescriptor CheckedProperty(object item) =>
            string.IsNullOrEmpty(checkedMember) || item == null ? null : TypeDescriptor.GetProperties(item)[checkedMember];

        IEnumerable<ListViewDetailColumn> Shown => Columns.Where(c => c.Visible);

        internal void RebuildColumns()
        {
            syncing = true;
            base.BeginUpdate();
            base.Columns.Clear();
            foreach (var c in Columns) c.Header = null;
            foreach (var c in Shown)
                c.Header = base.Columns.Add(c.HeaderText, (int)c.Width);
            base.EndUpdate();
            syncing = false;
            RebuildItems();
        }

        void RebuildItems()
        {
            var keep = NativeSelected().Select(i => i.DataBoundItem).ToList();
            syncing = true;
            base.BeginUpdate();
            base.Items.Clear();
            Items.List.Clear();
            if (dataSource is IEnumerable list && Columns.Count > 0)
                foreach (var o in list) Insert(Items.Count, o);
            foreach (var i in Items.List) if (keep.Contains(i.DataBoundItem)) i.Native.Selected = true;
            base.EndUpdate();
            syncing = false;
            RaiseSelection();
        }

        internal void ClearItems()
        {
            syncing = true;
            base.Items.Clear();
            Items.List.Clear();
            syncing = false;
            RaiseSelection();
        }

        void Insert(int index, object o)
        {
            var item = new ListViewDataItem(this, o);
            item.Native = new ListViewItem { Tag = item, UseItemStyleForSubItems = false };
            Items.List.Insert(index, item);
            base.Items.Insert(index, item.Native);
            RefreshRow(item);
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var list = (IList)sender;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    syncing = true;
                    Insert(e.NewIndex, list[e.NewIndex]);
                    syncing = false;
                    break;
                case ListChangedType.ItemDeleted:
                    syncing = true;
                    base.Items.RemoveAt(e.NewIndex);
                    Items.List.RemoveAt(e.NewIndex);
                    syncing = false;
                    RaiseSelection();
                    break;
                case ListChangedType.ItemChanged:
                    var item = Items.List[e.NewIndex];
                    item.DataBoundItem = list[e.NewIndex];
                    RefreshRow(item);
                    break;
                default:
                    RebuildItems();
                    break;
            }
        }

        internal string CellText(ListViewDataItem item, ListViewDetailColumn col) =>
            col.Property.GetValue(item.DataBoundItem)?.ToString() ?? "";

        DetailListViewVisualItem Visual(ListViewDataItem item) => new DetailListViewVisualItem(item, ListViewElement.ViewElement);

        /// <summary>
        /// This stub builds a new cell and raises CellCreating and CellFormatting for every cell on
        /// each row refresh. CellAt also calls MakeCell on each mouse down and hit test, so
        /// handlers run far more often here than in Telerik, which creates cell elements once and
        /// then reuses them.
        /// </summary>
        DetailListViewCellElement MakeCell(DetailListViewVisualItem visual, ListViewDetailColumn col)
        {
            var creating = new ListViewCellElementCreatingEventArgs(new DetailListViewDataCellElement(visual, col));
            CellCreating?.Invoke(this, creating);
            var cell = creating.CellElement;
            (cell as DetailListViewDataCellElement)?.Synchronize();
            CellFormatting?.Invoke(this, new ListViewCellFormattingEventArgs(cell));
            return cell;
        }

        // Runs the formatting events for one row and shows the result in the ListView row.
        internal void RefreshRow(ListViewDataItem item)
        {
            // Only Text, BackColor and ForeColor of the formatted row and cell elements reach the
            // native ListView row. Telerik paints the elements themselves, so other properties set
            // in VisualItemFormatting or CellFormatting, such as Font or Image, show there but are
            // dropped in this stub.
            var visual = Visual(item);
            VisualItemFormatting?.Invoke(this, new ListViewVisualItemEventArgs(visual));
            var native = item.Native;
            Color back = visual.BackColor.IsEmpty ? BackColor : visual.BackColor, fore = visual.ForeColor.IsEmpty ? ForeColor : visual.ForeColor;
            int i = 0;
            foreach (var col in Shown)
            {
                var cell = MakeCell(visual, col);
                string text = cell.Text;
                if (string.IsNullOrEmpty(text))
                    text = cell.Children.OfType<RadItem>().FirstOrDefault(c => c.IsElementVisible)?.Text ?? "";
                var sub = i == 0 ? native.SubItems[0] : i < native.SubItems.Count ? native.SubItems[i] : native.SubItems.Add("");
                sub.Text = text;
                sub.BackColor = cell.BackColor.IsEmpty ? back : cell.BackColor;
                sub.ForeColor = cell.ForeColor.IsEmpty ? fore : cell.ForeColor;
                i++;
            }
            SyncCheck(item);
        }

        internal void RefreshRows() { foreach (var i in Items.List) RefreshRow(i); }

        internal void SyncCheck(ListViewDataItem item)
        {
            bool was = syncing;
            syncing = true;
            item.Native.Checked = item.CheckState == ToggleState.On;
            syncing = was;
        }

        internal void OnItemCheckedChanged(ListViewDataItem item) => ItemCheckedChanged?.Invoke(this, new ListViewItemEventArgs(item));

        // A ListView also toggles the box on a double-click; only a click on the box itself or the keyboard checks.
        protected override void OnKeyDown(KeyEventArgs e) { allowCheck = true; base.OnKeyDown(e); }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            if (syncing || !(e.Item.Tag is ListViewDataItem item)) return;
            if (allowCheck) item.CheckState = e.Item.Checked ? ToggleState.On : ToggleState.Off;
            else SyncCheck(item);
        }

        public void CheckAllItems() { foreach (var i in Items.List) i.CheckState = ToggleState.On; }

        internal void BestFit(ListViewDetailColumn col)
        {
            int idx = Shown.ToList().IndexOf(col);
            if (idx < 0) return;
            int w = TextRenderer.MeasureText(col.HeaderText, Font).Width;
            foreach (ListViewItem n in base.Items)
                w = Math.Max(w, TextRenderer.MeasureText(n.SubItems[idx].Text, Font).Width);
            col.Width = w + (idx == 0 && CheckBoxes ? 30 : 12);
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            var col = Columns.FirstOrDefault(c => c.Header == base.Columns[e.ColumnIndex]);
            if (!syncing && col != null && (int)col.Width != col.Header.Width) col.Width = col.Header.Width;
        }

        public new void BeginUpdate() { updates++; base.BeginUpdate(); }
        public new void EndUpdate()
        {
            if (updates > 0) updates--;
            if (updates == 0) RefreshRows();
            base.EndUpdate();
        }

        // Selection
        internal IEnumerable<ListViewDataItem> NativeSelected() => SelectedIndices.Cast<int>().OrderBy(i => i).Select(i => Items.List[i]);

        public ListViewDataItem SelectedItem
        {
            get
            {
                var f = FocusedItem?.Tag as ListViewDataItem;
                return f != null && f.Selected ? f : NativeSelected().FirstOrDefault();
            }
            set => Select(value == null ? new ListViewDataItem[0] : new[] { value });
        }

        public int SelectedIndex
        {
            get => SelectedItem == null ? -1 : Items.IndexOf(SelectedItem);
            set => SelectedItem = value >= 0 && value < Items.Count ? Items[value] : null;
        }

        public ListViewDataItem CurrentItem { get => FocusedItem?.Tag as ListViewDataItem; set { if (value != null) FocusedItem = value.Native; } }

        public void Select(ListViewDataItem[] items)
        {
            syncing = true;
            SelectedIndices.Clear();
            foreach (var i in items) i.Native.Selected = true;
            if (items.Length > 0) { FocusedItem = items[items.Length - 1].Native; items[items.Length - 1].Native.EnsureVisible(); }
            syncing = false;
            RaiseSelection();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (syncing || selectionPending) return;
            if (!IsHandleCreated) { RaiseSelection(); return; }
            selectionPending = true;
            BeginInvoke(new Action(() => { selectionPending = false; RaiseSelection(); }));
        }

        void RaiseSelection()
        {
            var sel = SelectedItem;
            int count = SelectedIndices.Count;
            if (sel == lastSelected && count == lastCount) return;
            lastSelected = sel;
            lastCount = count;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        // Hit testing: the data cell under a point, its visible button child, or the view itself.
        Rectangle CellBounds(ListViewDataItem item, ListViewDetailColumn col)
        {
            var b = item.Native.Bounds;
            int x = b.X;
            foreach (var c in Shown) { if (c == col) break; x += c.Header.Width; }
            return new Rectangle(x, b.Y, col.Header.Width, b.Height);
        }

        DetailListViewDataCellElement CellAt(Point p)
        {
            var native = GetItemAt(p.X, p.Y);
            if (!(native?.Tag is ListViewDataItem item)) return null;
            foreach (var col in Shown)
            {
                var r = CellBounds(item, col);
                if (p.X < r.X || p.X >= r.Right) continue;
                var cell = MakeCell(Visual(item), col) as DetailListViewDataCellElement;
                if (cell != null) cell.ControlBoundingRectangle = r;
                return cell;
            }
            return null;
        }

        RadElement HitTestElement(Point p)
        {
            var cell = CellAt(p);
            if (cell == null) return ListViewElement.ViewElement;
            return (RadElement)cell.Children.OfType<RadItem>().FirstOrDefault(c => c.IsElementVisible) ?? cell;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var cell = CellAt(e.Location);
            allowCheck = CheckBoxes && e.Clicks == 1 && cell != null && cell.Data == Shown.First() && e.X - cell.ControlBoundingRectangle.X < 20;
            if (cell != null)
            {
                CurrentColumn = cell.Data;
                cell.Children.OfType<RadItem>().FirstOrDefault(c => c.IsElementVisible)?.RaiseMouseDown(e);
            }
            downClicks = e.Clicks;
            clicked = false;
            base.OnMouseDown(e);
        }

        // A ListView raises clicks only over an item, RadListView anywhere on the list: the list raises the
        // ones the ListView left out (both raise them before MouseUp).
        protected override void OnMouseUp(MouseEventArgs e)
        {
            lastButton = e.Button;
            if (!clicked && downClicks > 1) { OnDoubleClick(e); OnMouseDoubleClick(e); }
            else if (!clicked && downClicks == 1) OnMouseClick(e);
            downClicks = 0;
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e) { clicked = true; base.OnMouseClick(e); }
        protected override void OnDoubleClick(EventArgs e) =>
            base.OnDoubleClick(e as MouseEventArgs ?? new MouseEventArgs(lastButton, 2, PointToClient(MousePosition).X, PointToClient(MousePosition).Y, 0));

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            clicked = true;
            base.OnMouseDoubleClick(e);
            if (GetItemAt(e.X, e.Y)?.Tag is ListViewDataItem item)
                ItemMouseDoubleClick?.Invoke(this, new ListViewItemEventArgs(item));
        }

        protected override void OnLostFocus(EventArgs e) { if (!focusingEditor) base.OnLostFocus(e); }

        // Editing: a TextBox or ComboBox over the current cell; the value goes back through ItemValueChanging.
        public bool BeginEdit()
        {
            var item = SelectedItem;
            var col = CurrentColumn;
            if (!AllowEdit || IsEditing || item == null || col?.Header == null) return false;
            var editing = new ListViewItemEditingEventArgs(item, ListViewElement);
            ItemEditing?.Invoke(this, editing);
            if (editing.Cancel) return false;
            var required = new ListViewItemEditorRequiredEventArgs(item);
            EditorRequired?.Invoke(this, required);
            var editor = required.Editor ?? new ListViewTextBoxEditor();
            if (editor is ListViewDropDownListEditor dd)
            {
                var box = new ComboBox { DrawMode = DrawMode.OwnerDrawFixed };
                box.DrawItem += DrawDropDownItem;
                ((RadDropDownListElement)dd.EditorElement).Fill(box);
                box.SelectionChangeCommitted += (s, e) => BeginInvoke(new Action(() => EndEdit()));
                editor.Control = box;
            }
            else editor.Control = new TextBox { Text = CellText(item, col) };
            var ctl = editor.Control;
            ctl.Bounds = CellBounds(item, col);
            ctl.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; EndEdit(e.KeyCode == Keys.Enter); }
            };
            ctl.LostFocus += (s, e) => EndEdit();
            ActiveEditor = editor;
            editItem = item;
            editColumn = col;
            focusingEditor = true;
            Controls.Add(ctl);
            ctl.BringToFront();
            ctl.Focus();
            focusingEditor = false;
            EditorInitialized?.Invoke(this, new ListViewItemEditorInitializedEventArgs(editor, Visual(item)));
            return true;
        }

        // A drop-down item in the colour its RadListDataItem.ForeColor gives it.
        static void DrawDropDownItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && ((ComboBox)sender).Items[e.Index] is RadListDataItem item)
                TextRenderer.DrawText(e.Graphics, item.Text, e.Font, e.Bounds, item.ForeColor.IsEmpty || (e.State & DrawItemState.Selected) != 0 ? e.ForeColor : item.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }

        public bool EndEdit() => EndEdit(true);

        bool EndEdit(bool commit)
        {
            var editor = ActiveEditor;
            if (editor == null) return false;
            ActiveEditor = null;
            var item = editItem;
            var col = editColumn;
            if (commit)
            {
                object old = col.Property.GetValue(item.DataBoundItem), value = editor.Value;
                if ((value?.ToString() ?? "") != (old?.ToString() ?? ""))
                {
                    var changing = new ListViewItemValueChangingEventArgs(item, value, old);
                    ItemValueChanging?.Invoke(this, changing);
                    if (!changing.Cancel && SetValue(item, col, changing.NewValue))
                        ItemValueChanged?.Invoke(this, new ListViewItemValueChangedEventArgs(item));
                }
            }
            bool refocus = editor.Control.ContainsFocus;
            focusingEditor = true;
            Controls.Remove(editor.Control);
            editor.Control.Dispose();
            if (refocus) Focus();
            focusingEditor = false;
            ItemEdited?.Invoke(this, new ListViewItemEditedEventArgs(Visual(item)));
            if (Items.List.Contains(item)) RefreshRow(item);
            return true;
        }

        static bool SetValue(ListViewDataItem item, ListViewDetailColumn col, object value)
        {
            var p = col.Property;
            if (p.IsReadOnly) return false;
            if (value != null && !p.PropertyType.IsInstanceOfType(value))
            {
                string s = value.ToString();
                if (p.PropertyType == typeof(string)) value = s;
                else if (p.Converter.IsValid(s)) value = p.Converter.ConvertFromString(s);
                else return false;
            }
            p.SetValue(item.DataBoundItem, value);
            return true;
        }
    }
}
