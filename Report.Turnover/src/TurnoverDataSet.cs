using System.Data;

namespace Report.Turnover
{
    /// <summary>
    /// Data of the turnover report, one table per part of the report: turnover, deletions,
    /// tables, currencies, payments, credit cards, discounts, article groups and articles not in
    /// turnover. The tables filled by two queries (tables, payments) are keyed by FakeKey, so the
    /// second query completes the row of the first. Counts are int and amounts decimal, as the
    /// form's folding of the lists into "Other ..." expects; the description comes first.
    /// </summary>
    public class TurnoverDataSet : DataSet
    {
        public TurnoverDataSet()
        {
            DataSetName = "TurnoverDataSet";
            DataTable turnoverDetailsTable = Tables.Add("TurnoverDetailsTable");
            turnoverDetailsTable.Columns.Add("Turnover", typeof(decimal));
            turnoverDetailsTable.Columns.Add("Discounts", typeof(decimal));
            turnoverDetailsTable.Columns.Add("NettoAmount", typeof(decimal));
            turnoverDetailsTable.Columns.Add("InDrawerNoTurnover", typeof(decimal));
            turnoverDetailsTable.Columns.Add("NoDrawerNoTurnover", typeof(decimal));
            turnoverDetailsTable.Columns.Add("TransactionsCount", typeof(int));
            turnoverDetailsTable.Columns.Add("AveragePerTransaction", typeof(decimal));
            // The turnover is the net amount before its discounts (stored negative), the average the
            // net amount per transaction.
            turnoverDetailsTable.Columns["Turnover"].Expression = "NettoAmount - Discounts";
            turnoverDetailsTable.Columns["AveragePerTransaction"].Expression = "NettoAmount / TransactionsCount";
            DataTable deletionsDetailsTable = Tables.Add("DeletionsDetailsTable");
            deletionsDetailsTable.Columns.Add("DeletedTransactionsCount", typeof(int));
            deletionsDetailsTable.Columns.Add("DeletedTransactionsAmount", typeof(decimal));
            deletionsDetailsTable.Columns.Add("CancelledTransactionsCount", typeof(int));
            deletionsDetailsTable.Columns.Add("CancelledTransactionsAmount", typeof(decimal));
            deletionsDetailsTable.Columns.Add("StornoTransactionsCount", typeof(int));
            deletionsDetailsTable.Columns.Add("StornoTransactionsAmount", typeof(decimal));
            deletionsDetailsTable.Columns.Add("DeletedArticlesCount", typeof(int));
            deletionsDetailsTable.Columns.Add("DeletedArticlesAmount", typeof(decimal));
            deletionsDetailsTable.Columns.Add("OfferedArticlesCount", typeof(int));
            deletionsDetailsTable.Columns.Add("OfferedArticlesAmount", typeof(decimal));
            deletionsDetailsTable.Columns.Add("DiscardedArticlesCount", typeof(int));
            deletionsDetailsTable.Columns.Add("DiscardedArticlesAmount", typeof(decimal));
            DataTable tablesDetailsTable = Tables.Add("TablesDetailsTable");
            tablesDetailsTable.Columns.Add("FakeKey", typeof(string));
            tablesDetailsTable.Columns.Add("ClosedTablesCount", typeof(int));
            tablesDetailsTable.Columns.Add("ClosedTablesAmount", typeof(decimal));
            tablesDetailsTable.Columns.Add("OpenTablesCount", typeof(int));
            tablesDetailsTable.Columns.Add("OpenTablesAmount", typeof(decimal));
            tablesDetailsTable.Columns.Add("GuestsCount", typeof(int));
            tablesDetailsTable.Columns.Add("AveragePerTable", typeof(decimal));
            tablesDetailsTable.Columns.Add("AveragePerGuest", typeof(decimal));
            tablesDetailsTable.PrimaryKey = new[] { tablesDetailsTable.Columns["FakeKey"] };
            // The averages are the closed tables' amount per closed table and per guest (no
            // average where no guest is counted).
            tablesDetailsTable.Columns["AveragePerTable"].Expression = "ClosedTablesAmount / ClosedTablesCount";
            tablesDetailsTable.Columns["AveragePerGuest"].Expression = "IIF(GuestsCount = 0, Null, ClosedTablesAmount / GuestsCount)";
            DataTable currenciesDetailsTable = Tables.Add("CurrenciesDetailsTable");
            currenciesDetailsTable.Columns.Add("CurrencyDescription", typeof(string));
            currenciesDetailsTable.Columns.Add("CurrencyCount", typeof(int));
            currenciesDetailsTable.Columns.Add("CurrencyAmount", typeof(decimal));
            currenciesDetailsTable.Columns.Add("ConvertedAmount", typeof(decimal));
            currenciesDetailsTable.Columns.Add("FakeKey", typeof(string));
            DataTable paymentsDetailsTable = Tables.Add("PaymentsDetailsTable");
            paymentsDetailsTable.Columns.Add("FakeKey", typeof(string));
            paymentsDetailsTable.Columns.Add("CashCount", typeof(int));
            paymentsDetailsTable.Columns.Add("CashAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("ChequesCount", typeof(int));
            paymentsDetailsTable.Columns.Add("ChequesAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("VouchersCount", typeof(int));
            paymentsDetailsTable.Columns.Add("VouchersAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("CurrenciesCount", typeof(int));
            paymentsDetailsTable.Columns.Add("CurrenciesAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("CardsCount", typeof(int));
            paymentsDetailsTable.Columns.Add("CardsAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("DebitorsCount", typeof(int));
            paymentsDetailsTable.Columns.Add("DebitorsAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("SubsidiesCount", typeof(int));
            paymentsDetailsTable.Columns.Add("SubsidiesAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("InDrawerNoTurnoverCount", typeof(int));
            paymentsDetailsTable.Columns.Add("InDrawerNoTurnoverAmount", typeof(decimal));
            paymentsDetailsTable.Columns.Add("TotalPayments", typeof(decimal));
            paymentsDetailsTable.Columns.Add("TotalCreditCards", typeof(decimal));
            paymentsDetailsTable.Columns.Add("TotalCurrencies", typeof(decimal));
            paymentsDetailsTable.Columns.Add("TotalOtherPayments", typeof(decimal));
            paymentsDetailsTable.Columns.Add("TotalToDeposit", typeof(decimal));
            paymentsDetailsTable.PrimaryKey = new[] { paymentsDetailsTable.Columns["FakeKey"] };
            DataTable creditCardsDetailsTable = Tables.Add("CreditCardsDetailsTable");
            creditCardsDetailsTable.Columns.Add("CreditCardDescription", typeof(string));
            creditCardsDetailsTable.Columns.Add("CreditCardCount", typeof(int));
            creditCardsDetailsTable.Columns.Add("CreditCardAmount", typeof(decimal));
            creditCardsDetailsTable.Columns.Add("FakeKey", typeof(string));
            // The payment totals are those of the Payments, Credit cards, Currencies and Other
            // payments parts (the credit cards and currencies rows under the payments row of
            // their FakeKey); to deposit, all payments of the two payment parts.
            Relations.Add("PaymentsCreditCards", paymentsDetailsTable.Columns["FakeKey"], creditCardsDetailsTable.Columns["FakeKey"], false);
            Relations.Add("PaymentsCurrencies", paymentsDetailsTable.Columns["FakeKey"], currenciesDetailsTable.Columns["FakeKey"], false);
            paymentsDetailsTable.Columns["TotalPayments"].Expression = "CashAmount + ChequesAmount + VouchersAmount + CurrenciesAmount";
            paymentsDetailsTable.Columns["TotalCreditCards"].Expression = "IsNull(Sum(Child(PaymentsCreditCards).CreditCardAmount), 0)";
            paymentsDetailsTable.Columns["TotalCurrencies"].Expression = "IsNull(Sum(Child(PaymentsCurrencies).ConvertedAmount), 0)";
            paymentsDetailsTable.Columns["TotalOtherPayments"].Expression = "CardsAmount + DebitorsAmount + SubsidiesAmount";
            paymentsDetailsTable.Columns["TotalToDeposit"].Expression = "TotalPayments + TotalOtherPayments";
            DataTable discountsDetailsTable = Tables.Add("DiscountsDetailsTable");
            discountsDetailsTable.Columns.Add("DiscountDescription", typeof(string));
            discountsDetailsTable.Columns.Add("DiscountCount", typeof(int));
            discountsDetailsTable.Columns.Add("DiscountAmount", typeof(decimal));
            DataTable articleGroupsDetailsTable = Tables.Add("ArticleGroupsDetailsTable");
            articleGroupsDetailsTable.Columns.Add("GroupDescription", typeof(string));
            articleGroupsDetailsTable.Columns.Add("GroupCount", typeof(int));
            articleGroupsDetailsTable.Columns.Add("GroupAmount", typeof(decimal));
            DataTable articlesDetailsTable = Tables.Add("ArticlesDetailsTable");
            articlesDetailsTable.Columns.Add("ArticleDescription", typeof(string));
            articlesDetailsTable.Columns.Add("ArticleCount", typeof(int));
            articlesDetailsTable.Columns.Add("ArticleAmount", typeof(decimal));
        }
    }
}
