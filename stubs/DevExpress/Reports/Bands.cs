// Stand-in for the DevExpress.XtraReports.UI bands: margins, report/page header and footer, group header and footer, detail, detail report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraReports.UI
{
    /// <summary>A horizontal strip of the report that prints once per report, page, group or row.</summary>
    public abstract class Band : XRControl
    {
        protected Band() { Expanded = true; }
        public abstract BandKind BandKind { get; }
        public override float HeightF { get { return SizeF.Height; } set { SizeF = new System.Drawing.SizeF(SizeF.Width, value); } }
        public PageBreak PageBreak { get; set; }
        public bool Expanded { get; set; }
        public bool PrintAtBottom { get; set; }
    }

    public class TopMarginBand : Band { public override BandKind BandKind { get { return BandKind.TopMargin; } } }
    public class BottomMarginBand : Band { public override BandKind BandKind { get { return BandKind.BottomMargin; } } }
    public class ReportHeaderBand : Band { public override BandKind BandKind { get { return BandKind.ReportHeader; } } }
    public class ReportFooterBand : Band { public override BandKind BandKind { get { return BandKind.ReportFooter; } } }
    public class PageHeaderBand : Band { public override BandKind BandKind { get { return BandKind.PageHeader; } } }
    public class PageFooterBand : Band { public override BandKind BandKind { get { return BandKind.PageFooter; } } }

    public class DetailBand : Band
    {
        public override BandKind BandKind { get { return BandKind.Detail; } }
        /// <summary>Fields the rows are ordered by inside their innermost group.</summary>
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
        public HierarchyPrintOptions HierarchyPrintOptions { get; set; } = new HierarchyPrintOptions();
    }

    public class GroupHeaderBand : Band
    {
        public override BandKind BandKind { get { return BandKind.GroupHeader; } }
        /// <summary>Fields whose values start a new group; empty means one group over all rows.</summary>
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        /// <summary>0 is the group nearest the detail band; higher levels enclose lower ones.</summary>
        public int Level { get; set; }
        public GroupUnion GroupUnion { get; set; }
        public bool RepeatEveryPage { get; set; }
        public XRGroupSortingSummary SortingSummary { get; set; }
    }

    public class GroupFooterBand : Band
    {
        public override BandKind BandKind { get { return BandKind.GroupFooter; } }
        public int Level { get; set; }
        public GroupFooterUnion GroupUnion { get; set; }
        public bool RepeatEveryPage { get; set; }
    }

    public class BandCollection : CollectionBase
    {
        readonly XtraReportBase owner;
        public BandCollection(XtraReportBase owner) { this.owner = owner; }
        public Band this[int index] { get { return (Band)List[index]; } }
        public Band this[string name]
        {
            get
            {
                foreach (Band b in List) if (b.Name == name) return b;
                return null;
            }
        }
        public Band this[BandKind kind] { get { return GetBandByType(kind); } }
        public int Add(Band band) { return List.Add(band); }
        public void AddRange(Band[] bands) { foreach (Band b in bands) List.Add(b); }
        public void Remove(Band band) { List.Remove(band); }
        public bool Contains(Band band) { return List.Contains(band); }
        public Band GetBandByType(Type type)
        {
            foreach (Band b in List) if (type.IsInstanceOfType(b)) return b;
            return null;
        }
        internal Band GetBandByType(BandKind kind)
        {
            foreach (Band b in List) if (b.BandKind == kind) return b;
            return null;
        }
        internal IEnumerable<T> OfType<T>() where T : Band
        {
            foreach (Band b in List) if (b is T t) yield return t;
        }
        protected override void OnInsertComplete(int index, object value) { ((Band)value).Parent = owner; }
        protected override void OnRemoveComplete(int index, object value) { ((Band)value).Parent = null; }
    }

    /// <summary>What a report and a detail report band share: bands and the data they run over.</summary>
    public abstract class XtraReportBase : Band
    {
        BandCollection bands;
        protected XtraReportBase() { bands = new BandCollection(this); }

        public BandCollection Bands { get { return bands; } }

        object dataSource;
        /// <summary>The rows this band runs over; detail report bands bound to the former one (the designer binds them to the report's own set) follow it to the new one.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource != null) Rebind(this, dataSource, value);
                dataSource = value;
            }
        }

        static void Rebind(XtraReportBase level, object former, object source)
        {
            foreach (DetailReportBand d in level.Bands.OfType<DetailReportBand>())
            {
                if (d.dataSource == former) d.dataSource = source;
                Rebind(d, former, source);
            }
        }
        public string DataMember { get; set; }
        public string FilterString { get; set; }
        public XRReportPrintOptions ReportPrintOptions { get; set; } = new XRReportPrintOptions();

        /// <summary>The row being printed and where it stands among the rows of this band.</summary>
        internal object CurrentRow;
        public int CurrentRowIndex { get; internal set; } = -1;
        public int RowCount { get; internal set; }

        /// <summary>The value of a field of the row being printed.</summary>
        public object GetCurrentColumnValue(string columnName)
        {
            return ReportEngine.ResolveField(this, columnName);
        }

        public T GetCurrentColumnValue<T>(string columnName)
        {
            object v = GetCurrentColumnValue(columnName);
            if (v == null || v == DBNull.Value) return default(T);
            return (T)Convert.ChangeType(v, typeof(T));
        }

        public object GetCurrentRow() { return CurrentRow; }

        public event DataSourceRowEventHandler DataSourceRowChanged;
        internal void OnDataSourceRowChanged(int index, int count) { DataSourceRowChanged?.Invoke(this, new DataSourceRowEventArgs(index, count)); }

        /// <summary>The data source in force: this band's own or, when none, the enclosing one's.</summary>
        internal object EffectiveDataSource
        {
            get
            {
                if (DataSource != null) return DataSource;
                for (XRControl c = Parent; c != null; c = c.Parent)
                    if (c is XtraReportBase b && b.DataSource != null) return b.DataSource;
                return null;
            }
        }
    }

    /// <summary>Prints a related or separate row set for each row of the enclosing report.</summary>
    public class DetailReportBand : XtraReportBase
    {
        public override BandKind BandKind { get { return BandKind.DetailReport; } }
        public int Level { get; set; }
    }
}
