using System.Data;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Offered and discarded quantities and amounts per transaction: table details_data, filled by
    /// the details query of the form.
    /// </summary>
    public class DetailsDataset : DataSet
    {
        public DetailsDataset()
        {
            DataSetName = "DetailsDataset";
            Tables.Add("details_data");
        }
    }
}
