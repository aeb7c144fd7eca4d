namespace QUAVORIX.Utilities
{
	/// <summary>
	/// Paths of the services a server publishes over HTTP, appended to "http://host:port".
	/// A WCF service listens at its base address; its endpoint has its own address below it.
	/// A versioned service replaces the base address's last '/' with "-version".
	/// </summary>
	public static class HttpUtility
	{
		public const string WcfAdminEndPointAddressBase = "/QUAVORIX.Admin.Server.DbAccess/";
		public const string WcfAdminEndPointAddress = WcfAdminEndPointAddressBase + "IAdminDbAccess";
		public const string JsonAdminEndPointAddress = "/QUAVORIX.AdminRPC/";
		public const string WcfComServerEndPointAddress = "/QUAVORIX.ComServer.ComServer/";
	}
}
