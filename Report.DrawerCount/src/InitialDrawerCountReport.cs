using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;

namespace Report.DrawerCount
{
    /// <summary>
    /// The initial drawer count of a shift (DrawerCountDataSet): shop, till, operator and date,
    /// the counted notes and coins (apart when SeparateCoinsAndNotes), the counted foreign
    /// currencies and the counted total; with ShowAmountDifferences also the expected amount and
    /// the difference of the count.
    /// </summary>
    public class InitialDrawerCountReport : XtraReport
    {
        private const string NumberFormatString = "N2";
        private readonly ReportParameterForm owner;
        private DetailReportBand cash;
        private GroupHeaderBand coinsHeader;
        private XRLabel xrlCounted;
        private XRLabel xrlExpected;
        private XRLabel xrlDifference;
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public InitialDrawerCountReport(ReportParameterForm owner)
        {
            this.owner = owner;
            InitializeComponent();
        }

        /// <summary>The count printed; its amounts fill the totals at the end.</summary>
        public DbDrawerCount InitialCount { get; set; }

        /// <summary>Notes and coins are listed in two groups when true.</summary>
        public bool SeparateCoinsAndNotes { get; set; }

        /// <summary>The expected amount and the difference are printed when true.</summary>
        public bool ShowAmountDifferences { get; set; }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 9F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 140F };
            header.BeforePrint += Header_BeforePrint;
            header.Controls.Add(new XRLabel { Text = "Initial drawer count", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shop :", "Till :", "Operator :", "Count date :" };
            string[] fields = { "Shop", "Till", "Operator", "InitialCountDate" };
            for (int i = 0; i < fields.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                XRLabel value = new XRLabel { LocationFloat = new PointFloat(150F, 45F + i * 22F), SizeF = new SizeF(400F, 20F) };
                value.DataBindings.Add("Text", null, "GeneralData." + fields[i], i == 3 ? "{0:g}" : null);
                header.Controls.Add(value);
            }

            cash = new DetailReportBand { DataMember = "Cash", Level = 0 };
            coinsHeader = new GroupHeaderBand { HeightF = 45F };
            XRLabel kind = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 10F, FontStyle.Bold), Text = "Cash" };
            kind.BeforePrint += CashKind_BeforePrint;
            coinsHeader.Controls.Add(kind);
            coinsHeader.Controls.Add(Row(24F, true, "Value", "Quantity", "Amount"));
            DetailBand cashDetail = new DetailBand { HeightF = 18F };
            cashDetail.Controls.Add(Row(0F, false, "Cash.MoneyValue", "Cash.MoneyQuantity", "Cash.Amount"));
            GroupFooterBand cashFooter = new GroupFooterBand { HeightF = 22F };
            cashFooter.Controls.Add(Total("Cash.Amount"));
            cash.Bands.AddRange(new Band[] { coinsHeader, cashDetail, cashFooter });

