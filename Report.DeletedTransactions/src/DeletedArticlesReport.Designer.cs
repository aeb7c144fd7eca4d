namespace Report.DeletedTransactions {
    partial class DeletedArticlesReport {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            this.FieldCaption = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupSumRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Summary = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataFieldDetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataFieldEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataFieldOddRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataFieldEvenRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CustomerHeaderBottom = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupSum = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataFieldDetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SummaryRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CompanySum = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FieldCaptionRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataFieldOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CustomerHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CompanySumRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportVariables = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrtDetails = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtcDetailsCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrtDetailsHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtcDetailsHeaderCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcDetailsHeaderCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrFooter = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtcFooterCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtcFooterCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this.xrtDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtDetailsHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // FieldCaption
            // 
            this.FieldCaption.BackColor = System.Drawing.Color.LightCyan;
            this.FieldCaption.BorderColor = System.Drawing.Color.Black;
            this.FieldCaption.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.FieldCaption.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.FieldCaption.BorderWidth = 1F;
            this.FieldCaption.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.FieldCaption.ForeColor = System.Drawing.Color.Black;
            this.FieldCaption.Name = "FieldCaption";
            // 
            // GroupSumRightSide
            // 
            this.GroupSumRightSide.BackColor = System.Drawing.Color.LavenderBlush;
            this.GroupSumRightSide.BorderColor = System.Drawing.Color.Black;
            this.GroupSumRightSide.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.GroupSumRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.GroupSumRightSide.BorderWidth = 1F;
            this.GroupSumRightSide.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.GroupSumRightSide.ForeColor = System.Drawing.Color.Black;
            this.GroupSumRightSide.Name = "GroupSumRightSide";
            // 
            // Summary
            // 
            this.Summary.BackColor = System.Drawing.Color.LemonChiffon;
            this.Summary.BorderColor = System.Drawing.Color.Black;
            this.Summary.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.Summary.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.Summary.BorderWidth = 1F;
            this.Summary.Font = new System.Drawing.Font("Verdana", 7.25F, System.Drawing.FontStyle.Bold);
            this.Summary.ForeColor = System.Drawing.Color.Black;
            this.Summary.Name = "Summary";
            // 
            // DataFieldDetailOdd
            // 
            this.DataFieldDetailOdd.BackColor = System.Drawing.Color.PapayaWhip;
            this.DataFieldDetailOdd.BorderColor = System.Drawing.Color.Black;
            this.DataFieldDetailOdd.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.DataFieldDetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.DataFieldDetailOdd.BorderWidth = 1F;
            this.DataFieldDetailOdd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
            this.DataFieldDetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DataFieldDetailOdd.Name = "DataFieldDetailOdd";
            // 
            // DataFieldEven
            // 
            this.DataFieldEven.BackColor = System.Drawing.Color.Transparent;
            this.DataFieldEven.BorderColor = System.Drawing.Color.Black;
            this.DataFieldEven.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.DataFieldEven.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.DataFieldEven.BorderWidth = 1F;
            this.DataFieldEven.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.DataFieldEven.ForeColor = System.Drawing.Color.Black;
            this.DataFieldEven.Name = "DataFieldEven";
            // 
            // DataFieldOddRightSide
            // 
            this.DataFieldOddRightSide.BackColor = System.Drawing.Color.PapayaWhip;
            this.DataFieldOddRightSide.BorderColor = System.Drawing.Color.Black;
            this.DataFieldOddRightSide.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.DataFieldOddRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            this.DataFieldOddRightSide.BorderWidth = 1F;
            this.DataFieldOddRightSide.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.DataFieldOddRightSide.ForeColor = System.Drawing.Color.Black;
            this.DataFieldOddRightSide.Name = "DataFieldOddRightSide";
            // 
            // DataFieldEvenRightSide
            // 
            this.DataFieldEvenRightSide.BackColor = System.Drawing.Color.Transparent;
            this.DataFieldEvenRightSide.BorderColor = System.Drawing.Color.Black;
            this.DataFieldEvenRightSide.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.DataFieldEvenRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            this.DataFieldEvenRightSide.BorderWidth = 1F;
            this.DataFieldEvenRightSide.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.DataFieldEvenRightSide.ForeColor = System.Drawing.Color.Black;
            this.DataFieldEvenRightSide.Name = "DataFieldEvenRightSide";
            // 
            // ReportTitle
            // 
            this.ReportTitle.BackColor = System.Drawing.Color.Transparent;
            this.ReportTitle.BorderColor = System.Drawing.Color.Black;
            this.ReportTitle.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.ReportTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ReportTitle.BorderWidth = 1F;
            this.ReportTitle.Font = new System.Drawing.Font("Verdana", 26.25F, System.Drawing.FontStyle.Bold);
            this.ReportTitle.ForeColor = System.Drawing.Color.Navy;
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CustomerHeaderBottom
            // 
            this.CustomerHeaderBottom.BackColor = System.Drawing.Color.LavenderBlush;
            this.CustomerHeaderBottom.BorderColor = System.Drawing.Color.Black;
            this.CustomerHeaderBottom.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.CustomerHeaderBottom.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.CustomerHeaderBottom.BorderWidth = 1F;
            this.CustomerHeaderBottom.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.CustomerHeaderBottom.ForeColor = System.Drawing.Color.Black;
            this.CustomerHeaderBottom.Name = "CustomerHeaderBottom";
            // 
            // GroupSum
            // 
            this.GroupSum.BackColor = System.Drawing.Color.LavenderBlush;
            this.GroupSum.BorderColor = System.Drawing.Color.Black;
            this.GroupSum.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.GroupSum.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.GroupSum.BorderWidth = 1F;
            this.GroupSum.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.GroupSum.ForeColor = System.Drawing.Color.Black;
            this.GroupSum.Name = "GroupSum";
            // 
            // GroupHeader
            // 
            this.GroupHeader.BackColor = System.Drawing.Color.Khaki;
            this.GroupHeader.BorderColor = System.Drawing.Color.Black;
            this.GroupHeader.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.GroupHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.GroupHeader.BorderWidth = 1F;
            this.GroupHeader.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.GroupHeader.ForeColor = System.Drawing.Color.Black;
            this.GroupHeader.Name = "GroupHeader";
            // 
            // DataFieldDetailEven
            // 
            this.DataFieldDetailEven.BackColor = System.Drawing.Color.Transparent;
            this.DataFieldDetailEven.BorderColor = System.Drawing.Color.Black;
            this.DataFieldDetailEven.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.DataFieldDetailEven.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.DataFieldDetailEven.BorderWidth = 1F;
            this.DataFieldDetailEven.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
            this.DataFieldDetailEven.ForeColor = System.Drawing.Color.Black;
            this.DataFieldDetailEven.Name = "DataFieldDetailEven";
            // 
            // SummaryRightSide
            // 
            this.SummaryRightSide.BackColor = System.Drawing.Color.LemonChiffon;
            this.SummaryRightSide.BorderColor = System.Drawing.Color.Black;
            this.SummaryRightSide.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.SummaryRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.SummaryRightSide.BorderWidth = 1F;
            this.SummaryRightSide.Font = new System.Drawing.Font("Verdana", 7.25F, System.Drawing.FontStyle.Bold);
            this.SummaryRightSide.ForeColor = System.Drawing.Color.Black;
            this.SummaryRightSide.Name = "SummaryRightSide";
            // 
            // CompanySum
            // 
            this.CompanySum.BackColor = System.Drawing.Color.Beige;
            this.CompanySum.BorderColor = System.Drawing.Color.Black;
            this.CompanySum.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.CompanySum.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.CompanySum.BorderWidth = 1F;
            this.CompanySum.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.CompanySum.ForeColor = System.Drawing.Color.Black;
            this.CompanySum.Name = "CompanySum";
            // 
            // FieldCaptionRightSide
            // 
            this.FieldCaptionRightSide.BackColor = System.Drawing.Color.LightCyan;
            this.FieldCaptionRightSide.BorderColor = System.Drawing.Color.Black;
            this.FieldCaptionRightSide.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.FieldCaptionRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            this.FieldCaptionRightSide.BorderWidth = 1F;
            this.FieldCaptionRightSide.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.FieldCaptionRightSide.ForeColor = System.Drawing.Color.Black;
            this.FieldCaptionRightSide.Name = "FieldCaptionRightSide";
            // 
            // DataFieldOdd
            // 
            this.DataFieldOdd.BackColor = System.Drawing.Color.PapayaWhip;
            this.DataFieldOdd.BorderColor = System.Drawing.Color.Black;
            this.DataFieldOdd.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.DataFieldOdd.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.DataFieldOdd.BorderWidth = 1F;
            this.DataFieldOdd.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.DataFieldOdd.ForeColor = System.Drawing.Color.Black;
            this.DataFieldOdd.Name = "DataFieldOdd";
            // 
            // CustomerHeader
            // 
            this.CustomerHeader.BackColor = System.Drawing.Color.LavenderBlush;
            this.CustomerHeader.BorderColor = System.Drawing.Color.Black;
            this.CustomerHeader.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.CustomerHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.CustomerHeader.BorderWidth = 1F;
            this.CustomerHeader.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.CustomerHeader.ForeColor = System.Drawing.Color.Black;
            this.CustomerHeader.Name = "CustomerHeader";
            // 
            // PageFooter
            // 
            this.PageFooter.BackColor = System.Drawing.Color.Transparent;
            this.PageFooter.BorderColor = System.Drawing.Color.Black;
            this.PageFooter.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.PageFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooter.BorderWidth = 1F;
            this.PageFooter.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Italic);
            this.PageFooter.ForeColor = System.Drawing.Color.Navy;
            this.PageFooter.Name = "PageFooter";
            // 
            // CompanySumRightSide
            // 
            this.CompanySumRightSide.BackColor = System.Drawing.Color.Beige;
            this.CompanySumRightSide.BorderColor = System.Drawing.Color.Black;
            this.CompanySumRightSide.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.CompanySumRightSide.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.CompanySumRightSide.BorderWidth = 1F;
            this.CompanySumRightSide.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.CompanySumRightSide.ForeColor = System.Drawing.Color.Black;
            this.CompanySumRightSide.Name = "CompanySumRightSide";
            // 
            // ReportVariables
            // 
            this.ReportVariables.BackColor = System.Drawing.Color.Transparent;
            this.ReportVariables.BorderColor = System.Drawing.Color.Black;
            this.ReportVariables.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.ReportVariables.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ReportVariables.BorderWidth = 1F;
            this.ReportVariables.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.ReportVariables.ForeColor = System.Drawing.Color.Navy;
            this.ReportVariables.Name = "ReportVariables";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtDetails});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 50F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtDetails
            // 
            this.xrtDetails.BackColor = System.Drawing.Color.White;
            this.xrtDetails.Dpi = 254F;
            this.xrtDetails.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.xrtDetails.KeepTogether = true;
            this.xrtDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtDetails.Name = "xrtDetails";
            this.xrtDetails.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow9});
            this.xrtDetails.SizeF = new System.Drawing.SizeF(2770F, 50F);
            this.xrtDetails.StylePriority.UseBackColor = false;
            this.xrtDetails.StylePriority.UseBorders = false;
            this.xrtDetails.StylePriority.UseFont = false;
            this.xrtDetails.StylePriority.UseTextAlignment = false;
            this.xrtDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcDetailsCell1,
            this.xrtcDetailsCell2,
            this.xrtcDetailsCell3,
            this.xrtcDetailsCell4,
            this.xrtcDetailsCell5,
            this.xrtcDetailsCell6,
            this.xrtcDetailsCell7,
            this.xrtcDetailsCell9,
            this.xrtcDetailsCell10,
            this.xrtcDetailsCell11,
            this.xrtcDetailsCell12,
            this.xrtcDetailsCell13});
            this.xrTableRow9.Dpi = 254F;
            this.xrTableRow9.Name = "xrTableRow9";
            this.xrTableRow9.Weight = 1D;
            // 
            // xrtcDetailsCell1
            // 
            this.xrtcDetailsCell1.CanGrow = false;
            this.xrtcDetailsCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.TRANSACTION_DATE")});
            this.xrtcDetailsCell1.Dpi = 254F;
            this.xrtcDetailsCell1.Name = "xrtcDetailsCell1";
            this.xrtcDetailsCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell1.StylePriority.UsePadding = false;
            this.xrtcDetailsCell1.Weight = 1.0846412489156861D;
            this.xrtcDetailsCell1.WordWrap = false;
            // 
            // xrtcDetailsCell2
            // 
            this.xrtcDetailsCell2.CanGrow = false;
            this.xrtcDetailsCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.TRANS_NUM")});
            this.xrtcDetailsCell2.Dpi = 254F;
            this.xrtcDetailsCell2.Name = "xrtcDetailsCell2";
            this.xrtcDetailsCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell2.StylePriority.UsePadding = false;
            this.xrtcDetailsCell2.Weight = 0.44972929859559592D;
            this.xrtcDetailsCell2.WordWrap = false;
            // 
            // xrtcDetailsCell3
            // 
            this.xrtcDetailsCell3.CanGrow = false;
            this.xrtcDetailsCell3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.SHOP_CODE")});
            this.xrtcDetailsCell3.Dpi = 254F;
            this.xrtcDetailsCell3.Name = "xrtcDetailsCell3";
            this.xrtcDetailsCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell3.StylePriority.UsePadding = false;
            this.xrtcDetailsCell3.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell3.Weight = 0.33575298872955595D;
            this.xrtcDetailsCell3.WordWrap = false;
            // 
            // xrtcDetailsCell4
            // 
            this.xrtcDetailsCell4.CanGrow = false;
            this.xrtcDetailsCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.SHOP_DESC")});
            this.xrtcDetailsCell4.Dpi = 254F;
            this.xrtcDetailsCell4.Name = "xrtcDetailsCell4";
            this.xrtcDetailsCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell4.StylePriority.UsePadding = false;
            this.xrtcDetailsCell4.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell4.Weight = 0.59689418100372035D;
            this.xrtcDetailsCell4.WordWrap = false;
            // 
            // xrtcDetailsCell5
            // 
            this.xrtcDetailsCell5.CanGrow = false;
            this.xrtcDetailsCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.TILL_CODE")});
            this.xrtcDetailsCell5.Dpi = 254F;
            this.xrtcDetailsCell5.Name = "xrtcDetailsCell5";
            this.xrtcDetailsCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell5.StylePriority.UsePadding = false;
            this.xrtcDetailsCell5.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell5.Weight = 0.33575298661411757D;
            this.xrtcDetailsCell5.WordWrap = false;
            // 
            // xrtcDetailsCell6
            // 
            this.xrtcDetailsCell6.CanGrow = false;
            this.xrtcDetailsCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.TILL_DESC")});
            this.xrtcDetailsCell6.Dpi = 254F;
            this.xrtcDetailsCell6.Name = "xrtcDetailsCell6";
            this.xrtcDetailsCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell6.StylePriority.UsePadding = false;
            this.xrtcDetailsCell6.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell6.Weight = 0.59689446296186132D;
            this.xrtcDetailsCell6.WordWrap = false;
            // 
            // xrtcDetailsCell7
            // 
            this.xrtcDetailsCell7.CanGrow = false;
            this.xrtcDetailsCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.OPERATOR_CODE")});
            this.xrtcDetailsCell7.Dpi = 254F;
            this.xrtcDetailsCell7.Name = "xrtcDetailsCell7";
            this.xrtcDetailsCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell7.StylePriority.UsePadding = false;
            this.xrtcDetailsCell7.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell7.Weight = 0.33575299105088535D;
            this.xrtcDetailsCell7.WordWrap = false;
            // 
            // xrtcDetailsCell9
            // 
            this.xrtcDetailsCell9.CanGrow = false;
            this.xrtcDetailsCell9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.OPERATOR_DESC")});
            this.xrtcDetailsCell9.Dpi = 254F;
            this.xrtcDetailsCell9.Name = "xrtcDetailsCell9";
            this.xrtcDetailsCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell9.StylePriority.UsePadding = false;
            this.xrtcDetailsCell9.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell9.Weight = 0.5968942010835494D;
            this.xrtcDetailsCell9.WordWrap = false;
            // 
            // xrtcDetailsCell10
            // 
            this.xrtcDetailsCell10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.ARTICLE_CODE")});
            this.xrtcDetailsCell10.Dpi = 254F;
            this.xrtcDetailsCell10.Name = "xrtcDetailsCell10";
            this.xrtcDetailsCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell10.StylePriority.UsePadding = false;
            this.xrtcDetailsCell10.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell10.Weight = 0.44782442407356157D;
            // 
            // xrtcDetailsCell11
            // 
            this.xrtcDetailsCell11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.ARTICLE_DESC")});
            this.xrtcDetailsCell11.Dpi = 254F;
            this.xrtcDetailsCell11.Name = "xrtcDetailsCell11";
            this.xrtcDetailsCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell11.StylePriority.UsePadding = false;
            this.xrtcDetailsCell11.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsCell11.Weight = 1.1289329453812926D;
            // 
            // xrtcDetailsCell12
            // 
            this.xrtcDetailsCell12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.QTY_WEIGHT")});
            this.xrtcDetailsCell12.Dpi = 254F;
            this.xrtcDetailsCell12.Name = "xrtcDetailsCell12";
            this.xrtcDetailsCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell12.StylePriority.UsePadding = false;
            this.xrtcDetailsCell12.Weight = 0.44004993863645378D;
            // 
            // xrtcDetailsCell13
            // 
            this.xrtcDetailsCell13.CanGrow = false;
            this.xrtcDetailsCell13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.PRICE")});
            this.xrtcDetailsCell13.Dpi = 254F;
            this.xrtcDetailsCell13.Name = "xrtcDetailsCell13";
            this.xrtcDetailsCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsCell13.StylePriority.UsePadding = false;
            this.xrtcDetailsCell13.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcDetailsCell13.TextFormatString = "{0:N}";
            this.xrtcDetailsCell13.Weight = 0.97882244829740956D;
            this.xrtcDetailsCell13.WordWrap = false;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtDetailsHeader,
            this.xrtHeader});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
            this.GroupHeader1.HeightF = 132.6875F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtDetailsHeader
            // 
            this.xrtDetailsHeader.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrtDetailsHeader.Dpi = 254F;
            this.xrtDetailsHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrtDetailsHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 84F);
            this.xrtDetailsHeader.Name = "xrtDetailsHeader";
            this.xrtDetailsHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
            this.xrtDetailsHeader.SizeF = new System.Drawing.SizeF(2770F, 47.58F);
            this.xrtDetailsHeader.StylePriority.UseBorders = false;
            this.xrtDetailsHeader.StylePriority.UseFont = false;
            this.xrtDetailsHeader.StylePriority.UseTextAlignment = false;
            this.xrtDetailsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcDetailsHeaderCell1,
            this.xrtcDetailsHeaderCell2,
            this.xrtcDetailsHeaderCell3,
            this.xrtcDetailsHeaderCell4,
            this.xrtcDetailsHeaderCell5,
            this.xrtcDetailsHeaderCell6,
            this.xrtcDetailsHeaderCell7,
            this.xrtcDetailsHeaderCell8});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            // 
            // xrtcDetailsHeaderCell1
            // 
            this.xrtcDetailsHeaderCell1.CanGrow = false;
            this.xrtcDetailsHeaderCell1.Dpi = 254F;
            this.xrtcDetailsHeaderCell1.Multiline = true;
            this.xrtcDetailsHeaderCell1.Name = "xrtcDetailsHeaderCell1";
            this.xrtcDetailsHeaderCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell1.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell1.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell1.Text = "Trans.date";
            this.xrtcDetailsHeaderCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell1.Weight = 0.57365462714369953D;
            // 
            // xrtcDetailsHeaderCell2
            // 
            this.xrtcDetailsHeaderCell2.CanGrow = false;
            this.xrtcDetailsHeaderCell2.Dpi = 254F;
            this.xrtcDetailsHeaderCell2.Multiline = true;
            this.xrtcDetailsHeaderCell2.Name = "xrtcDetailsHeaderCell2";
            this.xrtcDetailsHeaderCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell2.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell2.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell2.Text = "Trans. Num";
            this.xrtcDetailsHeaderCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell2.Weight = 0.23785680624066916D;
            // 
            // xrtcDetailsHeaderCell3
            // 
            this.xrtcDetailsHeaderCell3.CanGrow = false;
            this.xrtcDetailsHeaderCell3.Dpi = 254F;
            this.xrtcDetailsHeaderCell3.Multiline = true;
            this.xrtcDetailsHeaderCell3.Name = "xrtcDetailsHeaderCell3";
            this.xrtcDetailsHeaderCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell3.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell3.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell3.Text = "Shop";
            this.xrtcDetailsHeaderCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell3.Weight = 0.49326666751613638D;
            // 
            // xrtcDetailsHeaderCell4
            // 
            this.xrtcDetailsHeaderCell4.CanGrow = false;
            this.xrtcDetailsHeaderCell4.Dpi = 254F;
            this.xrtcDetailsHeaderCell4.Multiline = true;
            this.xrtcDetailsHeaderCell4.Name = "xrtcDetailsHeaderCell4";
            this.xrtcDetailsHeaderCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell4.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell4.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell4.Text = "Till";
            this.xrtcDetailsHeaderCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell4.Weight = 0.49326669400773243D;
            // 
            // xrtcDetailsHeaderCell5
            // 
            this.xrtcDetailsHeaderCell5.CanGrow = false;
            this.xrtcDetailsHeaderCell5.Dpi = 254F;
            this.xrtcDetailsHeaderCell5.Multiline = true;
            this.xrtcDetailsHeaderCell5.Name = "xrtcDetailsHeaderCell5";
            this.xrtcDetailsHeaderCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell5.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell5.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell5.Text = "Deleted by operator";
            this.xrtcDetailsHeaderCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell5.Weight = 0.49326668036952975D;
            // 
            // xrtcDetailsHeaderCell6
            // 
            this.xrtcDetailsHeaderCell6.Dpi = 254F;
            this.xrtcDetailsHeaderCell6.Multiline = true;
            this.xrtcDetailsHeaderCell6.Name = "xrtcDetailsHeaderCell6";
            this.xrtcDetailsHeaderCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell6.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell6.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell6.Text = "Article";
            this.xrtcDetailsHeaderCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell6.Weight = 0.83150670150568206D;
            // 
            // xrtcDetailsHeaderCell7
            // 
            this.xrtcDetailsHeaderCell7.Dpi = 254F;
            this.xrtcDetailsHeaderCell7.Multiline = true;
            this.xrtcDetailsHeaderCell7.Name = "xrtcDetailsHeaderCell7";
            this.xrtcDetailsHeaderCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell7.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell7.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell7.Text = "Quantity";
            this.xrtcDetailsHeaderCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcDetailsHeaderCell7.Weight = 0.23273751203034235D;
            // 
            // xrtcDetailsHeaderCell8
            // 
            this.xrtcDetailsHeaderCell8.Dpi = 254F;
            this.xrtcDetailsHeaderCell8.Multiline = true;
            this.xrtcDetailsHeaderCell8.Name = "xrtcDetailsHeaderCell8";
            this.xrtcDetailsHeaderCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcDetailsHeaderCell8.StylePriority.UsePadding = false;
            this.xrtcDetailsHeaderCell8.StylePriority.UseTextAlignment = false;
            this.xrtcDetailsHeaderCell8.Text = "Price";
            this.xrtcDetailsHeaderCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcDetailsHeaderCell8.Weight = 0.52011106593204741D;
            // 
            // xrtHeader
            // 
            this.xrtHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.xrtHeader.Dpi = 254F;
            this.xrtHeader.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.xrtHeader.ForeColor = System.Drawing.Color.White;
            this.xrtHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtHeader.Name = "xrtHeader";
            this.xrtHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrtHeader.SizeF = new System.Drawing.SizeF(2770F, 84F);
            this.xrtHeader.StylePriority.UseBackColor = false;
            this.xrtHeader.StylePriority.UseFont = false;
            this.xrtHeader.StylePriority.UseForeColor = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Multiline = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "Deleted articles";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell1.Weight = 1D;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrFooter});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 55.45826F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupFooter1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrFooter
            // 
            this.xrFooter.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrFooter.Dpi = 254F;
            this.xrFooter.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrFooter.Name = "xrFooter";
            this.xrFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrFooter.SizeF = new System.Drawing.SizeF(2770F, 50F);
            this.xrFooter.StylePriority.UseBorders = false;
            this.xrFooter.StylePriority.UseFont = false;
            this.xrFooter.StylePriority.UseTextAlignment = false;
            this.xrFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcFooterCell1,
            this.xrtcFooterCell2});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrtcFooterCell1
            // 
            this.xrtcFooterCell1.CanGrow = false;
            this.xrtcFooterCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.TRANSACTION_DATE")});
            this.xrtcFooterCell1.Dpi = 254F;
            this.xrtcFooterCell1.Name = "xrtcFooterCell1";
            this.xrtcFooterCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcFooterCell1.StylePriority.UsePadding = false;
            xrSummary1.Func = DevExpress.XtraReports.UI.SummaryFunc.Count;
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcFooterCell1.Summary = xrSummary1;
            this.xrtcFooterCell1.TextFormatString = "Count: {0}";
            this.xrtcFooterCell1.Weight = 1.7128695414085429D;
            // 
            // xrtcFooterCell2
            // 
            this.xrtcFooterCell2.CanGrow = false;
            this.xrtcFooterCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DeletedArticles.PRICE")});
            this.xrtcFooterCell2.Dpi = 254F;
            this.xrtcFooterCell2.Name = "xrtcFooterCell2";
            this.xrtcFooterCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcFooterCell2.StylePriority.UsePadding = false;
            this.xrtcFooterCell2.StylePriority.UseTextAlignment = false;
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcFooterCell2.Summary = xrSummary2;
            this.xrtcFooterCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcFooterCell2.TextFormatString = "{0:N}";
            this.xrtcFooterCell2.Weight = 0.21410849543512833D;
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
            // DeletedArticlesReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.GroupHeader1,
            this.GroupFooter1,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.Dpi = 254F;
            this.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(99, 99, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.FieldCaption,
            this.GroupSumRightSide,
            this.Summary,
            this.DataFieldDetailOdd,
            this.DataFieldEven,
            this.DataFieldOddRightSide,
            this.DataFieldEvenRightSide,
            this.ReportTitle,
            this.CustomerHeaderBottom,
            this.GroupSum,
            this.GroupHeader,
            this.DataFieldDetailEven,
            this.SummaryRightSide,
            this.CompanySum,
            this.FieldCaptionRightSide,
            this.DataFieldOdd,
            this.CustomerHeader,
            this.PageFooter,
            this.CompanySumRightSide,
            this.ReportVariables});
            this.Version = "18.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrtDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtDetailsHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRControlStyle FieldCaption;
        private DevExpress.XtraReports.UI.XRControlStyle GroupSumRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle Summary;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldDetailOdd;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldEven;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldOddRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldEvenRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        private DevExpress.XtraReports.UI.XRControlStyle CustomerHeaderBottom;
        private DevExpress.XtraReports.UI.XRControlStyle GroupSum;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldDetailEven;
        private DevExpress.XtraReports.UI.XRControlStyle SummaryRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle CompanySum;
        private DevExpress.XtraReports.UI.XRControlStyle FieldCaptionRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldOdd;
        private DevExpress.XtraReports.UI.XRControlStyle CustomerHeader;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooter;
        private DevExpress.XtraReports.UI.XRControlStyle CompanySumRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle ReportVariables;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRTable xrtHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTable xrtDetailsHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsHeaderCell8;
        private DevExpress.XtraReports.UI.XRTable xrtDetails;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrtcDetailsCell13;
        private DevExpress.XtraReports.UI.XRTable xrFooter;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrtcFooterCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrtcFooterCell2;
    }
}
