using System;
using System.Data;

namespace Report.CustomerStatement
{
    /// <summary>
    /// Data of the customer statement: customer_statement, one row per transaction of a customer
    /// card with the balances before and after it, and CustomerSignatures, the signature images
    /// of the customers, tied to their statement rows by card number through the relation
    /// customer_statement_CustomerSignatures, and customer_statement_details, the lines of each
    /// transaction (card number and date) that the statement can print under it.
    /// </summary>
    public class CustomerStatementDataset : DataSet
    {
        public CustomerStatementDataset()
        {
            DataSetName = "CustomerStatementDataset";
            DataTable statement = Tables.Add("customer_statement");
            statement.Columns.Add("card_num", typeof(string));
            DataTable signatures = Tables.Add("CustomerSignatures");
            signatures.Columns.Add("card_num", typeof(string));
            signatures.Columns.Add("SignatureImage", typeof(byte[]));
            Relations.Add("customer_statement_CustomerSignatures", statement.Columns["card_num"], signatures.Columns["card_num"], false);
            DataTable details = Tables.Add("customer_statement_details");
            details.Columns.Add("card_num", typeof(string));
            details.Columns.Add("trans_date", typeof(DateTime));
            details.Columns.Add("article_description", typeof(string));
            details.Columns.Add("quantity", typeof(decimal));
            details.Columns.Add("amount", typeof(decimal));
            details.Columns.Add("prepayment_amount", typeof(decimal));
        }
    }
}
