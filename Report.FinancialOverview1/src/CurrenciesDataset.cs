using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the currencies part of the financial overview: table currencies_data, one row per
    /// foreign currency with the amount taken and its local value.
    /// </summary>
    public class CurrenciesDataset : DataSet
    {
        public CurrenciesDataset()
        {
            DataSetName = "CurrenciesDataset";
            DataTable currencies_data = Tables.Add("currencies_data");
            foreach (string column in new[] { "currency_code", "currency_description" })
            {
                currencies_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "currency_amount", "local_currency_value" })
            {
                currencies_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
