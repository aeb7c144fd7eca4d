/*
 * Reads and writes saved report layouts in the customized_reports table for the one report name
 * given at construction. SelectCustomizedReports builds the list users choose from. It always
 * starts with an in-memory default entry that has no ID, followed by the stored rows for that
 * name, whose layout text is left blank. The layout itself is fetched separately, by id, through
 * SelectReportData. Insert, update and delete go through the Globals record helpers and act on the
 * DbDataRecord that each DbCustomizedReport wraps.
 */
using System.Collections.Generic;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components.CustomizedReports.Models
{
    public class CustomizedReportModel
    {
        public string ReportName { get; private set; }

        public CustomizedReportModel(string reportName)
        {
            ReportName = reportName;
        }

        public virtual List<DbCustomizedReport> SelectCustomizedReports()
        {
            var customizedReports = new List<DbCustomizedReport>();
            DbDataTable dt = Globals.SelectTable($"SELECT id, report_name, description FROM customized_reports WHERE report_name={DbHelper.SqlHelper.Quote(ReportName)}");
            // The default entry is always at index 0 and has a null ID, so it is never found by
            // id. SelectReportData returns null for it, which makes callers leave the report's own
            // design unchanged.
            customizedReports.Add(new DbCustomizedReport(new DbDataRecord("customized_reports")) { ID = null, ReportName = ReportName, Description = "Default", LayoutData = "" });
            for (int i = 0; i < dt.RecordCount; i++)
                customizedReports.Add(new DbCustomizedReport(dt.GetRecord(i)) { LayoutData = "" });
            return customizedReports;
        }

        public virtual string SelectReportData(DbCustomizedReport customizedReport)
        {
            if (!customizedReport.ID.HasValue)
                return null;
            return SelectReportData(customizedReport.ID.Value);
        }

        internal static string SelectReportData(int id)
        {
            var record = Globals.SelectRecord($"SELECT report FROM customized_reports " +
                $"WHERE id = {id}");
            if (record != null)
                return record["report"].ToString();
            return null;
        }

        public virtual DbCustomizedReport SelectCustomizedReportByID(int id)
        {
            var record = Globals.SelectRecord($"SELECT * FROM customized_reports " +
                $"WHERE id = {id}");
            if (record != null)
                return new DbCustomizedReport(record);
            return null;
        }

        public virtual DbCustomizedReport SelectCustomizedReportByDescription(string description)
        {
            var record = Globals.SelectRecord($"SELECT * FROM customized_reports " +
                $"WHERE report_name = " + DbHelper.SqlHelper.Quote(ReportName) + " AND description = " + DbHelper.SqlHelper.Quote(description));
            if (record != null)
                return new DbCustomizedReport(record);
            return null;
        }

        public virtual DbCustomizedReport InsertCustomizedReport(string description, string report)
        {
            DbDataRecord record = new DbDataRecord("customized_reports");
            record["report_name"] = ReportName;
            record["description"] = description;
            record["report"] = report;
            Globals.InsertRecord(ref record, true);
            return new DbCustomizedReport(record);
        }

        public virtual void UpdateCustomizedReport(DbCustomizedReport customizedReport)
        {
            DbDataRecord r = customizedReport.Record;
            Globals.UpdateRecord(ref r);
        }

        public virtual void DeleteCustomizedReport(DbCustomizedReport customizedReport)
        {
            // The ID-less default entry has no row, so deleting it does nothing.
            if (!customizedReport.ID.HasValue)
                return;

            Globals.DeleteRecord(customizedReport.Record);
        }
    }
}
