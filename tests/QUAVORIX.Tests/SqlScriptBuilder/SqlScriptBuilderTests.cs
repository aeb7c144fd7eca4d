using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUAVORIX.SqlScriptBuilder;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;
using Xunit;

namespace QUAVORIX.Tests
{
    public class SqlScriptBuilderTests
    {
        private const string Schema =
            "<database><table name=\"articles\" sequence-cache=\"20\">" +
            "<field type=\"INTEGER\" name=\"id\"><constraint type=\"PRIMARY KEY\" name=\"pk_articles\" /></field>" +
            "<field type=\"VARCHAR\" name=\"code\" size=\"20\" notnull=\"true\" />" +
            "<field type=\"MONEY\" name=\"price\" default=\"0\" />" +
            "<field type=\"DATETIME\" name=\"created\" />" +
            "<index name=\"idx_articles_code\" fields=\"code\" /></table></database>";

        private static string Ddl(DbTypes dbType, string schema = Schema)
        {
            XmlParser.SkipUserInteraction = true;
            bool disableLengthChecks = false;
            return XmlParser.XmlToSql(schema, dbType, ref disableLengthChecks, false, false, true);
        }

        /// <summary>The commands that the Admin's database update runs one by one.</summary>
        private static List<string> Commands(DbTypes dbType, string schema)
        {
            XmlParser.SkipUserInteraction = true;
            bool disableLengthChecks = false;
            return XmlParser.XmlToListOfSql(schema, dbType, ref disableLengthChecks, false, false);
        }

        [Fact]
        public void XmlTableBecomesPostgresDdl()
        {
            string sql = Ddl(DbTypes.Postgres);
            Assert.Contains("CREATE SEQUENCE seq_articles CACHE 20;", sql);
            Assert.Contains("CREATE TABLE articles (", sql);
            Assert.Matches(@"id\s+INTEGER\s+CONSTRAINT pk_articles\s+PRIMARY KEY", sql);
            Assert.Matches(@"code\s+VARCHAR\(20\)\s+NOT NULL,", sql);
            Assert.Matches(@"price\s+NUMERIC\(15,3\)\s+DEFAULT 0,", sql);
            Assert.Matches(@"created\s+TIMESTAMP\r\n\);", sql);
            Assert.Contains("CREATE INDEX idx_articles_code ON articles(code);", sql);
        }

        [Fact]
        public void XmlTableBecomesSqliteDdl()
        {
            string sql = Ddl(DbTypes.SqLite);
            Assert.DoesNotContain("SEQUENCE", sql);
            Assert.Contains("CREATE TABLE articles (", sql);
            Assert.Matches(@"code\s+VARCHAR\(20\),", sql);
            Assert.Matches(@"created\s+DATETIME\r\n\);", sql);
            Assert.Contains("CREATE INDEX idx_articles_code ON articles(code);", sql);
        }

        [Fact]
        public void CommandsRunOneByOneKeepTheirSqlWhole()
        {
            // An Oracle constraint drop is a PL/SQL block, which needs its semicolons.
            string drop = Commands(DbTypes.Oracle, "<database><alter-table-dropconstraint name=\"articles\">" +
                "<constraint name=\"ck_articles_code\" /></alter-table-dropconstraint></database>").Single();
            Assert.Contains("END IF;", drop);
            Assert.EndsWith("END;", drop.TrimEnd());

            // SQL Server splits on GO lines, not on the letters inside CATEGORY.
            List<string> commands = Commands(DbTypes.SqlServer, "<database><table name=\"CATEGORY\">" +
                "<field type=\"INTEGER\" name=\"CATEGORY_ID\" /></table>" +
                "<sql-statement>UPDATE CATEGORY SET CATEGORY_ID = 1</sql-statement></database>");
            Assert.Matches(@"CATEGORY_ID\s+INTEGER", commands[0]);
            Assert.Contains(commands, c => c.Trim() == "UPDATE CATEGORY SET CATEGORY_ID = 1");
        }

        [Fact]
        public void ConstraintNamesThatStillClashWithNoVowelLeftGetANumber()
        {
            // Both table names are cut to the same 23 characters on Oracle, and "ok" has no vowel
            // to drop.
            string schema = "<database>" +
                "<table name=\"article_price_history_logs_a\"><field type=\"BOOL\" name=\"ok\" /></table>" +
                "<table name=\"article_price_history_logs_b\"><field type=\"BOOL\" name=\"ok\" /></table></database>";
            Task<string> ddl = Task.Run(() => Ddl(DbTypes.Oracle, schema));
            Assert.True(ddl.Wait(TimeSpan.FromSeconds(20)), "the constraint names were never found");
            Assert.Matches(@"CONSTRAINT bit_articlepricehistorylogs_ok\s", ddl.Result);
            Assert.Matches(@"CONSTRAINT bit_articlepricehistorylog_ok1\s", ddl.Result);
        }

        [Fact]
        public void Db2UniqueNullableFieldGetsItsIndexAndTriggerInTheScript()
        {
            // DB2 takes no unique constraint on a nullable column: an index and a trigger stand in.
            string sql = Ddl(DbTypes.DB2, "<database><table name=\"cards\">" +
                "<field type=\"INTEGER\" name=\"id\"><constraint type=\"PRIMARY KEY\" name=\"pk_cards\" /></field>" +
                "<field type=\"VARCHAR\" name=\"code\" size=\"20\"><constraint type=\"UNIQUE\" name=\"uq_cards_code\" /></field>" +
                "<field type=\"VARCHAR\" name=\"holder\" size=\"40\" />" +
                "<constraint type=\"UNIQUE\" name=\"uq_cards_holder\" conditions=\"(holder)\" /></table></database>");
            Assert.Contains("CREATE INDEX unqidx_cards_code ON cards(code)", sql);
            Assert.Contains("CREATE OR REPLACE TRIGGER trg_unq_cards_code", sql);
            Assert.Contains("CREATE INDEX unqidx_cards ON cards(holder)", sql);
            Assert.Contains("CREATE OR REPLACE TRIGGER trg_unq_cards\n", sql);
            Assert.DoesNotContain("uq_cards_", sql);
        }
    }
}
