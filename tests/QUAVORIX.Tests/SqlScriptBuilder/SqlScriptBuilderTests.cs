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

        private static string Ddl(DbTypes dbType)
        {
            XmlParser.SkipUserInteraction = true;
            bool disableLengthChecks = false;
            return XmlParser.XmlToSql(Schema, dbType, ref disableLengthChecks, false, false, true);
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
    }
}
