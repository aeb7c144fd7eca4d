#if REPORT_TESTS
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Report.SubsidyInvoicing;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// A report given a data set: its rows, group and grand totals, and the PDF it writes.
    /// Compiled when the test project references Report.SubsidyInvoicing and defines REPORT_TESTS.
    /// </summary>
    public class SubsidyInvoicingReportTests
    {
        private static SubsidyInvoicingDataSet Data()
        {
            var ds = new SubsidyInvoicingDataSet();
            void Row(string company, string cc, string card, decimal passages, decimal amount, string key)
            {
                var r = ds.SubsidyDataTable.NewRow();
                r["company"] = company;
                r["cc"] = cc;
                r["card_num"] = card;
                r["shop"] = "1 Bar";
                r["passages"] = passages;
                r["amount"] = amount;
                r["subsidy_discount"] = amount;
                r["subsidy"] = "7 Lunch";
                r["scaling_period"] = "T";
                r["datakey"] = key;
                ds.SubsidyDataTable.Rows.Add(r);
            }
            Row("1 Acme", "10 Sales", "C1 Anna", 2, 5.00m, "C1_1_7");
            Row("1 Acme", "10 Sales", "C2 Bob", 1, 3.50m, "C2_1_7");
            Row("1 Acme", "20 Admin", "C3 Carl", 0, 0m, "C3_1_7");
            Row("2 Beta", "30 Ops", "C4 Dora", 3, 7.25m, "C4_1_7");
            foreach (var (num, amount) in new[] { (101L, 2.00m), (102L, 3.00m) })
            {
                var d = ds.DetailsDataTable.NewRow();
                d["datakey"] = "C1_1_7";
                d["transaction_date"] = new DateTime(2024, 3, 1, 12, 0, 0);
                d["passages"] = "1";
                d["till"] = "Till 1";
                d["amount"] = amount;
                d["trans_num"] = num;
                ds.DetailsDataTable.Rows.Add(d);
            }
            return ds;
        }

        [Fact]
        public void RowsGroupTotalsAndPdf()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (var report = new SubsidyInvoicingReport())
                {
                    report.ShowNotConsumedDetails = false;
                    report.DataSource = Data();
                    string[] lines;
                    using (var csv = new MemoryStream())
                    {
                        report.ExportToCsv(csv);
                        lines = Encoding.UTF8.GetString(csv.ToArray()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    string Line(params string[] texts) => lines.FirstOrDefault(l => texts.All(l.Contains));

                    Assert.NotNull(Line("C1 Anna"));
                    Assert.Contains("5.00", Line("C1 Anna"));
                    Assert.NotNull(Line("C4 Dora"));
                    // A row, and a cost center, with nothing spent are left out.
                    Assert.Null(Line("C3 Carl"));
                    Assert.Null(Line("20 Admin"));
                    // The transactions of Anna's row follow it.
                    Assert.Equal(2, lines.Count(l => l.Contains("Till 1")));
                    Assert.Contains("8.50", Line("Total company", "1 Acme"));
                    Assert.Contains("7.25", Line("Total company", "2 Beta"));
                    Assert.Contains("15.75", Line("Grand total"));
                    Assert.Contains(",6,", Line("Grand total"));

                    using (var pdf = new MemoryStream())
                    {
                        report.ExportToPdf(pdf);
                        Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf.ToArray(), 0, 4));
                    }
                    Assert.True(report.PageCount >= 1);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NewPageAfterCompanyGivesEachCompanyItsPage()
        {
            using (var report = new SubsidyInvoicingReport())
            {
                report.ShowNotConsumedDetails = false;
                report.NewPageAfterCompany = true;
                report.DataSource = Data();
                report.CreateDocument();
                Assert.Equal(2, report.PageCount);
            }
        }

        [Fact]
        public void NotConsumedColumnsAndPeriodLegend()
        {
            using (var report = new SubsidyInvoicingReport())
            {
                report.ShowNotConsumedDetails = true;
                report.DataSource = Data();
                string text;
                using (var csv = new MemoryStream())
                {
                    report.ExportToCsv(csv);
                    text = Encoding.UTF8.GetString(csv.ToArray());
                }
                Assert.Contains("available", text);
                Assert.Contains("Scaling periods", text);
                Assert.Contains("User defined", text);
            }
        }
    }
}
#endif
