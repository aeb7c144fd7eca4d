/*
 * Defines a landscape A4 report layout measured in tenths of a millimetre. The page header holds a
 * title, a shaded panel of filter captions with value slots, and a logo box. The detail band
 * places one subreport per section in a top row and then three columns, and the page footer shows
 * the print time. The constructor calls InitializeComponent, which builds, positions and styles
 * every control, then registers the bands and style sheet between BeginInit and EndInit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    public class MainReport : DevExpress.XtraReports.UI.XtraReport
    {
        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private XRSubreport subreport2;
        private XRLabel xrLabel1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrlTitle;
        private ReportHeaderBand ReportHeader;
        internal XRLabel xrlPrintedBy;
        /// <summary>
        /// Caption labels ending in Lbl carry fixed text, while the Txt labels beside them get no
        /// text here and print empty until code assigns it; CanGrow and WordWrap are off, so long
        /// values are clipped to one line.
        /// </summary>
        internal XRPanel xrpVariables;
        internal XRLabel xrlShopsLbl;
        internal XRLabel xrlTillsLbl;
        internal XRLabel xrlOperatorsLbl;
        private XRLine xrLine1;
        internal XRLabel xrlVisibility;
        private PageHeaderBand PageHeader;
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDateRangeLbl;
        internal XRSubreport srTurnoverDetails;
        internal XRLabel xrlTimeFrameLbl;
        internal XRLabel xrlVisibilityCriteriaLbl;
        private XRControlStyle DataFieldOdd;
        private XRControlStyle GroupHeader;
        private XRControlStyle Summary;
        private XRControlStyle DataFieldEvenRightSide;
        private XRControlStyle GroupSum;
        private XRControlStyle DataFieldEven;
        private XRControlStyle ReportTitle;
        private XRControlStyle GroupSumRightSide;
        private XRControlStyle SummaryRightSide;
        private XRControlStyle FieldCaptionRightSide;
        private XRControlStyle GrandTotal;
        private XRControlStyle FieldCaption;
        private XRControlStyle DataFieldOddRightSide;
        private XRControlStyle PageFooterStyle;
        private XRControlStyle ReportVariables;
        public XRLabel xrlPriceLevelsLbl;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        internal XRSubreport srDeletionDetails;
        internal XRSubreport srCurrencies;
        internal XRSubreport srTables;
        /// <summary>
        /// These bordered labels share position and size with the subreports, so their left borders
        /// draw column rules; the lower three start at 413.9375 with height 1117.92, ending at
        /// 1531.858, the detail band's height.
        /// </summary>
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        internal XRSubreport srPayments1;
        internal XRSubreport srCreditCards;
        internal XRSubreport srPayments2;
        internal XRSubreport srPaymentsTotals;
        internal XRSubreport srDiscountsDetails;
        internal XRSubreport srGroups;
        internal XRSubreport srTotals;
        internal XRSubreport srArticles;
        internal XRLabel xrlCurrencyLbl;
        internal XRLabel xrlVisibilityCriteriaTxt;
        internal XRLabel xrlShopsTxt;
        internal XRLabel xrlTillsTxt;
        internal XRLabel xrlOperatorsTxt;
        internal XRLabel xrlCurrencyTxt;
        internal XRLabel xrlPriceLevelsTxt;
        internal XRLabel xrlDateRangeTxt;
        internal XRLabel xrlTimeFrameTxt;
        internal XRSubreport srAverages;

        public MainReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Printable width is 2970 − 98 − 58 = 2814, which the 2811-wide averages subreport nearly
        /// fills.
        /// </summary>
        private void InitializeComponent()
        {
            Detail = new DetailBand();
            srCreditCards = new XRSubreport();
            srCurrencies = new XRSubreport();
            srTables = new XRSubreport();
            srDeletionDetails = new XRSubreport();
            srTurnoverDetails = new XRSubreport();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            srPayments2 = new XRSubreport();
            srPaymentsTotals = new XRSubreport();
            srAverages = new XRSubreport();
            srArticles = new XRSubreport();
            srTotals = new XRSubreport();
            srPayments1 = new XRSubreport();
            srDiscountsDetails = new XRSubreport();
            srGroups = new XRSubreport();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            subreport2 = new XRSubreport();
            xrlTitle = new XRLabel();
            xrLabel1 = new XRLabel();
            PageFooter = new PageFooterBand();
            xrlVisibility = new XRLabel();
            xrlPrintedBy = new XRLabel();
            xrPageInfo1 = new XRPageInfo();
            ReportHeader = new ReportHeaderBand();
            xrLine1 = new XRLine();
            xrpVariables = new XRPanel();
            xrlDateRangeTxt = new XRLabel();
            xrlTimeFrameTxt = new XRLabel();
            xrlPriceLevelsTxt = new XRLabel();
            xrlVisibilityCriteriaTxt = new XRLabel();
            xrlCurrencyTxt = new XRLabel();
            xrlShopsTxt = new XRLabel();
            xrlTillsTxt = new XRLabel();
            xrlOperatorsTxt = new XRLabel();
            xrlCurrencyLbl = new XRLabel();
            xrlPriceLevelsLbl = new XRLabel();
            xrlVisibilityCriteriaLbl = new XRLabel();
            xrlTimeFrameLbl = new XRLabel();
            xrlDateRangeLbl = new XRLabel();
            xrlOperatorsLbl = new XRLabel();
            xrlTillsLbl = new XRLabel();
            xrlShopsLbl = new XRLabel();
            PageHeader = new PageHeaderBand();
            xpbLogo = new XRPictureBox();
            DataFieldOdd = new XRControlStyle();
            GroupHeader = new XRControlStyle();
            Summary = new XRControlStyle();
            DataFieldEvenRightSide = new XRControlStyle();
            GroupSum = new XRControlStyle();
            DataFieldEven = new XRControlStyle();
            ReportTitle = new XRControlStyle();
            GroupSumRightSide = new XRControlStyle();
            SummaryRightSide = new XRControlStyle();
            FieldCaptionRightSide = new XRControlStyle();
            GrandTotal = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            DataFieldOddRightSide = new XRControlStyle();
            PageFooterStyle = new XRControlStyle();
            ReportVariables = new XRControlStyle();
            topMarginBand1 = new TopMarginBand();
            bottomMarginBand1 = new BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.BackColor = Color.Transparent;
            Detail.Controls.AddRange(new XRControl[] { srCreditCards, srCurrencies, srTables, srDeletionDetails, srTurnoverDetails, xrLabel2, xrLabel3, xrLabel5, xrLabel4, srPayments2, srPaymentsTotals, srAverages, srArticles, srTotals, srPayments1, srDiscountsDetails, srGroups, xrLabel6, xrLabel7, xrLabel8 });
            Detail.Dpi = 254F;
            Detail.HeightF = 1531.858F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // srCreditCards
            // 
            srCreditCards.Dpi = 254F;
            srCreditCards.LocationFloat = new DevExpress.Utils.PointFloat(940.5833F, 920.9026F);
            srCreditCards.LockedInUserDesigner = true;
            srCreditCards.Name = "srCreditCards";
            srCreditCards.ReportSource = new CreditCardsDetailsReport();
            srCreditCards.SizeF = new SizeF(929.9998F, 610.955F);
            // 
            // srCurrencies
            // 
            srCurrencies.Dpi = 254F;
            srCurrencies.LocationFloat = new DevExpress.Utils.PointFloat(2111F, 0F);
            srCurrencies.LockedInUserDesigner = true;
            srCurrencies.Name = "srCurrencies";
            srCurrencies.ReportSource = new CurrenciesDetailsReport();
            srCurrencies.SizeF = new SizeF(699.9998F, 312.2083F);
            srCurrencies.SnapLineMargin = new DevExpress.XtraPrinting.PaddingInfo(1, 1, 1, 1, 254F);
            // 
            // srTables
            // 
            srTables.Dpi = 254F;
            srTables.LocationFloat = new DevExpress.Utils.PointFloat(1408F, 0F);
            srTables.LockedInUserDesigner = true;
            srTables.Name = "srTables";
            srTables.ReportSource = new TablesDetailsReport();
            srTables.SizeF = new SizeF(700F, 312.2083F);
            srTables.SnapLineMargin = new DevExpress.XtraPrinting.PaddingInfo(1, 1, 1, 1, 254F);
            // 
            // srDeletionDetails
            // 
            srDeletionDetails.Dpi = 254F;
            srDeletionDetails.LocationFloat = new DevExpress.Utils.PointFloat(705.0001F, 0F);
            srDeletionDetails.LockedInUserDesigner = true;
            srDeletionDetails.Name = "srDeletionDetails";
            srDeletionDetails.ReportSource = new DeletionDetailsReport();
            srDeletionDetails.SizeF = new SizeF(697.9999F, 312.2083F);
            // 
            // srTurnoverDetails
            // 
            srTurnoverDetails.Dpi = 254F;
            srTurnoverDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            srTurnoverDetails.LockedInUserDesigner = true;
            srTurnoverDetails.Name = "srTurnoverDetails";
            srTurnoverDetails.ReportSource = new TurnoverDetailsReport();
            srTurnoverDetails.SizeF = new SizeF(699.9998F, 312.2083F);
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(6.055832E-05F, 0F);
            xrLabel2.LockedInUserDesigner = true;
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(699.9998F, 312.2083F);
            xrLabel2.StyleName = "ReportTitle";
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel3.Dpi = 254F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(2111F, 0F);
            xrLabel3.LockedInUserDesigner = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(700F, 312.2083F);
            xrLabel3.StyleName = "ReportTitle";
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel5.Dpi = 254F;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1408F, 0F);
            xrLabel5.LockedInUserDesigner = true;
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(700.0001F, 312.2083F);
            xrLabel5.StyleName = "ReportTitle";
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel4.Dpi = 254F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(705.0001F, 0F);
            xrLabel4.LockedInUserDesigner = true;
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(699.9999F, 312.2083F);
            xrLabel4.StyleName = "ReportTitle";
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // srPayments2
            // 
            srPayments2.Dpi = 254F;
            srPayments2.LocationFloat = new DevExpress.Utils.PointFloat(0.000181675F, 668.1492F);
            srPayments2.LockedInUserDesigner = true;
            srPayments2.Name = "srPayments2";
            srPayments2.ReportSource = new Payments2DetailsReport();
            srPayments2.SizeF = new SizeF(929.9998F, 252.7534F);
            // 
            // srPaymentsTotals
            // 
            srPaymentsTotals.Dpi = 254F;
            srPaymentsTotals.LocationFloat = new DevExpress.Utils.PointFloat(0.000181675F, 920.9026F);
            srPaymentsTotals.LockedInUserDesigner = true;
            srPaymentsTotals.Name = "srPaymentsTotals";
            srPaymentsTotals.ReportSource = new PaymentsTotalsReport();
            srPaymentsTotals.SizeF = new SizeF(929.9998F, 259.5032F);
            // 
            // srAverages
            // 
            srAverages.Dpi = 254F;
            srAverages.LocationFloat = new DevExpress.Utils.PointFloat(0.000181675F, 327F);
            srAverages.LockedInUserDesigner = true;
            srAverages.Name = "srAverages";
            srAverages.ReportSource = new AveragesReport();
            srAverages.SizeF = new SizeF(2811F, 70F);
            // 
            // srArticles
            // 
            srArticles.Dpi = 254F;
            srArticles.LocationFloat = new DevExpress.Utils.PointFloat(1880.208F, 920.9026F);
            srArticles.LockedInUserDesigner = true;
            srArticles.Name = "srArticles";
            srArticles.ReportSource = new ArticlesDetailsReport();
            srArticles.SizeF = new SizeF(930.7905F, 610.955F);
            // 
            // srTotals
            // 
            srTotals.Dpi = 254F;
            srTotals.LocationFloat = new DevExpress.Utils.PointFloat(0.0005046527F, 1180.406F);
            srTotals.LockedInUserDesigner = true;
            srTotals.Name = "srTotals";
            srTotals.ReportSource = new TotalsReport();
            srTotals.SizeF = new SizeF(929.9995F, 351.4517F);
            // 
            // srPayments1
            // 
            srPayments1.Dpi = 254F;
            srPayments1.LocationFloat = new DevExpress.Utils.PointFloat(0.000181675F, 413.9375F);
            srPayments1.LockedInUserDesigner = true;
            srPayments1.Name = "srPayments1";
            srPayments1.ReportSource = new Payments1DetailsReport();
            srPayments1.SizeF = new SizeF(929.9998F, 254.2116F);
            // 
            // srDiscountsDetails
            // 
            srDiscountsDetails.Dpi = 254F;
            srDiscountsDetails.LocationFloat = new DevExpress.Utils.PointFloat(940.5831F, 413.9376F);
            srDiscountsDetails.LockedInUserDesigner = true;
            srDiscountsDetails.Name = "srDiscountsDetails";
            srDiscountsDetails.ReportSource = new DiscountsDetailsReport();
            srDiscountsDetails.SizeF = new SizeF(930.0001F, 506.965F);
            // 
            // srGroups
            // 
            srGroups.Dpi = 254F;
            srGroups.LocationFloat = new DevExpress.Utils.PointFloat(1880.209F, 413.9375F);
            srGroups.LockedInUserDesigner = true;
            srGroups.Name = "srGroups";
            srGroups.ReportSource = new GroupsDetailsReport();
            srGroups.SizeF = new SizeF(930.79F, 506.9651F);
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel6.Dpi = 254F;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 413.9375F);
            xrLabel6.LockedInUserDesigner = true;
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(930F, 1117.92F);
            xrLabel6.StyleName = "ReportTitle";
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(940.5833F, 413.9375F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(929.9998F, 1117.92F);
            xrLabel7.StyleName = "ReportTitle";
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1881F, 413.9375F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(930F, 1117.92F);
            xrLabel8.StyleName = "ReportTitle";
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // subreport2
            // 
            subreport2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            subreport2.Name = "subreport2";
            subreport2.SizeF = new SizeF(100F, 23F);
            // 
            // xrlTitle
            // 
            xrlTitle.Dpi = 254F;
            xrlTitle.Font = new Font("Calibri", 28F, FontStyle.Bold);
            xrlTitle.ForeColor = Color.FromArgb(((int)((byte)234)), ((int)((byte)0)), ((int)((byte)0)));
            xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(21.00001F, 0F);
            xrlTitle.Name = "xrlTitle";
            xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTitle.SizeF = new SizeF(909F, 214.3125F);
            xrlTitle.StyleName = "ReportTitle";
            xrlTitle.StylePriority.UseFont = false;
            xrlTitle.StylePriority.UseForeColor = false;
            xrlTitle.Text = "Turnover report";
            xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            xrLabel1.SizeF = new SizeF(100F, 23F);
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrlVisibility, xrlPrintedBy, xrPageInfo1 });
            PageFooter.Dpi = 254F;
            PageFooter.HeightF = 58F;
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrlVisibility
            // 
            xrlVisibility.Dpi = 254F;
            xrlVisibility.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlVisibility.ForeColor = Color.FromArgb(((int)((byte)15)), ((int)((byte)36)), ((int)((byte)92)));
            xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1291F, 0F);
            xrlVisibility.Name = "xrlVisibility";
            xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlVisibility.SizeF = new SizeF(762F, 58F);
            xrlVisibility.StyleName = "PageFooterStyle";
            xrlVisibility.StylePriority.UseFont = false;
            xrlVisibility.StylePriority.UseForeColor = false;
            xrlVisibility.Text = "Visibility";
            xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlPrintedBy
            // 
            xrlPrintedBy.Dpi = 254F;
            xrlPrintedBy.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlPrintedBy.ForeColor = Color.FromArgb(((int)((byte)15)), ((int)((byte)36)), ((int)((byte)92)));
            xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(751F, 0F);
            xrlPrintedBy.Name = "xrlPrintedBy";
            xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlPrintedBy.SizeF = new SizeF(540F, 58F);
            xrlPrintedBy.StyleName = "PageFooterStyle";
            xrlPrintedBy.StylePriority.UseFont = false;
            xrlPrintedBy.StylePriority.UseForeColor = false;
            xrlPrintedBy.Text = "Printed by";
            xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Dpi = 254F;
            xrPageInfo1.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrPageInfo1.ForeColor = Color.FromArgb(((int)((byte)15)), ((int)((byte)36)), ((int)((byte)92)));
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(21F, 0F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new SizeF(730F, 58F);
            xrPageInfo1.StyleName = "PageFooterStyle";
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseForeColor = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // ReportHeader
            // 
            ReportHeader.BackColor = Color.Transparent;
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 0F;
            ReportHeader.Name = "ReportHeader";
            ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            ReportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 224.8958F);
            xrLine1.Name = "xrLine1";
            xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine1.SizeF = new SizeF(2810.999F, 43F);
            // 
            // xrpVariables
            // 
            xrpVariables.BackColor = Color.FromArgb(((int)((byte)238)), ((int)((byte)236)), ((int)((byte)226)));
            xrpVariables.BorderColor = Color.FromArgb(((int)((byte)166)), ((int)((byte)166)), ((int)((byte)166)));
            xrpVariables.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrpVariables.Controls.AddRange(new XRControl[] { xrlDateRangeTxt, xrlTimeFrameTxt, xrlPriceLevelsTxt, xrlVisibilityCriteriaTxt, xrlCurrencyTxt, xrlShopsTxt, xrlTillsTxt, xrlOperatorsTxt, xrlCurrencyLbl, xrlPriceLevelsLbl, xrlVisibilityCriteriaLbl, xrlTimeFrameLbl, xrlDateRangeLbl, xrlOperatorsLbl, xrlTillsLbl, xrlShopsLbl });
            xrpVariables.Dpi = 254F;
            xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(930F, 0F);
            xrpVariables.Name = "xrpVariables";
            xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrpVariables.SizeF = new SizeF(1628F, 224.8958F);
            xrpVariables.StylePriority.UseBackColor = false;
            xrpVariables.StylePriority.UseBorderColor = false;
            xrpVariables.StylePriority.UseBorderDashStyle = false;
            // 
            // xrlDateRangeTxt
            // 
            xrlDateRangeTxt.BorderColor = Color.Black;
            xrlDateRangeTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlDateRangeTxt.CanGrow = false;
            xrlDateRangeTxt.Dpi = 254F;
            xrlDateRangeTxt.Font = new Font("Calibri", 9.75F);
            xrlDateRangeTxt.LocationFloat = new DevExpress.Utils.PointFloat(1058.312F, 5.999997F);
            xrlDateRangeTxt.Name = "xrlDateRangeTxt";
            xrlDateRangeTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlDateRangeTxt.SizeF = new SizeF(556.4586F, 42F);
            xrlDateRangeTxt.StylePriority.UseBorderColor = false;
            xrlDateRangeTxt.StylePriority.UseBorders = false;
            xrlDateRangeTxt.StylePriority.UseFont = false;
            xrlDateRangeTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlDateRangeTxt.WordWrap = false;
            // 
            // xrlTimeFrameTxt
            // 
            xrlTimeFrameTxt.BorderColor = Color.Black;
            xrlTimeFrameTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlTimeFrameTxt.CanGrow = false;
            xrlTimeFrameTxt.Dpi = 254F;
            xrlTimeFrameTxt.Font = new Font("Calibri", 9.75F);
            xrlTimeFrameTxt.LocationFloat = new DevExpress.Utils.PointFloat(1058.312F, 47.99998F);
            xrlTimeFrameTxt.Name = "xrlTimeFrameTxt";
            xrlTimeFrameTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTimeFrameTxt.SizeF = new SizeF(556.4586F, 42F);
            xrlTimeFrameTxt.StylePriority.UseBorderColor = false;
            xrlTimeFrameTxt.StylePriority.UseBorders = false;
            xrlTimeFrameTxt.StylePriority.UseFont = false;
            xrlTimeFrameTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlTimeFrameTxt.WordWrap = false;
            // 
            // xrlPriceLevelsTxt
            // 
            xrlPriceLevelsTxt.BorderColor = Color.Black;
            xrlPriceLevelsTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlPriceLevelsTxt.CanGrow = false;
            xrlPriceLevelsTxt.Dpi = 254F;
            xrlPriceLevelsTxt.Font = new Font("Calibri", 9.75F);
            xrlPriceLevelsTxt.LocationFloat = new DevExpress.Utils.PointFloat(254.3123F, 176.9999F);
            xrlPriceLevelsTxt.Name = "xrlPriceLevelsTxt";
            xrlPriceLevelsTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlPriceLevelsTxt.SizeF = new SizeF(579.2496F, 42.00002F);
            xrlPriceLevelsTxt.StylePriority.UseBorderColor = false;
            xrlPriceLevelsTxt.StylePriority.UseBorders = false;
            xrlPriceLevelsTxt.StylePriority.UseFont = false;
            xrlPriceLevelsTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlPriceLevelsTxt.WordWrap = false;
            // 
            // xrlVisibilityCriteriaTxt
            // 
            xrlVisibilityCriteriaTxt.BorderColor = Color.Black;
            xrlVisibilityCriteriaTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlVisibilityCriteriaTxt.CanGrow = false;
            xrlVisibilityCriteriaTxt.Dpi = 254F;
            xrlVisibilityCriteriaTxt.Font = new Font("Calibri", 9.75F);
            xrlVisibilityCriteriaTxt.ForeColor = Color.Black;
            xrlVisibilityCriteriaTxt.LocationFloat = new DevExpress.Utils.PointFloat(254.3121F, 131.9999F);
            xrlVisibilityCriteriaTxt.Name = "xrlVisibilityCriteriaTxt";
            xrlVisibilityCriteriaTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlVisibilityCriteriaTxt.SizeF = new SizeF(579.2495F, 45F);
            xrlVisibilityCriteriaTxt.StylePriority.UseBorderColor = false;
            xrlVisibilityCriteriaTxt.StylePriority.UseBorders = false;
            xrlVisibilityCriteriaTxt.StylePriority.UseFont = false;
            xrlVisibilityCriteriaTxt.StylePriority.UseForeColor = false;
            xrlVisibilityCriteriaTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlVisibilityCriteriaTxt.WordWrap = false;
            // 
            // xrlCurrencyTxt
            // 
            xrlCurrencyTxt.BorderColor = Color.Black;
            xrlCurrencyTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlCurrencyTxt.CanGrow = false;
            xrlCurrencyTxt.Dpi = 254F;
            xrlCurrencyTxt.Font = new Font("Calibri", 9.75F);
            xrlCurrencyTxt.LocationFloat = new DevExpress.Utils.PointFloat(1058.312F, 90F);
            xrlCurrencyTxt.Name = "xrlCurrencyTxt";
            xrlCurrencyTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlCurrencyTxt.SizeF = new SizeF(556.4586F, 42F);
            xrlCurrencyTxt.StylePriority.UseBorderColor = false;
            xrlCurrencyTxt.StylePriority.UseBorders = false;
            xrlCurrencyTxt.StylePriority.UseFont = false;
            xrlCurrencyTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlCurrencyTxt.WordWrap = false;
            // 
            // xrlShopsTxt
            // 
            xrlShopsTxt.BorderColor = Color.Black;
            xrlShopsTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlShopsTxt.CanGrow = false;
            xrlShopsTxt.Dpi = 254F;
            xrlShopsTxt.Font = new Font("Calibri", 9.75F);
            xrlShopsTxt.LocationFloat = new DevExpress.Utils.PointFloat(254.3121F, 5.999996F);
            xrlShopsTxt.Name = "xrlShopsTxt";
            xrlShopsTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlShopsTxt.SizeF = new SizeF(579.2495F, 42F);
            xrlShopsTxt.StylePriority.UseBorderColor = false;
            xrlShopsTxt.StylePriority.UseBorders = false;
            xrlShopsTxt.StylePriority.UseFont = false;
            xrlShopsTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlShopsTxt.WordWrap = false;
            // 
            // xrlTillsTxt
            // 
            xrlTillsTxt.BorderColor = Color.Black;
            xrlTillsTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlTillsTxt.CanGrow = false;
            xrlTillsTxt.Dpi = 254F;
            xrlTillsTxt.Font = new Font("Calibri", 9.75F);
            xrlTillsTxt.LocationFloat = new DevExpress.Utils.PointFloat(254.3121F, 47.99998F);
            xrlTillsTxt.Name = "xrlTillsTxt";
            xrlTillsTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTillsTxt.SizeF = new SizeF(579.2495F, 42F);
            xrlTillsTxt.StylePriority.UseBorderColor = false;
            xrlTillsTxt.StylePriority.UseBorders = false;
            xrlTillsTxt.StylePriority.UseFont = false;
            xrlTillsTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlTillsTxt.WordWrap = false;
            // 
            // xrlOperatorsTxt
            // 
            xrlOperatorsTxt.BorderColor = Color.Black;
            xrlOperatorsTxt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlOperatorsTxt.CanGrow = false;
            xrlOperatorsTxt.Dpi = 254F;
            xrlOperatorsTxt.Font = new Font("Calibri", 9.75F);
            xrlOperatorsTxt.LocationFloat = new DevExpress.Utils.PointFloat(254.3121F, 90F);
            xrlOperatorsTxt.Name = "xrlOperatorsTxt";
            xrlOperatorsTxt.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlOperatorsTxt.SizeF = new SizeF(579.2495F, 41.99998F);
            xrlOperatorsTxt.StylePriority.UseBorderColor = false;
            xrlOperatorsTxt.StylePriority.UseBorders = false;
            xrlOperatorsTxt.StylePriority.UseFont = false;
            xrlOperatorsTxt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlOperatorsTxt.WordWrap = false;
            // 
            // xrlCurrencyLbl
            // 
            xrlCurrencyLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrlCurrencyLbl.Dpi = 254F;
            xrlCurrencyLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlCurrencyLbl.ForeColor = Color.Black;
            xrlCurrencyLbl.LocationFloat = new DevExpress.Utils.PointFloat(833.5619F, 90F);
            xrlCurrencyLbl.Name = "xrlCurrencyLbl";
            xrlCurrencyLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlCurrencyLbl.SizeF = new SizeF(224.75F, 45F);
            xrlCurrencyLbl.StylePriority.UseBorders = false;
            xrlCurrencyLbl.StylePriority.UseFont = false;
            xrlCurrencyLbl.StylePriority.UseForeColor = false;
            xrlCurrencyLbl.StylePriority.UseTextAlignment = false;
            xrlCurrencyLbl.Text = "Currency:";
            xrlCurrencyLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlPriceLevelsLbl
            // 
            xrlPriceLevelsLbl.CanGrow = false;
            xrlPriceLevelsLbl.Dpi = 254F;
            xrlPriceLevelsLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlPriceLevelsLbl.ForeColor = Color.Black;
            xrlPriceLevelsLbl.LocationFloat = new DevExpress.Utils.PointFloat(10.58331F, 177F);
            xrlPriceLevelsLbl.Name = "xrlPriceLevelsLbl";
            xrlPriceLevelsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlPriceLevelsLbl.SizeF = new SizeF(243.7289F, 42.00003F);
            xrlPriceLevelsLbl.StyleName = "ReportVariables";
            xrlPriceLevelsLbl.StylePriority.UseFont = false;
            xrlPriceLevelsLbl.StylePriority.UseForeColor = false;
            xrlPriceLevelsLbl.Text = "Price levels:";
            xrlPriceLevelsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlPriceLevelsLbl.WordWrap = false;
            // 
            // xrlVisibilityCriteriaLbl
            // 
            xrlVisibilityCriteriaLbl.CanGrow = false;
            xrlVisibilityCriteriaLbl.Dpi = 254F;
            xrlVisibilityCriteriaLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlVisibilityCriteriaLbl.ForeColor = Color.Black;
            xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(10.58313F, 132F);
            xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlVisibilityCriteriaLbl.SizeF = new SizeF(243.7289F, 42F);
            xrlVisibilityCriteriaLbl.StyleName = "ReportVariables";
            xrlVisibilityCriteriaLbl.StylePriority.UseFont = false;
            xrlVisibilityCriteriaLbl.StylePriority.UseForeColor = false;
            xrlVisibilityCriteriaLbl.Text = "Visibility:";
            xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlVisibilityCriteriaLbl.WordWrap = false;
            // 
            // xrlTimeFrameLbl
            // 
            xrlTimeFrameLbl.CanGrow = false;
            xrlTimeFrameLbl.Dpi = 254F;
            xrlTimeFrameLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlTimeFrameLbl.ForeColor = Color.Black;
            xrlTimeFrameLbl.LocationFloat = new DevExpress.Utils.PointFloat(833.5619F, 47.99998F);
            xrlTimeFrameLbl.Name = "xrlTimeFrameLbl";
            xrlTimeFrameLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTimeFrameLbl.SizeF = new SizeF(224.7504F, 42.00001F);
            xrlTimeFrameLbl.StyleName = "ReportVariables";
            xrlTimeFrameLbl.StylePriority.UseFont = false;
            xrlTimeFrameLbl.StylePriority.UseForeColor = false;
            xrlTimeFrameLbl.Text = "Time frame: ";
            xrlTimeFrameLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrlTimeFrameLbl.WordWrap = false;
            // 
            // xrlDateRangeLbl
            // 
            xrlDateRangeLbl.CanGrow = false;
            xrlDateRangeLbl.Dpi = 254F;
            xrlDateRangeLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlDateRangeLbl.ForeColor = Color.Black;
            xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(833.5619F, 5.999957F);
            xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlDateRangeLbl.SizeF = new SizeF(224.7504F, 42F);
            xrlDateRangeLbl.StyleName = "ReportVariables";
            xrlDateRangeLbl.StylePriority.UseFont = false;
            xrlDateRangeLbl.StylePriority.UseForeColor = false;
            xrlDateRangeLbl.Text = "Date range: ";
            xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrlDateRangeLbl.WordWrap = false;
            // 
            // xrlOperatorsLbl
            // 
            xrlOperatorsLbl.CanGrow = false;
            xrlOperatorsLbl.Dpi = 254F;
            xrlOperatorsLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlOperatorsLbl.ForeColor = Color.Black;
            xrlOperatorsLbl.LocationFloat = new DevExpress.Utils.PointFloat(10.58307F, 89.99997F);
            xrlOperatorsLbl.Name = "xrlOperatorsLbl";
            xrlOperatorsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlOperatorsLbl.SizeF = new SizeF(243.7289F, 42F);
            xrlOperatorsLbl.StyleName = "ReportVariables";
            xrlOperatorsLbl.StylePriority.UseFont = false;
            xrlOperatorsLbl.StylePriority.UseForeColor = false;
            xrlOperatorsLbl.Text = "Operators: ";
            xrlOperatorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlOperatorsLbl.WordWrap = false;
            // 
            // xrlTillsLbl
            // 
            xrlTillsLbl.CanGrow = false;
            xrlTillsLbl.Dpi = 254F;
            xrlTillsLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlTillsLbl.ForeColor = Color.Black;
            xrlTillsLbl.LocationFloat = new DevExpress.Utils.PointFloat(10.58307F, 47.99997F);
            xrlTillsLbl.Name = "xrlTillsLbl";
            xrlTillsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTillsLbl.SizeF = new SizeF(243.7289F, 42F);
            xrlTillsLbl.StyleName = "ReportVariables";
            xrlTillsLbl.StylePriority.UseFont = false;
            xrlTillsLbl.StylePriority.UseForeColor = false;
            xrlTillsLbl.Text = "Tills: ";
            xrlTillsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlTillsLbl.WordWrap = false;
            // 
            // xrlShopsLbl
            // 
            xrlShopsLbl.CanGrow = false;
            xrlShopsLbl.Dpi = 254F;
            xrlShopsLbl.Font = new Font("Calibri", 9.75F, FontStyle.Bold);
            xrlShopsLbl.ForeColor = Color.Black;
            xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(10.58307F, 5.999966F);
            xrlShopsLbl.Name = "xrlShopsLbl";
            xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlShopsLbl.SizeF = new SizeF(243.7289F, 42F);
            xrlShopsLbl.StyleName = "ReportVariables";
            xrlShopsLbl.StylePriority.UseFont = false;
            xrlShopsLbl.StylePriority.UseForeColor = false;
            xrlShopsLbl.Text = "Shops: ";
            xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrlShopsLbl.WordWrap = false;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xpbLogo, xrLine1, xrpVariables, xrlTitle });
            PageHeader.Dpi = 254F;
            PageHeader.HeightF = 267.8958F;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xpbLogo
            // 
            xpbLogo.Dpi = 254F;
            xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2558F, 0F);
            xpbLogo.Name = "xpbLogo";
            xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xpbLogo.SizeF = new SizeF(254F, 169F);
            xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // DataFieldOdd
            // 
            DataFieldOdd.BackColor = Color.PapayaWhip;
            DataFieldOdd.BorderColor = SystemColors.ControlText;
            DataFieldOdd.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            DataFieldOdd.BorderWidth = 1F;
            DataFieldOdd.Font = new Font("Verdana", 8.25F);
            DataFieldOdd.ForeColor = SystemColors.ControlText;
            DataFieldOdd.Name = "DataFieldOdd";
            // 
            // GroupHeader
            // 
            GroupHeader.BackColor = Color.Khaki;
            GroupHeader.BorderColor = Color.Black;
            GroupHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            GroupHeader.BorderWidth = 1F;
            GroupHeader.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GroupHeader.ForeColor = Color.Black;
            GroupHeader.Name = "GroupHeader";
            // 
            // Summary
            // 
            Summary.BackColor = Color.LemonChiffon;
            Summary.BorderColor = SystemColors.ControlText;
            Summary.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            Summary.BorderWidth = 1F;
            Summary.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            Summary.ForeColor = SystemColors.ControlText;
            Summary.Name = "Summary";
            // 
            // DataFieldEvenRightSide
            // 
            DataFieldEvenRightSide.BackColor = Color.Transparent;
            DataFieldEvenRightSide.BorderColor = SystemColors.ControlText;
            DataFieldEvenRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            DataFieldEvenRightSide.BorderWidth = 1F;
            DataFieldEvenRightSide.Font = new Font("Verdana", 8.25F);
            DataFieldEvenRightSide.ForeColor = SystemColors.ControlText;
            DataFieldEvenRightSide.Name = "DataFieldEvenRightSide";
            // 
            // GroupSum
            // 
            GroupSum.BackColor = Color.LavenderBlush;
            GroupSum.BorderColor = SystemColors.ControlText;
            GroupSum.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            GroupSum.BorderWidth = 1F;
            GroupSum.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GroupSum.ForeColor = Color.Black;
            GroupSum.Name = "GroupSum";
            // 
            // DataFieldEven
            // 
            DataFieldEven.BackColor = Color.Transparent;
            DataFieldEven.BorderColor = SystemColors.ControlText;
            DataFieldEven.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            DataFieldEven.BorderWidth = 1F;
            DataFieldEven.Font = new Font("Verdana", 8.25F);
            DataFieldEven.ForeColor = SystemColors.ControlText;
            DataFieldEven.Name = "DataFieldEven";
            // 
            // ReportTitle
            // 
            ReportTitle.BackColor = Color.Transparent;
            ReportTitle.BorderColor = SystemColors.ControlText;
            ReportTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            ReportTitle.BorderWidth = 1F;
            ReportTitle.Font = new Font("Verdana", 26.25F, FontStyle.Bold);
            ReportTitle.ForeColor = Color.Navy;
            ReportTitle.Name = "ReportTitle";
            // 
            // GroupSumRightSide
            // 
            GroupSumRightSide.BackColor = Color.LavenderBlush;
            GroupSumRightSide.BorderColor = SystemColors.ControlText;
            GroupSumRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            GroupSumRightSide.BorderWidth = 1F;
            GroupSumRightSide.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GroupSumRightSide.ForeColor = SystemColors.ControlText;
            GroupSumRightSide.Name = "GroupSumRightSide";
            // 
            // SummaryRightSide
            // 
            SummaryRightSide.BackColor = Color.LemonChiffon;
            SummaryRightSide.BorderColor = SystemColors.ControlText;
            SummaryRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            SummaryRightSide.BorderWidth = 1F;
            SummaryRightSide.Font = new Font("Verdana", 8.25F, FontStyle.Bold);
            SummaryRightSide.ForeColor = SystemColors.ControlText;
            SummaryRightSide.Name = "SummaryRightSide";
            // 
            // FieldCaptionRightSide
            // 
            FieldCaptionRightSide.BackColor = Color.LightCyan;
            FieldCaptionRightSide.BorderColor = SystemColors.ControlText;
            FieldCaptionRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            FieldCaptionRightSide.BorderWidth = 1F;
            FieldCaptionRightSide.Font = new Font("Verdana", 9F, FontStyle.Bold);
            FieldCaptionRightSide.ForeColor = Color.Black;
            FieldCaptionRightSide.Name = "FieldCaptionRightSide";
            // 
            // GrandTotal
            // 
            GrandTotal.BackColor = Color.Transparent;
            GrandTotal.BorderColor = SystemColors.ControlText;
            GrandTotal.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            GrandTotal.BorderWidth = 1F;
            GrandTotal.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GrandTotal.ForeColor = Color.Black;
            GrandTotal.Name = "GrandTotal";
            // 
            // FieldCaption
            // 
            FieldCaption.BackColor = Color.LightCyan;
            FieldCaption.BorderColor = SystemColors.ControlText;
            FieldCaption.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            FieldCaption.BorderWidth = 1F;
            FieldCaption.Font = new Font("Verdana", 9F, FontStyle.Bold);
            FieldCaption.ForeColor = Color.Black;
            FieldCaption.Name = "FieldCaption";
            // 
            // DataFieldOddRightSide
            // 
            DataFieldOddRightSide.BackColor = Color.PapayaWhip;
            DataFieldOddRightSide.BorderColor = SystemColors.ControlText;
            DataFieldOddRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            DataFieldOddRightSide.BorderWidth = 1F;
            DataFieldOddRightSide.Font = new Font("Verdana", 8.25F);
            DataFieldOddRightSide.ForeColor = SystemColors.ControlText;
            DataFieldOddRightSide.Name = "DataFieldOddRightSide";
            // 
            // PageFooterStyle
            // 
            PageFooterStyle.BackColor = Color.Transparent;
            PageFooterStyle.BorderColor = SystemColors.ControlText;
            PageFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            PageFooterStyle.BorderWidth = 1F;
            PageFooterStyle.Font = new Font("Verdana", 9.75F, FontStyle.Italic);
            PageFooterStyle.ForeColor = Color.Navy;
            PageFooterStyle.Name = "PageFooterStyle";
            // 
            // ReportVariables
            // 
            ReportVariables.BackColor = Color.Transparent;
            ReportVariables.BorderColor = SystemColors.ControlText;
            ReportVariables.Borders = DevExpress.XtraPrinting.BorderSide.None;
            ReportVariables.BorderWidth = 1F;
            ReportVariables.Font = new Font("Verdana", 9.75F);
            ReportVariables.ForeColor = Color.Navy;
            ReportVariables.Name = "ReportVariables";
            // 
            // topMarginBand1
            // 
            topMarginBand1.Dpi = 254F;
            topMarginBand1.HeightF = 99F;
            topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            bottomMarginBand1.Dpi = 254F;
            bottomMarginBand1.HeightF = 76F;
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // MainReport
            // 
            Bands.AddRange(new Band[] { Detail, PageFooter, ReportHeader, PageHeader, topMarginBand1, bottomMarginBand1 });
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(98, 58, 99, 76);
            PageHeight = 2100;
            PageWidth = 2970;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            StyleSheet.AddRange(new XRControlStyle[] { DataFieldOdd, GroupHeader, Summary, DataFieldEvenRightSide, GroupSum, DataFieldEven, ReportTitle, GroupSumRightSide, SummaryRightSide, FieldCaptionRightSide, GrandTotal, FieldCaption, DataFieldOddRightSide, PageFooterStyle, ReportVariables });
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
