using System.Data;

namespace Report.ActivityLog
{
    /// <summary>
    /// Data of the activity log report: table ActivityLog_data, one row per logged activity. Its
    /// columns come from the query of the form.
    /// </summary>
    public class ActivityLogDataset : DataSet
    {
        public ActivityLogDataset()
        {
            DataSetName = "ActivityLogDataset";
            Tables.Add("ActivityLog_data");
        }
    }
}
