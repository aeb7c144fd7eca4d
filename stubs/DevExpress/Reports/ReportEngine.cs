// Stand-in for the DevExpress report layout engine: runs the bands over the bound rows and lays them out into pages.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>A printed band instance: its height and what it draws, with the rules for placing it on pages.</summary>
    internal class Block
    {
        public float Height, Top;
        public readonly List<PageItem> Items = new List<PageItem>();
        public bool BreakBefore, BreakAfter, KeepWithNext, BeforePageHeader;
        public GroupHeaderBand RepeatHeader, EndRepeat;
        public List<object> Rows;
    }

    /// <summary>Where summaries take their rows from while one band is printed.</summary>
    internal struct RowRange
    {
        public int GroupStart, GroupEnd, ReportEnd;
        public List<object> PageRows;
    }

    internal class ReportEngine
    {
        readonly XtraReport report;
        readonly float k;
        readonly List<Block> stream = new List<Block>();
        readonly Dictionary<XtraReportBase, List<object>> levelRows = new Dictionary<XtraReportBase, List<object>>();
        static Graphics measure;

        public ReportEngine(XtraReport report)
        {
            this.report = report;
            k = 100f / (report.Dpi > 0 ? report.Dpi : 100f);
        }

        static Graphics Measure
        {
            get
            {
                if (measure == null)
                {
                    var bmp = new Bitmap(1, 1);
                    bmp.SetResolution(100f, 100f);
                    measure = Graphics.FromImage(bmp);
                    measure.PageUnit = GraphicsUnit.Pixel;
                }
                return measure;
            }
        }

        #region Document

        /// <summary>Runs the report over its data and returns the finished pages.</summary>
        public ReportDocument Build()
        {
            var doc = new ReportDocument { Landscape = report.Landscape, PaperKind = report.PaperKind };
            BuildLevel(report, null);
            Paginate(doc);
            return doc;
        }

        /// <summary>The blocks of a report printed inside another one (no page bands).</summary>
        public List<Block> BuildEmbedded()
        {
            BuildLevel(report, null);
            return stream;
        }

        void Emit(Block b) { if (b != null) stream.Add(b); }

        void BuildLevel(XtraReportBase level, XtraReportBase parent)
        {
            EnsureCalculatedColumns(level);
            object ds = level.EffectiveDataSource;
            List<object> rows = DataHelper.GetRows(ds, level.DataMember, parent?.CurrentRow, parent?.DataMember, level.FilterString);
            if (ds == null || rows.Count == 0)
            {
                rows.Clear();
                int n = level.ReportPrintOptions.DetailCountOnEmptyDataSource;
                if (ds == null || level is XtraReport)
                    for (int i = 0; i < n; i++) rows.Add(null);
            }
            SortRows(level, rows);
            levelRows[level] = rows;
            level.RowCount = rows.Count;
            level.CurrentRowIndex = rows.Count > 0 ? 0 : -1;
            level.CurrentRow = rows.Count > 0 ? rows[0] : null;

            var all = new RowRange { GroupStart = 0, GroupEnd = rows.Count, ReportEnd = rows.Count };
            Block rh = RenderBand(level.Bands.GetBandByType(BandKind.ReportHeader), all, -1);
            // The main report header opens the first page, above the page header.
            if (rh != null && level == report && stream.Count == 0) rh.BeforePageHeader = true;
            Emit(rh);
            var headers = level.Bands.OfType<GroupHeaderBand>().OrderByDescending(h => h.Level).ToList();
            ProcessGroups(level, rows, headers, 0, 0, rows.Count);
            if (rows.Count > 0) { level.CurrentRowIndex = rows.Count - 1; level.CurrentRow = rows[rows.Count - 1]; }
            Emit(RenderBand(level.Bands.GetBandByType(BandKind.ReportFooter), all, -1));
        }

        void ProcessGroups(XtraReportBase level, List<object> rows, List<GroupHeaderBand> headers, int hi, int start, int end)
        {
            if (hi == headers.Count)
            {
                DetailBand detail = level.Bands.OfType<DetailBand>().FirstOrDefault();
                for (int i = start; i < end; i++)
                {
                    SetRow(level, rows, i);
                    level.OnDataSourceRowChanged(i, rows.Count);
                    Block b = RenderBand(detail, new RowRange { GroupStart = start, GroupEnd = i + 1, ReportEnd = i + 1 }, i % 2 == 0 ? 1 : 0);
                    if (b != null) { if (level == report) b.Rows = new List<object> { rows[i] }; Emit(b); }
                    foreach (DetailReportBand sub in level.Bands.OfType<DetailReportBand>().OrderBy(d => d.Level))
                    {
                        if (!sub.Visible || !sub.OnBeforePrint(new PrintEventArgs())) continue;
                        BuildLevel(sub, level);
                    }
                }
                return;
            }
            GroupHeaderBand header = headers[hi];
            GroupFooterBand footer = level.Bands.OfType<GroupFooterBand>().FirstOrDefault(f => f.Level == header.Level);
            bool first = true;
            int s = start;
            while (s < end)
            {
                int e = s + 1;
                while (e < end && SameGroup(level, header, rows[s], rows[e])) e++;
                SetRow(level, rows, s);
                var range = new RowRange { GroupStart = s, GroupEnd = e, ReportEnd = rows.Count };
                Block hb = RenderBand(header, range, -1);
                if (hb != null)
                {
                    hb.KeepWithNext = header.GroupUnion != GroupUnion.None;
                    if (header.RepeatEveryPage) hb.RepeatHeader = header;
                    Emit(hb);
                }
                ProcessGroups(level, rows, headers, hi + 1, s, e);
                SetRow(level, rows, e - 1);
                Block fb = RenderBand(footer, range, -1);
                if (fb == null && header.RepeatEveryPage) fb = new Block();
                if (fb != null) { fb.EndRepeat = header; Emit(fb); }
                if (hb != null && BreakBefore(header.PageBreak, first)) hb.BreakBefore = true;
                if (fb != null && footer != null && BreakAfter(footer.PageBreak, e >= end)) fb.BreakAfter = true;
                first = false;
                s = e;
            }
        }

        static bool BreakBefore(PageBreak pb, bool first)
        {
            return pb == PageBreak.BeforeBand || (pb == PageBreak.BeforeBandExceptFirstEntry && !first);
        }

        static bool BreakAfter(PageBreak pb, bool last)
        {
            return pb == PageBreak.AfterBand || (pb == PageBreak.AfterBandExceptLastEntry && !last);
        }

        static void SetRow(XtraReportBase level, List<object> rows, int i)
        {
            level.CurrentRowIndex = i;
            level.CurrentRow = i >= 0 && i < rows.Count ? rows[i] : null;
        }

        bool SameGroup(XtraReportBase level, GroupHeaderBand header, object a, object b)
        {
            foreach (GroupField f in header.GroupFields)
                if (DataHelper.Compare(ResolveFieldOnRow(level, a, f.FieldName), ResolveFieldOnRow(level, b, f.FieldName)) != 0) return false;
            return true;
        }

        /// <summary>Orders rows by the group fields, outer groups first, then by the detail sort fields.</summary>
        void SortRows(XtraReportBase level, List<object> rows)
        {
            var fields = new List<GroupField>();
            foreach (var h in level.Bands.OfType<GroupHeaderBand>().OrderByDescending(h => h.Level)) fields.AddRange(h.GroupFields);
            foreach (var d in level.Bands.OfType<DetailBand>()) fields.AddRange(d.SortFields);
            fields.RemoveAll(f => f.SortOrder == XRColumnSortOrder.None || string.IsNullOrEmpty(f.FieldName));
            if (fields.Count == 0 || rows.Count < 2) return;
            var keys = rows.Select(r => fields.Select(f => ResolveFieldOnRow(level, r, f.FieldName)).ToArray()).ToList();
            var order = Enumerable.Range(0, rows.Count).ToList();
            order.Sort((x, y) =>
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    int c = DataHelper.Compare(keys[x][i], keys[y][i]);
                    if (c != 0) return fields[i].SortOrder == XRColumnSortOrder.Descending ? -c : c;
                }
                return x.CompareTo(y);
            });
            var sorted = order.Select(i => rows[i]).ToList();
            rows.Clear();
            rows.AddRange(sorted);
        }

        #endregion

        #region Data

        static XtraReportBase Enclosing(XtraReportBase level)
        {
            if (level is XtraReport) return null;
            for (XRControl c = level.Parent; c != null; c = c.Parent)
                if (c is XtraReportBase b) return b;
            return null;
        }

        /// <summary>The value of a field for the current row of a band (used by GetCurrentColumnValue).</summary>
        internal static object ResolveField(XtraReportBase level, string path)
        {
            return ResolveFieldOnRow(level, level.CurrentRow, path);
        }

        /// <summary>The value of a bound field path ("member.field") for a row of a band.</summary>
        internal static object ResolveFieldOnRow(XtraReportBase level, object row, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            for (XtraReportBase l = level; l != null; l = Enclosing(l))
            {
                string dm = l.DataMember;
                if (!string.IsNullOrEmpty(dm) && path.StartsWith(dm + ".", StringComparison.Ordinal))
                    return FieldValue(l, l == level ? row : l.CurrentRow, path.Substring(dm.Length + 1));
            }
            if (row == null || DataHelper.HasField(row, path) || FindCalculated(level, path) != null) return FieldValue(level, row, path);
            int dot = path.IndexOf('.');
            if (dot > 0)
            {
                string rest = path.Substring(dot + 1);
                if (DataHelper.HasField(row, rest) || FindCalculated(level, rest) != null) return FieldValue(level, row, rest);
            }
            return FieldValue(level, row, path);
        }

        static object FieldValue(XtraReportBase level, object row, string name)
        {
            if (row != null && DataHelper.HasField(row, name)) return DataHelper.GetPropertyValue(row, name);
            CalculatedField cf = FindCalculated(level, name);
            if (cf != null) return cf.Evaluate(level.Report, row);
            return DataHelper.GetPropertyValue(row, name);
        }

        static CalculatedField FindCalculated(XtraReportBase level, string name)
        {
            XtraReport rep = level as XtraReport ?? level.Report;
            if (rep == null) return null;
            foreach (CalculatedField f in rep.CalculatedFields) if (f.Name == name) return f;
            return null;
        }

        /// <summary>Calculated fields given by an expression become expression columns of their table.</summary>
        void EnsureCalculatedColumns(XtraReportBase level)
        {
            XtraReport rep = level as XtraReport ?? level.Report;
            if (rep == null || !(level.EffectiveDataSource is DataSet ds)) return;
            foreach (CalculatedField f in rep.CalculatedFields)
            {
                if (string.IsNullOrEmpty(f.Expression) || string.IsNullOrEmpty(f.Name) || f.HasGetValueHandlers) continue;
                string member = string.IsNullOrEmpty(f.DataMember) ? level.DataMember : f.DataMember;
                if (string.IsNullOrEmpty(member)) continue;
                DataTable t = ds.Tables.Contains(member.Split('.')[0]) ? ds.Tables[member.Split('.')[0]] : null;
                if (t == null || t.Columns.Contains(f.Name)) continue;
                try { t.Columns.Add(f.Name, DataHelper.TypeOf(f.FieldType), DataHelper.TranslateCriteria(f.Expression)); }
                catch (Exception) { }
            }
        }

        /// <summary>Fills a control's bound properties and summary before its print events.</summary>
        void BindData(XRControl c, XtraReportBase level, Band band, RowRange rg)
        {
            foreach (XRBinding b in c.DataBindings)
            {
                if (b.PropertyName == "Text")
                {
                    XRLabel label = c as XRLabel;
                    XRSummary sum = label?.Summary;
                    if (sum != null && sum.Running != SummaryRunning.None)
                    {
                        sum.Result = XRSummary.Calculate(sum.Func, SummaryValues(level, band, b.DataMember, sum.Running, rg));
                        label.Text = label.OnSummaryCalculated(sum.Result, sum.FormatString ?? b.FormatString ?? c.TextFormatString);
                    }
                    else
                    {
                        object v = ResolveFieldOnRow(level, level.CurrentRow, b.DataMember);
                        if (sum != null) sum.Result = v;
                        c.Text = DataHelper.FormatValue(v, string.IsNullOrEmpty(b.FormatString) ? c.TextFormatString : b.FormatString);
                    }
                    c.RaiseTextChanged();
                }
                else
                {
                    object v = ResolveFieldOnRow(level, level.CurrentRow, b.DataMember);
                    if ((b.PropertyName == "ImageSource" || b.PropertyName == "Image") && c is XRPictureBox pb) pb.Image = ToImage(v);
                    else if ((b.PropertyName == "Checked" || b.PropertyName == "CheckState") && c is XRCheckBox cb)
                        cb.Checked = v != null && v != DBNull.Value && Convert.ToBoolean(v);
                    else
                    {
                        var pi = c.GetType().GetProperty(b.PropertyName);
                        if (pi != null && pi.CanWrite)
                            try { pi.SetValue(c, v == DBNull.Value ? null : Convert.ChangeType(v, pi.PropertyType)); } catch (Exception) { }
                    }
                }
            }
        }

        List<object> SummaryValues(XtraReportBase level, Band band, string member, SummaryRunning running, RowRange rg)
        {
            List<object> rows;
            if (!levelRows.TryGetValue(level, out rows)) rows = new List<object>();
            IEnumerable<object> src;
            if (running == SummaryRunning.Page && rg.PageRows != null) src = rg.PageRows;
            else if (running == SummaryRunning.Report) src = rows.Take(rg.ReportEnd);
            else src = rows.Skip(rg.GroupStart).Take(rg.GroupEnd - rg.GroupStart);
            var values = new List<object>();
            foreach (object r in src) values.Add(ResolveFieldOnRow(level, r, member));
            return values;
        }

        static Image ToImage(object v)
        {
            if (v is Image img) return img;
            if (v is byte[] bytes && bytes.Length > 0)
                try { return Image.FromStream(new MemoryStream(bytes)); } catch (Exception) { }
            if (v is string s && s.Length > 0)
                try { return Image.FromStream(new MemoryStream(Convert.FromBase64String(s))); } catch (Exception) { }
            return null;
        }

        #endregion

        #region Bands and controls

        /// <summary>Prints one band instance: data, print events, then layout.</summary>
        Block RenderBand(Band band, RowRange rg, int parity)
        {
            if (band == null || !band.Visible) return null;
            XtraReportBase level = band.Parent as XtraReportBase ?? report;
            var controls = band.AllControls().ToList();
            foreach (XRControl c in controls) BindData(c, level, band, rg);
            if (!band.OnBeforePrint(new PrintEventArgs()) || !band.Visible) return null;
            var cancelled = new HashSet<XRControl>();
            foreach (XRControl c in controls)
                if (!c.OnBeforePrint(new PrintEventArgs())) cancelled.Add(c);
            var block = new Block();
            var subs = new List<Block>();
            Style bandStyle = Style.Of(band, LevelStyle(level), parity);
            float bottom = LayoutControls(band, 0, 0, block.Items, bandStyle, parity, cancelled, subs);
            block.Height = Math.Max(band.HeightF * k, bottom);
            block.BreakBefore = band.PageBreak == PageBreak.BeforeBand;
            block.BreakAfter = band.PageBreak == PageBreak.AfterBand;
            band.OnAfterPrint(EventArgs.Empty);
            if (subs.Count == 0) return block;
            // Subreports stand where the band places them, beside and below the rest of it. The
            // band is cut into runs where nothing crosses the cut, so a long one goes on over pages;
            // a part's title and heads (its report header) are not cut from its first values.
            var spans = block.Items.Select(it => new Block { Top = it.Rect.Top, Height = it.Rect.Height }).ToList();
            for (int i = 0; i < subs.Count; i++)
            {
                var span = new Block { Top = subs[i].Top, Height = subs[i].Height, BreakBefore = subs[i].BreakBefore };
                while ((subs[i].KeepWithNext || subs[i].BeforePageHeader) && i + 1 < subs.Count && subs[i + 1].Top >= subs[i].Top)
                    i++;
                span.Height = Math.Max(span.Height, subs[i].Top + subs[i].Height - span.Top);
                span.BreakAfter = subs[i].BreakAfter;
                spans.Add(span);
            }
            var runs = new List<Block>();
            foreach (Block span in spans.OrderBy(sp => sp.Top))
            {
                Block run = runs.LastOrDefault();
                if (run == null || span.Top >= run.Top + run.Height)
                {
                    if (run != null) run.Height = span.Top - run.Top;
                    runs.Add(run = new Block { Top = run == null ? 0 : span.Top });
                }
                run.Height = Math.Max(run.Height, span.Top + span.Height - run.Top);
                run.BreakBefore |= span.BreakBefore && span.Top <= run.Top;
                run.BreakAfter |= span.BreakAfter;
            }
            runs[0].BreakBefore |= block.BreakBefore;
            runs[runs.Count - 1].Height = Math.Max(runs[runs.Count - 1].Height, block.Height - runs[runs.Count - 1].Top);
            runs[runs.Count - 1].BreakAfter |= block.BreakAfter;
            foreach (PageItem it in block.Items.Concat(subs.SelectMany(sb => sb.Items)))
            {
                Block run = runs.Last(r => r.Top <= it.Rect.Top || r == runs[0]);
                run.Items.Add(it.Offset(0, -run.Top));
            }
            foreach (Block run in runs) Emit(run);
            return null;
        }

        /// <summary>The look a report passes to its bands; a detail report inherits its parent's.</summary>
        static Style LevelStyle(XRControl level)
        {
            return Style.Of(level, level is DetailReportBand && level.Parent != null ? LevelStyle(level.Parent) : Style.Default, -1);
        }

        /// <summary>Lays out the children of a container at an offset; returns the lowest bottom reached.</summary>
        float LayoutControls(XRControl container, float ox, float oy, List<PageItem> items, Style parent, int parity, HashSet<XRControl> cancelled, List<Block> subs)
        {
            float bottom = 0;
            var grown = new List<KeyValuePair<float, float>>();
            foreach (XRControl c in container.Controls.Cast<XRControl>().OrderBy(c => c.TopF))
            {
                if (!c.Visible || cancelled.Contains(c)) continue;
                float ck = 100f / c.EffectiveDpi;
                float shift = 0;
                foreach (var g in grown) if (g.Key <= c.TopF * ck + 0.5f) shift = Math.Max(shift, g.Value);
                var rect = new RectangleF(ox + c.LeftF * ck, oy + c.TopF * ck + shift, c.WidthF * ck, c.HeightF * ck);
                Style st = Style.Of(c, parent, parity);
                float h = LayoutControl(c, rect, items, st, parity, cancelled, subs, ck);
                if (h > rect.Height) grown.Add(new KeyValuePair<float, float>((c.TopF + c.HeightF) * ck, shift + h - rect.Height));
                bottom = Math.Max(bottom, rect.Top + h);
            }
            return bottom;
        }

        float LayoutControl(XRControl c, RectangleF r, List<PageItem> items, Style st, int parity, HashSet<XRControl> cancelled, List<Block> subs, float ck)
        {
            if (c is XRTable table) return LayoutTable(table, r, items, st, parity, cancelled);
            if (c is XRSubreport sr)
            {
                // Its report's blocks one below the other from its place; the controls below it
                // move down by what it grows.
                if (sr.ReportSource == null) return r.Height;
                XtraReport src = sr.ReportSource;
                XtraReportBase level = sr.Band?.Parent as XtraReportBase ?? report;
                if (src.DataSource == null && string.IsNullOrEmpty(src.DataMember) == false) src.DataSource = level.EffectiveDataSource;
                float y = r.Y;
                foreach (Block sb in new ReportEngine(src).BuildEmbedded())
                {
                    var moved = new Block { Top = y, Height = sb.Height, BreakBefore = sb.BreakBefore, BreakAfter = sb.BreakAfter, KeepWithNext = sb.KeepWithNext, BeforePageHeader = sb.BeforePageHeader };
                    foreach (PageItem it in sb.Items) moved.Items.Add(it.Offset(r.X, y));
                    subs.Add(moved);
                    y += sb.Height;
                }
                return Math.Max(r.Height, y - r.Y);
            }
            if (c is XRPanel)
            {
                var box = Box(ItemKind.Box, r, st);
                items.Add(box);
                float b = LayoutControls(c, r.X, r.Y, items, st, parity, cancelled, subs);
                box.Rect.Height = Math.Max(r.Height, b - r.Y);
                return box.Rect.Height;
            }
            if (c is XRLine line)
            {
                var it = Box(ItemKind.Line, r, st);
                it.Borders = BorderSide.None;
                it.LineWidth = line.LineWidth * ck;
                if (line.LineDirection == LineDirection.Vertical) { it.P1 = new PointF(r.X + r.Width / 2, r.Top); it.P2 = new PointF(r.X + r.Width / 2, r.Bottom); }
                else if (line.LineDirection == LineDirection.Slant) { it.P1 = new PointF(r.Left, r.Bottom); it.P2 = new PointF(r.Right, r.Top); }
                else if (line.LineDirection == LineDirection.BackSlant) { it.P1 = new PointF(r.Left, r.Top); it.P2 = new PointF(r.Right, r.Bottom); }
                else { it.P1 = new PointF(r.Left, r.Y + r.Height / 2); it.P2 = new PointF(r.Right, r.Y + r.Height / 2); }
                items.Add(it);
                return r.Height;
            }
            if (c is XRPictureBox pic)
            {
                var it = Box(ItemKind.Image, r, st);
                it.Image = pic.Image;
                it.Sizing = pic.Sizing;
                items.Add(it);
                return r.Height;
            }
            if (c is XRBarCode bc)
            {
                var it = Box(ItemKind.Image, r, st);
                if (!string.IsNullOrEmpty(bc.Text) && bc.Symbology != null)
                {
                    RectangleF inner = Inner(r, st);
                    it.Image = bc.Symbology.CreateImage(bc.Text);
                    it.Rect = inner;
                    it.Sizing = ImageSizeMode.ZoomImage;
                    items.Add(Box(ItemKind.Box, r, st));
                    it.Borders = BorderSide.None;
                    it.BackColor = Color.Empty;
                }
                items.Add(it);
                return r.Height;
            }
            if (c is XRChart chart)
            {
                var it = Box(ItemKind.Image, r, st);
                it.Image = chart.Render(new Size((int)(r.Width * 0.96f), (int)(r.Height * 0.96f)));
                it.Sizing = ImageSizeMode.StretchImage;
                items.Add(it);
                return r.Height;
            }
            // Labels, table cells, page info and check boxes print text.
            var t = Box(ItemKind.Text, r, st);
            t.Text = c is XRCheckBox cbx ? (cbx.Checked ? "\u2612 " : "\u2610 ") + cbx.Text : c.Text;
            t.WordWrap = c.WordWrap;
            if (c is XRPageInfo pi)
            {
                t.PageInfo = pi.PageInfo;
                t.Format = pi.TextFormatString;
                t.StartPageNumber = pi.StartPageNumber;
                if (pi.PageInfo == PageInfo.DateTime) t.Text = DataHelper.FormatValue(DateTime.Now, string.IsNullOrEmpty(t.Format) ? "{0}" : t.Format);
                else if (pi.PageInfo == PageInfo.UserName) t.Text = DataHelper.FormatValue(Environment.UserName, t.Format);
            }
            else if (c.DataBindings.Count > 0 && c is XRLabel lbl) t.Value = lbl.Summary?.Result ?? ResolveBoundValue(c);
            items.Add(t);
            if (c.CanGrow && !string.IsNullOrEmpty(t.Text))
            {
                float need = MeasureHeight(t);
                if (need > r.Height) { t.Rect.Height = need; return need; }
            }
            return r.Height;
        }

        static object ResolveBoundValue(XRControl c)
        {
            XRBinding b = c.DataBindings["Text"];
            XtraReportBase level = c.Band?.Parent as XtraReportBase;
            return b == null || level == null ? null : ResolveFieldOnRow(level, level.CurrentRow, b.DataMember);
        }

        static float MeasureHeight(PageItem t)
        {
            float w = Math.Max(1, t.Rect.Width - t.PadL - t.PadR);
            using (var sf = ReportDocument.Format(t))
            {
                SizeF s = Measure.MeasureString(t.Text, t.Font, new SizeF(t.WordWrap ? w : 100000f, 100000f), sf);
                return s.Height + t.PadT + t.PadB + 1;
            }
        }

        float LayoutTable(XRTable table, RectangleF r, List<PageItem> items, Style st, int parity, HashSet<XRControl> cancelled)
        {
            var frame = Box(ItemKind.Box, r, st);
            items.Add(frame);
            var rows = table.Controls.Cast<XRControl>().OfType<XRTableRow>().ToList();
            double rowWeights = rows.Sum(x => x.Weight <= 0 ? 1 : x.Weight);
            float y = r.Y;
            foreach (XRTableRow row in rows)
            {
                float rh = (float)(r.Height * (row.Weight <= 0 ? 1 : row.Weight) / rowWeights);
                if (!row.Visible || cancelled.Contains(row)) continue;
                Style rst = Style.Of(row, st, parity);
                var cells = row.Controls.Cast<XRControl>().OfType<XRTableCell>().ToList();
                double cellWeights = cells.Sum(x => x.Weight <= 0 ? 1 : x.Weight);
                float x0 = r.X, grownH = rh;
                var rowItems = new List<PageItem>();
                foreach (XRTableCell cell in cells)
                {
                    float cw = (float)(r.Width * (cell.Weight <= 0 ? 1 : cell.Weight) / cellWeights);
                    var cr = new RectangleF(x0, y, cw, rh);
                    x0 += cw;
                    if (!cell.Visible || cancelled.Contains(cell)) continue;
                    float h = LayoutControl(cell, cr, rowItems, Style.Of(cell, rst, parity), parity, cancelled, new List<Block>(), 100f / cell.EffectiveDpi);
                    grownH = Math.Max(grownH, h);
                }
                foreach (PageItem it in rowItems) it.Rect.Height = Math.Max(it.Rect.Height, grownH);
                items.AddRange(rowItems);
                y += grownH;
            }
            frame.Rect.Height = Math.Max(r.Height, y - r.Y);
            return frame.Rect.Height;
        }

        static RectangleF Inner(RectangleF r, Style st)
        {
            return new RectangleF(r.X + st.PadL, r.Y + st.PadT, Math.Max(1, r.Width - st.PadL - st.PadR), Math.Max(1, r.Height - st.PadT - st.PadB));
        }

        static PageItem Box(ItemKind kind, RectangleF r, Style st)
        {
            return new PageItem
            {
                Kind = kind, Rect = r, Font = st.Font, ForeColor = st.Fore, BackColor = st.Back,
                BorderColor = st.BorderColor, Borders = st.Borders, BorderWidth = st.BorderWidth, DashStyle = st.Dash,
                Alignment = st.Align, PadL = st.PadL, PadT = st.PadT, PadR = st.PadR, PadB = st.PadB
            };
        }

        /// <summary>The look a control prints with: its style (when the style has priority), its own values, then its container's.</summary>
        internal class Style
        {
            public Font Font;
            public Color Fore, Back, BorderColor;
            public BorderSide Borders;
            public float BorderWidth;
            public BorderDashStyle Dash;
            public TextAlignment Align;
            public float PadL, PadT, PadR, PadB;

            static Font defaultFont;
            public static readonly Style Default = new Style
            {
                Font = defaultFont = new Font("Times New Roman", 9.75f), Fore = Color.Black, Back = Color.Empty,
                BorderColor = Color.Black, BorderWidth = 1f
            };

            public static Style Of(XRControl c, Style parent, int parity)
            {
                XtraReport rep = c as XtraReport ?? c.Report;
                XRControlStyleSheet sheet = rep?.StyleSheet;
                XRControlStyle s = sheet?[c.StyleName];
                XRControlStyle rowStyle = parity == 0 ? sheet?[c.EvenStyleName] : parity == 1 ? sheet?[c.OddStyleName] : null;
                StylePriority p = c.StylePriority;
                var e = new Style();
                e.Font = Pick(p.UseFont, rowStyle?.Font ?? s?.Font, c.font, parent.Font);
                e.Fore = PickColor(p.UseForeColor, First(rowStyle?.ForeColor, s?.ForeColor), c.ForeColor, parent.Fore);
                // A background is drawn once by its owner, not again by every child.
                e.Back = PickColor(p.UseBackColor, First(rowStyle?.BackColor, s?.BackColor), c.BackColor, Color.Empty);
                e.BorderColor = PickColor(p.UseBorderColor, First(rowStyle?.BorderColor, s?.BorderColor), c.BorderColor, parent.BorderColor);
                e.Borders = Pick(p.UseBorders, rowStyle?.borders ?? s?.borders, c.borders, c is Band || c is XtraReport ? BorderSide.None : parent.Borders);
                e.BorderWidth = Pick(p.UseBorderWidth, rowStyle?.borderWidth ?? s?.borderWidth, c.borderWidth, parent.BorderWidth);
                e.Dash = Pick(p.UseBorderDashStyle, rowStyle?.borderDashStyle ?? s?.borderDashStyle, c.borderDashStyle, parent.Dash);
                e.Align = Pick(p.UseTextAlignment, rowStyle?.textAlignment ?? s?.textAlignment, c.textAlignment, parent.Align);
                PaddingInfo? pad = p.UsePadding ? (rowStyle?.padding ?? s?.padding ?? c.padding) : (c.padding ?? rowStyle?.padding ?? s?.padding);
                if (pad.HasValue)
                {
                    float pk = 100f / (pad.Value.Dpi > 0 ? pad.Value.Dpi : c.EffectiveDpi);
                    e.PadL = pad.Value.Left * pk; e.PadR = pad.Value.Right * pk; e.PadT = pad.Value.Top * pk; e.PadB = pad.Value.Bottom * pk;
                }
                else { e.PadL = parent.PadL; e.PadR = parent.PadR; e.PadT = parent.PadT; e.PadB = parent.PadB; }
                return e;
            }

            static Color? First(Color? a, Color? b)
            {
                if (a.HasValue && a.Value != Color.Empty) return a;
                return b.HasValue && b.Value != Color.Empty ? b : null;
            }

            static T Pick<T>(bool useStyle, T? style, T? own, T inherited) where T : struct
            {
                if (useStyle && style.HasValue) return style.Value;
                if (own.HasValue) return own.Value;
                return style.HasValue ? style.Value : inherited;
            }

            static Font Pick(bool useStyle, Font style, Font own, Font inherited)
            {
                if (useStyle && style != null) return style;
                return own ?? style ?? inherited;
            }

            static Color PickColor(bool useStyle, Color? style, Color own, Color inherited)
            {
                if (useStyle && style.HasValue) return style.Value;
                if (own != Color.Empty) return own;
                return style ?? inherited;
            }
        }

        #endregion

        #region Pages

        void Paginate(ReportDocument doc)
        {
            var m = report.Margins;
            float pw = report.PageWidth * k, ph = report.PageHeight * k;
            float left = m.Left * k, top = m.Top * k, bottomMargin = m.Bottom * k;
            Band pageHeader = report.Bands.GetBandByType(BandKind.PageHeader);
            Band pageFooter = report.Bands.GetBandByType(BandKind.PageFooter);
            Band topBand = report.Bands.GetBandByType(BandKind.TopMargin);
            Band bottomBand = report.Bands.GetBandByType(BandKind.BottomMargin);
            float footerH = pageFooter != null && pageFooter.Visible ? pageFooter.HeightF * k : 0;
            float limit = ph - bottomMargin - footerH;
            var repeating = new List<Block>();
            ReportPage page = null;
            float y = 0, contentStart = 0;
            var pageRows = new List<object>();

            Block first = stream.Count > 0 && stream[0].BeforePageHeader ? stream[0] : null;
            if (first != null) stream.RemoveAt(0);
            Action startPage = () =>
            {
                page = new ReportPage { Size = new SizeF(pw, ph) };
                doc.Pages.Add(page);
                pageRows = new List<object>();
                Place(page, RenderPageBand(topBand, null), left, 0);
                y = top;
                if (first != null) { Place(page, first, left, y); y += first.Height; first = null; }
                Block hb = RenderPageBand(pageHeader, null);
                if (hb != null) { Place(page, hb, left, y); y += hb.Height; }
                foreach (Block rb in repeating) { Place(page, rb, left, y); y += rb.Height; }
                contentStart = y;
            };
            Action finishPage = () =>
            {
                Block fb = RenderPageBand(pageFooter, pageRows);
                if (fb != null) Place(page, fb, left, ph - bottomMargin - footerH);
                Place(page, RenderPageBand(bottomBand, pageRows), left, ph - bottomMargin);
            };

            startPage();
            for (int i = 0; i < stream.Count; i++)
            {
                Block b = stream[i];
                if (b.BreakBefore && y > contentStart) { finishPage(); startPage(); }
                float need = b.Height;
                if (b.KeepWithNext && i + 1 < stream.Count) need += stream[i + 1].Height;
                if (y + need > limit && y > contentStart) { finishPage(); startPage(); }
                Place(page, b, left, y);
                y += b.Height;
                if (b.Rows != null) pageRows.AddRange(b.Rows);
                if (b.RepeatHeader != null) repeating.Add(b);
                if (b.EndRepeat != null) repeating.RemoveAll(r => r.RepeatHeader == b.EndRepeat);
                if (b.BreakAfter && i + 1 < stream.Count) { finishPage(); startPage(); }
            }
            finishPage();

            // Page numbers are known only now.
            int total = doc.Pages.Count;
            for (int p = 0; p < total; p++)
                foreach (PageItem it in doc.Pages[p].Items)
                {
                    if (it.Kind != ItemKind.Text) continue;
                    int n = p + it.StartPageNumber;
                    switch (it.PageInfo)
                    {
                        case PageInfo.Number: it.Text = DataHelper.FormatValue(n, string.IsNullOrEmpty(it.Format) ? "{0}" : it.Format); break;
                        case PageInfo.NumberOfTotal:
                            it.Text = string.Format(string.IsNullOrEmpty(it.Format) ? "{0} / {1}" : it.Format, n, total + it.StartPageNumber - 1); break;
                        case PageInfo.Total: it.Text = DataHelper.FormatValue(total, string.IsNullOrEmpty(it.Format) ? "{0}" : it.Format); break;
                        case PageInfo.RomLowNumber: it.Text = Roman(n).ToLowerInvariant(); break;
                        case PageInfo.RomHiNumber: it.Text = Roman(n); break;
                    }
                }
        }

        Block RenderPageBand(Band band, List<object> rows)
        {
            if (band == null) return null;
            var rg = new RowRange { GroupStart = 0, GroupEnd = 0, ReportEnd = 0, PageRows = rows ?? new List<object>() };
            List<object> all;
            if (levelRows.TryGetValue(report, out all)) { rg.GroupEnd = all.Count; rg.ReportEnd = all.Count; }
            return RenderBand(band, rg, -1);
        }

        static void Place(ReportPage page, Block b, float x, float y)
        {
            if (b == null) return;
            foreach (PageItem it in b.Items) page.Items.Add(it.Offset(x, y));
        }

        static string Roman(int n)
        {
            string[] r = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            int[] v = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < v.Length; i++) while (n >= v[i]) { sb.Append(r[i]); n -= v[i]; }
            return sb.ToString();
        }

        #endregion
    }
}
