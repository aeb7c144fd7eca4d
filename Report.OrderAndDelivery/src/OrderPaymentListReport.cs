using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.OrderAndDelivery
{
    /// <summary>
    /// Order payments: the selection of the form in the header, then one line per payment of an
    /// order, grouped (as chosen on the form) by shop, concept store, service type, order status
    /// and payment, with totals per group and overall.
    /// </summary>
    public class OrderPaymentListReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlShops;
        internal XRLabel xrlConceptStores;
        internal XRLabel xrlPayments;
        internal XRLabel xrlServiceTypes;
        internal XRLabel xrlOrderStatuses;
        internal XRLabel xrlCustomer;
        internal GroupHeaderBand ghShop;
        internal GroupFooterBand gfShop;
        internal GroupHeaderBand ghConceptStore;
        internal GroupFooterBand gfConceptStore;
        internal GroupHeaderBand ghOrderType;
        internal GroupFooterBand gfOrderType;
        internal GroupHeaderBand ghOrderStatus;
        internal GroupFooterBand gfOrderStatus;
        internal GroupHeaderBand ghPayment;
        internal GroupFooterBand gfPayment;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public OrderPaymentListReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 204F };
            header.Controls.Add(new XRLabel { Text = "Order payments", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Date range :", "Shops :", "Concept stores :", "Payments :", "Service types :", "Order statuses :", "Customer :" };
            XRLabel[] values = { xrlDateRange = new XRLabel(), xrlShops = new XRLabel(), xrlConceptStores = new XRLabel(), xrlPayments = new XRLabel(), xrlServiceTypes = new XRLabel(), xrlOrderStatuses = new XRLabel(), xrlCustomer = new XRLabel() };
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
            titleRow.Cells.Add(Cell("Order", 1));
            detailRow.Cells.Add(Field("OrderPayments.OrderId", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Shop", 1.5));
            detailRow.Cells.Add(Field("OrderPayments.ShopDesc", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Service type", 1.5));
            detailRow.Cells.Add(Field("OrderPayments.OrderTypeDesc", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Status", 1.2));
            detailRow.Cells.Add(Field("OrderPayments.OrderStatusDesc", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Payment", 1.5));
            detailRow.Cells.Add(Field("OrderPayments.PaymentCodeDesc", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = ghShop = new GroupHeaderBand { HeightF = 20F, Level = 4 };
            group0.GroupFields.Add(new GroupField("ShopCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "OrderPayments.ShopCodeDesc", "Shop {0}");
            group0.Controls.Add(groupLabel0);
            GroupHeaderBand group1 = ghConceptStore = new GroupHeaderBand { HeightF = 20F, Level = 3 };
            group1.GroupFields.Add(new GroupField("ConceptStoreCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel1 = new XRLabel { LocationFloat = new PointFloat(15F, 2F), SizeF = new SizeF(712F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel1.DataBindings.Add("Text", null, "OrderPayments.ConceptStoreCodeDesc", "Concept store {0}");
            group1.Controls.Add(groupLabel1);
            GroupHeaderBand group2 = ghOrderType = new GroupHeaderBand { HeightF = 20F, Level = 2 };
            group2.GroupFields.Add(new GroupField("OrderTypeCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel2 = new XRLabel { LocationFloat = new PointFloat(30F, 2F), SizeF = new SizeF(697F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel2.DataBindings.Add("Text", null, "OrderPayments.OrderTypeCodeDesc", "Service type {0}");
            group2.Controls.Add(groupLabel2);
            GroupHeaderBand group3 = ghOrderStatus = new GroupHeaderBand { HeightF = 20F, Level = 1 };
            group3.GroupFields.Add(new GroupField("OrderStatusDesc", XRColumnSortOrder.Ascending));
            XRLabel groupLabel3 = new XRLabel { LocationFloat = new PointFloat(45F, 2F), SizeF = new SizeF(682F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel3.DataBindings.Add("Text", null, "OrderPayments.OrderStatusDesc", "Status {0}");
            group3.Controls.Add(groupLabel3);
            GroupHeaderBand group4 = ghPayment = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group4.GroupFields.Add(new GroupField("PaymentCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel4 = new XRLabel { LocationFloat = new PointFloat(60F, 2F), SizeF = new SizeF(667F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel4.DataBindings.Add("Text", null, "OrderPayments.PaymentCodeDesc", "Payment {0}");
            group4.Controls.Add(groupLabel4);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1));
            groupTotalRow0.Cells.Add(Cell("", 1.5));
            groupTotalRow0.Cells.Add(Cell("", 1.5));
            groupTotalRow0.Cells.Add(Cell("", 1.2));
            groupTotalRow0.Cells.Add(Cell("", 1.5));
            groupTotalRow0.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter0 = gfShop = new GroupFooterBand { HeightF = 20F, Level = 4 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            XRTableRow groupTotalRow1 = new XRTableRow();
            groupTotalRow1.Cells.Add(Cell("", 1));
            groupTotalRow1.Cells.Add(Cell("", 1.5));
            groupTotalRow1.Cells.Add(Cell("", 1.5));
            groupTotalRow1.Cells.Add(Cell("", 1.2));
            groupTotalRow1.Cells.Add(Cell("", 1.5));
            groupTotalRow1.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter1 = gfConceptStore = new GroupFooterBand { HeightF = 20F, Level = 3 };
            groupFooter1.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow1 } });
            XRTableRow groupTotalRow2 = new XRTableRow();
            groupTotalRow2.Cells.Add(Cell("", 1));
            groupTotalRow2.Cells.Add(Cell("", 1.5));
            groupTotalRow2.Cells.Add(Cell("", 1.5));
            groupTotalRow2.Cells.Add(Cell("", 1.2));
            groupTotalRow2.Cells.Add(Cell("", 1.5));
            groupTotalRow2.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter2 = gfOrderType = new GroupFooterBand { HeightF = 20F, Level = 2 };
            groupFooter2.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow2 } });
            XRTableRow groupTotalRow3 = new XRTableRow();
            groupTotalRow3.Cells.Add(Cell("", 1));
            groupTotalRow3.Cells.Add(Cell("", 1.5));
            groupTotalRow3.Cells.Add(Cell("", 1.5));
            groupTotalRow3.Cells.Add(Cell("", 1.2));
            groupTotalRow3.Cells.Add(Cell("", 1.5));
            groupTotalRow3.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter3 = gfOrderStatus = new GroupFooterBand { HeightF = 20F, Level = 1 };
            groupFooter3.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow3 } });
            XRTableRow groupTotalRow4 = new XRTableRow();
            groupTotalRow4.Cells.Add(Cell("", 1));
            groupTotalRow4.Cells.Add(Cell("", 1.5));
            groupTotalRow4.Cells.Add(Cell("", 1.5));
            groupTotalRow4.Cells.Add(Cell("", 1.2));
            groupTotalRow4.Cells.Add(Cell("", 1.5));
            groupTotalRow4.Cells.Add(Field("OrderPayments.TotalAmount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter4 = gfPayment = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter4.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow4 } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, group1, group2, group3, group4, groupFooter0, groupFooter1, groupFooter2, groupFooter3, groupFooter4, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "OrderPayments";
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
