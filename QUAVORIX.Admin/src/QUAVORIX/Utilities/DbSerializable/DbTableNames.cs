namespace QUAVORIX.Utilities.DbSerializable;

/// <summary>
/// Table names of the central database.
/// </summary>
public static class DbTableNames
{
	public const string AdTillExecfunction = "ad_till_execfunction";
	public const string AdminPermissions = "admin_permissions";
	public const string Payments = "payments";
	public const string TransactionLinks = "transaction_links";
	public const string Transactions = "transactions";
}
