using System;
using System.Data;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// The operations of the Admin's data server that the Admin's start uses, done in the Admin's
    /// process (DbAccess) on the central database.
    /// </summary>
    public class AdminDbAccessTests
    {
        [Fact]
        public void ServerWithoutAddressIsTheInProcessDbAccess()
        {
            using (var db = new AdminDatabase("comments"))
            {
                Assert.IsType<DbAccess>(Globals.Server);
                Assert.Equal(db.Alias, Globals.DbAlias, ignoreCase: true);
                Assert.Equal(ProviderType.Postgres, Globals.DbProviderType);
                Assert.False(Globals.Server.IsDatabaseReadonly(Globals.DbAlias));
                Assert.True(Globals.Server.Ping(Globals.DbAlias).canAccessDatadase);
                Assert.True(Globals.RefreshServerVersion());
                Assert.StartsWith(Globals.SoftwareVersion.ToString(2, true), Globals.AdminServerVersion.ToString(2, true));
                Assert.NotEmpty(Globals.DbServerVersion);
            }
        }

        [Fact]
        public void QueriesOfTheStart()
        {
            using (var db = new AdminDatabase("comments", "lan_comments"))
            {
                db.Execute("INSERT INTO comments (id, code, description, editable) VALUES (1, 10, 'First', 1), (2, 20, 'Second', 0)",
                    "INSERT INTO lan_comments (parent_id, language_id, field_name, description) VALUES (1, 7, 'DESCRIPTION', 'Primo')");
                IAdminDbAccess server = Globals.Server;

                DbDataTable table = Globals.SelectTable("SELECT id, code, description, editable FROM comments ORDER BY code");
                Assert.Equal(2, table.RecordCount);
                Assert.Equal("First", table.GetRecord(0)["description"]);
                Assert.Equal(20, Convert.ToInt32(table.GetRecord(1)["code"]));
                Assert.Equal(0m, Convert.ToDecimal(table.GetRecord(1)["editable"]));

                Assert.Equal("Second", Globals.SelectRecord("comments", 2)["description"]);
                Assert.Null(Globals.SelectRecord("SELECT * FROM comments WHERE id = 3"));

                var empty = Globals.SelectTable("SELECT * FROM comments WHERE id = -1");
                Assert.Equal(0, empty.RecordCount);
                Assert.True(empty.FieldPresent("VISIBILITY_CRITERIA_ID"));

                var lookup = new MemDataTable(Globals.GetCompressedLookupValues("SELECT id, code, description FROM comments ORDER BY code"));
                Assert.Equal(new[] { "ID", "CODE", "DESCRIPTION" }, lookup.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal("Second", lookup.Rows[1]["DESCRIPTION"]);
                byte[] partial = server.GetCompressedLookupValues(db.Alias, "SELECT id FROM comments", 1, out bool partialData, out int count);
                Assert.True(partialData);
                Assert.Equal(1, count);
                Assert.Single(new MemDataTable(partial).Rows);

                DataTable data = Globals.SelectDataTable("SELECT code FROM comments WHERE id = 1");
                Assert.Equal(10, Convert.ToInt32(data.Rows[0][0]));
                Assert.Equal(2, server.SelectDataTable(db.Alias, "SELECT * FROM comments").Rows.Count);
                Assert.Equal(2L, Convert.ToInt64(server.ExecuteScalar(db.Alias, "SELECT COUNT(*) FROM comments")));
                Assert.Equal(1, server.ExecuteSql(db.Alias, "UPDATE comments SET editable = 1 WHERE id = 2"));
                Assert.True(server.HasDataDefined(db.Alias, "SELECT * FROM lan_comments"));
                Assert.True(server.TableExists(db.Alias, "COMMENTS"));
                Assert.False(server.TableExists(db.Alias, "no_such_table"));

                TableStructure structure = Globals.GetTableStructure("lan_comments");
                Assert.Equal(FieldTypes.Int, structure["language_id"].Type);
                Assert.Equal(2000, structure["description"].StringSize);
                Assert.Equal(new[] { "PARENT_ID", "LANGUAGE_ID", "FIELD_NAME" }, structure.UniqueKeys[0].ToArray());
                Assert.Equal(FieldTypes.Bool, server.GetTableStructure(db.Alias, "comments")["editable"].Type);

                int id = server.SelectNextval(db.Alias, "comments");
                Assert.True(server.SelectNextval(db.Alias, "comments") > id);
                Assert.Equal(3, server.SelectNextvalGivenSeqNum(db.Alias, "comments", 3).Distinct().Count());

                Assert.False(server.IsRemoteSupportEnabled(db.Alias, out DateTime? expiry));
                server.EnableRemoteSupportAccess(db.Alias, 2, out expiry);
                Assert.True(server.IsRemoteSupportEnabled(db.Alias, out DateTime? expiryRead));
                Assert.Equal(expiry.Value.Ticks, expiryRead.Value.Ticks);
                server.DisableRemoteSupportAccess(db.Alias);
                Assert.False(server.IsRemoteSupportEnabled(db.Alias, out expiry));
            }
        }

        [Fact]
        public void RecordsAreWrittenWithTheirTextsAndLogged()
        {
            using (var db = new AdminDatabase("comments", "lan_comments", "admin_modification_log", "admin_modification_fields"))
            {
                DbDataRecord record = DbController.EmptyRecord(Globals.SelectTable("SELECT * FROM comments WHERE 1=0"));
                record["code"] = 5;
                record["description"] = "It's new";
                record["editable"] = true;
                DbDataTable texts = Globals.SelectTable("SELECT * FROM lan_comments WHERE 1=0");
                texts.ForeignKeyField = "PARENT_ID";
                record.AddTable(texts);
                new MultiLanguageManager { DbFieldName = "DESCRIPTION", MultilanguageTable = texts }.SetDescriptionForLanguage(7, "Nuovo");

                Globals.InsertRecord(ref record);
                int id = record.ID;
                Assert.True(id > 0);
                Assert.False(record.IsDataModified(null));
                Assert.Equal("Nuovo", Globals.SelectRecord("SELECT description FROM lan_comments WHERE parent_id = " + id)["description"]);
                Assert.Equal(1m, Convert.ToDecimal(Globals.SelectRecord("comments", id)["editable"]));

                record["description"] = "Changed";
                Globals.UpdateRecord(ref record);
                Assert.Equal("Changed", Globals.SelectRecord("comments", id)["description"]);

                db.Execute("UPDATE comments SET description = 'Somebody else' WHERE id = " + id);
                record["description"] = "Mine";
                Assert.Throws<DbRecordLockException>(() => Globals.UpdateRecord(ref record));

                DbDataRecord current = Globals.SelectRecord("comments", id);
                Assert.Equal(1, Globals.DeleteRecord(current));
                Assert.Null(Globals.SelectRecord("comments", id));

                DataTable log = Globals.SelectDataTable("SELECT table_name, operation FROM admin_modification_log ORDER BY id");
                Assert.Equal(new[] { 1, 2, 3 }, log.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["operation"])));
                Assert.All(log.Rows.Cast<DataRow>(), r => Assert.Equal("COMMENTS", r["table_name"]));
            }
        }

        [Fact]
        public void InsertedRecordHoldsTheDefaultsOfItsEmptyFields()
        {
            using (var db = new AdminDatabase("comments"))
            {
                DbDataRecord record = DbController.EmptyRecord(Globals.SelectTable("SELECT * FROM comments WHERE 1=0"));
                record["code"] = 6;
                record["description"] = "Left empty";
                Globals.InsertRecord(ref record);
                Assert.Equal(0m, Convert.ToDecimal(record.GetField("editable").OriginalValue));

                record["editable"] = true; // the record is what the database holds: no lock exception
                Globals.UpdateRecord(ref record);
                Assert.Equal(1m, Convert.ToDecimal(Globals.SelectRecord("comments", record.ID)["editable"]));
            }
        }

        [Fact]
        public void CompressedTableIsSaved()
        {
            using (var db = new AdminDatabase("comments"))
            {
                db.Execute("INSERT INTO comments (id, code, description) VALUES (get_unique_key('COMMENTS'), 1, 'One')");
                DbDataTable table = Globals.SelectTable("SELECT * FROM comments");
                table.GetRecord(0)["description"] = "Uno";
                DbDataRecord added = DbController.EmptyRecord(table);
                added["code"] = 2;
                added["description"] = "Due";
                table.AddRecord(added);
                Globals.UpdateTable(CompressionHelper.CompressObject(table, System.IO.Compression.CompressionLevel.Optimal));
                DataTable rows = Globals.SelectDataTable("SELECT code, description FROM comments ORDER BY code");
                Assert.Equal(new[] { "Uno", "Due" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["description"]));
            }
        }

        [Fact]
        public void TruthOfAQueryReadsAsBool()
        {
            using (var db = new AdminDatabase("comments"))
            {
                db.Execute("INSERT INTO comments (id, code, description) VALUES (1, 10, 'Ten')");
                Assert.Equal(true, Globals.SelectRecord("SELECT id, code = 10 AS ten FROM comments")["ten"]);
            }
        }

        [Fact]
        public void DataDefinedProbeReadsOneUnorderedRow()
        {
            using (var db = new AdminDatabase("comments"))
            {
                db.Execute("INSERT INTO comments (id, code, description) VALUES (1, 10, 'Ten'), (2, 20, 'Twenty')");
                var queries = new QueryCollection();
                queries.AddDataDefined("SELECT id FROM comments ORDER BY code");
                string xml = queries.GetXml();
                string probe = System.Xml.Linq.XElement.Parse(xml).Element("data-defined").Attribute("query").Value;
                Assert.Contains("ROWNUM <= 1", probe);
                Assert.DoesNotContain("ORDER BY", probe);
                Assert.True(new CompactDataset(Globals.Server.SelectCompactDataset(db.Alias, xml)).DataDefined("comments"));
            }
        }

        [Fact]
        public void AdminIntroducesItself()
        {
            using (var db = new AdminDatabase("ad_admins"))
            {
                var answer = Globals.Server.IntroduceMyself(db.Alias, "{\"identitySoftId\":\"abc\",\"identityHostName\":\"host1\"}");
                Assert.True(answer.ok);
                Assert.Contains("\"SoftId\":\"ABC\"", answer.terminalName);
                Assert.Equal("host1", Globals.SelectRecord("SELECT hostname FROM ad_admins WHERE soft_id = 'ABC'")["hostname"]);
            }
        }

        [Fact]
        public void AnEnabledTillOlderThan4519IsFoundWhateverItsMinorVersion()
        {
            using (var db = new AdminDatabase("tills", "ad_versions"))
            {
                db.Execute("INSERT INTO tills (id, code, description, enabled) VALUES (1, 1, 'Old', 1)", "INSERT INTO ad_versions (till_id, version) VALUES (1, '4.4.25')");
                Assert.True(Globals.TillsPrevToSha256Present()); // so passwords stay hashed as that till reads them
            }
        }

        /// <summary>
        /// A region's state is its own, else its nearest ancestor's, also when the region has a
        /// country and a currency of its own.
        /// </summary>
        [Fact]
        public void RegionWithItsOwnCountryAndCurrencyKeepsItsState()
        {
            using (var db = new AdminDatabase("regions"))
            {
                db.Execute("INSERT INTO regions (id, code, description, owner_region_id, country, local_currency_description, state) VALUES " +
                    "(1, '1', 'Country', NULL, 250, 'EUR', 5), (2, '2', 'Town', 1, 250, 'EUR', 0), (3, '3', 'Other state', 1, 250, 'EUR', 7)");
                var regions = new QUAVORIX.SharedLogic.RegionsHelper(new QUAVORIX.Admin.Components.DataMgr(new RemoteDataAccess(Globals.ConnectionParameter)));
                Assert.Equal(5, regions.GetState(2));
                Assert.Equal(7, regions.GetState(3));
            }
        }

        /// <summary>The Admin's row keyed by its text id: the database update's closing sync_sequences() passes it over.</summary>
        [Fact]
        public void SequencesSyncAfterAdminIntroducesItself()
        {
            using (var db = new AdminDatabase("ad_admins"))
            {
                Assert.True(Globals.Server.IntroduceMyself(db.Alias, "{\"identitySoftId\":\"203dfcef\",\"identityHostName\":\"host1\"}").ok);
                db.Execute("SELECT sync_sequences()");
            }
        }
    }
}
