/*
 * Lays out the company and grand-total footers, the page header's parameter box and the card-type
 * grouping for the statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;

namespace Report.CustomerStatement
{
    public partial class CustomerStatementReport : DevExpress.XtraReports.UI.XtraReport
    {
        #region " Designer generated code "

        /// <summary>
        /// Summaries that run per group restart for each group, while the grand totals add up every
        /// row of the same fields.
        /// </summary>
        private void InitializeComponentPart3()
        {

            this.xrtcCustomerTotalAmount.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCustomerTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerTotalAmount.Weight = 0.14632868804011678;
            this.xrtcCustomerTotalBonus.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount")});
            this.xrtcCustomerTotalBonus.Dpi = 254F;
            this.xrtcCustomerTotalBonus.Name = "xrtcCustomerTotalBonus";
            this.xrtcCustomerTotalBonus.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCustomerTotalBonus.StylePriority.UsePadding = false;
            this.xrtcCustomerTotalBonus.StylePriority.UseTextAlignment = false;
            this.xrtcCustomerTotalBonus.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCustomerTotalBonus.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerTotalBonus.Weight = 0.10772340322000615;
            this.xrtcCustomerTotalCollected.CanGrow = false;
            this.xrtcCustomerTotalCollected.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_amount")});
            this.xrtcCustomerTotalCollected.Dpi = 254F;
            this.xrtcCustomerTotalCollected.Name = "xrtcCustomerTotalCollected";
            this.xrtcCustomerTotalCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCustomerTotalCollected.StylePriority.UsePadding = false;
            this.xrtcCustomerTotalCollected.StylePriority.UseTextAlignment = false;
            this.xrtcCustomerTotalCollected.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCustomerTotalCollected.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerTotalCollected.Weight = 0.10488363421627683;
            this.xrtcCustomerTotalCollected.SummaryCalculated += new DevExpress.XtraReports.UI.TextFormatEventHandler(this.xrtcCustomerTotalCollected_SummaryCalculated);
            this.companyGroupFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrtCompanySummary});
            this.companyGroupFooter.Dpi = 254F;
            this.companyGroupFooter.HeightF = 165.6042F;
            this.companyGroupFooter.KeepTogether = true;
            this.companyGroupFooter.Level = 4;
            this.companyGroupFooter.Name = "companyGroupFooter";
            this.companyGroupFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.companyGroupFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.companyGroupFooter.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.companyFooter_BeforePrint);
            this.xrtCompanySummary.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            this.xrtCompanySummary.Dpi = 254F;
            this.xrtCompanySummary.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.xrtCompanySummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 15F);
            this.xrtCompanySummary.Name = "xrtCompanySummary";
            this.xrtCompanySummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtCompanySummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {this.xrtrCompanySummaryRow1, this.xrtrCompanySummaryRow2});
            this.xrtCompanySummary.SizeF = new System.Drawing.SizeF(2775F, 130F);
            this.xrtCompanySummary.StyleName = "Footer1";
            this.xrtCompanySummary.StylePriority.UseFont = false;
            this.xrtCompanySummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrCompanySummaryRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcTotalCompanyLabel,
            this.xrtcTotalCompanyDesc,
            this.xrtcCompanyLoadHeader,
            this.xrtcCompanyAmountHeader,
            this.xrtcCompanyBonusHeader,
            this.xrtcCompanyCollectedHeader});
            this.xrtrCompanySummaryRow1.Dpi = 254F;
            this.xrtrCompanySummaryRow1.Name = "xrtrCompanySummaryRow1";
            this.xrtrCompanySummaryRow1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtrCompanySummaryRow1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrCompanySummaryRow1.Weight = 1D;
            // 
            // xrtcTotalCompanyLabel
            // 
            this.xrtcTotalCompanyLabel.Dpi = 254F;
            this.xrtcTotalCompanyLabel.Name = "xrtcTotalCompanyLabel";
            this.xrtcTotalCompanyLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCompanyLabel.Text = "Total company";
            this.xrtcTotalCompanyLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcTotalCompanyLabel.Weight = 0.15003139273081975;
            // 
            // xrtcTotalCompanyDesc
            // 
            this.xrtcTotalCompanyDesc.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.company_desc", "{0:}")});
            this.xrtcTotalCompanyDesc.Dpi = 254F;
            this.xrtcTotalCompanyDesc.Multiline = true;
            this.xrtcTotalCompanyDesc.Name = "xrtcTotalCompanyDesc";
            this.xrtcTotalCompanyDesc.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCompanyDesc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcTotalCompanyDesc.Weight = 0.15037286216395207;
            // 
            // xrtcCompanyLoadHeader
            // 
            this.xrtcCompanyLoadHeader.Dpi = 254F;
            this.xrtcCompanyLoadHeader.Multiline = true;
            this.xrtcCompanyLoadHeader.Name = "xrtcCompanyLoadHeader";
            this.xrtcCompanyLoadHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyLoadHeader.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "Load: {0:N}"};
            this.xrtcCompanyLoadHeader.Text = "Load";
            this.xrtcCompanyLoadHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyLoadHeader.Weight = 0.16397420402730822;
            // 
            // xrtcCompanyAmountHeader
            // 
            this.xrtcCompanyAmountHeader.Dpi = 254F;
            this.xrtcCompanyAmountHeader.Multiline = true;
            this.xrtcCompanyAmountHeader.Name = "xrtcCompanyAmountHeader";
            this.xrtcCompanyAmountHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyAmountHeader.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "Amount: {0:N}"};
            this.xrtcCompanyAmountHeader.Text = "  Amount";
            this.xrtcCompanyAmountHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyAmountHeader.Weight = 0.14632868668188517;
            // 
            // xrtcCompanyBonusHeader
            // 
            this.xrtcCompanyBonusHeader.Dpi = 254F;
            this.xrtcCompanyBonusHeader.Name = "xrtcCompanyBonusHeader";
            this.xrtcCompanyBonusHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyBonusHeader.StylePriority.UsePadding = false;
            this.xrtcCompanyBonusHeader.StylePriority.UseTextAlignment = false;
            this.xrtcCompanyBonusHeader.Text = "Bonus";
            this.xrtcCompanyBonusHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyBonusHeader.Weight = 0.10772348128804418;
            // 
            // xrtcCompanyCollectedHeader
            // 
            this.xrtcCompanyCollectedHeader.Dpi = 254F;
            this.xrtcCompanyCollectedHeader.Multiline = true;
            this.xrtcCompanyCollectedHeader.Name = "xrtcCompanyCollectedHeader";
            this.xrtcCompanyCollectedHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyCollectedHeader.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "Collected: {0:N}"};
            this.xrtcCompanyCollectedHeader.Text = "Collected";
            this.xrtcCompanyCollectedHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyCollectedHeader.Weight = 0.10488353933904136;
            // 
            // xrtrCompanySummaryRow2
            // 
            this.xrtrCompanySummaryRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcCompanyCodeLabel,
            this.xrtcTotalCompanyCode,
            this.xrtcCompanyTotalLoad,
            this.xrtcCompanyTotalAmount,
            this.xrtcCompanyTotalBonus,
            this.xrtcCompanyTotalCollected});
            this.xrtrCompanySummaryRow2.Dpi = 254F;
            this.xrtrCompanySummaryRow2.Name = "xrtrCompanySummaryRow2";
            this.xrtrCompanySummaryRow2.Weight = 1D;
            // 
            // xrtcCompanyCodeLabel
            // 
            this.xrtcCompanyCodeLabel.Dpi = 254F;
            this.xrtcCompanyCodeLabel.Name = "xrtcCompanyCodeLabel";
            this.xrtcCompanyCodeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyCodeLabel.StylePriority.UsePadding = false;
            this.xrtcCompanyCodeLabel.Text = "Code";
            this.xrtcCompanyCodeLabel.Weight = 0.15003139273081975;
            // 
            // xrtcTotalCompanyCode
            // 
            this.xrtcTotalCompanyCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.company_code")});
            this.xrtcTotalCompanyCode.Dpi = 254F;
            this.xrtcTotalCompanyCode.Name = "xrtcTotalCompanyCode";
            this.xrtcTotalCompanyCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCompanyCode.StylePriority.UsePadding = false;
            this.xrtcTotalCompanyCode.Weight = 0.15037286216395207;
            // 
            // xrtcCompanyTotalLoad
            // 
            this.xrtcCompanyTotalLoad.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load")});
            this.xrtcCompanyTotalLoad.Dpi = 254F;
            this.xrtcCompanyTotalLoad.Name = "xrtcCompanyTotalLoad";
            this.xrtcCompanyTotalLoad.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyTotalLoad.StylePriority.UsePadding = false;
            this.xrtcCompanyTotalLoad.StylePriority.UseTextAlignment = false;
            this.xrtcCompanyTotalLoad.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCompanyTotalLoad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyTotalLoad.Weight = 0.16397420402730822;
            // 
            // xrtcCompanyTotalAmount
            // 
            this.xrtcCompanyTotalAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount")});
            this.xrtcCompanyTotalAmount.Dpi = 254F;
            this.xrtcCompanyTotalAmount.Name = "xrtcCompanyTotalAmount";
            this.xrtcCompanyTotalAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyTotalAmount.StylePriority.UseBorders = false;
            this.xrtcCompanyTotalAmount.StylePriority.UsePadding = false;
            this.xrtcCompanyTotalAmount.StylePriority.UseTextAlignment = false;
            this.xrtcCompanyTotalAmount.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCompanyTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyTotalAmount.Weight = 0.14632868668188517;
            // 
            // xrtcCompanyTotalBonus
            // 
            this.xrtcCompanyTotalBonus.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount")});
            this.xrtcCompanyTotalBonus.Dpi = 254F;
            this.xrtcCompanyTotalBonus.Name = "xrtcCompanyTotalBonus";
            this.xrtcCompanyTotalBonus.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyTotalBonus.StylePriority.UsePadding = false;
            this.xrtcCompanyTotalBonus.StylePriority.UseTextAlignment = false;
            this.xrtcCompanyTotalBonus.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCompanyTotalBonus.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyTotalBonus.Weight = 0.10772348128804418;
            // 
            // xrtcCompanyTotalCollected
            // 
            this.xrtcCompanyTotalCollected.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_amount")});
            this.xrtcCompanyTotalCollected.Dpi = 254F;
            this.xrtcCompanyTotalCollected.Name = "xrtcCompanyTotalCollected";
            this.xrtcCompanyTotalCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCompanyTotalCollected.StylePriority.UsePadding = false;
            this.xrtcCompanyTotalCollected.StylePriority.UseTextAlignment = false;
            this.xrtcCompanyTotalCollected.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Group};
            this.xrtcCompanyTotalCollected.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCompanyTotalCollected.Weight = 0.10488353933904136;
            this.mainFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrlGrandTotal, this.xrtGrandTotals});
            this.mainFooter.Dpi = 254F;
            this.mainFooter.HeightF = 273F;
            this.mainFooter.Name = "mainFooter";
            this.mainFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.mainFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlGrandTotal.Dpi = 254F;
            this.xrlGrandTotal.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrlGrandTotal.Name = "xrlGrandTotal";
            this.xrlGrandTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGrandTotal.SizeF = new System.Drawing.SizeF(2775F, 75F);
            this.xrlGrandTotal.StyleName = "Header1";
            this.xrlGrandTotal.Text = "Grand Total";
            this.xrlGrandTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtGrandTotals.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            this.xrtGrandTotals.Dpi = 254F;
            this.xrtGrandTotals.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.xrtGrandTotals.LocationFloat = new DevExpress.Utils.PointFloat(0F, 125F);
            this.xrtGrandTotals.Name = "xrtGrandTotals";
            this.xrtGrandTotals.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtGrandTotals.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
                        this.xrtrGrandTotalsRow1,
                        this.xrtrGrandTotalsRow2});
            this.xrtGrandTotals.SizeF = new System.Drawing.SizeF(2775F, 120F);
            this.xrtGrandTotals.StyleName = "DetailHeader";
            this.xrtGrandTotals.StylePriority.UseFont = false;
            this.xrtGrandTotals.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrGrandTotalsRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcEmpty3,
            this.xrtcGrandTotalLoadHeader,
            this.xrtcGrandTotalAmountHeader,
            this.xrtcGrandTotalBonusHeader,
            this.xrtcGrandTotalCollectedHeader});
            this.xrtrGrandTotalsRow1.Dpi = 254F;
            this.xrtrGrandTotalsRow1.Name = "xrtrGrandTotalsRow1";
            this.xrtrGrandTotalsRow1.Weight = 1D;
            // 
            // xrtcEmpty3
            // 
            this.xrtcEmpty3.Dpi = 254F;
            this.xrtcEmpty3.Name = "xrtcEmpty3";
            this.xrtcEmpty3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcEmpty3.StylePriority.UsePadding = false;
            this.xrtcEmpty3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcEmpty3.Weight = 0.36396397039761874;
            // 
            // xrtcGrandTotalLoadHeader
            // 
            this.xrtcGrandTotalLoadHeader.Dpi = 254F;
            this.xrtcGrandTotalLoadHeader.Name = "xrtcGrandTotalLoadHeader";
            this.xrtcGrandTotalLoadHeader.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalLoadHeader.Text = "Load";
            this.xrtcGrandTotalLoadHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalLoadHeader.Weight = 0.2000715934035746;
            // 
            // xrtcGrandTotalAmountHeader
            // 
            this.xrtcGrandTotalAmountHeader.Dpi = 254F;
            this.xrtcGrandTotalAmountHeader.Name = "xrtcGrandTotalAmountHeader";
            this.xrtcGrandTotalAmountHeader.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalAmountHeader.Text = "  Amount";
            this.xrtcGrandTotalAmountHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalAmountHeader.Weight = 0.17773128357259688;
            // 
            // xrtcGrandTotalBonusHeader
            // 
            this.xrtcGrandTotalBonusHeader.Dpi = 254F;
            this.xrtcGrandTotalBonusHeader.Name = "xrtcGrandTotalBonusHeader";
            this.xrtcGrandTotalBonusHeader.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalBonusHeader.Text = "Bonus";
            this.xrtcGrandTotalBonusHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalBonusHeader.Weight = 0.1308412828677246;
            // 
            // xrtcGrandTotalCollectedHeader
            // 
            this.xrtcGrandTotalCollectedHeader.Dpi = 254F;
            this.xrtcGrandTotalCollectedHeader.Name = "xrtcGrandTotalCollectedHeader";
            this.xrtcGrandTotalCollectedHeader.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalCollectedHeader.Text = "Collected";
            this.xrtcGrandTotalCollectedHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalCollectedHeader.Weight = 0.12739186975848518;
            this.xrtrGrandTotalsRow2.Borders = ((DevExpress.XtraPrinting.BorderSide) ((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrtrGrandTotalsRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrtcTotalsLabel, this.xrtcGrandTotalLoad, this.xrtcGrandTotalAmount, this.xrtcGrandTotalBonus, this.xrtcGrandTotalCollected});
            this.xrtrGrandTotalsRow2.Dpi = 254F;
            this.xrtrGrandTotalsRow2.Name = "xrtrGrandTotalsRow2";
            this.xrtrGrandTotalsRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtrGrandTotalsRow2.StylePriority.UseBorders = false;
            this.xrtrGrandTotalsRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrGrandTotalsRow2.Weight = 1D;
            this.xrtcTotalsLabel.Dpi = 254F;
            this.xrtcTotalsLabel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.xrtcTotalsLabel.Name = "xrtcTotalsLabel";
            this.xrtcTotalsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalsLabel.StyleName = "DetailHeader";
            this.xrtcTotalsLabel.StylePriority.UseFont = false;
            this.xrtcTotalsLabel.StylePriority.UseTextAlignment = false;
            this.xrtcTotalsLabel.Text = "Totals";
            this.xrtcTotalsLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrtcTotalsLabel.Weight = 0.36396397039761874;
            // 
            // xrtcGrandTotalLoad
            // 
            this.xrtcGrandTotalLoad.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load")});
            this.xrtcGrandTotalLoad.Dpi = 254F;
            this.xrtcGrandTotalLoad.Multiline = true;
            this.xrtcGrandTotalLoad.Name = "xrtcGrandTotalLoad";
            this.xrtcGrandTotalLoad.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcGrandTotalLoad.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalLoad.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Report};
            this.xrtcGrandTotalLoad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalLoad.Weight = 0.2000715934035746;
            // 
            // xrtcGrandTotalAmount
            // 
            this.xrtcGrandTotalAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount")});
            this.xrtcGrandTotalAmount.Dpi = 254F;
            this.xrtcGrandTotalAmount.Multiline = true;
            this.xrtcGrandTotalAmount.Name = "xrtcGrandTotalAmount";
            this.xrtcGrandTotalAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcGrandTotalAmount.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalAmount.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Report};
            this.xrtcGrandTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalAmount.Weight = 0.17773128357259688;
            // 
            // xrtcGrandTotalBonus
            // 
            this.xrtcGrandTotalBonus.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount")});
            this.xrtcGrandTotalBonus.Dpi = 254F;
            this.xrtcGrandTotalBonus.Multiline = true;
            this.xrtcGrandTotalBonus.Name = "xrtcGrandTotalBonus";
            this.xrtcGrandTotalBonus.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcGrandTotalBonus.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalBonus.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:N}", Running = DevExpress.XtraReports.UI.SummaryRunning.Report};
            this.xrtcGrandTotalBonus.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalBonus.Weight = 0.1308412828677246;
            // 
            // xrtcGrandTotalCollected
            // 
            this.xrtcGrandTotalCollected.CanGrow = false;
            this.xrtcGrandTotalCollected.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_amount")});
            this.xrtcGrandTotalCollected.Dpi = 254F;
            this.xrtcGrandTotalCollected.Name = "xrtcGrandTotalCollected";
            this.xrtcGrandTotalCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcGrandTotalCollected.StylePriority.UsePadding = false;
            this.xrtcGrandTotalCollected.StylePriority.UseTextAlignment = false;
            this.xrtcGrandTotalCollected.Summary = new DevExpress.XtraReports.UI.XRSummary {FormatString = "{0:n2}", Running = DevExpress.XtraReports.UI.SummaryRunning.Report};
            this.xrtcGrandTotalCollected.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcGrandTotalCollected.Weight = 0.12739186975848518;
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {this.xrpVariables, this.xrlTitle, this.xrpbLogo, this.xrHeaderLine});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 423F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = ((DevExpress.XtraPrinting.BorderSide) ((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)
                        | DevExpress.XtraPrinting.BorderSide.Top)));
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrlShopsHeader, this.xrlGroupByHeader, this.xrlCustomerHeader, this.xrlCardTypeHeader, this.xrlDateRangeHeader, this.xrlShowCardTransactionDetailsHeader, this.xrlVisibilityCriteriaHeader, this.xrlCompaniesHeader, this.xrlGroupBy, this.xrlShowCardTransactionDetails, this.xrlDateRange, this.xrlVisibilityCriteria, this.xrlCardType, this.xrlCustomer, this.xrlCompanies, this.xrlShops});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(1138F, 0F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1358F, 370.4166F);
            this.xrpVariables.StyleName = "ParameterBox";
            this.xrlGroupByHeader.Dpi = 254F;
            this.xrlGroupByHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 320F);
            this.xrlGroupByHeader.Name = "xrlGroupByHeader";
            this.xrlGroupByHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGroupByHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlGroupByHeader.StyleName = "ParameterLabels";
            this.xrlGroupByHeader.Text = "Group by:";
            this.xrlGroupByHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomerHeader.Dpi = 254F;
            this.xrlCustomerHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 275F);
            this.xrlCustomerHeader.Name = "xrlCustomerHeader";
            this.xrlCustomerHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomerHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlCustomerHeader.StyleName = "ParameterLabels";
            this.xrlCustomerHeader.Text = "Customer:";
            this.xrlCustomerHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCardTypeHeader.Dpi = 254F;
            this.xrlCardTypeHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 230F);
            this.xrlCardTypeHeader.Name = "xrlCardTypeHeader";
            this.xrlCardTypeHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCardTypeHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlCardTypeHeader.StyleName = "ParameterLabels";
            this.xrlCardTypeHeader.Text = "Card Type:";
            this.xrlCardTypeHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRangeHeader.Dpi = 254F;
            this.xrlDateRangeHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 185F);
            this.xrlDateRangeHeader.Name = "xrlDateRangeHeader";
            this.xrlDateRangeHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlDateRangeHeader.StyleName = "ParameterLabels";
            this.xrlDateRangeHeader.Text = "Date Range:";
            this.xrlDateRangeHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShowCardTransactionDetailsHeader.Dpi = 254F;
            this.xrlShowCardTransactionDetailsHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 140F);
            this.xrlShowCardTransactionDetailsHeader.Name = "xrlShowCardTransactionDetailsHeader";
            this.xrlShowCardTransactionDetailsHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShowCardTransactionDetailsHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlShowCardTransactionDetailsHeader.StyleName = "ParameterLabels";
            this.xrlShowCardTransactionDetailsHeader.Text = "Show details:";
            this.xrlShowCardTransactionDetailsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteriaHeader.Dpi = 254F;
            this.xrlVisibilityCriteriaHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 95.00002F);
            this.xrlVisibilityCriteriaHeader.Name = "xrlVisibilityCriteriaHeader";
            this.xrlVisibilityCriteriaHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlVisibilityCriteriaHeader.StyleName = "ParameterLabels";
            this.xrlVisibilityCriteriaHeader.Text = "Visibility:";
            this.xrlVisibilityCriteriaHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCompaniesHeader.Dpi = 254F;
            this.xrlCompaniesHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22917F, 50.00002F);
            this.xrlCompaniesHeader.Name = "xrlCompaniesHeader";
            this.xrlCompaniesHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCompaniesHeader.SizeF = new System.Drawing.SizeF(269.5834F, 45F);
            this.xrlCompaniesHeader.StyleName = "ParameterLabels";
            this.xrlCompaniesHeader.Text = "Companies:";
            this.xrlCompaniesHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShopsHeader.Dpi = 254F;
            this.xrlShopsHeader.LocationFloat = new DevExpress.Utils.PointFloat(13.22913F, 5.000018F);
            this.xrlShopsHeader.Name = "xrlShopsHeader";
            this.xrlShopsHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsHeader.SizeF = new System.Drawing.SizeF(269.5837F, 45F);
            this.xrlShopsHeader.StyleName = "ParameterLabels";
            this.xrlShopsHeader.Text = "Shops: ";
            this.xrlShopsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlGroupBy.CanGrow = false;
            this.xrlGroupBy.Dpi = 254F;
            this.xrlGroupBy.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 320F);
            this.xrlGroupBy.Name = "xrlGroupBy";
            this.xrlGroupBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGroupBy.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlGroupBy.StyleName = "ParameterValues";
            this.xrlGroupBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlGroupBy.WordWrap = false;
            this.xrlShowCardTransactionDetails.CanGrow = false;
            this.xrlShowCardTransactionDetails.Dpi = 254F;
            this.xrlShowCardTransactionDetails.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 140F);
            this.xrlShowCardTransactionDetails.Name = "xrlShowCardTransactionDetails";
            this.xrlShowCardTransactionDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShowCardTransactionDetails.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlShowCardTransactionDetails.StyleName = "ParameterValues";
            this.xrlShowCardTransactionDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShowCardTransactionDetails.WordWrap = false;
            this.xrlDateRange.CanGrow = false;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 185F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlDateRange.StyleName = "ParameterValues";
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRange.WordWrap = false;
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 95.00002F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValues";
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteria.WordWrap = false;
            this.xrlCardType.CanGrow = false;
            this.xrlCardType.Dpi = 254F;
            this.xrlCardType.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 230F);
            this.xrlCardType.Name = "xrlCardType";
            this.xrlCardType.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCardType.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlCardType.StyleName = "ParameterValues";
            this.xrlCardType.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCardType.WordWrap = false;
            this.xrlCustomer.CanGrow = false;
            this.xrlCustomer.Dpi = 254F;
            this.xrlCustomer.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 275F);
            this.xrlCustomer.Name = "xrlCustomer";
            this.xrlCustomer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomer.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlCustomer.StyleName = "ParameterValues";
            this.xrlCustomer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomer.WordWrap = false;
            this.xrlCompanies.Dpi = 254F;
            this.xrlCompanies.LocationFloat = new DevExpress.Utils.PointFloat(282.8125F, 50.00002F);
            this.xrlCompanies.Name = "xrlCompanies";
            this.xrlCompanies.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCompanies.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlCompanies.StyleName = "ParameterValues";
            this.xrlCompanies.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(282.8129F, 5.000018F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(1072.188F, 45F);
            this.xrlShops.StyleName = "ParameterValues";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1138F, 156F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Customer Statement";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrpbLogo.Dpi = 254F;
            this.xrpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2512F, 0F);
            this.xrpbLogo.Name = "xrpbLogo";
            this.xrpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpbLogo.SizeF = new System.Drawing.SizeF(262.9998F, 169F);
            this.xrpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.xrHeaderLine.Dpi = 254F;
            this.xrHeaderLine.LineWidth = 2;
            this.xrHeaderLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 375F);
            this.xrHeaderLine.Name = "xrHeaderLine";
            this.xrHeaderLine.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrHeaderLine.SizeF = new System.Drawing.SizeF(2775F, 42F);
            this.xrHeaderLine.StyleName = "SeparatorLine";
            this.xrLabel81.CanGrow = false;
            this.xrLabel81.Dpi = 254F;
            this.xrLabel81.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel81.Name = "xrLabel81";
            this.xrLabel81.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel81.SizeF = new System.Drawing.SizeF(621F, 38F);
            this.xrLabel81.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrLabel81.WordWrap = false;
            this.topMarginBand1.Dpi = 254F;
            this.topMarginBand1.HeightF = 99F;
            this.topMarginBand1.Name = "topMarginBand1";
            this.bottomMarginBand1.Dpi = 254F;
            this.bottomMarginBand1.HeightF = 99F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            this.cardTypeHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrtCardType});
            this.cardTypeHeader.Dpi = 254F;
            this.cardTypeHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("card_type", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.cardTypeHeader.HeightF = 90F;
            this.cardTypeHeader.Name = "cardTypeHeader";
            this.cardTypeHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.cardTypeHeader_BeforePrint);
            this.formattingRule1.Name = "formattingRule1";
            this.DetailHeader.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (221)))), ((int) (((byte) (217)))), ((int) (((byte) (196)))));
            this.DetailHeader.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (166)))), ((int) (((byte) (166)))), ((int) (((byte) (166)))));
            this.DetailHeader.Borders = ((DevExpress.XtraPrinting.BorderSide) ((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)
                        | DevExpress.XtraPrinting.BorderSide.Top)));
            this.DetailHeader.BorderWidth = 1F;
            this.DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.DetailHeader.ForeColor = System.Drawing.Color.Black;
            this.DetailHeader.Name = "DetailHeader";
            this.DetailHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.DetailEven.BackColor = System.Drawing.Color.White;
            this.DetailEven.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (166)))), ((int) (((byte) (166)))), ((int) (((byte) (166)))));
            this.DetailEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEven.BorderWidth = 1F;
            this.DetailEven.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.DetailEven.ForeColor = System.Drawing.Color.Black;
            this.DetailEven.Name = "DetailEven";
        }

        #endregion
    }
}
