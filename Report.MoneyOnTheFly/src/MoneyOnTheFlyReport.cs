using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.MoneyOnTheFly
{
    /// <summary>
    /// Money on the cards: the selection of the form in the header, then the cash, voucher and
    /// bonus balances of the cards (money_on_the_fly) per company, with totals per company and
    /// overall. Details chooses how much is printed: the overall total only, the totals per
    /// company, or every card.
    /// </summary>
    public class MoneyOnTheFlyReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDate;
        internal XRLabel xrlCompanies;
        internal XRLabel xrlCustomer;
        internal XRLabel xrlCardNumber;
        internal XRLabel xrlShowOnlyCustomersNotZero;
        internal XRLabel xrlDetailLevel;
        internal XRLabel lblOnlyCustomerValidLbl;
        internal XRLabel lblOnlyCustomerValid;
        internal XRLabel xrlVisibilityCriteria;
        internal DetailBand detailBand;
        private GroupHeaderBand companyHeader;
        private GroupFooterBand companyFooter;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public MoneyOnTheFlyReport()
        {
            InitializeComponent();
        }

        /// <summary>What is printed: the overall total, the totals per company or every card.</summary>
        internal DetailLevel Details { get; set; }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 248F };
            // Set when the header prints, before the company and card bands are laid out.
            header.BeforePrint += (sender, e) =>
            {
                companyHeader.Visible = companyFooter.Visible = Details != DetailLevel.GlobalTotal;
                detailBand.Visible = Details == DetailLevel.Customer;
            };
            header.Controls.Add(new XRLabel { Text = "Money on the fly", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Reference date :", "Companies :", "Customer :", "Card number :", "Only cards not zero :", "Detail level :", "Customers :", "", "Visibility :" };
            XRLabel[] values = { xrlDate = new XRLabel(), xrlCompanies = new XRLabel(), xrlCustomer = new XRLabel(), xrlCardNumber = new XRLabel(), xrlShowOnlyCustomersNotZero = new XRLabel(), xrlDetailLevel = new XRLabel(), lblOnlyCustomerValidLbl = new XRLabel(), lblOnlyCustomerValid = new XRLabel(), xrlVisibilityCriteria = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(367F, 20F);
                header.Controls.Add(values[i]);
            }
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Card", 1));
            detailRow.Cells.Add(Field("money_on_the_fly.card_num", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Customer", 0.8));
            detailRow.Cells.Add(Field("money_on_the_fly.code", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("", 2));
            detailRow.Cells.Add(Field("money_on_the_fly.description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Cash", 1));
            detailRow.Cells.Add(Field("money_on_the_fly.cash_balance", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("money_on_the_fly.cash_balance", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Vouchers", 1));
            detailRow.Cells.Add(Field("money_on_the_fly.voucher_balance", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("money_on_the_fly.voucher_balance", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Bonus", 1));
            detailRow.Cells.Add(Field("money_on_the_fly.bonus_balance", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("money_on_the_fly.bonus_balance", 1, "{0:n2}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            companyHeader = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            companyHeader.GroupFields.Add(new GroupField("company", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "money_on_the_fly.company", "Company {0}");
            companyHeader.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1));
            groupTotalRow0.Cells.Add(Cell("", 0.8));
            groupTotalRow0.Cells.Add(Cell("", 2));
            groupTotalRow0.Cells.Add(Field("money_on_the_fly.cash_balance", 1, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("money_on_the_fly.voucher_balance", 1, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("money_on_the_fly.bonus_balance", 1, "{0:n2}", SummaryRunning.Group));
            companyFooter = new GroupFooterBand { HeightF = 20F, Level = 0 };
            companyFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            detailBand = new DetailBand { HeightF = 18F };
            detailBand.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, companyHeader, companyFooter, detailBand, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "money_on_the_fly";
        }

        private static XRTableCell Cell(string text, double weight)
        {
            return new XRTableCell { Text = text, Weight = weight };
        }

        /// <summary>A cell bound to a field; a format aligns it right, a running value totals it.</summary>
        private static XRTableCell Field(string field, double weight, string format, SummaryRunning running)
        {
            XRTableCell cell = new XRTableCell { Weight = weight };
            cell.DataBindings.Add("Text", null, field, format);
            if (format != null)
            {
                cell.TextAlignment = TextAlignment.TopRight;
            }
            if (running != SummaryRunning.None)
            {
                cell.Summary = new XRSummary(running, SummaryFunc.Sum, format);
            }
            return cell;
        }
    }
}
