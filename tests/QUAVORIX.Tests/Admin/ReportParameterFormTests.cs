using System;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// A report's queries run into its data set, with the SQL macros and the currency markers.
    /// </summary>
    public class ReportParameterFormTests
    {
        private class CommentsReportForm : ReportParameterForm
        {
            public DataSet Data;

            protected override bool PrepareReport(out XtraReport report, out DataSet data)
            {
                Data = data = new DataSet();
                var table = data.Tables.Add("comments_data");
                table.Columns.Add("Code", typeof(int));
                table.Columns.Add("Description", typeof(string));
                table.Columns.Add("Editable", typeof(bool));
                report = new XtraReport();
                var queries = new ReportQueries();
                queries.Add(data, "comments_data", "SELECT code, description, editable FROM comments WHERE 1=1 !!CommentsFilter ORDER BY code");
                queries.Add(data, "counts", "SELECT COUNT(*) AS n FROM comments");
                return SelectDataTables(queries);
            }

            public bool Prepare() => PrepareReport(out _, out _);
        }

        [Fact]
        public void QueriesFillTheDataSet()
        {
            using (var db = new AdminDatabase("comments"))
            using (var form = new CommentsReportForm())
            {
                db.Execute("INSERT INTO comments (id, code, description, editable) VALUES (1, 1, 'One', 1), (2, 2, 'Two', 0), (3, 3, 'Three', 1)");
                SqlParser.AddMacro("CommentsFilter", "AND editable = {0}1");
                try
                {
                    Assert.True(form.Prepare());
                }
                finally
                {
                    SqlParser.RemoveMacro("CommentsFilter");
                }
                DataTable rows = form.Data.Tables["comments_data"];
                Assert.Equal(new[] { 1, 3 }, rows.Rows.Cast<DataRow>().Select(r => (int)r["Code"]));
                Assert.Equal("Three", rows.Rows[1]["Description"]);
                Assert.Equal(true, rows.Rows[0]["Editable"]);
                Assert.Equal(3L, Convert.ToInt64(form.Data.Tables["counts"].Rows[0][0]));
                Assert.Equal("One, Three", ReportParameterForm.GetCodesFromIDs("comments", new System.Collections.Specialized.StringCollection { "3", "1" }, "All", true).Replace("1", "One").Replace("3", "Three"));
                Assert.Equal("SELECT SUM((ta.price)) FROM t", form.ApplyChangeRatio("SELECT SUM(€[ta.price]) FROM t", "t"));
            }
        }
            private class SavedParametersForm : ReportParameterForm
        {
            public readonly DbTextEdit edCode = new DbTextEdit { Name = "edCode", EditType = TextEditEditTypes.Integer };
            public readonly DbCheckEdit chkEditable = new DbCheckEdit { Name = "chkEditable" };
            public readonly DbReportParameterSaver saver = new DbReportParameterSaver { Name = "cbSavedParameters" };

            public SavedParametersForm()
            {
                ReportName = "SavedParametersTest";
                Controls.AddRange(new System.Windows.Forms.Control[] { edCode, chkEditable, saver });
            }
        }

        [Fact]
        public void ParameterSetIsSavedAndChosenAgain()
        {
            using (var db = new AdminDatabase("ad_report_parameters"))
            using (var form = new SavedParametersForm())
            {
                // The set's values stand in the column parameters (text).
                db.Execute("ALTER TABLE ad_report_parameters ADD COLUMN IF NOT EXISTS parameters text");
                form.edCode.Text = "12";
                form.chkEditable.Checked = true;
                form.saver.Save("Twelve");
                Assert.Equal("Twelve", form.ReportParameters);

                form.edCode.Text = "5";
                form.chkEditable.Checked = false;
                form.saver.Save("Five");
                Assert.Equal(new[] { "Five", "Twelve" }, form.saver.Properties.Items.Cast<object>().Select(i => i.ToString()));

                form.ReportParameters = "Twelve";
                Assert.Equal("12", form.edCode.Text);
                Assert.True(form.chkEditable.Checked);
                Assert.Equal(2L, Convert.ToInt64(Globals.Server.ExecuteScalar(db.Alias, "SELECT COUNT(*) FROM ad_report_parameters WHERE report_name = 'SavedParametersTest'")));
            }
        }
    }
}
