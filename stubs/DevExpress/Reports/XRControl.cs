// Stand-in for DevExpress.XtraReports.UI.XRControl with its collections, data bindings, styles and style priority.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Base of every report element: position, look, data bindings and print events.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class XRControl : Component
    {
        string text = "";
        internal Font font;
        internal BorderSide? borders;
        internal float? borderWidth;
        internal BorderDashStyle? borderDashStyle;
        internal TextAlignment? textAlignment;
        internal PaddingInfo? padding;
        XRControlCollection controls;
        XRBindingCollection dataBindings;
        StylePriority stylePriority;

        public XRControl()
        {
            WordWrap = true;
            Visible = true;
            BackColor = Color.Empty;
            ForeColor = Color.Empty;
            BorderColor = Color.Empty;
        }

        public virtual string Name { get; set; }
        public virtual string Text { get { return text; } set { text = value ?? ""; } }
        public object Tag { get; set; }
        public virtual bool Visible { get; set; }
        /// <summary>Units of one inch in which this control's location and size are given; 0 takes the report's.</summary>
        public float Dpi { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float LeftF { get { return LocationFloat.X; } set { LocationFloat = new PointFloat(value, LocationFloat.Y); } }
        public float TopF { get { return LocationFloat.Y; } set { LocationFloat = new PointFloat(LocationFloat.X, value); } }
        public float WidthF { get { return SizeF.Width; } set { SizeF = new SizeF(value, SizeF.Height); } }
        public virtual float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public int Left { get { return (int)Math.Round(LeftF); } set { LeftF = value; } }
        public int Top { get { return (int)Math.Round(TopF); } set { TopF = value; } }
        public int Width { get { return (int)Math.Round(WidthF); } set { WidthF = value; } }
        public virtual int Height { get { return (int)Math.Round(HeightF); } set { HeightF = value; } }
        public RectangleF BoundsF { get { return new RectangleF(LeftF, TopF, WidthF, HeightF); } }

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get { return font; } set { font = value; } }
        public BorderSide Borders { get { return borders ?? BorderSide.None; } set { borders = value; } }
        public float BorderWidth { get { return borderWidth ?? 1f; } set { borderWidth = value; } }
        public BorderDashStyle BorderDashStyle { get { return borderDashStyle ?? BorderDashStyle.Solid; } set { borderDashStyle = value; } }
        public TextAlignment TextAlignment { get { return textAlignment ?? TextAlignment.TopLeft; } set { textAlignment = value; } }
        public PaddingInfo Padding { get { return padding ?? new PaddingInfo(); } set { padding = value; } }
        public bool WordWrap { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool Multiline { get; set; }
        public bool KeepTogether { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public string StyleName { get; set; }
        public string EvenStyleName { get; set; }
        public string OddStyleName { get; set; }
        public bool LockedInUserDesigner { get; set; }
        public PaddingInfo SnapLineMargin { get; set; }
        public string TextFormatString { get; set; }
        public ValueSuppressType ProcessNullValues { get; set; }
        public ValueSuppressType ProcessDuplicatesMode { get; set; }

        public StylePriority StylePriority { get { return stylePriority ?? (stylePriority = new StylePriority()); } set { stylePriority = value; } }
        public XRControlCollection Controls { get { return controls ?? (controls = new XRControlCollection(this)); } }
        public XRBindingCollection DataBindings { get { return dataBindings ?? (dataBindings = new XRBindingCollection(this)); } }
        public FormattingRuleCollection FormattingRules { get; } = new FormattingRuleCollection();
        internal bool HasControls { get { return controls != null && controls.Count > 0; } }

        public XRControl Parent { get; internal set; }

        /// <summary>The band that holds this control (itself for a band).</summary>
        public Band Band
        {
            get
            {
                for (XRControl c = this; c != null; c = c.Parent)
                    if (c is Band b) return b;
                return null;
            }
        }

        /// <summary>The nearest report (a subreport's source or the main report) that holds this control.</summary>
        public XtraReport Report
        {
            get
            {
                for (XRControl c = Parent; c != null; c = c.Parent)
                    if (c is XtraReport r) return r;
                return this as XtraReport;
            }
        }

        public XtraReport RootReport
        {
            get
            {
                XtraReport r = Report;
                while (r != null && r.OwnerSubreport != null && r.OwnerSubreport.Report != null) r = r.OwnerSubreport.Report;
                return r;
            }
        }

        public event PrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;
        public event EventHandler TextChanged;

        /// <summary>Raises BeforePrint; returns false when a handler cancels printing of this element.</summary>
        protected internal virtual bool OnBeforePrint(PrintEventArgs e)
        {
            BeforePrint?.Invoke(this, e);
            return !e.Cancel;
        }

        protected internal virtual void OnAfterPrint(EventArgs e) { AfterPrint?.Invoke(this, e); }
        internal void RaiseTextChanged() { TextChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Every control inside this one, depth first.</summary>
        public IEnumerable<XRControl> AllControls()
        {
            if (controls == null) yield break;
            foreach (XRControl c in controls)
            {
                yield return c;
                foreach (XRControl d in c.AllControls()) yield return d;
            }
        }

        public IEnumerable<T> AllControls<T>() where T : XRControl
        {
            foreach (XRControl c in AllControls())
                if (c is T t) yield return t;
        }

        /// <summary>The Dpi this control's measures are given in.</summary>
        internal float EffectiveDpi
        {
            get
            {
                for (XRControl c = this; c != null; c = c.Parent)
                    if (c.Dpi > 0) return c.Dpi;
                return 100f;
            }
        }

        public override string ToString() { return Name ?? GetType().Name; }
    }

    public class XRControlCollection : CollectionBase
    {
        readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        public XRControl this[int index] { get { return (XRControl)List[index]; } }
        public XRControl this[string name]
        {
            get
            {
                foreach (XRControl c in List) if (c.Name == name) return c;
                return null;
            }
        }
        public int Add(XRControl control) { return List.Add(control); }
        public void AddRange(XRControl[] controls) { foreach (XRControl c in controls) List.Add(c); }
        public void Remove(XRControl control) { List.Remove(control); }
        public void Insert(int index, XRControl control) { List.Insert(index, control); }
        public bool Contains(XRControl control) { return List.Contains(control); }
        public int IndexOf(XRControl control) { return List.IndexOf(control); }
        protected override void OnInsertComplete(int index, object value) { ((XRControl)value).Parent = owner; }
        protected override void OnRemoveComplete(int index, object value) { ((XRControl)value).Parent = null; }
    }

    /// <summary>Ties a control property (Text, ImageSource ...) to a data field, with an optional format string.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString;
        }
        public string PropertyName { get; private set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string FormatString { get; set; }
        public XRControl Control { get; internal set; }
    }

    public class XRBindingCollection : CollectionBase
    {
        readonly XRControl owner;
        public XRBindingCollection(XRControl owner) { this.owner = owner; }
        public XRBinding this[int index] { get { return (XRBinding)List[index]; } }
        public XRBinding this[string propertyName]
        {
            get
            {
                foreach (XRBinding b in List) if (b.PropertyName == propertyName) return b;
                return null;
            }
        }
        public int Add(XRBinding binding) { return List.Add(binding); }
        public void Add(string propertyName, object dataSource, string dataMember) { Add(new XRBinding(propertyName, dataSource, dataMember)); }
        public void Add(string propertyName, object dataSource, string dataMember, string formatString) { Add(new XRBinding(propertyName, dataSource, dataMember, formatString)); }
        public void AddRange(XRBinding[] bindings) { foreach (XRBinding b in bindings) List.Add(b); }
        public void Remove(XRBinding binding) { List.Remove(binding); }
        protected override void OnInsertComplete(int index, object value) { ((XRBinding)value).Control = owner; }
    }

    /// <summary>Tells, per property, whether a control's style wins over the control's own value.</summary>
    public class StylePriority
    {
        public bool UseBackColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    /// <summary>A named look that controls take through StyleName, EvenStyleName or OddStyleName.</summary>
    public class XRControlStyle : Component
    {
        internal BorderSide? borders;
        internal float? borderWidth;
        internal BorderDashStyle? borderDashStyle;
        internal TextAlignment? textAlignment;
        internal PaddingInfo? padding;

        public XRControlStyle() { BackColor = Color.Empty; ForeColor = Color.Empty; BorderColor = Color.Empty; }
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public BorderSide Borders { get { return borders ?? BorderSide.None; } set { borders = value; } }
        public float BorderWidth { get { return borderWidth ?? 1f; } set { borderWidth = value; } }
        public BorderDashStyle BorderDashStyle { get { return borderDashStyle ?? BorderDashStyle.Solid; } set { borderDashStyle = value; } }
        public TextAlignment TextAlignment { get { return textAlignment ?? TextAlignment.TopLeft; } set { textAlignment = value; } }
        public PaddingInfo Padding { get { return padding ?? new PaddingInfo(); } set { padding = value; } }
    }

    public class XRControlStyleSheet : CollectionBase
    {
        public XRControlStyle this[int index] { get { return (XRControlStyle)List[index]; } }
        public XRControlStyle this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return null;
                foreach (XRControlStyle s in List) if (s.Name == name) return s;
                return null;
            }
        }
        public int Add(XRControlStyle style) { return List.Add(style); }
        public void AddRange(XRControlStyle[] styles) { foreach (XRControlStyle s in styles) List.Add(s); }
    }

    /// <summary>Totals of a control's bound field over a group, page or the whole report.</summary>
    public class XRSummary
    {
        public XRSummary() { Func = SummaryFunc.Sum; }
        public XRSummary(SummaryRunning running, SummaryFunc func, string formatString) { Running = running; Func = func; FormatString = formatString; }
        public SummaryRunning Running { get; set; }
        public SummaryFunc Func { get; set; }
        public string FormatString { get; set; }
        public bool IgnoreNullValues { get; set; }
        internal object Result { get; set; }

        /// <summary>The value the summary reached when its control was last printed.</summary>
        public object GetResult() { return Result; }

        /// <summary>Applies the summary function to the values of the rows in range.</summary>
        internal static object Calculate(SummaryFunc func, IList<object> values)
        {
            var nums = new List<decimal>();
            var distinct = new HashSet<object>();
            int count = 0;
            foreach (object v in values)
            {
                if (v == null || v == DBNull.Value) continue;
                count++;
                distinct.Add(v);
                decimal d;
                if (DataHelper.TryDecimal(v, out d)) nums.Add(d);
            }
            switch (func)
            {
                case SummaryFunc.Count: return count;
                case SummaryFunc.DCount: return distinct.Count;
                case SummaryFunc.RecordNumber: return values.Count;
                case SummaryFunc.Sum: { decimal s = 0; foreach (decimal d in nums) s += d; return s; }
                case SummaryFunc.DSum: { decimal s = 0; foreach (object o in distinct) { decimal d; if (DataHelper.TryDecimal(o, out d)) s += d; } return s; }
                case SummaryFunc.Avg: { if (nums.Count == 0) return 0m; decimal s = 0; foreach (decimal d in nums) s += d; return s / nums.Count; }
                case SummaryFunc.DAvg: { decimal s = 0; int n = 0; foreach (object o in distinct) { decimal d; if (DataHelper.TryDecimal(o, out d)) { s += d; n++; } } return n == 0 ? 0m : s / n; }
                case SummaryFunc.Max: return nums.Count == 0 ? null : System.Linq.Enumerable.Max(nums);
                case SummaryFunc.Min: return nums.Count == 0 ? null : System.Linq.Enumerable.Min(nums);
                case SummaryFunc.Median:
                    {
                        if (nums.Count == 0) return null;
                        nums.Sort();
                        int m = nums.Count / 2;
                        return nums.Count % 2 == 1 ? nums[m] : (nums[m - 1] + nums[m]) / 2;
                    }
                default:
                    {
                        if (nums.Count == 0) return null;
                        double avg = 0; foreach (decimal d in nums) avg += (double)d; avg /= nums.Count;
                        double sq = 0; foreach (decimal d in nums) sq += ((double)d - avg) * ((double)d - avg);
                        bool sample = func == SummaryFunc.Var || func == SummaryFunc.StdDev;
                        int div = sample ? nums.Count - 1 : nums.Count;
                        double var = div <= 0 ? 0 : sq / div;
                        return (func == SummaryFunc.StdDev || func == SummaryFunc.StdDevP) ? Math.Sqrt(var) : var;
                    }
            }
        }
    }
}
