/*
 * Wraps one customized_reports DbDataRecord and exposes its columns as properties that read and
 * write the record directly, so an edit is saved by passing the same Record to the model's update.
 * ToString returns the description, which is the text that list controls display.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components.CustomizedReports.Models
{
    public class DbCustomizedReport
    {
        public int? ID
        {
            get => Record["id"] != null ? System.Convert.ToInt32(Record["id"]) : null;
            set => Record["id"] = value;
        }

        public string ReportName
        {
            get => Record["report_name"].ToString();
            set => Record["report_name"] = value;
        }

        public string Description
        {
            get => Record["description"].ToString();
            set => Record["description"] = value;
        }

        public string LayoutData
        {
            get => Record["report"].ToString();
            set => Record["report"] = value;
        }

        public DbDataRecord Record { get; private set; }

        public DbCustomizedReport(DbDataRecord record)
        {
            Record = record;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
