/*
 * Copies a DataTable's rows into a new List<DataRow> in table order, so callers can run LINQ
 * queries such as Where over them.
 */
using System.Collections.Generic;
using System.Data;

namespace Plugin.BrareVik.Frontend
{
    public static class DataTableExtension
    {
        public static List<DataRow> AsDataRowList(this DataTable dataTable)
        {
            List<DataRow> dataRowList = new List<DataRow>();

            foreach (DataRow dataRow in dataTable.Rows)
            {
                dataRowList.Add(dataRow);
            }

            return dataRowList;
        }
    }
}
