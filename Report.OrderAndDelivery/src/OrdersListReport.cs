/*
 * Builds an A4 DevExpress report of orders from an OrdersDataset bound to its OrderData table. A
 * header shows the title, a logo and a panel of filter captions and values. The detail band prints
 * two subreports for each order row, the page footer shows date, page number, printed-by and
 * visibility text, and the report footer shows a total. The constructor's InitializeComponent
 * builds every band, control and style, and the total cell's BeforePrint handler then replaces
 * that cell's text with the summed article amounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;

namespace Report.OrderAndDelivery
{
    public class OrdersListReport : XtraReport
    {
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private OrdersDataset ordersDataset;
        /// <summary>
        /// Placed at x 1087.146 in the detail band, the same left edge as the footer total table,
        /// so the total lines up under the articles column.
        /// </summary>
        internal XRSubreport srOrderArticles;
        private CalculatedField ShopCodeDesc;
        private CalculatedField TillCodeDesc;
        private CalculatedField OperatorCodeDesc;
        /// <summary>
        /// Despite its name, this subreport's source is an OrderPaymentsReport placed at the left
        /// edge of the detail band.
        /// </summary>
        internal XRSubreport srOrders;
        private CalculatedField PaymentCodeDesc;
        private ReportFooterBand ReportFooter;
        internal XRTable xrtOrdersFooter;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell16;
        /// <summary>
        /// Carries an XRSummary with format {0:N}, but xrcTotalAmount_BeforePrint assigns its Text
        /// directly when it prints.
        /// </summary>
        private XRTableCell xrcTotalAmount;
        private ReportHeaderBand ReportHeader;
        internal XRPictureBox xpbLogo;
        private XRLabel xrlTitle;
        private XRLine xrLine1;
        internal XRPanel xrpVariables;
        /// <summary>
        /// The Lbl labels hold fixed captions; their value labels get no text in
        /// InitializeComponent, and internal access lets code in the same assembly fill them.
        /// </summary>
        internal XRLabel xrlPaymentsLbl;
        internal XRLabel xrlPaymentTypesLbl;
        internal XRLabel xrlDateRangeLbl;
        internal XRLabel xrlVisibilityCriteriaLbl;
        internal XRLabel xrlShopsLbl;
        private PageFooterBand PageFooter;
        internal XRLabel xrlVisibility;
        private XRPageInfo xrPageInfo2;
        internal XRLabel xrlPrintedBy;
        private XRLine xrLine2;
        private XRPageInfo xrPageInfo1;
        private XRControlStyle DetailHeader;
        private XRControlStyle DetailEven;
        private XRControlStyle Title;
        private XRControlStyle DetailOdd;
        private XRControlStyle xrControlStyle1;
        private XRControlStyle ParameterValues;
        private XRControlStyle ParameterBox;
        private XRControlStyle ParameterLabels;
        private XRControlStyle SeparatorLine;
        private XRControlStyle DetailFooter;
        private XRControlStyle Header1;
        private XRControlStyle Footer1;
        private XRControlStyle Header2;
        private XRControlStyle Header3;
        private XRControlStyle Header4;
        private XRControlStyle Footer4;
        private XRControlStyle Footer3;
        private XRControlStyle Footer2;

        internal XRLabel xrlPayments;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlPaymentTypes;
        internal XRLabel xrlShops;
        internal XRLabel xrLabel5;
        internal XRLabel xrlConceptStores;
        internal XRLabel xrlOrderStatuses;
        internal XRLabel xrLabel2;
        internal XRLabel xrlOrderTypes;
        internal XRLabel xrLabel1;



        public OrdersListReport()
        {
            InitializeComponent();
        }
        //*************************************************************************************

        private void subreport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

        }
        
        //*************************************************************************************
        private void xrcTotalAmount_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Sums Amount over every row of the whole ArticleData table, not only the current
            // order's; the cast throws InvalidCastException if DataSource is not an OrdersDataset.
            decimal totalArticlesAmount = 0;
            foreach (OrdersDataset.ArticleDataRow dr in ((OrdersDataset)this.DataSource).ArticleData.Rows)
            {
                totalArticlesAmount = totalArticlesAmount + dr.Amount;
            }
            // The "N" format uses the current culture, so amounts 12.5 and 7.25 print as 19.75 in
            // an English culture, and an empty table prints 0.00.
            this.xrcTotalAmount.Text = totalArticlesAmount.ToString("N");
        }
        
        //*************************************************************************************

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, never from a finalizer,
            // before the base report releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.srOrders = new DevExpress.XtraReports.UI.XRSubreport();
            this.srOrderArticles = new DevExpress.XtraReports.UI.XRSubreport();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ordersDataset = new Report.OrderAndDelivery.OrdersDataset();
            this.ShopCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.TillCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.OperatorCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.PaymentCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrtOrdersFooter = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlPayments = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPaymentTypes = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPaymentsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPaymentTypesLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRangeLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteriaLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShopsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.DetailHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterValues = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterBox = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterLabels = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SeparatorLine = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlConceptStores = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOrderTypes = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOrderStatuses = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ordersDataset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtOrdersFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.srOrders,
            this.srOrderArticles});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 79F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // srOrders
            // 
            this.srOrders.Dpi = 254F;
            this.srOrders.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.srOrders.Name = "srOrders";
            this.srOrders.ReportSource = new Report.OrderAndDelivery.OrderPaymentsReport();
            this.srOrders.SizeF = new System.Drawing.SizeF(100F, 20F);
            this.srOrders.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.subreport_BeforePrint);
            // 
            // srOrderArticles
            // 
            this.srOrderArticles.Dpi = 254F;
            this.srOrderArticles.LocationFloat = new DevExpress.Utils.PointFloat(1087.146F, 0F);
            this.srOrderArticles.Name = "srOrderArticles";
            this.srOrderArticles.ReportSource = new Report.OrderAndDelivery.OrderArticlesReport();
            this.srOrderArticles.SizeF = new System.Drawing.SizeF(100F, 20F);
            this.srOrderArticles.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.subreport_BeforePrint);
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 99F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 99F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ordersDataset
            // 
            this.ordersDataset.DataSetName = "OrdersDataset";
            this.ordersDataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ShopCodeDesc
            // 
            this.ShopCodeDesc.DataMember = "OrderData";
            this.ShopCodeDesc.Expression = "Concat([ShopCode],\' \',[ShopDesc] )";
            this.ShopCodeDesc.Name = "ShopCodeDesc";
            // 
            // TillCodeDesc
            // 
            this.TillCodeDesc.DataMember = "OrderData";
            this.TillCodeDesc.Expression = "Concat([TillCode],\' \',[TillDesc] )";
            this.TillCodeDesc.Name = "TillCodeDesc";
            // 
            // OperatorCodeDesc
            // 
            this.OperatorCodeDesc.DataMember = "OrderData";
            this.OperatorCodeDesc.Expression = "Concat([OperatorCode],\' \',[OperatorDesc] )";
            this.OperatorCodeDesc.Name = "OperatorCodeDesc";
            // 
            // PaymentCodeDesc
            // 
            this.PaymentCodeDesc.DataMember = "OrderData.TransactionData_TransPaymentData";
            this.PaymentCodeDesc.Expression = "Concat([PaymentCode],\' \',[PaymentDesc] )";
            this.PaymentCodeDesc.Name = "PaymentCodeDesc";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtOrdersFooter});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 63.21869F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrtOrdersFooter
            // 
            this.xrtOrdersFooter.Dpi = 254F;
            this.xrtOrdersFooter.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrtOrdersFooter.LocationFloat = new DevExpress.Utils.PointFloat(1087.146F, 0F);
            this.xrtOrdersFooter.Name = "xrtOrdersFooter";
            this.xrtOrdersFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrtOrdersFooter.SizeF = new System.Drawing.SizeF(910.44F, 40F);
            this.xrtOrdersFooter.StyleName = "DetailFooter";
            this.xrtOrdersFooter.StylePriority.UseFont = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell16,
            this.xrcTotalAmount});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseBorders = false;
            this.xrTableCell16.Text = "Total";
            this.xrTableCell16.Weight = 1.788199109817479D;
            // 
            // xrcTotalAmount
            // 
            this.xrcTotalAmount.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom));
            this.xrcTotalAmount.Dpi = 254F;
            this.xrcTotalAmount.Name = "xrcTotalAmount";
            this.xrcTotalAmount.StylePriority.UseBorders = false;
            this.xrcTotalAmount.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:N}";
            this.xrcTotalAmount.Summary = xrSummary1;
            this.xrcTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcTotalAmount.Weight = 0.9431027449364955D;
            this.xrcTotalAmount.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcTotalAmount_BeforePrint);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrpVariables,
            this.xpbLogo,
            this.xrlTitle,
            this.xrLine1});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 440.75F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlOrderStatuses,
            this.xrLabel2,
            this.xrlOrderTypes,
            this.xrLabel1,
            this.xrlConceptStores,
            this.xrLabel5,
            this.xrlPayments,
            this.xrlVisibilityCriteria,
            this.xrlDateRange,
            this.xrlPaymentTypes,
            this.xrlShops,
            this.xrlPaymentsLbl,
            this.xrlPaymentTypesLbl,
            this.xrlDateRangeLbl,
            this.xrlVisibilityCriteriaLbl,
            this.xrlShopsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(0F, 174F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1997.586F, 198.3958F);
            this.xrpVariables.StyleName = "ParameterBox";
            // 
            // xrlPayments
            // 
            this.xrlPayments.CanGrow = false;
            this.xrlPayments.Dpi = 254F;
            this.xrlPayments.LocationFloat = new DevExpress.Utils.PointFloat(302.3062F, 141F);
            this.xrlPayments.Name = "xrlPayments";
            this.xrlPayments.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPayments.SizeF = new System.Drawing.SizeF(669.7298F, 45F);
            this.xrlPayments.StyleName = "ParameterValues";
            this.xrlPayments.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPayments.WordWrap = false;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(1221.856F, 50.99995F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(769.7301F, 45F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValues";
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteria.WordWrap = false;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.CanGrow = false;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(1221.856F, 5.999954F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(769.7295F, 45F);
            this.xrlDateRange.StyleName = "ParameterValues";
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRange.WordWrap = false;
            // 
            // xrlPaymentTypes
            // 
            this.xrlPaymentTypes.CanGrow = false;
            this.xrlPaymentTypes.Dpi = 254F;
            this.xrlPaymentTypes.LocationFloat = new DevExpress.Utils.PointFloat(302.3062F, 95.99995F);
            this.xrlPaymentTypes.Name = "xrlPaymentTypes";
            this.xrlPaymentTypes.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPaymentTypes.SizeF = new System.Drawing.SizeF(669.7298F, 45.00003F);
            this.xrlPaymentTypes.StyleName = "ParameterValues";
            this.xrlPaymentTypes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPaymentTypes.WordWrap = false;
            // 
            // xrlShops
            // 
            this.xrlShops.CanGrow = false;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(302.3062F, 5.999954F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(669.73F, 45F);
            this.xrlShops.StyleName = "ParameterValues";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShops.WordWrap = false;
            // 
            // xrlPaymentsLbl
            // 
            this.xrlPaymentsLbl.CanGrow = false;
            this.xrlPaymentsLbl.Dpi = 254F;
            this.xrlPaymentsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.00028F, 141F);
            this.xrlPaymentsLbl.Name = "xrlPaymentsLbl";
            this.xrlPaymentsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPaymentsLbl.SizeF = new System.Drawing.SizeF(296.3059F, 45.00003F);
            this.xrlPaymentsLbl.StyleName = "ParameterLabels";
            this.xrlPaymentsLbl.Text = "Payments : ";
            this.xrlPaymentsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPaymentsLbl.WordWrap = false;
            // 
            // xrlPaymentTypesLbl
            // 
            this.xrlPaymentTypesLbl.CanGrow = false;
            this.xrlPaymentTypesLbl.Dpi = 254F;
            this.xrlPaymentTypesLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.00028F, 95.99995F);
            this.xrlPaymentTypesLbl.Name = "xrlPaymentTypesLbl";
            this.xrlPaymentTypesLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPaymentTypesLbl.SizeF = new System.Drawing.SizeF(296.3059F, 45.00003F);
            this.xrlPaymentTypesLbl.StyleName = "ParameterLabels";
            this.xrlPaymentTypesLbl.Text = "Payment Types : ";
            this.xrlPaymentTypesLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPaymentTypesLbl.WordWrap = false;
            // 
            // xrlDateRangeLbl
            // 
            this.xrlDateRangeLbl.CanGrow = false;
            this.xrlDateRangeLbl.Dpi = 254F;
            this.xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(972.0359F, 5.999954F);
            this.xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            this.xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeLbl.SizeF = new System.Drawing.SizeF(249.8206F, 45F);
            this.xrlDateRangeLbl.StyleName = "ParameterLabels";
            this.xrlDateRangeLbl.Text = "Date range : ";
            this.xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRangeLbl.WordWrap = false;
            // 
            // xrlVisibilityCriteriaLbl
            // 
            this.xrlVisibilityCriteriaLbl.CanGrow = false;
            this.xrlVisibilityCriteriaLbl.Dpi = 254F;
            this.xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(972.0359F, 50.99995F);
            this.xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            this.xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaLbl.SizeF = new System.Drawing.SizeF(249.82F, 45F);
            this.xrlVisibilityCriteriaLbl.StyleName = "ParameterLabels";
            this.xrlVisibilityCriteriaLbl.Text = "Visibility : ";
            this.xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteriaLbl.WordWrap = false;
            // 
            // xrlShopsLbl
            // 
            this.xrlShopsLbl.CanGrow = false;
            this.xrlShopsLbl.Dpi = 254F;
            this.xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.00028F, 5.999954F);
            this.xrlShopsLbl.Name = "xrlShopsLbl";
            this.xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsLbl.SizeF = new System.Drawing.SizeF(296.3059F, 45F);
            this.xrlShopsLbl.StyleName = "ParameterLabels";
            this.xrlShopsLbl.Text = "Shops : ";
            this.xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShopsLbl.WordWrap = false;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(1743.586F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 169F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1706.334F, 165.8958F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Orders list";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 2F;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 382.9791F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(1997.586F, 43F);
            this.xrLine1.StyleName = "SeparatorLine";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlVisibility,
            this.xrPageInfo2,
            this.xrlPrintedBy,
            this.xrLine2,
            this.xrPageInfo1});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 101F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1087.146F, 43F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(642.4399F, 58F);
            this.xrlVisibility.StyleName = "xrControlStyle1";
            this.xrlVisibility.Text = "Visibility: {0} {1}";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(1729.586F, 43F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(268F, 58F);
            this.xrPageInfo2.StyleName = "xrControlStyle1";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(518.9167F, 43F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(568.2292F, 58F);
            this.xrlPrintedBy.StyleName = "xrControlStyle1";
            this.xrlPrintedBy.Text = "Printed by {0} {1}";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 2F;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(1997.586F, 43F);
            this.xrLine2.StyleName = "SeparatorLine";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 43F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(518.9167F, 58F);
            this.xrPageInfo1.StyleName = "xrControlStyle1";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // DetailHeader
            // 
            this.DetailHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailHeader.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailHeader.BorderWidth = 1F;
            this.DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailHeader.ForeColor = System.Drawing.Color.Black;
            this.DetailHeader.Name = "DetailHeader";
            this.DetailHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEven
            // 
            this.DetailEven.BackColor = System.Drawing.Color.White;
            this.DetailEven.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEven.BorderWidth = 1F;
            this.DetailEven.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailEven.ForeColor = System.Drawing.Color.Black;
            this.DetailEven.Name = "DetailEven";
            this.DetailEven.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 8, 0, 0, 254F);
            this.DetailEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.SystemColors.ControlText;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Title.Name = "Title";
            // 
            // DetailOdd
            // 
            this.DetailOdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOdd.BorderWidth = 1F;
            this.DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DetailOdd.Name = "DetailOdd";
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 8, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.BackColor = System.Drawing.Color.Transparent;
            this.xrControlStyle1.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrControlStyle1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrControlStyle1.BorderWidth = 1F;
            this.xrControlStyle1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrControlStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.xrControlStyle1.Name = "xrControlStyle1";
            // 
            // ParameterValues
            // 
            this.ParameterValues.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValues.BorderWidth = 1F;
            this.ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterValues.ForeColor = System.Drawing.Color.Black;
            this.ParameterValues.Name = "ParameterValues";
            this.ParameterValues.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBox
            // 
            this.ParameterBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBox.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBox.BorderWidth = 2F;
            this.ParameterBox.Name = "ParameterBox";
            // 
            // ParameterLabels
            // 
            this.ParameterLabels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterLabels.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabels.Name = "ParameterLabels";
            this.ParameterLabels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLine
            // 
            this.SeparatorLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLine.BorderWidth = 2F;
            this.SeparatorLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLine.Name = "SeparatorLine";
            // 
            // DetailFooter
            // 
            this.DetailFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooter.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailFooter.BorderWidth = 1F;
            this.DetailFooter.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooter.ForeColor = System.Drawing.Color.Black;
            this.DetailFooter.Name = "DetailFooter";
            this.DetailFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header1
            // 
            this.Header1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header1.ForeColor = System.Drawing.Color.White;
            this.Header1.Name = "Header1";
            this.Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1
            // 
            this.Footer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer1.ForeColor = System.Drawing.Color.White;
            this.Footer1.Name = "Footer1";
            this.Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2
            // 
            this.Header2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header2.ForeColor = System.Drawing.Color.White;
            this.Header2.Name = "Header2";
            this.Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3
            // 
            this.Header3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header3.ForeColor = System.Drawing.Color.White;
            this.Header3.Name = "Header3";
            this.Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4
            // 
            this.Header4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header4.ForeColor = System.Drawing.Color.Black;
            this.Header4.Name = "Header4";
            this.Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4
            // 
            this.Footer4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer4.Name = "Footer4";
            this.Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3
            // 
            this.Footer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer3.ForeColor = System.Drawing.Color.White;
            this.Footer3.Name = "Footer3";
            this.Footer3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 8, 0, 0, 254F);
            this.Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2
            // 
            this.Footer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer2.ForeColor = System.Drawing.Color.White;
            this.Footer2.Name = "Footer2";
            this.Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.CanGrow = false;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(5.999957F, 50.99995F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(296.3062F, 44.99997F);
            this.xrLabel5.StyleName = "ParameterLabels";
            this.xrLabel5.Text = "Concept stores: ";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel5.WordWrap = false;
            // 
            // xrlConceptStores
            // 
            this.xrlConceptStores.CanGrow = false;
            this.xrlConceptStores.Dpi = 254F;
            this.xrlConceptStores.LocationFloat = new DevExpress.Utils.PointFloat(302.3062F, 50.99995F);
            this.xrlConceptStores.Name = "xrlConceptStores";
            this.xrlConceptStores.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlConceptStores.SizeF = new System.Drawing.SizeF(669.73F, 45F);
            this.xrlConceptStores.StyleName = "ParameterValues";
            this.xrlConceptStores.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlConceptStores.WordWrap = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.CanGrow = false;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(972.0359F, 95.99995F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(249.8206F, 45F);
            this.xrLabel1.StyleName = "ParameterLabels";
            this.xrLabel1.Text = "Order Types :";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel1.WordWrap = false;
            // 
            // xrlOrderTypes
            // 
            this.xrlOrderTypes.CanGrow = false;
            this.xrlOrderTypes.Dpi = 254F;
            this.xrlOrderTypes.LocationFloat = new DevExpress.Utils.PointFloat(1221.857F, 95.99995F);
            this.xrlOrderTypes.Name = "xrlOrderTypes";
            this.xrlOrderTypes.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOrderTypes.SizeF = new System.Drawing.SizeF(769.7301F, 45F);
            this.xrlOrderTypes.StyleName = "ParameterValues";
            this.xrlOrderTypes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOrderTypes.WordWrap = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.CanGrow = false;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(972.0359F, 141F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(249.8206F, 45F);
            this.xrLabel2.StyleName = "ParameterLabels";
            this.xrLabel2.Text = "Order Statuses :";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel2.WordWrap = false;
            // 
            // xrlOrderStatuses
            // 
            this.xrlOrderStatuses.CanGrow = false;
            this.xrlOrderStatuses.Dpi = 254F;
            this.xrlOrderStatuses.LocationFloat = new DevExpress.Utils.PointFloat(1221.857F, 141F);
            this.xrlOrderStatuses.Name = "xrlOrderStatuses";
            this.xrlOrderStatuses.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOrderStatuses.SizeF = new System.Drawing.SizeF(769.7289F, 45F);
            this.xrlOrderStatuses.StyleName = "ParameterValues";
            this.xrlOrderStatuses.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOrderStatuses.WordWrap = false;
            // 
            // OrdersListReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportFooter,
            this.ReportHeader,
            this.PageFooter});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.ShopCodeDesc,
            this.TillCodeDesc,
            this.OperatorCodeDesc,
            this.PaymentCodeDesc});
            this.DataMember = "OrderData";
            this.DataSource = this.ordersDataset;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 99, 99);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 2F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.xrControlStyle1,
            this.ParameterValues,
            this.ParameterBox,
            this.ParameterLabels,
            this.SeparatorLine,
            this.DetailFooter,
            this.Header1,
            this.Footer1,
            this.Header2,
            this.Header3,
            this.Header4,
            this.Footer4,
            this.Footer3,
            this.Footer2});
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this.ordersDataset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtOrdersFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
