#pragma warning disable 1591

namespace Report.DrawerCount {
    partial class FinalDrawerCountReport {


        #region Designer generated code

        private void InitializeComponentPart6() {
            this.DetailHeaderStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailHeaderStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailHeaderStyle.Name = "DetailHeaderStyle";
            this.DetailHeaderStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeaderStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.DetailEvenStyle.BackColor = System.Drawing.Color.White;
            this.DetailEvenStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEvenStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEvenStyle.BorderWidth = 1F;
            this.DetailEvenStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailEvenStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailEvenStyle.Name = "DetailEvenStyle";
            this.DetailEvenStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEvenStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this.TitleStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.TitleStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.TitleStyle.BorderWidth = 1F;
            this.TitleStyle.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.TitleStyle.Name = "TitleStyle";
            this.DetailOddStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOddStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOddStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOddStyle.BorderWidth = 1F;
            this.DetailOddStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailOddStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailOddStyle.Name = "DetailOddStyle";
            this.DetailOddStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOddStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.PageFooterStyle.BackColor = System.Drawing.Color.Transparent;
            this.PageFooterStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooterStyle.BorderWidth = 1F;
            this.PageFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageFooterStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooterStyle.Name = "PageFooterStyle";
            this.ParameterValuesStyle.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValuesStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValuesStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValuesStyle.BorderWidth = 1F;
            this.ParameterValuesStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterValuesStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterValuesStyle.Name = "ParameterValuesStyle";
            this.ParameterValuesStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.ParameterBoxStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBoxStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBoxStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBoxStyle.BorderWidth = 2F;
            this.ParameterBoxStyle.Name = "ParameterBoxStyle";
            this.ParameterLabelsStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabelsStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterLabelsStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabelsStyle.Name = "ParameterLabelsStyle";
            this.ParameterLabelsStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabelsStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.SeparatorLineStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLineStyle.BorderWidth = 2F;
            this.SeparatorLineStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLineStyle.Name = "SeparatorLineStyle";
            this.DetailFooterStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooterStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailFooterStyle.BorderWidth = 1F;
            this.DetailFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooterStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailFooterStyle.Name = "DetailFooterStyle";
            this.DetailFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooterStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header1Style.ForeColor = System.Drawing.Color.White;
            this.Header1Style.Name = "Header1Style";
            this.Header1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer1Style.ForeColor = System.Drawing.Color.White;
            this.Footer1Style.Name = "Footer1Style";
            this.Footer1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header2Style.ForeColor = System.Drawing.Color.White;
            this.Header2Style.Name = "Header2Style";
            this.Header2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header3Style.ForeColor = System.Drawing.Color.White;
            this.Header3Style.Name = "Header3Style";
            this.Header3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header4Style.ForeColor = System.Drawing.Color.Black;
            this.Header4Style.Name = "Header4Style";
            this.Header4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer4Style.Name = "Footer4Style";
            this.Footer4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer3Style.ForeColor = System.Drawing.Color.White;
            this.Footer3Style.Name = "Footer3Style";
            this.Footer3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer2Style.ForeColor = System.Drawing.Color.White;
            this.Footer2Style.Name = "Footer2Style";
            this.Footer2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.formattingRule1.Name = "formattingRule1";

            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter,
            this.grpCountSummary,
            this.srCash,
            this.srCreditSummary,
            this.srCreditDetails,
            this.srChequeSummary,
            this.srChequeDetails,
            this.srVoucherSummary,
            this.srVoucherDetails,
            this.srCurrency,
            this.grpCashDifference,
            this.grpCurrencyDifference,
            this.grpCreditDifference,
            this.grpVoucherDifference,
            this.grpChequeDifference,
            this.grpInDrawer,
            this.grpOtherPayments,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.DataMember = "GeneralData";
            this.DataSource = this.drawerDataSet;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.formattingRule1});
            this.Margins = new System.Drawing.Printing.Margins(99, 99, 99, 99);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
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
            this.Version = "18.2";
            ((System.ComponentModel.ISupportInitialize)(this.drawerDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        
    }
}

#pragma warning restore 1591
