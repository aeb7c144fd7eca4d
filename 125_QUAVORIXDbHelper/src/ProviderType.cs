namespace QUAVORIX.DbHelper
{
	/// <summary>
	/// Database engines that IDataAccess can report.
	/// </summary>
	public enum ProviderType
	{
		Oracle,
		SqlServer,
		SQLite,
		DB2,
        Postgres
	}
}
