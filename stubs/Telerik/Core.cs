// Stand-in for Telerik UI for WinForms (base types: RadControl, the element tree, shared enums), on plain WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible, Hidden, Collapsed }
    public enum ValueResetFlags { Local }
    public enum BorderBoxStyle { SingleBorder }
    public enum GradientStyles { Solid }
    public enum RadDropDownStyle { DropDown, DropDownList }
    public enum ChildrenListOptions { Normal, ZOrdered }

    public class RadProperty
    {
        public RadProperty(string name, object defaultValue) { Name = name; DefaultValue = defaultValue; }
        public string Name { get; }
        public object DefaultValue { get; }
    }

    // Values set on an element are kept per property key, so ResetValue returns them to the default.
    public class RadElement
    {
        public static readonly RadProperty VisibilityProperty = new RadProperty("Visibility", ElementVisibility.Visible);
        readonly Dictionary<RadProperty, object> values = new Dictionary<RadProperty, object>();
        protected T GetValue<T>(RadProperty p) => values.TryGetValue(p, out var v) ? (T)v : (T)p.DefaultValue;
        protected void SetValue(RadProperty p, object v) { values[p] = v; OnPropertyChanged(p); }
        public void ResetValue(RadProperty p, ValueResetFlags flags = ValueResetFlags.Local) { if (values.Remove(p)) OnPropertyChanged(p); }
        protected virtual void OnPropertyChanged(RadProperty p) { }

        public ElementVisibility Visibility { get => GetValue<ElementVisibility>(VisibilityProperty); set => SetValue(VisibilityProperty, value); }
        public bool IsElementVisible => Visibility == ElementVisibility.Visible;
        public object Tag { get; set; }
        public Padding Padding { get; set; }
        /// <summary>
        /// AutoSize is only stored, and nothing in this stub sizes the element by it, unlike
        /// Telerik, where it makes the element size itself to its content.
        /// </summary>
        public bool AutoSize { get; set; } = true;
        public RadElement Parent { get; private set; }
        public RadElementCollection Children { get; }
        public RadElement() { Children = new RadElementCollection(this); }
        public RadElement GetChildAt(int i) => Children[i];

        public class RadElementCollection : System.Collections.ObjectModel.Collection<RadElement>
        {
            readonly RadElement owner;
            internal RadElementCollection(RadElement owner) { this.owner = owner; }
            protected override void InsertItem(int index, RadElement item) { item.Parent = owner; base.InsertItem(index, item); }
        }
    }

    public class VisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty("BackColor", Color.Empty);
        public static readonly RadProperty ForeColorProperty = new RadProperty("ForeColor", Color.Empty);
        public Color BackColor { get => GetValue<Color>(BackColorProperty); set => SetValue(BackColorProperty, value); }
        public Color ForeColor { get => GetValue<Color>(ForeColorProperty); set => SetValue(ForeColorProperty, value); }
        public Font Font { get; set; }
    }

    public class RadItem : VisualElement
    {
        string text = "";
        public string Text { get => text; set { if (text == value) return; text = value; TextChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler TextChanged;
        public event MouseEventHandler MouseDown;
        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
    }

    public class RootRadElement : VisualElement
    {
        public Rectangle ControlBounds { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public bool StretchVertically { get; set; }
        /// <summary>
        /// UpdateLayout has an empty body in this stub, unlike Telerik, where it runs a measure and
        /// arrange pass over the element tree.
        /// </summary>
        public void UpdateLayout() { }
    }

    public class ComponentThemableElementTree
    {
        readonly Func<Point, RadElement> hitTest;
        public ComponentThemableElementTree(RootRadElement root, Func<Point, RadElement> hitTest = null) { RootElement = root; this.hitTest = hitTest; }
        public RootRadElement RootElement { get; }
        public RadElement GetElementAtPoint(Point p) => hitTest?.Invoke(p);
        public T GetElementAtPoint<T>(Point p) where T : RadElement
        {
            for (var e = GetElementAtPoint(p); e != null; e = e.Parent)
                if (e is T t) return t;
            return null;
        }
    }

    // Base of the stand-in controls that are not built on a specific WinForms control.
    public class RadControl : UserControl, ISupportInitialize
    {
        public static bool EnableDpiScaling { get; set; } = true;
        /// <summary>
        /// The tree gets no hit-test function, so GetElementAtPoint always returns null for this
        /// control, unlike Telerik, where it returns the element under the point.
        /// </summary>
        public RadControl() { ElementTree = new ComponentThemableElementTree(new RootRadElement()); }
        public ComponentThemableElementTree ElementTree { get; }
        public RootRadElement RootElement => ElementTree.RootElement;
        public RadElement GetChildAt(int i) => RootElement.Children[i];
        /// <summary>
        /// ThemeName is only stored and no theme is applied in this stub, unlike Telerik, where
        /// setting it restyles the control.
        /// </summary>
        public string ThemeName { get; set; }
        public bool EnableAnalytics { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class RadTypeResolver
    {
        public static RadTypeResolver Instance { get; } = new RadTypeResolver();
        public bool ResolveTypesInCurrentAssembly { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    using Telerik.WinControls;

    public class LightVisualElement : RadItem
    {
        public static readonly RadProperty GradientStyleProperty = new RadProperty("GradientStyle", GradientStyles.Solid);
        public static readonly RadProperty BorderColorProperty = new RadProperty("BorderColor", Color.Empty);
        public static readonly RadProperty BorderWidthProperty = new RadProperty("BorderWidth", 1f);
        public static readonly RadProperty BorderGradientStyleProperty = new RadProperty("BorderGradientStyle", GradientStyles.Solid);
        public GradientStyles GradientStyle { get => GetValue<GradientStyles>(GradientStyleProperty); set => SetValue(GradientStyleProperty, value); }
        public Color BorderColor { get => GetValue<Color>(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float BorderWidth { get => GetValue<float>(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public GradientStyles BorderGradientStyle { get => GetValue<GradientStyles>(BorderGradientStyleProperty); set => SetValue(BorderGradientStyleProperty, value); }
        public BorderBoxStyle BorderBoxStyle { get; set; }
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public TextImageRelation TextImageRelation { get; set; }
        public Image Image { get; set; }
    }
}

namespace Telerik.WinControls.Data { public enum SortFlags { None } }
namespace Telerik.WinControls.Primitives { public class FillPrimitive : Telerik.WinControls.VisualElement { } }
namespace Telerik.WinControls.StyleSheets { public class StyleSheet { } }

namespace Telerik.Windows.Diagrams.Core
{
    using System.Collections.Generic;

    public static class CommonExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) { foreach (var x in source) action(x); }
        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items) { foreach (var x in items) target.Add(x); }
    }
}
