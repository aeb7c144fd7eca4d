using System;
using System.Data;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Engine;
using Xunit;

namespace QUAVORIX.Tests
{
	public class DbUpdateEngineTests
	{
		private const string Package =
			"<database sver=\"1\"><package name=\"testcomp\" version=\"1.2.0\"><dependencies />" +
			"<sql>" +
			"<table name=\"upd_items\" sequence-cache=\"1\">" +
			"<field type=\"INTEGER\" name=\"id\"><constraint type=\"PRIMARY KEY\" name=\"pk_upd_items\" /></field>" +
			"<field type=\"VARCHAR\" name=\"name\" size=\"40\" notnull=\"true\" />" +
			"</table>" +
			"<sql-statement><![CDATA[INSERT INTO upd_items (id, name) VALUES (1, 'first')]]></sql-statement>" +
			"</sql></package></database>";

		[Fact]
		public void PackageAppliedAndRecordedInAdDbVersions()
		{
			var connection = TestDatabases.OpenPostgresSchema(out string schema);
			try
			{
				using (connection)
				using (var cmd = connection.CreateCommand())
				{
					cmd.CommandText = "CREATE TABLE ad_versions (version VARCHAR(20), till_id INTEGER)";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "INSERT INTO ad_versions (version) VALUES ('5.1.2.3')";
					cmd.ExecuteNonQuery();

					var engine = new DbUpdateEngine(cmd);
					var fails = engine.UpdateDbStructure(new[] { Package });
					Assert.Empty(fails);

					cmd.CommandText = "SELECT name FROM upd_items WHERE id = 1";
					Assert.Equal("first", cmd.ExecuteScalar());

					cmd.CommandText = "SELECT component, version, execution_error, sql_chunk FROM ad_db_versions ORDER BY id";
					DataTable log = cmd.ExecuteDataTable();
					Assert.Equal("core", log.Rows[0]["component"]);
					Assert.Equal("05.01.02.0003", log.Rows[0]["version"]);
					var chunks = log.Rows.Cast<DataRow>().Where(r => (string)r["component"] == "testcomp").ToList();
					Assert.True(chunks.Count >= 2);
					Assert.All(chunks, r => Assert.Equal("1.2.0", r["version"]));
					Assert.All(chunks, r => Assert.Equal(0, Convert.ToInt32(r["execution_error"])));
					Assert.Contains(chunks, r => ((string)r["sql_chunk"]).Contains("CREATE TABLE upd_items"));
					Assert.Contains(chunks, r => ((string)r["sql_chunk"]).Contains("INSERT INTO upd_items"));

					DataTable versions = engine.GetComponentsDbVersions();
					Assert.Contains(versions.Rows.Cast<DataRow>(), r => (string)r["Component"] == "testcomp" && (string)r["CurrentVersion"] == "1.2.0");

					// Installed already: a second run does nothing.
					int rows = log.Rows.Count;
					Assert.Empty(engine.UpdateDbStructure(new[] { Package }));
					cmd.CommandText = "SELECT COUNT(*) FROM ad_db_versions";
					Assert.Equal(rows, Convert.ToInt32(cmd.ExecuteScalar()));
				}
			}
			finally
			{
				TestDatabases.DropPostgresSchema(schema);
			}
		}
	}
}
