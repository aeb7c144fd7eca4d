using System;
using System.Data;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests
{
	public class UriHelperTests
	{
		private static string Convert(string connection, object protocol, object host, object port, object url)
		{
			// The row of ad_connections_changes that a client reads when its connection fails.
			var change = new DataTable();
			foreach (string column in new[] { "protocol", "host", "port", "url" })
				change.Columns.Add(column);
			change.Rows.Add(protocol, host, port, url);
			string converted = null;
			Assert.True(UriHelper.ConvertConnection(change, connection, ref converted));
			return converted;
		}

		[Fact]
		public void AConnectionChangeRewritesOnlyItsOwnParts()
		{
			// A port goes before the path, also when the host starts with the path's text.
			Assert.Equal("quavorix@http://quavorix:9090/quavorix", Convert("QUAVORIX@http://quavorix/quavorix", "http", "quavorix", "9090", "quavorix"));
			// A change without a protocol keeps the scheme.
			Assert.Equal("quavorix@http://backup:8080/quavorix", Convert("QUAVORIX@http://central:8080/QUAVORIX", DBNull.Value, "backup", "8080", "quavorix"));
			// A new path replaces the path, not the same text in the alias.
			Assert.Equal("shop@http://central:8080/quavorix", Convert("SHOP@http://central:8080/shop", "http", "central", "8080", "quavorix"));
		}
	}
}
