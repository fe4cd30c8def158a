// Stand-in for Telerik UI for WinForms: text boxes, button, progress bar, browse editor, drop-down list,
// context menu and tool tip, each on the plain WinForms control that does the same work.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.Enumerations { public enum ToggleState { Off, On, Indeterminate } }
namespace Telerik.WinControls.Themes { public class Office2013LightTheme { } }

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
    public class PositionChangingCancelEventArgs : CancelEventArgs
    {
        public PositionChangingCancelEventArgs(int position) { Position = position; }
        public int Position { get; }
    }
}

namespace Telerik.WinControls.UI
{
    public enum ScrollState { AutoHide, AlwaysHide, AlwaysShow }
    public enum SizingMode { None, UpDownAndRightBottom }
    public enum BrowseEditorDialogType { OpenFileDialog, RadOpenFolderDialog }

    public class RadTextBoxControlElement : LightVisualElement { }

    public class RadTextBoxControl : TextBox, ISupportInitialize
    {
        public RadTextBoxControl() { RootElement.Children.Add(TextBoxElement); }
        public override Color BackColor { get => base.BackColor; set { if (value.A == 255) base.BackColor = value; } }
        public RadTextBoxControlElement TextBoxElement { get; } = new RadTextBoxControlElement();
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadElement GetChildAt(int i) => RootElement.Children[i];
        /// <summary>
        /// ThemeName is only stored, so no theme is applied, and NullText with ShowNullText shows
        /// no placeholder, unlike Telerik's control, which styles itself by theme and shows that
        /// text while the box is empty.
        /// </summary>
        public string ThemeName { get; set; }
        public bool EnableAnalytics { get; set; }
        public string NullText { get; set; }
        public bool ShowNullText { get; set; }
        public ScrollState VerticalScrollBarState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButtonElement : RadItem
    {
        public FillPrimitive ButtonFillElement { get; } = new FillPrimitive();
        public LightVisualElement TextElement { get; } = new LightVisualElement();
        public bool ShowBorder { get; set; } = true;
    }

    public class RadButton : Button
    {
        public RadButtonElement ButtonElement { get; } = new RadButtonElement();
        public ContentAlignment ImageAlignment { get => ImageAlign; set => ImageAlign = value; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
    }

    public class RadProgressBar : ProgressBar, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public int Value1 { get => Value; set => Value = value; }
        /// <summary>
        /// Value2 is only stored and never drawn, while Telerik shows it as a second progress level
        /// behind Value1.
        /// </summary>
        public int Value2 { get; set; }
        public bool ShowProgressIndicators { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    // A text box holding the folder path, with a button that opens a folder browser.
    public class RadBrowseEditor : RadControl
    {
        readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
        public RadBrowseEditor()
        {
            var button = new Button { Text = "...", Dock = DockStyle.Right, Width = 28 };
            button.Click += (s, e) =>
            {
                // A folder browser opens whatever DialogType says, whereas Telerik opens a file
                // dialog when DialogType is OpenFileDialog.
                using (var d = new FolderBrowserDialog { SelectedPath = Value })
                    if (d.ShowDialog(this) == DialogResult.OK) Value = d.SelectedPath;
            };
            box.TextChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(box);
            Controls.Add(button);
            Height = box.PreferredHeight;
        }
        public BrowseEditorDialogType DialogType { get; set; }
        public string Value { get => box.Text; set => box.Text = value; }
        public event EventHandler ValueChanged;
    }

    public class RadListDataItem
    {
        public RadListDataItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; set; }
        public object Value { get; set; }
        public Color ForeColor { get; set; }
        public override string ToString() => Text;
    }

    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        internal Action Changed;
        public void AddRange(IEnumerable<RadListDataItem> items) { foreach (var i in items) Add(i); }
        public void RemoveLast() => RemoveAt(Count - 1);
        protected override void InsertItem(int index, RadListDataItem item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    // The items shown are those the Filter lets through; SelectedValue is the chosen item's Value.
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        Predicate<RadListDataItem> filter;
        bool reloading;
        public RadDropDownList()
        {
            Items.Changed = Reload;
            base.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        public new RadListDataItemCollection Items { get; } = new RadListDataItemCollection();
        public Predicate<RadListDataItem> Filter { get => filter; set { filter = value; Reload(); } }
        public new RadDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set => base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
        public new object SelectedValue
        {
            get => (SelectedItem as RadListDataItem)?.Value;
            set => SelectedItem = base.Items.Cast<RadListDataItem>().FirstOrDefault(i => Equals(i.Value, value));
        }
        public new event PositionChangedEventHandler SelectedIndexChanged;
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!reloading) SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }
        void Reload()
        {
            var keep = SelectedItem;
            reloading = true;
            BeginUpdate();
            base.Items.Clear();
            base.Items.AddRange(Items.Where(i => filter == null || filter(i)).ToArray<object>());
            EndUpdate();
            if (keep != null && base.Items.Contains(keep)) SelectedItem = keep;
            reloading = false;
            if (SelectedItem != keep) OnSelectedIndexChanged(EventArgs.Empty);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    // The in-cell drop-down editor's element; the list view binds it to a ComboBox while editing.
    public class RadDropDownListElement : LightVisualElement
    {
        internal ComboBox Box;
        int selectedIndex = -1;
        public RadDropDownListElement() { Items.Changed = () => { if (Box != null) Fill(Box); }; }
        public RadListDataItemCollection Items { get; } = new RadListDataItemCollection();
        public RadDropDownStyle DropDownStyle { get; set; }
        public SizingMode DropDownSizingMode { get; set; }
        public event EventHandler<PositionChangingCancelEventArgs> SelectedIndexChanging;
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value == selectedIndex) return;
                var e = new PositionChangingCancelEventArgs(value);
                SelectedIndexChanging?.Invoke(this, e);
                if (e.Cancel) { if (Box != null) Box.SelectedIndex = selectedIndex; return; }
                selectedIndex = value;
                if (Box != null && Box.SelectedIndex != value) Box.SelectedIndex = value;
            }
        }
        public RadListDataItem SelectedItem => selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null;
        public void ShowPopup() { if (Box != null) Box.DroppedDown = true; }

        internal void Fill(ComboBox box)
        {
            Box = box;
            box.Items.Clear();
            box.Items.AddRange(Items.ToArray<object>());
            box.DropDownStyle = DropDownStyle == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            box.SelectedIndex = selectedIndex < Items.Count ? selectedIndex : -1;
            box.SelectedIndexChanged += (s, e) => SelectedIndex = box.SelectedIndex;
        }
    }

    public class RadContextMenu : ContextMenuStrip
    {
        public RadContextMenu(IContainer container) : base(container) { }
        /// <summary>
        /// AnimationFrames is only stored, so the menu opens without Telerik's animation.
        /// </summary>
        public int AnimationFrames { get; set; }
        public bool EnableAnalytics { get; set; }
    }

    public class RadMenuItem : ToolStripMenuItem { }

    public class RadToolTip : ToolTip
    {
        public void Show(string text, int duration)
        {
            var f = Form.ActiveForm;
            if (f != null) Show(text, f, f.PointToClient(Cursor.Position + new Size(12, 12)), duration);
        }
    }
}
