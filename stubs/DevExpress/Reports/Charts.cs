// Stand-in for DevExpress.XtraCharts: a chart control and series model that draws pie, doughnut and bar series with System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, Pie, Doughnut, Line, Area, Point }
    public enum ChartAnimationMode { OnLoad, OnDataChanged, OnDemand }
    public enum SortingMode { None, Ascending, Descending }
    public enum SeriesPointKey { Argument, Value_1, Value_2, Value_3, Value_4 }

    public class ChartTitle
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; } = Color.Black;
    }

    public class ChartTitleCollection : List<ChartTitle> { }

    public class Legend
    {
        public string Name { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }

    public class SeriesAnimation
    {
        public TimeSpan Duration { get; set; }
    }

    public class SeriesViewBase
    {
        internal ViewType Type;
        internal SeriesViewBase(ViewType type) { Type = type; }
    }

    public class BarSeriesView : SeriesViewBase { public BarSeriesView() : base(ViewType.Bar) { } }

    public class PieSeriesView : SeriesViewBase
    {
        public PieSeriesView() : base(ViewType.Pie) { }
        internal PieSeriesView(ViewType type) : base(type) { }
        public SeriesAnimation Animation { get; set; } = new SeriesAnimation();
    }

    public class DoughnutSeriesView : PieSeriesView { public DoughnutSeriesView() : base(ViewType.Doughnut) { } }

    public class SeriesPoint
    {
        public SeriesPoint() { }
        public SeriesPoint(object argument, params double[] values) { Argument = Convert.ToString(argument); Values = values; }
        public string Argument { get; set; }
        public double[] Values { get; set; } = new double[0];
        public object Tag { get; set; }
        internal double Value { get { return Values.Length > 0 ? Values[0] : 0; } }
    }

    public class SeriesPointCollection : List<SeriesPoint> { }

    public class QualitativeSummaryOptions
    {
        public string SummaryFunction { get; set; }
    }

    public class ValueDataMemberCollection : List<string>
    {
        public void AddRange(string[] members) { base.AddRange(members); }
    }

    /// <summary>What a series and a series template share: where its points come from and how it is drawn.</summary>
    public class SeriesBase
    {
        public string ArgumentDataMember { get; set; }
        public string SeriesDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public SeriesViewBase View { get; set; } = new BarSeriesView();
        public DefaultBoolean ToolTipEnabled { get; set; }
        public string ToolTipPointPattern { get; set; }
        public SortingMode SeriesPointsSorting { get; set; }
        public SeriesPointKey SeriesPointsSortingKey { get; set; }
        public QualitativeSummaryOptions QualitativeSummaryOptions { get; } = new QualitativeSummaryOptions();

        public void ChangeView(ViewType type)
        {
            View = type == ViewType.Pie ? new PieSeriesView() : type == ViewType.Doughnut ? new DoughnutSeriesView() : type == ViewType.Bar ? new BarSeriesView() : new SeriesViewBase(type);
        }
    }

    public class Series : SeriesBase
    {
        public Series() { }
        public Series(string name, ViewType type) { Name = name; ChangeView(type); }
        public string Name { get; set; }
        public object DataSource { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
    }

    public class SeriesCollection : List<Series>
    {
        public void AddRange(Series[] series) { base.AddRange(series); }
    }

    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        internal CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point, string label, string legend)
        {
            Series = series; SeriesPoint = point; LabelText = label; LegendText = legend;
        }
        public Series Series { get; private set; }
        public SeriesPoint SeriesPoint { get; private set; }
        public string LabelText { get; set; }
        public string LegendText { get; set; }
    }
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);

    public class ChartHitInfo
    {
        internal ChartHitInfo(SeriesPoint point) { SeriesPoint = point; }
        public bool InSeriesPoint { get { return SeriesPoint != null; } }
        public SeriesPoint SeriesPoint { get; private set; }
    }

    /// <summary>A chart on a form: series given directly or made from the data source through the series template.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        List<KeyValuePair<GraphicsPath, SeriesPoint>> hitAreas = new List<KeyValuePair<GraphicsPath, SeriesPoint>>();
        object dataSource;

        public ChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public object DataSource { get { return dataSource; } set { dataSource = value; Invalidate(); } }
        public SeriesBase SeriesTemplate { get; set; } = new SeriesBase();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series[] SeriesSerializable { get { return Series.ToArray(); } set { Series.Clear(); if (value != null) Series.AddRange(value); } }
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public Legend Legend { get; set; } = new Legend();
        public bool RuntimeHitTesting { get; set; }
        public ChartAnimationMode AnimationStartMode { get; set; }
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }
        public void RefreshData() { Invalidate(); }

        public ChartHitInfo CalcHitInfo(Point pt) { return CalcHitInfo(pt, false); }
        public ChartHitInfo CalcHitInfo(Point pt, bool useTooltips)
        {
            foreach (var a in hitAreas) if (a.Key.IsVisible(pt)) return new ChartHitInfo(a.Value);
            return new ChartHitInfo(null);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var a in hitAreas) a.Key.Dispose();
            var series = Series.Count > 0 ? (IList<Series>)Series : ChartPainter.FromTemplate(SeriesTemplate, DataSource);
            hitAreas = ChartPainter.Draw(e.Graphics, ClientRectangle, Titles, series, null, null, Legend,
                (s, p, label, legend) =>
                {
                    var args = new CustomDrawSeriesPointEventArgs(s, p, label, legend);
                    CustomDrawSeriesPoint?.Invoke(this, args);
                    return new[] { args.LabelText, args.LegendText };
                });
        }
    }

    internal static class ChartPainter
    {
        static readonly Color[] Palette = { Color.FromArgb(91, 155, 213), Color.FromArgb(237, 125, 49), Color.FromArgb(165, 165, 165), Color.FromArgb(255, 192, 0),
            Color.FromArgb(68, 114, 196), Color.FromArgb(112, 173, 71), Color.FromArgb(38, 68, 120), Color.FromArgb(158, 72, 14), Color.FromArgb(99, 99, 99), Color.FromArgb(153, 115, 0) };

        /// <summary>The rows of a data source: a data set's table named by the data member (else its first table), or the list itself.</summary>
        static IEnumerable Items(object dataSource, string dataMember)
        {
            if (dataSource is System.Data.DataSet ds && ds.Tables.Count > 0)
                return (!string.IsNullOrEmpty(dataMember) && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : ds.Tables[0]).DefaultView;
            if (dataSource is IListSource ls) dataSource = ls.GetList();
            return dataSource as IEnumerable ?? new object[0];
        }

        static object Prop(object item, string name)
        {
            if (item == null || string.IsNullOrEmpty(name)) return null;
            if (item is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(name) ? drv[name] : null;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(item).Find(name, true);
            return pd?.GetValue(item);
        }

        /// <summary>One series per distinct value of the template's series member, with a point per data item.</summary>
        public static List<Series> FromTemplate(SeriesBase t, object dataSource)
        {
            var result = new List<Series>();
            if (dataSource == null) return result;
            foreach (object item in Items(dataSource, null))
            {
                string name = Convert.ToString(Prop(item, t.SeriesDataMember));
                Series s = result.FirstOrDefault(x => x.Name == name);
                if (s == null)
                {
                    s = new Series { Name = name, View = t.View, ArgumentDataMember = t.ArgumentDataMember, ToolTipPointPattern = t.ToolTipPointPattern, SeriesPointsSorting = t.SeriesPointsSorting, SeriesPointsSortingKey = t.SeriesPointsSortingKey };
                    s.ValueDataMembers.AddRange(t.ValueDataMembers);
                    result.Add(s);
                }
                s.Points.Add(MakePoint(s, item));
            }
            return result;
        }

        static SeriesPoint MakePoint(SeriesBase s, object item)
        {
            var values = s.ValueDataMembers.Select(m => { object v = Prop(item, m); return v == null || v == DBNull.Value ? 0d : Convert.ToDouble(v); }).ToArray();
            return new SeriesPoint(Prop(item, s.ArgumentDataMember), values) { Tag = item };
        }

        static List<SeriesPoint> PointsOf(Series s, object dataSource, string dataMember)
        {
            var points = new List<SeriesPoint>(s.Points);
            object ds = s.DataSource ?? dataSource;
            // A summary function ("SUM([articles_data.pieces_sold])") names what a point shows: that
            // field of the items of its argument, summed (counted, averaged, least, most).
            Match summary = Regex.Match(s.QualitativeSummaryOptions.SummaryFunction ?? "", @"^\s*(\w+)\s*\(\s*\[?(?:[^\].)]*\.)*([^\].)]+)\]?\s*\)\s*$");
            if (points.Count == 0 && ds != null && !string.IsNullOrEmpty(s.ArgumentDataMember) && summary.Success)
                foreach (var argument in Items(ds, dataMember).Cast<object>().GroupBy(item => Convert.ToString(Prop(item, s.ArgumentDataMember))))
                {
                    var values = argument.Select(item => Prop(item, summary.Groups[2].Value)).Where(v => v != null && v != DBNull.Value).Select(Convert.ToDouble).DefaultIfEmpty(0).ToList();
                    string function = summary.Groups[1].Value.ToUpperInvariant();
                    double value = function == "COUNT" ? argument.Count() : function == "AVERAGE" || function == "AVG" ? values.Average() : function == "MIN" ? values.Min() : function == "MAX" ? values.Max() : values.Sum();
                    points.Add(new SeriesPoint(argument.Key, value) { Tag = argument.First() });
                }
            else if (points.Count == 0 && ds != null && !string.IsNullOrEmpty(s.ArgumentDataMember))
                foreach (object item in Items(ds, dataMember)) points.Add(MakePoint(s, item));
            if (s.SeriesPointsSorting != SortingMode.None)
            {
                Func<SeriesPoint, IComparable> key = p => s.SeriesPointsSortingKey == SeriesPointKey.Argument ? p.Argument
                    : (int)s.SeriesPointsSortingKey - 1 < p.Values.Length ? p.Values[(int)s.SeriesPointsSortingKey - 1] : 0d;
                points = s.SeriesPointsSorting == SortingMode.Ascending ? points.OrderBy(key).ToList() : points.OrderByDescending(key).ToList();
            }
            return points;
        }

        /// <summary>Draws titles, series and legend; returns the areas of the drawn points for hit testing.</summary>
        public static List<KeyValuePair<GraphicsPath, SeriesPoint>> Draw(Graphics g, Rectangle bounds, ChartTitleCollection titles, IList<Series> series,
            object dataSource, string dataMember, Legend legend, Func<Series, SeriesPoint, string, string, string[]> customDraw)
        {
            var areas = new List<KeyValuePair<GraphicsPath, SeriesPoint>>();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            RectangleF area = bounds;
            using (var font = new Font("Tahoma", 8.25f))
            {
                foreach (ChartTitle t in titles)
                {
                    Font tf = t.Font ?? new Font("Tahoma", 12f);
                    float h = g.MeasureString(t.Text ?? "", tf).Height;
                    using (var b = new SolidBrush(t.TextColor))
                        g.DrawString(t.Text ?? "", tf, b, new RectangleF(area.X, area.Y, area.Width, h), new StringFormat { Alignment = StringAlignment.Center });
                    area.Y += h + 4; area.Height -= h + 4;
                }
                var legendItems = new List<KeyValuePair<Color, string>>();
                bool showLegend = legend == null || legend.Visibility != DefaultBoolean.False;
                RectangleF plot = showLegend ? new RectangleF(area.X, area.Y, area.Width * 0.75f, area.Height) : area;
                var all = series.Where(s => s != null).ToList();
                for (int si = 0; si < all.Count; si++)
                {
                    Series s = all[si];
                    var points = PointsOf(s, dataSource, dataMember);
                    var labels = points.Select((p, i) =>
                    {
                        string label = Pattern(s.ToolTipPointPattern, p, s);
                        string[] r = customDraw == null ? new[] { label, p.Argument } : customDraw(s, p, label, p.Argument);
                        return r;
                    }).ToList();
                    bool pie = s.View is PieSeriesView;
                    if (pie)
                    {
                        float w = plot.Width / all.Count;
                        var cell = new RectangleF(plot.X + w * si, plot.Y, w, plot.Height);
                        float d = Math.Min(cell.Width, cell.Height) * 0.8f;
                        var circle = new RectangleF(cell.X + (cell.Width - d) / 2, cell.Y + (cell.Height - d) / 2, d, d);
                        double total = points.Sum(p => Math.Abs(p.Value));
                        float angle = -90f;
                        for (int i = 0; i < points.Count; i++)
                        {
                            float sweep = total <= 0 ? 0 : (float)(360.0 * Math.Abs(points[i].Value) / total);
                            Color c = Palette[i % Palette.Length];
                            if (sweep > 0)
                            {
                                var path = new GraphicsPath();
                                path.AddPie(circle.X, circle.Y, circle.Width, circle.Height, angle, sweep);
                                using (var b = new SolidBrush(c)) g.FillPath(b, path);
                                g.DrawPath(Pens.White, path);
                                areas.Add(new KeyValuePair<GraphicsPath, SeriesPoint>(path, points[i]));
                                double mid = (angle + sweep / 2) * Math.PI / 180;
                                var lp = new PointF(circle.X + d / 2 + (float)(Math.Cos(mid) * d * 0.38), circle.Y + d / 2 + (float)(Math.Sin(mid) * d * 0.38));
                                string text = labels[i][0];
                                SizeF ts = g.MeasureString(text ?? "", font);
                                g.DrawString(text ?? "", font, Brushes.Black, lp.X - ts.Width / 2, lp.Y - ts.Height / 2);
                            }
                            legendItems.Add(new KeyValuePair<Color, string>(c, labels[i][1]));
                            angle += sweep;
                        }
                        if (s.View.Type == ViewType.Doughnut)
                        {
                            float hole = d * 0.45f;
                            using (var b = new SolidBrush(Color.White)) g.FillEllipse(b, circle.X + (d - hole) / 2, circle.Y + (d - hole) / 2, hole, hole);
                        }
                    }
                    else
                    {
                        // Bars: one slot per point, one bar per series inside the slot.
                        var axis = new RectangleF(plot.X + 40, plot.Y + 10, plot.Width - 50, plot.Height - 30);
                        double max = all.SelectMany(x => PointsOf(x, dataSource, dataMember)).Select(p => p.Value).DefaultIfEmpty(0).Max();
                        if (max <= 0) max = 1;
                        g.DrawLine(Pens.Gray, axis.Left, axis.Top, axis.Left, axis.Bottom);
                        g.DrawLine(Pens.Gray, axis.Left, axis.Bottom, axis.Right, axis.Bottom);
                        if (si == 0) g.DrawString(max.ToString("N0"), font, Brushes.Gray, plot.X, axis.Top - 6);
                        float slot = points.Count == 0 ? 0 : axis.Width / points.Count;
                        float bw = slot * 0.8f / all.Count;
                        Color c = Palette[si % Palette.Length];
                        for (int i = 0; i < points.Count; i++)
                        {
                            float h = (float)(axis.Height * Math.Max(0, points[i].Value) / max);
                            var r = new RectangleF(axis.X + slot * i + slot * 0.1f + bw * si, axis.Bottom - h, bw, h);
                            using (var b = new SolidBrush(c)) g.FillRectangle(b, r);
                            var path = new GraphicsPath();
                            path.AddRectangle(r);
                            areas.Add(new KeyValuePair<GraphicsPath, SeriesPoint>(path, points[i]));
                            if (si == 0)
                                g.DrawString(points[i].Argument ?? "", font, Brushes.Black, new RectangleF(axis.X + slot * i, axis.Bottom + 2, slot, 16), new StringFormat { Alignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter });
                        }
                        legendItems.Add(new KeyValuePair<Color, string>(c, s.Name));
                    }
                }
                if (showLegend)
                {
                    float ly = area.Y + 10;
                    foreach (var li in legendItems)
                    {
                        using (var b = new SolidBrush(li.Key)) g.FillRectangle(b, plot.Right + 10, ly + 2, 10, 10);
                        g.DrawString(li.Value ?? "", font, Brushes.Black, plot.Right + 24, ly);
                        ly += 16;
                    }
                }
            }
            return areas;
        }

        /// <summary>Fills a point pattern: {A} argument, {V} value, {S} series name.</summary>
        static string Pattern(string pattern, SeriesPoint p, Series s)
        {
            if (string.IsNullOrEmpty(pattern)) return p.Value.ToString("G");
            return pattern.Replace("{A}", p.Argument).Replace("{V}", p.Value.ToString("G")).Replace("{S}", s.Name);
        }
    }
}