            DetailReportBand currencies = new DetailReportBand { DataMember = "Currencies", Level = 1 };
            GroupHeaderBand currenciesHeader = new GroupHeaderBand { HeightF = 45F };
            currenciesHeader.Controls.Add(new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 10F, FontStyle.Bold), Text = "Currencies" });
            currenciesHeader.Controls.Add(Row(24F, true, "Currency", "Quantity", "Local amount"));
            DetailBand currenciesDetail = new DetailBand { HeightF = 18F };
            currenciesDetail.Controls.Add(Row(0F, false, "Currencies.CurrencyDescription", "Currencies.CurrencyQuantity", "Currencies.LocalCurrencyAmount"));
            GroupFooterBand currenciesFooter = new GroupFooterBand { HeightF = 22F };
            currenciesFooter.Controls.Add(Total("Currencies.LocalCurrencyAmount"));
            currencies.Bands.AddRange(new Band[] { currenciesHeader, currenciesDetail, currenciesFooter });

            ReportFooterBand footer = new ReportFooterBand { HeightF = 75F };
            footer.BeforePrint += Footer_BeforePrint;
            string[] totals = { "Counted :", "Expected :", "Difference :" };
            XRLabel[] values = { xrlCounted = new XRLabel(), xrlExpected = new XRLabel(), xrlDifference = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                footer.Controls.Add(new XRLabel { Text = totals[i], LocationFloat = new PointFloat(377F, 5F + i * 22F), SizeF = new SizeF(200F, 20F), Font = new Font("Calibri", 9F, FontStyle.Bold) });
                values[i].LocationFloat = new PointFloat(577F, 5F + i * 22F);
                values[i].SizeF = new SizeF(150F, 20F);
                values[i].TextAlignment = TextAlignment.TopRight;
                footer.Controls.Add(values[i]);
            }

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, new DetailBand { HeightF = 0F }, cash, currencies, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "GeneralData";
        }

        /// <summary>
        /// Notes and coins get their own group only when they are to be shown apart; set when the
        /// header prints, before the cash rows are read.
        /// </summary>
        private void Header_BeforePrint(object sender, PrintEventArgs e)
        {
            coinsHeader.GroupFields.Clear();
            if (SeparateCoinsAndNotes)
            {
                coinsHeader.GroupFields.Add(new GroupField("IsCoin", XRColumnSortOrder.Ascending));
            }
        }

        private void CashKind_BeforePrint(object sender, PrintEventArgs e)
        {
            XRLabel label = (XRLabel)sender;
            if (!SeparateCoinsAndNotes)
            {
                label.Text = Translate("Cash");
                return;
            }
            object isCoin = cash.GetCurrentColumnValue("IsCoin");
            label.Text = Translate(isCoin is bool && (bool)isCoin ? "Coins" : "Notes");
        }

        private void Footer_BeforePrint(object sender, PrintEventArgs e)
        {
            DbDrawerCount count = InitialCount;
            xrlCounted.Text = count == null ? "" : count.NewCashAmount.ToString(NumberFormatString);
            xrlExpected.Text = count == null ? "" : count.SoldCashAmount.ToString(NumberFormatString);
            xrlDifference.Text = count == null ? "" : count.DifferenceCashAmount.ToString(NumberFormatString);
            xrlExpected.Visible = xrlDifference.Visible = ShowAmountDifferences;
        }

        private string Translate(string text)
        {
            return owner == null ? text : owner.TranslateReport(text);
        }

        /// <summary>Three cells of one line: titles, or the fields they are bound to.</summary>
        private static XRTable Row(float top, bool titles, params string[] texts)
        {
            XRTableRow row = new XRTableRow();
            for (int i = 0; i < texts.Length; i++)
            {
                XRTableCell cell = new XRTableCell { Weight = i == 0 ? 2 : 1, TextAlignment = i == 0 ? TextAlignment.TopLeft : TextAlignment.TopRight };
                if (titles)
                {
                    cell.Text = texts[i];
                }
                else
                {
                    cell.DataBindings.Add("Text", null, texts[i], i == 0 ? null : i == 1 ? "{0:0.###}" : "{0:n2}");
                }
                row.Cells.Add(cell);
            }
            return new XRTable { LocationFloat = new PointFloat(0F, top), SizeF = new SizeF(727F, 18F), Font = titles ? new Font("Calibri", 9F, FontStyle.Bold) : null, Borders = titles ? BorderSide.Bottom : BorderSide.None, Rows = { row } };
        }

        private static XRLabel Total(string field)
        {
            XRLabel total = new XRLabel { LocationFloat = new PointFloat(527F, 2F), SizeF = new SizeF(200F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold), TextAlignment = TextAlignment.TopRight, Borders = BorderSide.Top, Summary = new XRSummary(SummaryRunning.Report, SummaryFunc.Sum, "{0:n2}") };
            total.DataBindings.Add("Text", null, field, "{0:n2}");
            return total;
        }
    }
}
