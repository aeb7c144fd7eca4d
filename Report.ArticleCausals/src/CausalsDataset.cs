using System.Data;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Totals per causal: table causals_data, filled by the causals query of the form.
    /// </summary>
    public class CausalsDataset : DataSet
    {
        public CausalsDataset()
        {
            DataSetName = "CausalsDataset";
            Tables.Add("causals_data");
        }
    }
}
