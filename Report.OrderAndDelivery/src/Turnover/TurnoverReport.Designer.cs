namespace Report.OrderAndDelivery.Turnover
{
    partial class TurnoverReport 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableD = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableDRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrDShop = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDTill = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDOperator = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDGross = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDDiscount = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDPunching = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDCreditCard = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDCard = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDOther = new DevExpress.XtraReports.UI.XRTableCell();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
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
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlServiceTypes = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPayments = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateTime = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine4 = new DevExpress.XtraReports.UI.XRLine();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableH = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableHRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrHShop = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHTill = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHOperator = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHGross = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHDiscount = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHCash = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHCreditCard = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHCard = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrHOther = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrFShop = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFTill = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFOperator = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFGross = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFDiscount = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFCash = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFCreditCard = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFCard = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrFOther = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.dataSet11 = new Report.OrderAndDelivery.Turnover.DataSet1();
            this.dataSet12 = new Report.OrderAndDelivery.Turnover.DataSet1();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2,
            this.xrTableD});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 50F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrTable2
            // 
            this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable2.Dpi = 254F;
            this.xrTable2.EvenStyleName = "DetailEvenStyle";
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 45F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.OddStyleName = "DetailOddStyle";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new System.Drawing.SizeF(2758.25F, 5F);
            this.xrTable2.StyleName = "DetailEvenStyle";
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.articles")});
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Multiline = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrTableCell1.Weight = 1D;
            // 
            // xrTableD
            // 
            this.xrTableD.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableD.Dpi = 254F;
            this.xrTableD.EvenStyleName = "DetailEvenStyle";
            this.xrTableD.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTableD.Name = "xrTableD";
            this.xrTableD.OddStyleName = "DetailOddStyle";
            this.xrTableD.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableDRow});
            this.xrTableD.SizeF = new System.Drawing.SizeF(2758.25F, 45F);
            this.xrTableD.StyleName = "DetailEvenStyle";
            this.xrTableD.StylePriority.UseBorders = false;
            this.xrTableD.StylePriority.UseTextAlignment = false;
            // 
            // xrTableDRow
            // 
            this.xrTableDRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrDShop,
            this.xrDTill,
            this.xrDOperator,
            this.xrDGross,
            this.xrDDiscount,
            this.xrDPunching,
            this.xrDCreditCard,
            this.xrDCard,
            this.xrDOther});
            this.xrTableDRow.Dpi = 254F;
            this.xrTableDRow.Name = "xrTableDRow";
            this.xrTableDRow.Weight = 1D;
            // 
            // xrDShop
            // 
            this.xrDShop.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.shop")});
            this.xrDShop.Dpi = 254F;
            this.xrDShop.Name = "xrDShop";
            this.xrDShop.Weight = 2D;
            // 
            // xrDTill
            // 
            this.xrDTill.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.till")});
            this.xrDTill.Dpi = 254F;
            this.xrDTill.Name = "xrDTill";
            this.xrDTill.Weight = 2D;
            // 
            // xrDOperator
            // 
            this.xrDOperator.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.operator")});
            this.xrDOperator.Dpi = 254F;
            this.xrDOperator.Name = "xrDOperator";
            this.xrDOperator.Weight = 2D;
            // 
            // xrDGross
            // 
            this.xrDGross.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.gross", "{0:N}")});
            this.xrDGross.Dpi = 254F;
            this.xrDGross.Name = "xrDGross";
            this.xrDGross.StylePriority.UseTextAlignment = false;
            this.xrDGross.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDGross.Weight = 1D;
            // 
            // xrDDiscount
            // 
            this.xrDDiscount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.discount", "{0:N}")});
            this.xrDDiscount.Dpi = 254F;
            this.xrDDiscount.Name = "xrDDiscount";
            this.xrDDiscount.StylePriority.UseTextAlignment = false;
            this.xrDDiscount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDDiscount.Weight = 1D;
            // 
            // xrDPunching
            // 
            this.xrDPunching.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.cash", "{0:N}")});
            this.xrDPunching.Dpi = 254F;
            this.xrDPunching.Name = "xrDPunching";
            this.xrDPunching.StylePriority.UseTextAlignment = false;
            this.xrDPunching.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDPunching.Weight = 1D;
            // 
            // xrDCreditCard
            // 
            this.xrDCreditCard.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.credit_card", "{0:N}")});
            this.xrDCreditCard.Dpi = 254F;
            this.xrDCreditCard.Name = "xrDCreditCard";
            this.xrDCreditCard.StylePriority.UseTextAlignment = false;
            this.xrDCreditCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDCreditCard.Weight = 1D;
            // 
            // xrDCard
            // 
            this.xrDCard.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.card", "{0:N}")});
            this.xrDCard.Dpi = 254F;
            this.xrDCard.Name = "xrDCard";
            this.xrDCard.StylePriority.UseTextAlignment = false;
            this.xrDCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDCard.Weight = 1D;
            // 
            // xrDOther
            // 
            this.xrDOther.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.other", "{0:N}")});
            this.xrDOther.Dpi = 254F;
            this.xrDOther.Name = "xrDOther";
            this.xrDOther.StylePriority.UseTextAlignment = false;
            this.xrDOther.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDOther.Weight = 1D;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 99F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 99F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // dataSet11
            // 
            this.dataSet11.DataSetName = "DataSet1";
            this.dataSet11.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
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
            // ReportHeader
            // 
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 0F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrpVariables,
            this.xrLine4,
            this.xpbLogo,
            this.xrlTitle});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 200.6667F;
            this.PageHeader.Name = "PageHeader";
            // 
            // xrpVariables
            // 
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlOperators,
            this.xrlServiceTypes,
            this.xrlTills,
            this.xrlPayments,
            this.xrlDateTime,
            this.xrlShops});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(1004.25F, 25.00009F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1500F, 133.6666F);
            this.xrpVariables.StyleName = "ParameterBoxStyle";
            // 
            // xrlOperators
            // 
            this.xrlOperators.CanGrow = false;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(0F, 84F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(750F, 42F);
            this.xrlOperators.StyleName = "ParameterLabelsStyle";
            this.xrlOperators.Text = "Operators";
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrlOperators.WordWrap = false;
            // 
            // xrlServiceTypes
            // 
            this.xrlServiceTypes.CanGrow = false;
            this.xrlServiceTypes.Dpi = 254F;
            this.xrlServiceTypes.LocationFloat = new DevExpress.Utils.PointFloat(750F, 84F);
            this.xrlServiceTypes.Name = "xrlServiceTypes";
            this.xrlServiceTypes.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlServiceTypes.SizeF = new System.Drawing.SizeF(750F, 42F);
            this.xrlServiceTypes.StyleName = "ParameterLabelsStyle";
            this.xrlServiceTypes.Text = "ServiceTypes";
            this.xrlServiceTypes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrlServiceTypes.WordWrap = false;
            // 
            // xrlTills
            // 
            this.xrlTills.CanGrow = false;
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(0F, 42F);
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(750F, 42F);
            this.xrlTills.StyleName = "ParameterLabelsStyle";
            this.xrlTills.Text = "Tills";
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrlTills.WordWrap = false;
            // 
            // xrlPayments
            // 
            this.xrlPayments.CanGrow = false;
            this.xrlPayments.Dpi = 254F;
            this.xrlPayments.LocationFloat = new DevExpress.Utils.PointFloat(750F, 42F);
            this.xrlPayments.Name = "xrlPayments";
            this.xrlPayments.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPayments.SizeF = new System.Drawing.SizeF(750F, 42F);
            this.xrlPayments.StyleName = "ParameterLabelsStyle";
            this.xrlPayments.Text = "Payments";
            this.xrlPayments.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrlPayments.WordWrap = false;
            // 
            // xrlDateTime
            // 
            this.xrlDateTime.CanGrow = false;
            this.xrlDateTime.Dpi = 254F;
            this.xrlDateTime.LocationFloat = new DevExpress.Utils.PointFloat(750F, 0F);
            this.xrlDateTime.Name = "xrlDateTime";
            this.xrlDateTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateTime.SizeF = new System.Drawing.SizeF(750F, 42F);
            this.xrlDateTime.StyleName = "ParameterLabelsStyle";
            this.xrlDateTime.Text = "DateTime";
            this.xrlDateTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrlDateTime.WordWrap = false;
            // 
            // xrlShops
            // 
            this.xrlShops.CanGrow = false;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(750F, 42F);
            this.xrlShops.StyleName = "ParameterLabelsStyle";
            this.xrlShops.Text = "Shops";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrlShops.WordWrap = false;
            // 
            // xrLine4
            // 
            this.xrLine4.Dpi = 254F;
            this.xrLine4.LineWidth = 4;
            this.xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(1.999959F, 158.6667F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine4.SizeF = new System.Drawing.SizeF(2756.25F, 42F);
            this.xrLine4.StyleName = "SeparatorLineStyle";
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2504.25F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 158.6667F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0.9999995F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(981.2398F, 158.6667F);
            this.xrlTitle.StyleName = "TitleStyle";
            this.xrlTitle.Text = "Turnover Report";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo2,
            this.xrlVisibility,
            this.xrPageInfo1,
            this.xrLine1,
            this.xrlPrintedBy});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 141.0001F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.Format = "Page {0} of {1}";
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(1633F, 83.0001F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(1125.25F, 58.00002F);
            this.xrPageInfo2.StyleName = "PageFooterStyle";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(961.7291F, 25.00009F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(1796.521F, 58F);
            this.xrlVisibility.StyleName = "PageFooterStyle";
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.Format = "{0:dddd, dd MMMM yyyy HH:mm}";
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(1F, 25F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(677F, 58F);
            this.xrPageInfo1.StyleName = "PageFooterStyle";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 4;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0.9999995F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(2757.25F, 20.83333F);
            this.xrLine1.StyleName = "SeparatorLineStyle";
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(1F, 83.00002F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(825F, 58F);
            this.xrlPrintedBy.StyleName = "PageFooterStyle";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 0F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable5,
            this.xrTableH});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("group_id", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithLast;
            this.GroupHeader1.HeightF = 124F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrTable5
            // 
            this.xrTable5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable5.Dpi = 254F;
            this.xrTable5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable5.Name = "xrTable5";
            this.xrTable5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow6});
            this.xrTable5.SizeF = new System.Drawing.SizeF(2758.25F, 75.00002F);
            this.xrTable5.StyleName = "Header1Style";
            this.xrTable5.StylePriority.UseBorders = false;
            this.xrTable5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell29});
            this.xrTableRow6.Dpi = 254F;
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrTableRow6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrTableRow6.Weight = 1D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.group_desc")});
            this.xrTableCell29.Dpi = 254F;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrTableCell29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrTableCell29.Weight = 1D;
            // 
            // xrTableH
            // 
            this.xrTableH.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableH.Dpi = 254F;
            this.xrTableH.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75.00002F);
            this.xrTableH.Name = "xrTableH";
            this.xrTableH.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrTableH.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableHRow});
            this.xrTableH.SizeF = new System.Drawing.SizeF(2758.25F, 49F);
            this.xrTableH.StyleName = "DetailHeaderStyle";
            this.xrTableH.StylePriority.UseBorders = false;
            this.xrTableH.StylePriority.UseTextAlignment = false;
            this.xrTableH.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableHRow
            // 
            this.xrTableHRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrHShop,
            this.xrHTill,
            this.xrHOperator,
            this.xrHGross,
            this.xrHDiscount,
            this.xrHCash,
            this.xrHCreditCard,
            this.xrHCard,
            this.xrHOther});
            this.xrTableHRow.Dpi = 254F;
            this.xrTableHRow.Name = "xrTableHRow";
            this.xrTableHRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrTableHRow.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableHRow.Weight = 1D;
            // 
            // xrHShop
            // 
            this.xrHShop.Dpi = 254F;
            this.xrHShop.Name = "xrHShop";
            this.xrHShop.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrHShop.StylePriority.UseTextAlignment = false;
            this.xrHShop.Text = "Shop";
            this.xrHShop.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrHShop.Weight = 2D;
            // 
            // xrHTill
            // 
            this.xrHTill.Dpi = 254F;
            this.xrHTill.Name = "xrHTill";
            this.xrHTill.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrHTill.StylePriority.UseTextAlignment = false;
            this.xrHTill.Text = "Till";
            this.xrHTill.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrHTill.Weight = 2D;
            // 
            // xrHOperator
            // 
            this.xrHOperator.Dpi = 254F;
            this.xrHOperator.Name = "xrHOperator";
            this.xrHOperator.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrHOperator.StylePriority.UseTextAlignment = false;
            this.xrHOperator.Text = "Operator";
            this.xrHOperator.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrHOperator.Weight = 2D;
            // 
            // xrHGross
            // 
            this.xrHGross.Dpi = 254F;
            this.xrHGross.Name = "xrHGross";
            this.xrHGross.StylePriority.UseTextAlignment = false;
            this.xrHGross.Text = "Gross";
            this.xrHGross.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrHGross.Weight = 1D;
            // 
            // xrHDiscount
            // 
            this.xrHDiscount.Dpi = 254F;
            this.xrHDiscount.Name = "xrHDiscount";
            this.xrHDiscount.StylePriority.UseTextAlignment = false;
            this.xrHDiscount.Text = "Discount";
            this.xrHDiscount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrHDiscount.Weight = 1D;
            // 
            // xrHCash
            // 
            this.xrHCash.Dpi = 254F;
            this.xrHCash.Name = "xrHCash";
            this.xrHCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrHCash.StylePriority.UseTextAlignment = false;
            this.xrHCash.Text = "Cash";
            this.xrHCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrHCash.Weight = 1D;
            // 
            // xrHCreditCard
            // 
            this.xrHCreditCard.Dpi = 254F;
            this.xrHCreditCard.Name = "xrHCreditCard";
            this.xrHCreditCard.StylePriority.UseTextAlignment = false;
            this.xrHCreditCard.Text = "Credit card";
            this.xrHCreditCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrHCreditCard.Weight = 1D;
            // 
            // xrHCard
            // 
            this.xrHCard.Dpi = 254F;
            this.xrHCard.Name = "xrHCard";
            this.xrHCard.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrHCard.StylePriority.UseTextAlignment = false;
            this.xrHCard.Text = "Card";
            this.xrHCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrHCard.Weight = 1D;
            // 
            // xrHOther
            // 
            this.xrHOther.Dpi = 254F;
            this.xrHOther.Name = "xrHOther";
            this.xrHOther.StylePriority.UseTextAlignment = false;
            this.xrHOther.Text = "Other";
            this.xrHOther.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrHOther.Weight = 1D;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable3,
            this.xrLine2});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 54F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrTable3
            // 
            this.xrTable3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable3.Dpi = 254F;
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(1.999959F, 5F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.SizeF = new System.Drawing.SizeF(2758.25F, 49F);
            this.xrTable3.StyleName = "DetailHeaderStyle";
            this.xrTable3.StylePriority.UseBorders = false;
            this.xrTable3.StylePriority.UseTextAlignment = false;
            this.xrTable3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrFShop,
            this.xrFTill,
            this.xrFOperator,
            this.xrFGross,
            this.xrFDiscount,
            this.xrFCash,
            this.xrFCreditCard,
            this.xrFCard,
            this.xrFOther});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrTableRow3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableRow3.Weight = 1D;
            // 
            // xrFShop
            // 
            this.xrFShop.Dpi = 254F;
            this.xrFShop.Name = "xrFShop";
            this.xrFShop.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrFShop.StylePriority.UseTextAlignment = false;
            this.xrFShop.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrFShop.Weight = 2D;
            // 
            // xrFTill
            // 
            this.xrFTill.Dpi = 254F;
            this.xrFTill.Name = "xrFTill";
            this.xrFTill.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrFTill.StylePriority.UseTextAlignment = false;
            this.xrFTill.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrFTill.Weight = 2D;
            // 
            // xrFOperator
            // 
            this.xrFOperator.Dpi = 254F;
            this.xrFOperator.Name = "xrFOperator";
            this.xrFOperator.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrFOperator.StylePriority.UseTextAlignment = false;
            this.xrFOperator.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrFOperator.Weight = 2D;
            // 
            // xrFGross
            // 
            this.xrFGross.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.gross")});
            this.xrFGross.Dpi = 254F;
            this.xrFGross.Name = "xrFGross";
            this.xrFGross.StylePriority.UseTextAlignment = false;
            this.xrFGross.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            this.xrFGross.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrFGross.Weight = 1D;
            // 
            // xrFDiscount
            // 
            this.xrFDiscount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.discount")});
            this.xrFDiscount.Dpi = 254F;
            this.xrFDiscount.Name = "xrFDiscount";
            this.xrFDiscount.StylePriority.UseTextAlignment = false;
            this.xrFDiscount.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            this.xrFDiscount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrFDiscount.Weight = 1D;
            // 
            // xrFCash
            // 
            this.xrFCash.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.cash")});
            this.xrFCash.Dpi = 254F;
            this.xrFCash.Name = "xrFCash";
            this.xrFCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrFCash.StylePriority.UseTextAlignment = false;
            this.xrFCash.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            this.xrFCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrFCash.Weight = 1D;
            // 
            // xrFCreditCard
            // 
            this.xrFCreditCard.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.credit_card")});
            this.xrFCreditCard.Dpi = 254F;
            this.xrFCreditCard.Name = "xrFCreditCard";
            this.xrFCreditCard.StylePriority.UseTextAlignment = false;
            this.xrFCreditCard.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            this.xrFCreditCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrFCreditCard.Weight = 1D;
            // 
            // xrFCard
            // 
            this.xrFCard.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.card")});
            this.xrFCard.Dpi = 254F;
            this.xrFCard.Name = "xrFCard";
            this.xrFCard.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrFCard.StylePriority.UseTextAlignment = false;
            this.xrFCard.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            this.xrFCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrFCard.Weight = 1D;
            // 
            // xrFOther
            // 
            this.xrFOther.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "turnover_data.other")});
            this.xrFOther.Dpi = 254F;
            this.xrFOther.Name = "xrFOther";
            this.xrFOther.StylePriority.UseTextAlignment = false;
            this.xrFOther.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            this.xrFOther.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrFOther.Weight = 1D;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 4;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(12.7F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(2741F, 5F);
            this.xrLine2.StyleName = "SeparatorLineStyle";
            // 
            // dataSet12
            // 
            this.dataSet12.DataSetName = "DataSet1";
            this.dataSet12.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // TurnoverReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageHeader,
            this.PageFooter,
            this.ReportFooter,
            this.GroupHeader1,
            this.GroupFooter1});
            this.DataMember = "turnover_data";
            this.DataSource = this.dataSet11;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(99, 99, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 12.7F;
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
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeaderStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEvenStyle;
        private DevExpress.XtraReports.UI.XRControlStyle TitleStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOddStyle;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterValuesStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterBoxStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterLabelsStyle;
        private DevExpress.XtraReports.UI.XRControlStyle SeparatorLineStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle Header1Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer1Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header2Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header3Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header4Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer4Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer3Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer2Style;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlShops;
        private DevExpress.XtraReports.UI.XRLine xrLine4;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        private DevExpress.XtraReports.UI.XRTable xrTableD;
        private DevExpress.XtraReports.UI.XRTableRow xrTableDRow;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRTableCell xrDOperator;
        private DevExpress.XtraReports.UI.XRTableCell xrDGross;
        private DevExpress.XtraReports.UI.XRTableCell xrDDiscount;
        private DevExpress.XtraReports.UI.XRTableCell xrDPunching;
        private DevExpress.XtraReports.UI.XRTableCell xrDCreditCard;
        private DevExpress.XtraReports.UI.XRTableCell xrDCard;
        private DevExpress.XtraReports.UI.XRTableCell xrDShop;
        private DevExpress.XtraReports.UI.XRTableCell xrDTill;
        private DevExpress.XtraReports.UI.XRTable xrTableH;
        private DevExpress.XtraReports.UI.XRTableRow xrTableHRow;
        private DevExpress.XtraReports.UI.XRTableCell xrHOperator;
        private DevExpress.XtraReports.UI.XRTableCell xrHGross;
        private DevExpress.XtraReports.UI.XRTableCell xrHDiscount;
        private DevExpress.XtraReports.UI.XRTableCell xrHCash;
        private DevExpress.XtraReports.UI.XRTableCell xrHCreditCard;
        private DevExpress.XtraReports.UI.XRTableCell xrHCard;
        private DevExpress.XtraReports.UI.XRTableCell xrHOther;
        private DevExpress.XtraReports.UI.XRTableCell xrHShop;
        private DevExpress.XtraReports.UI.XRTableCell xrHTill;
        private DevExpress.XtraReports.UI.XRTableCell xrDOther;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        internal DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DataSet1 dataSet11;
        private DataSet1 dataSet12;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrFShop;
        private DevExpress.XtraReports.UI.XRTableCell xrFTill;
        private DevExpress.XtraReports.UI.XRTableCell xrFOperator;
        private DevExpress.XtraReports.UI.XRTableCell xrFGross;
        private DevExpress.XtraReports.UI.XRTableCell xrFDiscount;
        private DevExpress.XtraReports.UI.XRTableCell xrFCash;
        private DevExpress.XtraReports.UI.XRTableCell xrFCreditCard;
        private DevExpress.XtraReports.UI.XRTableCell xrFCard;
        private DevExpress.XtraReports.UI.XRTableCell xrFOther;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperators;
        internal DevExpress.XtraReports.UI.XRLabel xrlServiceTypes;
        internal DevExpress.XtraReports.UI.XRLabel xrlTills;
        internal DevExpress.XtraReports.UI.XRLabel xrlPayments;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateTime;
    }
}
