using System.Data;

namespace Report.KeyPlaceHolders
{
    /// <summary>
    /// Data of the key placeholders report: table PlaceHolderConvs, one row per placeholder
    /// conversion of a shop, with the location, the key placeholder, the button and its unit of
    /// measure.
    /// </summary>
    public class ReportDataSet : DataSet
    {
        public ReportDataSet()
        {
            DataSetName = "ReportDataSet";
            PlaceHolderConvs = new PlaceHolderConvsDataTable();
            Tables.Add(PlaceHolderConvs);
        }

        public PlaceHolderConvsDataTable PlaceHolderConvs { get; private set; }

        public class PlaceHolderConvsDataTable : DataTable
        {
            public PlaceHolderConvsDataTable() : base("PlaceHolderConvs")
            {
            }

            public int Count
            {
                get { return Rows.Count; }
            }
        }
    }
}
