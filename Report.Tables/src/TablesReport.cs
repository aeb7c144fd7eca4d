/*
 * Builds a landscape A4 report over the tables_data rows of a TablesDataSet, grouping detail rows
 * by hall_code and sorting them by table_sort inside each group. The hall footer and the report
 * footer sum quantity, guests and amounts through bound summaries. Four BeforePrint handlers read
 * those summaries back to fill the guests-per-transaction and amount-per-guest cells, which have
 * no summary of their own. Setting DocumentType to Special strips two columns from all four
 * tables, so it has to happen before the report is generated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.Tables
{
    public class TablesReport : DevExpress.XtraReports.UI.XtraReport
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooterBand;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader_Halls;
        private DevExpress.XtraReports.UI.XRLine xrlLine;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteriaLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrameLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRangeLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperatorsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTablesLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlHallsLbl;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        internal DevExpress.XtraReports.UI.XRLabel xrlHallDescription;
        internal DevExpress.XtraReports.UI.XRLabel xrlHallCode;
        internal DevExpress.XtraReports.UI.XRLabel xrlCompanyCostCenterLabel;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader_Table;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter_Table;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter_Hall;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        /// <summary>
        /// Hidden label placed at x 2794, right of the 2750-wide tables, whose only role is to hold
        /// the per-hall sum of total_amount for xrcSumAmountGuestHall_BeforePrint.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrlSumTotalAmountHall;
        /// <summary>
        /// Report-wide counterpart of xrlSumTotalAmountHall, read only by
        /// xrcSumAmountGuestTotal_BeforePrint.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrlSumTotalAmountTotal;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRControlStyle DetailHeaderStyle;
        private XRControlStyle DetailEvenStyle;
        private XRControlStyle TitleStyle;
        private XRControlStyle DetailOddStyle;
        private XRControlStyle PageFooterStyle;
        private XRControlStyle ParameterValuesStyle;
        private XRControlStyle ParameterBoxStyle;
        private XRControlStyle ParameterLabelsStyle;
        private XRControlStyle SeparatorLineStyle;
        private XRControlStyle DetailFooterStyle;
        private XRControlStyle Header1Style;
        private XRControlStyle Footer1Style;
        private XRControlStyle Header2Style;
        private XRControlStyle Header3Style;
        private XRControlStyle Header4Style;
        private XRControlStyle Footer4Style;
        private XRControlStyle Footer3Style;
        private XRControlStyle Footer2Style;
        private XRLine xrLine1;
        private XRTable xrtHeader;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell6;
        private XRTable xrtSummary;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell17;
        /// <summary>
        /// Per-hall sums of quantity and guests, shown in the footer and also read as the operands
        /// of both hall ratio handlers.
        /// </summary>
        private XRTableCell xrcSumTransHall;
        private XRTableCell xrcSumGuestHall;
        /// <summary>
        /// These two cells have no binding or summary, so their text comes only from their
        /// BeforePrint handlers.
        /// </summary>
        private XRTableCell xrcSumGuestTransHall;
        private XRTableCell xrcSumAmountGuestHall;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private TablesDataSet tablesDataSet1;
        private XRTable xrtDetails;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTable xrtGrandTotal;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        /// <summary>
        /// Report-wide sums of quantity and guests, read as the operands of both grand-total ratio
        /// handlers.
        /// </summary>
        private XRTableCell xrcSumTransTotal;
        private XRTableCell xrcSumGuestTotal;
        private XRTableCell xrcSumGuestTransTotal;
        private XRTableCell xrcSumAmountGuestTotal;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlOperators;
        internal XRLabel xrlTables;
        internal XRLabel xrlHalls;

        public TablesReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only. Only Special changes the layout, and any other value leaves all nine columns
        /// in place.
        /// </summary>
        public DocumentTypes DocumentType
        {
            set
            {
                if (value == DocumentTypes.Special)
                {
                    // Index 7 goes before 6 so that, if removal shifts later cells left, index 6
                    // still names the intended column. In the header, 6 and 7 are the "Art.
                    // Amount" and "Tip Amount" cells.
                    ReportParameterForm.RemoveColumnFromTable(xrtHeader, 7);
                    ReportParameterForm.RemoveColumnFromTable(xrtHeader, 6);

                    // Every table has nine cells in the same column order and with the same
                    // weights, so removing the same pair from each keeps header, detail, hall and
                    // grand-total columns aligned.
                    ReportParameterForm.RemoveColumnFromTable(xrtDetails, 7);
                    ReportParameterForm.RemoveColumnFromTable(xrtDetails, 6);

                    ReportParameterForm.RemoveColumnFromTable(xrtSummary, 7);
                    ReportParameterForm.RemoveColumnFromTable(xrtSummary, 6);

                    ReportParameterForm.RemoveColumnFromTable(xrtGrandTotal, 7);
                    ReportParameterForm.RemoveColumnFromTable(xrtGrandTotal, 6);
                }
            }
        }

        /// <summary>
        /// Amount per guest for a hall is the hall's total_amount sum divided by its guests sum.
        /// For example, 1,250.00 over 50 guests prints 25.00.
        /// </summary>
        private void xrcSumAmountGuestHall_BeforePrint(object sender, PrintEventArgs e)
        {
            // If the handler is attached to anything other than a table cell, it returns without
            // setting text.
            var cell = sender as XRTableCell;
            if (cell == null) return;
            // Reads the group-running summary of the hidden label, which holds the sum for the
            // hall now being closed.
            decimal totAmount = SafeConvert.ToDecimal(xrlSumTotalAmountHall.Summary.GetResult());
            decimal totGuests = SafeConvert.ToDecimal(xrcSumGuestHall.Summary.GetResult());

            decimal amountgGuest = 0;
            // A hall with zero guests prints 0 instead of raising a divide-by-zero error.
            if (totGuests != 0)
            {
                amountgGuest = totAmount / totGuests;
            }
            // Formatted with "N" through Trl.LocalFormat, so separators and decimals follow that
            // format provider.
            cell.Text = amountgGuest.ToString("N", Trl.LocalFormat);
        }
        /// <summary>
        /// Guests per transaction for a hall is the guests sum divided by the quantity sum. For
        /// example, 90 guests over 30 transactions prints 3.00.
        /// </summary>
        private void xrcSumGuestTransHall_BeforePrint(object sender, PrintEventArgs e)
        {
            var cell = sender as XRTableCell;
            if (cell == null) return;
            decimal totTrans = SafeConvert.ToDecimal(xrcSumTransHall.Summary.GetResult());
            decimal totGuests = SafeConvert.ToDecimal(xrcSumGuestHall.Summary.GetResult());

            decimal transGuest = 0;
            // The divisor here is the transaction count, so a zero quantity sum prints 0.
            if (totTrans != 0)
            {
                transGuest = totGuests / totTrans;
            }
            cell.Text = transGuest.ToString("N", Trl.LocalFormat);
        }

        /// <summary>
        /// Same calculation as the hall version, but over the report-running summaries, so it
        /// covers every row.
        /// </summary>
        private void xrcSumAmountGuestTotal_BeforePrint(object sender, PrintEventArgs e)
        {
            var cell = sender as XRTableCell;
            if (cell == null) return;
            decimal totAmount = SafeConvert.ToDecimal(xrlSumTotalAmountTotal.Summary.GetResult());
            decimal totGuests = SafeConvert.ToDecimal(xrcSumGuestTotal.Summary.GetResult());

            decimal amountgGuest = 0;
            if (totGuests != 0)
            {
                amountgGuest = totAmount / totGuests;
            }
            cell.Text = amountgGuest.ToString("N", Trl.LocalFormat);
        }

        /// <summary>
        /// Report-wide guests per transaction, using the same zero-quantity rule as the hall
        /// handler.
        /// </summary>
        private void xrcSumGuestTransTotal_BeforePrint(object sender, PrintEventArgs e)
        {
            var cell = sender as XRTableCell;
            if (cell == null) return;
            decimal totTrans = SafeConvert.ToDecimal(xrcSumTransTotal.Summary.GetResult());
            decimal totGuests = SafeConvert.ToDecimal(xrcSumGuestTotal.Summary.GetResult());

            decimal transGuest = 0;
            if (totTrans != 0)
            {
                transGuest = totGuests / totTrans;
            }
            cell.Text = transGuest.ToString("N", Trl.LocalFormat);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null if something was assigned to it, so the check avoids
            // disposing a null container.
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
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary7 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary8 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary9 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary10 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary11 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary12 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary13 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary14 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary15 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary16 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary17 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary18 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary19 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary20 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrtDetails = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrlLine = new DevExpress.XtraReports.UI.XRLine();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlVisibilityCriteriaLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrameLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRangeLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperatorsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTablesLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlHallsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.PageFooterBand = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.GroupHeader_Halls = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrlHallDescription = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlHallCode = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCompanyCostCenterLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader_Table = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrtHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupFooter_Table = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.GroupFooter_Hall = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrtSummary = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumTransHall = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumGuestHall = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumGuestTransHall = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumAmountGuestHall = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrlSumTotalAmountHall = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrtGrandTotal = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumTransTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumGuestTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumGuestTransTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcSumAmountGuestTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrlSumTotalAmountTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailHeaderStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEvenStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOddStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterValuesStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterBoxStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterLabelsStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SeparatorLineStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header1Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer1Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header2Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header3Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header4Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer4Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer3Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer2Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.tablesDataSet1 = new Report.Tables.TablesDataSet();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrame = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTables = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlHalls = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.xrtDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtGrandTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablesDataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtDetails});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 50F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("table_sort", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtDetails
            // 
            this.xrtDetails.Dpi = 254F;
            this.xrtDetails.EvenStyleName = "DetailEvenStyle";
            this.xrtDetails.KeepTogether = true;
            this.xrtDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtDetails.Name = "xrtDetails";
            this.xrtDetails.OddStyleName = "DetailOddStyle";
            this.xrtDetails.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrtDetails.SizeF = new System.Drawing.SizeF(2750F, 50F);
            this.xrtDetails.StyleName = "DetailEvenStyle";
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell20,
            this.xrTableCell25,
            this.xrTableCell26,
            this.xrTableCell27,
            this.xrTableCell28,
            this.xrTableCell29,
            this.xrTableCell30,
            this.xrTableCell31,
            this.xrTableCell32});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell20.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.table_code")});
            this.xrTableCell20.Dpi = 254F;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.StylePriority.UseBorders = false;
            this.xrTableCell20.Weight = 0.3272727161754261D;
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.avg_occupancy", "{0:#}")});
            this.xrTableCell25.Dpi = 254F;
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#}";
            xrSummary1.Func = DevExpress.XtraReports.UI.SummaryFunc.Avg;
            this.xrTableCell25.Summary = xrSummary1;
            this.xrTableCell25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell25.Weight = 0.43636362526633526D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.quantity", "{0:#}")});
            this.xrTableCell26.Dpi = 254F;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:#}";
            this.xrTableCell26.Summary = xrSummary2;
            this.xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell26.Weight = 0.3272727161754261D;
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.guests", "{0:#}")});
            this.xrTableCell27.Dpi = 254F;
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:#}";
            this.xrTableCell27.Summary = xrSummary3;
            this.xrTableCell27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell27.Weight = 0.3327272616299717D;
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.guests_trans", "{0:N}")});
            this.xrTableCell28.Dpi = 254F;
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell28.Weight = 0.32727273837002846D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.amount_guest", "{0:N}")});
            this.xrTableCell29.Dpi = 254F;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.StylePriority.UseTextAlignment = false;
            this.xrTableCell29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell29.Weight = 0.32727273837002824D;
            // 
            // xrTableCell30
            // 
            this.xrTableCell30.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.article_amount", "{0:N}")});
            this.xrTableCell30.Dpi = 254F;
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:N}";
            this.xrTableCell30.Summary = xrSummary4;
            this.xrTableCell30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell30.Weight = 0.3054545343572443D;
            // 
            // xrTableCell31
            // 
            this.xrTableCell31.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.tip_amount", "{0:N}")});
            this.xrTableCell31.Dpi = 254F;
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:N}";
            this.xrTableCell31.Summary = xrSummary5;
            this.xrTableCell31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell31.Weight = 0.305454551003196D;
            // 
            // xrTableCell32
            // 
            this.xrTableCell32.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            this.xrTableCell32.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.total_amount", "{0:N}")});
            this.xrTableCell32.Dpi = 254F;
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.StylePriority.UseBorders = false;
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:N}";
            this.xrTableCell32.Summary = xrSummary6;
            this.xrTableCell32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell32.Weight = 0.3109091186523438D;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xpbLogo,
            this.xrlLine,
            this.xrpVariables,
            this.xrlTitle});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 216F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2496F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 169F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrlLine
            // 
            this.xrlLine.Dpi = 254F;
            this.xrlLine.LineWidth = 4;
            this.xrlLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 169F);
            this.xrlLine.Name = "xrlLine";
            this.xrlLine.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrlLine.SizeF = new System.Drawing.SizeF(2750F, 43F);
            this.xrlLine.StyleName = "SeparatorLineStyle";
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlVisibilityCriteria,
            this.xrlTimeFrame,
            this.xrlDateRange,
            this.xrlOperators,
            this.xrlTables,
            this.xrlHalls,
            this.xrlVisibilityCriteriaLbl,
            this.xrlTimeFrameLbl,
            this.xrlDateRangeLbl,
            this.xrlOperatorsLbl,
            this.xrlTablesLbl,
            this.xrlHallsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(1125F, 0F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1359F, 138F);
            this.xrpVariables.StyleName = "ParameterBoxStyle";
            // 
            // xrlVisibilityCriteriaLbl
            // 
            this.xrlVisibilityCriteriaLbl.CanGrow = false;
            this.xrlVisibilityCriteriaLbl.Dpi = 254F;
            this.xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(681F, 92F);
            this.xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            this.xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaLbl.SizeF = new System.Drawing.SizeF(189F, 43F);
            this.xrlVisibilityCriteriaLbl.StyleName = "ParameterLabelsStyle";
            this.xrlVisibilityCriteriaLbl.Text = "Visibility :";
            this.xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTimeFrameLbl
            // 
            this.xrlTimeFrameLbl.CanGrow = false;
            this.xrlTimeFrameLbl.Dpi = 254F;
            this.xrlTimeFrameLbl.LocationFloat = new DevExpress.Utils.PointFloat(681F, 49F);
            this.xrlTimeFrameLbl.Name = "xrlTimeFrameLbl";
            this.xrlTimeFrameLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrameLbl.SizeF = new System.Drawing.SizeF(189F, 43F);
            this.xrlTimeFrameLbl.StyleName = "ParameterLabelsStyle";
            this.xrlTimeFrameLbl.Text = "Time frame : ";
            this.xrlTimeFrameLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlDateRangeLbl
            // 
            this.xrlDateRangeLbl.CanGrow = false;
            this.xrlDateRangeLbl.Dpi = 254F;
            this.xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(681F, 6F);
            this.xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            this.xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeLbl.SizeF = new System.Drawing.SizeF(189F, 43F);
            this.xrlDateRangeLbl.StyleName = "ParameterLabelsStyle";
            this.xrlDateRangeLbl.Text = "Date range : ";
            this.xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlOperatorsLbl
            // 
            this.xrlOperatorsLbl.CanGrow = false;
            this.xrlOperatorsLbl.Dpi = 254F;
            this.xrlOperatorsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 92F);
            this.xrlOperatorsLbl.Name = "xrlOperatorsLbl";
            this.xrlOperatorsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperatorsLbl.SizeF = new System.Drawing.SizeF(189F, 43F);
            this.xrlOperatorsLbl.StyleName = "ParameterLabelsStyle";
            this.xrlOperatorsLbl.Text = "Operators : ";
            this.xrlOperatorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTablesLbl
            // 
            this.xrlTablesLbl.CanGrow = false;
            this.xrlTablesLbl.Dpi = 254F;
            this.xrlTablesLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 49F);
            this.xrlTablesLbl.Name = "xrlTablesLbl";
            this.xrlTablesLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTablesLbl.SizeF = new System.Drawing.SizeF(189F, 43F);
            this.xrlTablesLbl.StyleName = "ParameterLabelsStyle";
            this.xrlTablesLbl.Text = "Tables : ";
            this.xrlTablesLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlHallsLbl
            // 
            this.xrlHallsLbl.CanGrow = false;
            this.xrlHallsLbl.Dpi = 254F;
            this.xrlHallsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 6F);
            this.xrlHallsLbl.Name = "xrlHallsLbl";
            this.xrlHallsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlHallsLbl.SizeF = new System.Drawing.SizeF(189F, 43F);
            this.xrlHallsLbl.StyleName = "ParameterLabelsStyle";
            this.xrlHallsLbl.Text = "Halls : ";
            this.xrlHallsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.Font = new System.Drawing.Font("Times New Roman", 8.25F);
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1108F, 156.1042F);
            this.xrlTitle.StyleName = "TitleStyle";
            this.xrlTitle.Text = "Tables Report";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooterBand
            // 
            this.PageFooterBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo1,
            this.xrlVisibility,
            this.xrlPrintedBy,
            this.xrPageInfo2,
            this.xrLine1});
            this.PageFooterBand.Dpi = 254F;
            this.PageFooterBand.HeightF = 124F;
            this.PageFooterBand.Name = "PageFooterBand";
            this.PageFooterBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageFooterBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40.99992F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(677F, 58F);
            this.xrPageInfo1.StyleName = "PageFooterStyle";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1693F, 40.99992F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(762F, 58F);
            this.xrlVisibility.StyleName = "PageFooterStyle";
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(720F, 40.99992F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(825F, 58F);
            this.xrlPrintedBy.StyleName = "PageFooterStyle";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(2482F, 40.99992F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(268F, 58F);
            this.xrPageInfo2.StyleName = "PageFooterStyle";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 4;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(2750F, 21.83333F);
            this.xrLine1.StyleName = "SeparatorLineStyle";
            // 
            // GroupHeader_Halls
            // 
            this.GroupHeader_Halls.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlHallDescription,
            this.xrlHallCode,
            this.xrlCompanyCostCenterLabel});
            this.GroupHeader_Halls.Dpi = 254F;
            this.GroupHeader_Halls.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("hall_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader_Halls.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader_Halls.HeightF = 75F;
            this.GroupHeader_Halls.Level = 1;
            this.GroupHeader_Halls.Name = "GroupHeader_Halls";
            this.GroupHeader_Halls.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupHeader_Halls.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlHallDescription
            // 
            this.xrlHallDescription.CanGrow = false;
            this.xrlHallDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.hall_desc")});
            this.xrlHallDescription.Dpi = 254F;
            this.xrlHallDescription.Font = new System.Drawing.Font("Times New Roman", 14.25F);
            this.xrlHallDescription.LocationFloat = new DevExpress.Utils.PointFloat(799.375F, 0F);
            this.xrlHallDescription.Name = "xrlHallDescription";
            this.xrlHallDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlHallDescription.SizeF = new System.Drawing.SizeF(1950.625F, 75F);
            this.xrlHallDescription.StyleName = "Header1Style";
            this.xrlHallDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlHallDescription.WordWrap = false;
            // 
            // xrlHallCode
            // 
            this.xrlHallCode.CanGrow = false;
            this.xrlHallCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.hall_code")});
            this.xrlHallCode.Dpi = 254F;
            this.xrlHallCode.Font = new System.Drawing.Font("Times New Roman", 14.25F);
            this.xrlHallCode.LocationFloat = new DevExpress.Utils.PointFloat(423F, 0F);
            this.xrlHallCode.Name = "xrlHallCode";
            this.xrlHallCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlHallCode.SizeF = new System.Drawing.SizeF(376.375F, 75F);
            this.xrlHallCode.StyleName = "Header1Style";
            this.xrlHallCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrlHallCode.WordWrap = false;
            // 
            // xrlCompanyCostCenterLabel
            // 
            this.xrlCompanyCostCenterLabel.CanGrow = false;
            this.xrlCompanyCostCenterLabel.Dpi = 254F;
            this.xrlCompanyCostCenterLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlCompanyCostCenterLabel.Name = "xrlCompanyCostCenterLabel";
            this.xrlCompanyCostCenterLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCompanyCostCenterLabel.SizeF = new System.Drawing.SizeF(423F, 75F);
            this.xrlCompanyCostCenterLabel.StyleName = "Header1Style";
            this.xrlCompanyCostCenterLabel.Text = "Hall";
            this.xrlCompanyCostCenterLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader_Table
            // 
            this.GroupHeader_Table.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtHeader});
            this.GroupHeader_Table.Dpi = 254F;
            this.GroupHeader_Table.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("hall_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader_Table.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader_Table.HeightF = 65F;
            this.GroupHeader_Table.Name = "GroupHeader_Table";
            this.GroupHeader_Table.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupHeader_Table.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtHeader
            // 
            this.xrtHeader.Dpi = 254F;
            this.xrtHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtHeader.Name = "xrtHeader";
            this.xrtHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrtHeader.SizeF = new System.Drawing.SizeF(2750F, 65F);
            this.xrtHeader.StyleName = "DetailHeaderStyle";
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell4,
            this.xrTableCell8,
            this.xrTableCell5,
            this.xrTableCell10,
            this.xrTableCell9,
            this.xrTableCell12,
            this.xrTableCell11,
            this.xrTableCell6});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Text = "Table";
            this.xrTableCell7.Weight = 0.3272727161754261D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Dpi = 254F;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "Average occupancy";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell4.Weight = 0.43636362526633526D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Text = "Trans num";
            this.xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell8.Weight = 0.3272727161754261D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "Guests num.";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell5.Weight = 0.3327272616299717D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.Dpi = 254F;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.Text = "Guests/trans.";
            this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell10.Weight = 0.32727273837002846D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Dpi = 254F;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Text = "Amount/guest";
            this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell9.Weight = 0.32727273837002824D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Dpi = 254F;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "Art. Amount";
            this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell12.Weight = 0.3054545343572443D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Dpi = 254F;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Text = "Tip Amount";
            this.xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell11.Weight = 0.305454551003196D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "Total Amount";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell6.Weight = 0.3109091186523438D;
            // 
            // GroupFooter_Table
            // 
            this.GroupFooter_Table.Dpi = 254F;
            this.GroupFooter_Table.HeightF = 0F;
            this.GroupFooter_Table.Name = "GroupFooter_Table";
            this.GroupFooter_Table.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupFooter_Table.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.GroupFooter_Table.Visible = false;
            // 
            // GroupFooter_Hall
            // 
            this.GroupFooter_Hall.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtSummary,
            this.xrlSumTotalAmountHall});
            this.GroupFooter_Hall.Dpi = 254F;
            this.GroupFooter_Hall.HeightF = 76.18753F;
            this.GroupFooter_Hall.Level = 1;
            this.GroupFooter_Hall.Name = "GroupFooter_Hall";
            this.GroupFooter_Hall.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupFooter_Hall.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtSummary
            // 
            this.xrtSummary.Dpi = 254F;
            this.xrtSummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtSummary.Name = "xrtSummary";
            this.xrtSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
            this.xrtSummary.SizeF = new System.Drawing.SizeF(2750F, 55F);
            this.xrtSummary.StyleName = "DetailHeaderStyle";
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell16,
            this.xrTableCell17,
            this.xrcSumTransHall,
            this.xrcSumGuestHall,
            this.xrcSumGuestTransHall,
            this.xrcSumAmountGuestHall,
            this.xrTableCell22,
            this.xrTableCell23,
            this.xrTableCell24});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.Text = "Total";
            this.xrTableCell16.Weight = 0.3272727161754261D;
            // 
            // xrTableCell17
            // 
            this.xrTableCell17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.avg_occupancy")});
            this.xrTableCell17.Dpi = 254F;
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:#}";
            xrSummary7.Func = DevExpress.XtraReports.UI.SummaryFunc.Avg;
            xrSummary7.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell17.Summary = xrSummary7;
            this.xrTableCell17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell17.Weight = 0.43636362526633526D;
            // 
            // xrcSumTransHall
            // 
            this.xrcSumTransHall.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.quantity")});
            this.xrcSumTransHall.Dpi = 254F;
            this.xrcSumTransHall.Name = "xrcSumTransHall";
            this.xrcSumTransHall.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:#}";
            xrSummary8.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcSumTransHall.Summary = xrSummary8;
            this.xrcSumTransHall.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumTransHall.Weight = 0.3272727161754261D;
            // 
            // xrcSumGuestHall
            // 
            this.xrcSumGuestHall.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.guests")});
            this.xrcSumGuestHall.Dpi = 254F;
            this.xrcSumGuestHall.Name = "xrcSumGuestHall";
            this.xrcSumGuestHall.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:#}";
            xrSummary9.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcSumGuestHall.Summary = xrSummary9;
            this.xrcSumGuestHall.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumGuestHall.Weight = 0.3327272616299717D;
            // 
            // xrcSumGuestTransHall
            // 
            this.xrcSumGuestTransHall.Dpi = 254F;
            this.xrcSumGuestTransHall.Name = "xrcSumGuestTransHall";
            this.xrcSumGuestTransHall.StylePriority.UseTextAlignment = false;
            this.xrcSumGuestTransHall.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumGuestTransHall.Weight = 0.32727273837002846D;
            this.xrcSumGuestTransHall.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcSumGuestTransHall_BeforePrint);
            // 
            // xrcSumAmountGuestHall
            // 
            this.xrcSumAmountGuestHall.Dpi = 254F;
            this.xrcSumAmountGuestHall.Name = "xrcSumAmountGuestHall";
            this.xrcSumAmountGuestHall.StylePriority.UseTextAlignment = false;
            this.xrcSumAmountGuestHall.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumAmountGuestHall.Weight = 0.32727273837002824D;
            this.xrcSumAmountGuestHall.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcSumAmountGuestHall_BeforePrint);
            // 
            // xrTableCell22
            // 
            this.xrTableCell22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.article_amount")});
            this.xrTableCell22.Dpi = 254F;
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:N}";
            xrSummary10.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell22.Summary = xrSummary10;
            this.xrTableCell22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell22.Weight = 0.3054545343572443D;
            // 
            // xrTableCell23
            // 
            this.xrTableCell23.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.tip_amount")});
            this.xrTableCell23.Dpi = 254F;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:N}";
            xrSummary11.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell23.Summary = xrSummary11;
            this.xrTableCell23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell23.Weight = 0.305454551003196D;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.total_amount")});
            this.xrTableCell24.Dpi = 254F;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0:N}";
            xrSummary12.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell24.Summary = xrSummary12;
            this.xrTableCell24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell24.Weight = 0.3109091186523438D;
            // 
            // xrlSumTotalAmountHall
            // 
            this.xrlSumTotalAmountHall.CanGrow = false;
            this.xrlSumTotalAmountHall.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.total_amount")});
            this.xrlSumTotalAmountHall.Dpi = 254F;
            this.xrlSumTotalAmountHall.LocationFloat = new DevExpress.Utils.PointFloat(2794F, 0F);
            this.xrlSumTotalAmountHall.Name = "xrlSumTotalAmountHall";
            this.xrlSumTotalAmountHall.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSumTotalAmountHall.SizeF = new System.Drawing.SizeF(42F, 37F);
            xrSummary13.FormatString = "{0:#.00}";
            xrSummary13.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrlSumTotalAmountHall.Summary = xrSummary13;
            this.xrlSumTotalAmountHall.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrlSumTotalAmountHall.Visible = false;
            this.xrlSumTotalAmountHall.WordWrap = false;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtGrandTotal,
            this.xrlSumTotalAmountTotal});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 100F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.ReportFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtGrandTotal
            // 
            this.xrtGrandTotal.Dpi = 254F;
            this.xrtGrandTotal.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold);
            this.xrtGrandTotal.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtGrandTotal.Name = "xrtGrandTotal";
            this.xrtGrandTotal.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrtGrandTotal.SizeF = new System.Drawing.SizeF(2750F, 70F);
            this.xrtGrandTotal.StyleName = "Footer1Style";
            this.xrtGrandTotal.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrcSumTransTotal,
            this.xrcSumGuestTotal,
            this.xrcSumGuestTransTotal,
            this.xrcSumAmountGuestTotal,
            this.xrTableCell36,
            this.xrTableCell37,
            this.xrTableCell38});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Text = "Total";
            this.xrTableCell1.Weight = 0.3272727161754261D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.avg_occupancy")});
            this.xrTableCell2.Dpi = 254F;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:#}";
            xrSummary14.Func = DevExpress.XtraReports.UI.SummaryFunc.Avg;
            xrSummary14.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrTableCell2.Summary = xrSummary14;
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell2.Weight = 0.43636362526633526D;
            // 
            // xrcSumTransTotal
            // 
            this.xrcSumTransTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.quantity")});
            this.xrcSumTransTotal.Dpi = 254F;
            this.xrcSumTransTotal.Name = "xrcSumTransTotal";
            this.xrcSumTransTotal.StylePriority.UseTextAlignment = false;
            xrSummary15.FormatString = "{0:#}";
            xrSummary15.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrcSumTransTotal.Summary = xrSummary15;
            this.xrcSumTransTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumTransTotal.Weight = 0.3272727161754261D;
            // 
            // xrcSumGuestTotal
            // 
            this.xrcSumGuestTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.guests")});
            this.xrcSumGuestTotal.Dpi = 254F;
            this.xrcSumGuestTotal.Name = "xrcSumGuestTotal";
            this.xrcSumGuestTotal.StylePriority.UseTextAlignment = false;
            xrSummary16.FormatString = "{0:#}";
            xrSummary16.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrcSumGuestTotal.Summary = xrSummary16;
            this.xrcSumGuestTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumGuestTotal.Weight = 0.3327272616299717D;
            // 
            // xrcSumGuestTransTotal
            // 
            this.xrcSumGuestTransTotal.Dpi = 254F;
            this.xrcSumGuestTransTotal.Name = "xrcSumGuestTransTotal";
            this.xrcSumGuestTransTotal.StylePriority.UseTextAlignment = false;
            this.xrcSumGuestTransTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumGuestTransTotal.Weight = 0.32727273837002846D;
            this.xrcSumGuestTransTotal.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcSumGuestTransTotal_BeforePrint);
            // 
            // xrcSumAmountGuestTotal
            // 
            this.xrcSumAmountGuestTotal.Dpi = 254F;
            this.xrcSumAmountGuestTotal.Name = "xrcSumAmountGuestTotal";
            this.xrcSumAmountGuestTotal.StylePriority.UseTextAlignment = false;
            this.xrcSumAmountGuestTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcSumAmountGuestTotal.Weight = 0.32727273837002824D;
            this.xrcSumAmountGuestTotal.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcSumAmountGuestTotal_BeforePrint);
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.article_amount")});
            this.xrTableCell36.Dpi = 254F;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.StylePriority.UseTextAlignment = false;
            xrSummary17.FormatString = "{0:N}";
            xrSummary17.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrTableCell36.Summary = xrSummary17;
            this.xrTableCell36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell36.Weight = 0.3054545343572443D;
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.tip_amount")});
            this.xrTableCell37.Dpi = 254F;
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.StylePriority.UseTextAlignment = false;
            xrSummary18.FormatString = "{0:N}";
            xrSummary18.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrTableCell37.Summary = xrSummary18;
            this.xrTableCell37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell37.Weight = 0.305454551003196D;
            // 
            // xrTableCell38
            // 
            this.xrTableCell38.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.total_amount")});
            this.xrTableCell38.Dpi = 254F;
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.StylePriority.UseTextAlignment = false;
            xrSummary19.FormatString = "{0:N}";
            xrSummary19.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrTableCell38.Summary = xrSummary19;
            this.xrTableCell38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell38.Weight = 0.3109091186523438D;
            // 
            // xrlSumTotalAmountTotal
            // 
            this.xrlSumTotalAmountTotal.CanGrow = false;
            this.xrlSumTotalAmountTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "tables_data.total_amount")});
            this.xrlSumTotalAmountTotal.Dpi = 254F;
            this.xrlSumTotalAmountTotal.LocationFloat = new DevExpress.Utils.PointFloat(2794F, 0F);
            this.xrlSumTotalAmountTotal.Name = "xrlSumTotalAmountTotal";
            this.xrlSumTotalAmountTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSumTotalAmountTotal.SizeF = new System.Drawing.SizeF(42F, 37F);
            xrSummary20.FormatString = "{0:#.00}";
            xrSummary20.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrlSumTotalAmountTotal.Summary = xrSummary20;
            this.xrlSumTotalAmountTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrlSumTotalAmountTotal.Visible = false;
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Dpi = 254F;
            this.topMarginBand1.HeightF = 99F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Dpi = 254F;
            this.bottomMarginBand1.HeightF = 99F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // DetailHeaderStyle
            // 
            this.DetailHeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailHeaderStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailHeaderStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailHeaderStyle.BorderWidth = 1F;
            this.DetailHeaderStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailHeaderStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailHeaderStyle.Name = "DetailHeaderStyle";
            this.DetailHeaderStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeaderStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEvenStyle
            // 
            this.DetailEvenStyle.BackColor = System.Drawing.Color.White;
            this.DetailEvenStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEvenStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEvenStyle.BorderWidth = 1F;
            this.DetailEvenStyle.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.DetailEvenStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailEvenStyle.Name = "DetailEvenStyle";
            this.DetailEvenStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEvenStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleStyle
            // 
            this.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this.TitleStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.TitleStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.TitleStyle.BorderWidth = 1F;
            this.TitleStyle.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold);
            this.TitleStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.TitleStyle.Name = "TitleStyle";
            // 
            // DetailOddStyle
            // 
            this.DetailOddStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOddStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOddStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOddStyle.BorderWidth = 1F;
            this.DetailOddStyle.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.DetailOddStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailOddStyle.Name = "DetailOddStyle";
            this.DetailOddStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOddStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooterStyle
            // 
            this.PageFooterStyle.BackColor = System.Drawing.Color.Transparent;
            this.PageFooterStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooterStyle.BorderWidth = 1F;
            this.PageFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.PageFooterStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooterStyle.Name = "PageFooterStyle";
            // 
            // ParameterValuesStyle
            // 
            this.ParameterValuesStyle.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValuesStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValuesStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValuesStyle.BorderWidth = 1F;
            this.ParameterValuesStyle.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.ParameterValuesStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterValuesStyle.Name = "ParameterValuesStyle";
            this.ParameterValuesStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBoxStyle
            // 
            this.ParameterBoxStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBoxStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBoxStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBoxStyle.BorderWidth = 2F;
            this.ParameterBoxStyle.Name = "ParameterBoxStyle";
            // 
            // ParameterLabelsStyle
            // 
            this.ParameterLabelsStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabelsStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.ParameterLabelsStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabelsStyle.Name = "ParameterLabelsStyle";
            this.ParameterLabelsStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabelsStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLineStyle
            // 
            this.SeparatorLineStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLineStyle.BorderWidth = 2F;
            this.SeparatorLineStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLineStyle.Name = "SeparatorLineStyle";
            // 
            // DetailFooterStyle
            // 
            this.DetailFooterStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooterStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailFooterStyle.BorderWidth = 1F;
            this.DetailFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooterStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailFooterStyle.Name = "DetailFooterStyle";
            this.DetailFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooterStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header1Style
            // 
            this.Header1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold);
            this.Header1Style.ForeColor = System.Drawing.Color.White;
            this.Header1Style.Name = "Header1Style";
            this.Header1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1Style
            // 
            this.Footer1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold);
            this.Footer1Style.ForeColor = System.Drawing.Color.White;
            this.Footer1Style.Name = "Footer1Style";
            this.Footer1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2Style
            // 
            this.Header2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.Header2Style.ForeColor = System.Drawing.Color.White;
            this.Header2Style.Name = "Header2Style";
            this.Header2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3Style
            // 
            this.Header3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold);
            this.Header3Style.ForeColor = System.Drawing.Color.White;
            this.Header3Style.Name = "Header3Style";
            this.Header3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4Style
            // 
            this.Header4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold);
            this.Header4Style.ForeColor = System.Drawing.Color.Black;
            this.Header4Style.Name = "Header4Style";
            this.Header4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4Style
            // 
            this.Footer4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold);
            this.Footer4Style.Name = "Footer4Style";
            this.Footer4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3Style
            // 
            this.Footer3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold);
            this.Footer3Style.ForeColor = System.Drawing.Color.White;
            this.Footer3Style.Name = "Footer3Style";
            this.Footer3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2Style
            // 
            this.Footer2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.Footer2Style.ForeColor = System.Drawing.Color.White;
            this.Footer2Style.Name = "Footer2Style";
            this.Footer2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // tablesDataSet1
            // 
            this.tablesDataSet1.DataSetName = "TablesDataSet";
            this.tablesDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(870.0005F, 92.00004F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(472.7709F, 43F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValuesStyle";
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTimeFrame
            // 
            this.xrlTimeFrame.CanGrow = false;
            this.xrlTimeFrame.Dpi = 254F;
            this.xrlTimeFrame.LocationFloat = new DevExpress.Utils.PointFloat(870.0002F, 49F);
            this.xrlTimeFrame.Name = "xrlTimeFrame";
            this.xrlTimeFrame.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrame.SizeF = new System.Drawing.SizeF(472.7709F, 43F);
            this.xrlTimeFrame.StyleName = "ParameterValuesStyle";
            this.xrlTimeFrame.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.CanGrow = false;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(870.0002F, 5.999997F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(472.7709F, 43F);
            this.xrlDateRange.StyleName = "ParameterValuesStyle";
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlOperators
            // 
            this.xrlOperators.CanGrow = false;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(195F, 95.00002F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(472.7709F, 43F);
            this.xrlOperators.StyleName = "ParameterValuesStyle";
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTables
            // 
            this.xrlTables.CanGrow = false;
            this.xrlTables.Dpi = 254F;
            this.xrlTables.LocationFloat = new DevExpress.Utils.PointFloat(195F, 49F);
            this.xrlTables.Name = "xrlTables";
            this.xrlTables.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTables.SizeF = new System.Drawing.SizeF(472.7709F, 43F);
            this.xrlTables.StyleName = "ParameterValuesStyle";
            this.xrlTables.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlHalls
            // 
            this.xrlHalls.CanGrow = false;
            this.xrlHalls.Dpi = 254F;
            this.xrlHalls.LocationFloat = new DevExpress.Utils.PointFloat(195F, 5.999997F);
            this.xrlHalls.Name = "xrlHalls";
            this.xrlHalls.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlHalls.SizeF = new System.Drawing.SizeF(472.7709F, 43F);
            this.xrlHalls.StyleName = "ParameterValuesStyle";
            this.xrlHalls.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TablesReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooterBand,
            this.GroupHeader_Halls,
            this.GroupHeader_Table,
            this.GroupFooter_Table,
            this.GroupFooter_Hall,
            this.ReportFooter,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.DataMember = "tables_data";
            this.DataSource = this.tablesDataSet1;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(99, 99, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 2F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeaderStyle,
            this.DetailEvenStyle,
            this.TitleStyle,
            this.DetailOddStyle,
            this.PageFooterStyle,
            this.ParameterValuesStyle,
            this.ParameterBoxStyle,
            this.ParameterLabelsStyle,
            this.SeparatorLineStyle,
            this.DetailFooterStyle,
            this.Header1Style,
            this.Footer1Style,
            this.Header2Style,
            this.Header3Style,
            this.Header4Style,
            this.Footer4Style,
            this.Footer3Style,
            this.Footer2Style});
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrtDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtGrandTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablesDataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
