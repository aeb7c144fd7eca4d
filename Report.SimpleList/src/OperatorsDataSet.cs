using System.Data;

namespace Report.SimpleList
{
    /// <summary>
    /// Data of the operators list: table operators_data, one row per operator with profile and
    /// visibility.
    /// </summary>
    public class OperatorsDataSet : DataSet
    {
        public OperatorsDataSet()
        {
            DataSetName = "OperatorsDataSet";
            Tables.Add("operators_data");
        }
    }
}
