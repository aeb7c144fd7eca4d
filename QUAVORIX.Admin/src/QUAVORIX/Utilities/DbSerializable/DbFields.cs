namespace QUAVORIX.Utilities.DbSerializable;

/// <summary>
/// Column names of the central database, named TABLE_COLUMN.
/// </summary>
public static class DbFields
{
	public const string AD_TILL_EXECFUNCTION_FUNCTION_CODE = "function_code";
	public const string AD_TILL_EXECFUNCTION_FUNCTION_DATE = "function_date";
	public const string AD_TILL_EXECFUNCTION_TILL_ID = "till_id";
	public const string AD_TILL_EXECFUNCTION_TRANS_NUM = "trans_num";
	public const string PAYMENTS_ID = "id";
	public const string PAYMENTS_PAYMENT_TYPE = "payment_type";
	public const string TILLS_CODE = "code";
	public const string TILLS_DESCRIPTION = "description";
	public const string TRANSACTIONS_ID = "id";
	public const string TRANSACTION_LINKS_LINK_TYPE = "link_type";
	public const string TRANSACTION_LINKS_PARENT_TILL_ID = "parent_till_id";
	public const string TRANSACTION_LINKS_PARENT_TRANS_DATE = "parent_trans_date";
	public const string TRANSACTION_LINKS_TRANSACTION_ID = "transaction_id";
	public const string TRANS_ARTICLES_SERVICE = "service";
	public const string TRANS_CARDS_COST_CENTER_ID = "cost_center_id";
	public const string TRANS_CARDS_CUST_COST_CENTER_ID = "cust_cost_center_id";
	public const string TRANS_FISCAL_DATA_FISCAL_CODE = "fiscal_code";
	public const string TRANS_FISCAL_DATA_FISCAL_VAT_NUMBER = "fiscal_vat_number";
	public const string TRANS_FISCAL_DATA_LEGAL_DENOMINATION = "legal_denomination";
	public const string TRANS_FISCAL_DATA_NAME = "name";
	public const string TRANS_FISCAL_DATA_SURNAME = "surname";
	public const string TRANS_FISCAL_DATA_TAXRES_CITY = "taxres_city";
	public const string TRANS_FISCAL_DATA_TAXRES_COUNTRY = "taxres_country";
	public const string TRANS_FISCAL_DATA_TAXRES_STREET = "taxres_street";
	public const string TRANS_TABLES_TRANSACTION_ID = "transaction_id";
}
