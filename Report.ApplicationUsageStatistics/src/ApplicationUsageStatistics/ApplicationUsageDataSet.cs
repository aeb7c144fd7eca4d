using System;
using System.Data;

namespace Report.ApplicationUsageStatistics
{
    /// <summary>
    /// Data of the application usage reports: Operators (id, description), ApplicationUsage (the
    /// admin login log, operatorId a long as the hours form reads it) and DaysDetailByUser, one row per operator with the logged hours of each
    /// of up to 31 days in DataColumn1..DataColumn31 and their sum in the column after them.
    /// </summary>
    public class ApplicationUsageDataSet : DataSet
    {
        public ApplicationUsageDataSet()
        {
            DataSetName = "ApplicationUsageDataSet";
            Operators = Tables.Add("Operators");
            Operators.Columns.Add("id", typeof(long));
            Operators.Columns.Add("description", typeof(string));
            ApplicationUsage = Tables.Add("ApplicationUsage");
            ApplicationUsage.Columns.Add("operatorId", typeof(long));
            DaysDetailByUser = Tables.Add("DaysDetailByUser");
            DaysDetailByUser.Columns.Add("operatorId", typeof(long));
            for (int i = 1; i <= 31; i++)
            {
                DaysDetailByUser.Columns.Add("DataColumn" + i, typeof(decimal));
            }
            DaysDetailByUser.Columns.Add("total", typeof(decimal));
            Relations.Add("Operators_DaysDetailByUser", Operators.Columns["id"], DaysDetailByUser.Columns["operatorId"], false);
            DaysDetailByUser.Columns.Add("operatorDescription", typeof(string), "Parent(Operators_DaysDetailByUser).description");
        }

        public DataTable Operators { get; private set; }

        public DataTable ApplicationUsage { get; private set; }

        public DataTable DaysDetailByUser { get; private set; }
    }
}
