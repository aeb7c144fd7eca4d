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
        Postgres,
		// Engines the plug-ins still test for; no connection is made with them here.
		InterBase,
		InterBaseFirebird,
		Firebird
	}
}
