using System;
using System.Data;

namespace Report.SystemConfiguration
{
    /// <summary>
    /// Data of the system configuration report: table configuration_detail_data, one row per
    /// configuration detail (Grouping, Type, Information1, Information2) of a server service, an
    /// Admin or a till, with the kind, name and last update of the configuration it belongs to.
    /// </summary>
    public class SystemConfigurationDataSet : DataSet
    {
        public SystemConfigurationDataSet()
        {
            DataSetName = "SystemConfigurationDataSet";
            configuration_detail_data = Tables.Add("configuration_detail_data");
            configuration_detail_data.Columns.Add("conf_type", typeof(string));
            configuration_detail_data.Columns.Add("conf_name", typeof(string));
            configuration_detail_data.Columns.Add("conf_last_update_timestamp", typeof(DateTime));
            foreach (string column in new[] { "Grouping", "Type", "Information1", "Information2" })
            {
                configuration_detail_data.Columns.Add(column, typeof(string));
            }
        }

        public DataTable configuration_detail_data { get; private set; }
    }
}
