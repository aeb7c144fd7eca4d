// Stand-in for DevExpress.XtraReports.UI small types: enums, event arguments, delegates, sort and group fields.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
    public enum SummaryRunning { None, Group, Page, Report }
    public enum SummaryFunc { Sum, Avg, Count, Max, Min, Median, Var, VarP, StdDev, StdDevP, DCount, DSum, DAvg, RecordNumber, Percentage }
    public enum SortingSummaryFunction { Sum, Avg, Count, Max, Min, FirstValue, LastValue }
    public enum XRColumnSortOrder { None, Ascending, Descending }
    public enum GroupUnion { None, WholePage, WithFirstDetail, WithLast }
    public enum GroupFooterUnion { None, WithLastDetail }
    public enum PageBreak { None, BeforeBand, AfterBand, BeforeBandExceptFirstEntry, AfterBandExceptLastEntry }
    public enum FieldType { None, String, DateTime, TimeSpan, Byte, Int16, Int32, Float, Double, Decimal, Boolean, Guid }
    public enum ValueSuppressType { Leave, Suppress, SuppressAndShrink, MergeByValue }
    [Flags] public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }
    public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = 3 }
    public enum BandKind { TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin, SubBand }

    public class GetValueEventArgs : EventArgs
    {
        public GetValueEventArgs(XtraReport report, object row) { Report = report; Row = row; }
        public XtraReport Report { get; private set; }
        /// <summary>The current data row (a DataRowView for table data).</summary>
        public object Row { get; private set; }
        public object Value { get; set; }
        public object GetColumnValue(string columnName) { return DataHelper.GetPropertyValue(Row, columnName); }
    }
    public delegate void GetValueEventHandler(object sender, GetValueEventArgs e);

    public class TextFormatEventArgs : EventArgs
    {
        public TextFormatEventArgs(string format, object value) { Format = format; Value = value; Text = DataHelper.FormatValue(value, format); }
        public string Format { get; private set; }
        public object Value { get; set; }
        public string Text { get; set; }
    }
    public delegate void TextFormatEventHandler(object sender, TextFormatEventArgs e);

    public class DataSourceRowEventArgs : EventArgs
    {
        public DataSourceRowEventArgs(int currentRow, int rowCount) { CurrentRow = currentRow; RowCount = rowCount; }
        public int CurrentRow { get; private set; }
        public int RowCount { get; private set; }
    }
    public delegate void DataSourceRowEventHandler(object sender, DataSourceRowEventArgs e);

    public class GroupField
    {
        public GroupField() { SortOrder = XRColumnSortOrder.Ascending; }
        public GroupField(string fieldName) : this() { FieldName = fieldName; }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }

    public class GroupFieldCollection : List<GroupField>
    {
        public void AddRange(GroupField[] fields) { base.AddRange(fields); }
    }

    /// <summary>Sorts groups by a summary of one field instead of by the group value.</summary>
    public class XRGroupSortingSummary
    {
        public bool Enabled { get; set; } = true;
        public string FieldName { get; set; }
        public SortingSummaryFunction Function { get; set; }
        public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
    }

    public class FormattingRule
    {
        public string Name { get; set; }
    }

    public class FormattingRuleCollection : List<FormattingRule>
    {
        public void AddRange(FormattingRule[] rules) { base.AddRange(rules); }
    }

    public class XRReportPrintOptions
    {
        /// <summary>How often the detail band prints when the data source has no rows.</summary>
        public int DetailCountOnEmptyDataSource { get; set; } = 1;
        public int DetailCount { get; set; }
    }

    public class HierarchyPrintOptions
    {
        public float Indent { get; set; }
    }
}
