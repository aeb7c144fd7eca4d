using System.Data;

namespace Report.CostCenterAnalysis
{
    /// <summary>
    /// Data of the cost center analysis: table CostCenterDataTable, one row per transaction of a
    /// customer that belongs to a cost center, ordered by cost center, card and date.
    /// </summary>
    public class CostCenterDataSet : DataSet
    {
        public CostCenterDataSet()
        {
            DataSetName = "CostCenterDataSet";
            Tables.Add("CostCenterDataTable");
        }
    }
}
