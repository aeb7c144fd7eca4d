namespace Report.DrawerCount {
    public partial class FinalDrawerCountReport : DevExpress.XtraReports.UI.XtraReport {
        
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart2() {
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
            this.xrlLblTicketsHours.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlLblTicketsHours.WordWrap = false;
            this.xrLabel102.CanGrow = false;
            this.xrLabel102.Dpi = 254F;
            this.xrLabel102.LocationFloat = new DevExpress.Utils.PointFloat(238F, 370F);
            this.xrLabel102.Name = "xrLabel102";
            this.xrLabel102.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel102.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel102.StyleName = "ParameterLabelsStyle";
            this.xrLabel102.Text = "Computed drawer:";
            this.xrLabel102.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel102.WordWrap = false;
            this.xrLabel116.CanGrow = false;
            this.xrLabel116.Dpi = 254F;
            this.xrLabel116.LocationFloat = new DevExpress.Utils.PointFloat(238F, 265F);
            this.xrLabel116.Name = "xrLabel116";
            this.xrLabel116.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel116.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel116.StyleName = "DetailHeaderStyle";
            this.xrLabel116.Text = "SUBTOTAL:";
            this.xrLabel116.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel116.WordWrap = false;
            this.xrlWithdrawals.CanGrow = false;
            this.xrlWithdrawals.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.WithdrawalsTotal", "{0:N}")});
            this.xrlWithdrawals.Dpi = 254F;
            this.xrlWithdrawals.LocationFloat = new DevExpress.Utils.PointFloat(833F, 212F);
            this.xrlWithdrawals.Multiline = true;
            this.xrlWithdrawals.Name = "xrlWithdrawals";
            this.xrlWithdrawals.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlWithdrawals.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlWithdrawals.StyleName = "ParameterValuesStyle";
            this.xrlWithdrawals.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:N}";
            this.xrlWithdrawals.Summary = xrSummary1;
            this.xrlWithdrawals.Text = "xrLabel97";
            this.xrlWithdrawals.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel97.CanGrow = false;
            this.xrLabel97.Dpi = 254F;
            this.xrLabel97.LocationFloat = new DevExpress.Utils.PointFloat(238F, 423F);
            this.xrLabel97.Name = "xrLabel97";
            this.xrLabel97.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel97.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel97.StyleName = "ParameterLabelsStyle";
            this.xrLabel97.Text = "Total from sales:";
            this.xrLabel97.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel97.WordWrap = false;
            this.xrlInDrawer.CanGrow = false;
            this.xrlInDrawer.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.InDrawerAmount", "{0:N}")});
            this.xrlInDrawer.Dpi = 254F;
            this.xrlInDrawer.LocationFloat = new DevExpress.Utils.PointFloat(833F, 106F);
            this.xrlInDrawer.Multiline = true;
            this.xrlInDrawer.Name = "xrlInDrawer";
            this.xrlInDrawer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlInDrawer.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlInDrawer.StyleName = "ParameterValuesStyle";
            this.xrlInDrawer.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:N}";
            this.xrlInDrawer.Summary = xrSummary2;
            this.xrlInDrawer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlSubtotal.CanGrow = false;
            this.xrlSubtotal.Dpi = 254F;
            this.xrlSubtotal.LocationFloat = new DevExpress.Utils.PointFloat(794F, 265F);
            this.xrlSubtotal.Multiline = true;
            this.xrlSubtotal.Name = "xrlSubtotal";
            this.xrlSubtotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSubtotal.SizeF = new System.Drawing.SizeF(384F, 40F);
            this.xrlSubtotal.StyleName = "DetailHeaderStyle";
            this.xrlSubtotal.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:N}";
            this.xrlSubtotal.Summary = xrSummary3;
            this.xrlSubtotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlShiftDifference.Dpi = 254F;
            this.xrlShiftDifference.LocationFloat = new DevExpress.Utils.PointFloat(794F, 476F);
            this.xrlShiftDifference.Multiline = true;
            this.xrlShiftDifference.Name = "xrlShiftDifference";
            this.xrlShiftDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShiftDifference.SizeF = new System.Drawing.SizeF(384F, 55F);
            this.xrlShiftDifference.StyleName = "DetailFooterStyle";
            this.xrlShiftDifference.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:N}";
            this.xrlShiftDifference.Summary = xrSummary4;
            this.xrlShiftDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlComputedDrawer.CanGrow = false;
            this.xrlComputedDrawer.Dpi = 254F;
            this.xrlComputedDrawer.LocationFloat = new DevExpress.Utils.PointFloat(833F, 370F);
            this.xrlComputedDrawer.Multiline = true;
            this.xrlComputedDrawer.Name = "xrlComputedDrawer";
            this.xrlComputedDrawer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlComputedDrawer.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlComputedDrawer.StyleName = "ParameterValuesStyle";
            this.xrlComputedDrawer.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:N}";
            this.xrlComputedDrawer.Summary = xrSummary5;
            this.xrlComputedDrawer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel113.CanGrow = false;
            this.xrLabel113.Dpi = 254F;
            this.xrLabel113.LocationFloat = new DevExpress.Utils.PointFloat(238F, 212F);
            this.xrLabel113.Name = "xrLabel113";
            this.xrLabel113.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel113.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel113.StyleName = "ParameterLabelsStyle";
            this.xrLabel113.Text = "+ Withdrawals:";
            this.xrLabel113.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel113.WordWrap = false;
            this.xrLabel99.CanGrow = false;
            this.xrLabel99.Dpi = 254F;
            this.xrLabel99.LocationFloat = new DevExpress.Utils.PointFloat(238F, 318F);
            this.xrLabel99.Name = "xrLabel99";
            this.xrLabel99.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel99.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel99.StyleName = "ParameterLabelsStyle";
            this.xrLabel99.Text = "Initial drawer:";
            this.xrLabel99.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel99.WordWrap = false;
            this.xrLabel112.CanGrow = false;
            this.xrLabel112.Dpi = 254F;
            this.xrLabel112.LocationFloat = new DevExpress.Utils.PointFloat(238F, 159F);
            this.xrLabel112.Name = "xrLabel112";
            this.xrLabel112.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel112.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel112.StyleName = "ParameterLabelsStyle";
            this.xrLabel112.Text = "- Deposits:";
            this.xrLabel112.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel112.WordWrap = false;
            this.xrlTotalFromSales.CanGrow = false;
            this.xrlTotalFromSales.Dpi = 254F;
            this.xrlTotalFromSales.LocationFloat = new DevExpress.Utils.PointFloat(833F, 423F);
            this.xrlTotalFromSales.Multiline = true;
            this.xrlTotalFromSales.Name = "xrlTotalFromSales";
            this.xrlTotalFromSales.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTotalFromSales.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlTotalFromSales.StyleName = "ParameterValuesStyle";
            this.xrlTotalFromSales.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:N}";
            this.xrlTotalFromSales.Summary = xrSummary6;
            this.xrlTotalFromSales.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel100.CanGrow = false;
            this.xrLabel100.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.InitialDrawerAmount", "{0:N}")});
            this.xrLabel100.Dpi = 254F;
            this.xrLabel100.LocationFloat = new DevExpress.Utils.PointFloat(833F, 318F);
            this.xrLabel100.Multiline = true;
            this.xrLabel100.Name = "xrLabel100";
            this.xrLabel100.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel100.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrLabel100.StyleName = "ParameterValuesStyle";
            this.xrLabel100.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:N}";
            this.xrLabel100.Summary = xrSummary7;
            this.xrLabel100.Text = "xrLabel100";
            this.xrLabel100.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlDeposits.CanGrow = false;
            this.xrlDeposits.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.DepositsTotal", "{0:N}")});
            this.xrlDeposits.Dpi = 254F;
            this.xrlDeposits.LocationFloat = new DevExpress.Utils.PointFloat(833F, 159F);
            this.xrlDeposits.Multiline = true;
            this.xrlDeposits.Name = "xrlDeposits";
            this.xrlDeposits.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDeposits.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlDeposits.StyleName = "ParameterValuesStyle";
            this.xrlDeposits.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:N}";
            this.xrlDeposits.Summary = xrSummary8;
            this.xrlDeposits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel101.CanGrow = false;
            this.xrLabel101.Dpi = 254F;
            this.xrLabel101.LocationFloat = new DevExpress.Utils.PointFloat(238F, 476F);
            this.xrLabel101.Name = "xrLabel101";
            this.xrLabel101.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel101.SizeF = new System.Drawing.SizeF(556F, 55F);
            this.xrLabel101.StyleName = "DetailFooterStyle";
            this.xrLabel101.Text = "SHIFT DIFFERENCE:";
            this.xrLabel101.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel101.WordWrap = false;
            this.xrLabel98.CanGrow = false;
            this.xrLabel98.Dpi = 254F;
            this.xrLabel98.LocationFloat = new DevExpress.Utils.PointFloat(238F, 106F);
            this.xrLabel98.Name = "xrLabel98";
            this.xrLabel98.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel98.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel98.StyleName = "ParameterLabelsStyle";
            this.xrLabel98.Text = "In drawer:";
            this.xrLabel98.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel98.WordWrap = false;
            this.xrLabel111.Dpi = 254F;
            this.xrLabel111.LocationFloat = new DevExpress.Utils.PointFloat(13F, 13F);
            this.xrLabel111.Name = "xrLabel111";
            this.xrLabel111.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel111.SizeF = new System.Drawing.SizeF(1865F, 79F);
            this.xrLabel111.StyleName = "Header1Style";
            this.xrLabel111.Text = "Shift differences";
            this.xrLabel111.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrpSaleAmounts.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlPrepayCash,
            this.xrlPrepayCreditCard,
            this.xrlPrepayCheques,
            this.xrLabel6,
            this.xrLabel19,
            this.xrLabel20,
            this.xrLabel17,
            this.xrLabel18,
            this.xrLabel105,
            this.xrLabel106,
            this.xrLabel103,
            this.xrLabel107,
            this.xrLabel104,
            this.xrLabel108,
            this.xrLabel109,
            this.xrlTotalPayments,
            this.xrLabel25,
            this.xrLabel26,
            this.xrLabel27,
            this.xrlPrepayVouchers,
            this.xrLabel44});
            this.xrpSaleAmounts.Dpi = 254F;
            this.xrpSaleAmounts.LocationFloat = new DevExpress.Utils.PointFloat(0F, 26F);
            this.xrpSaleAmounts.Name = "xrpSaleAmounts";
            this.xrpSaleAmounts.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpSaleAmounts.SizeF = new System.Drawing.SizeF(1892F, 675F);
            this.xrlPrepayCash.Dpi = 254F;
            this.xrlPrepayCash.LocationFloat = new DevExpress.Utils.PointFloat(833F, 172F);
            this.xrlPrepayCash.Multiline = true;
            this.xrlPrepayCash.Name = "xrlPrepayCash";
            this.xrlPrepayCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrepayCash.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlPrepayCash.StyleName = "ParameterValuesStyle";
            this.xrlPrepayCash.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:N}";
            this.xrlPrepayCash.Summary = xrSummary9;
            this.xrlPrepayCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlPrepayCreditCard.Dpi = 254F;
            this.xrlPrepayCreditCard.LocationFloat = new DevExpress.Utils.PointFloat(833F, 331F);
            this.xrlPrepayCreditCard.Multiline = true;
            this.xrlPrepayCreditCard.Name = "xrlPrepayCreditCard";
            this.xrlPrepayCreditCard.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrepayCreditCard.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlPrepayCreditCard.StyleName = "ParameterValuesStyle";
            this.xrlPrepayCreditCard.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:N}";
            this.xrlPrepayCreditCard.Summary = xrSummary10;
            this.xrlPrepayCreditCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlPrepayCheques.Dpi = 254F;
            this.xrlPrepayCheques.LocationFloat = new DevExpress.Utils.PointFloat(833F, 542F);
            this.xrlPrepayCheques.Multiline = true;
            this.xrlPrepayCheques.Name = "xrlPrepayCheques";
            this.xrlPrepayCheques.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrepayCheques.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlPrepayCheques.StyleName = "ParameterValuesStyle";
            this.xrlPrepayCheques.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:N}";
            this.xrlPrepayCheques.Summary = xrSummary11;
            this.xrlPrepayCheques.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(13F, 26F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(1865F, 79F);
            this.xrLabel6.StyleName = "Header1Style";
            this.xrLabel6.Text = "Payment statistic from sales";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel19.CanGrow = false;
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(238F, 119F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel19.StyleName = "ParameterLabelsStyle";
            this.xrLabel19.Text = "Total cash:";
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel19.WordWrap = false;
            this.xrLabel20.CanGrow = false;
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(238F, 225F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel20.StyleName = "ParameterLabelsStyle";
            this.xrLabel20.Text = "Total currencies:";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel20.WordWrap = false;
            this.xrLabel17.CanGrow = false;
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(238F, 278F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel17.StyleName = "ParameterLabelsStyle";
            this.xrLabel17.Text = "Total credit cards:";
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel17.WordWrap = false;
            this.xrLabel18.CanGrow = false;
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(238F, 384F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel18.StyleName = "ParameterLabelsStyle";
            this.xrLabel18.Text = "Total vouchers:";
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel18.WordWrap = false;
            this.xrLabel105.CanGrow = false;
            this.xrLabel105.Dpi = 254F;
            this.xrLabel105.LocationFloat = new DevExpress.Utils.PointFloat(238F, 489F);
            this.xrLabel105.Name = "xrLabel105";
            this.xrLabel105.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel105.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel105.StyleName = "ParameterLabelsStyle";
            this.xrLabel105.Text = "Total cheques:";
            this.xrLabel105.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel105.WordWrap = false;
            this.xrLabel106.CanGrow = false;
            this.xrLabel106.Dpi = 254F;
            this.xrLabel106.LocationFloat = new DevExpress.Utils.PointFloat(238F, 595F);
            this.xrLabel106.Name = "xrLabel106";
            this.xrLabel106.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel106.SizeF = new System.Drawing.SizeF(556F, 55F);
            this.xrLabel106.StyleName = "DetailFooterStyle";
            this.xrLabel106.Text = "Payments total:";
            this.xrLabel106.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel106.WordWrap = false;
            this.xrLabel103.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.SoldCashAmount", "{0:N}")});
            this.xrLabel103.Dpi = 254F;
            this.xrLabel103.LocationFloat = new DevExpress.Utils.PointFloat(833F, 119F);
            this.xrLabel103.Multiline = true;
            this.xrLabel103.Name = "xrLabel103";
            this.xrLabel103.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel103.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrLabel103.StyleName = "ParameterValuesStyle";
            this.xrLabel103.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0:N}";
            this.xrLabel103.Summary = xrSummary12;
            this.xrLabel103.Text = "xrLabel46";
            this.xrLabel103.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel107.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.SoldCreditCardAmount", "{0:N}")});
            this.xrLabel107.Dpi = 254F;
            this.xrLabel107.LocationFloat = new DevExpress.Utils.PointFloat(833F, 278F);
            this.xrLabel107.Multiline = true;
            this.xrLabel107.Name = "xrLabel107";
            this.xrLabel107.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel107.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrLabel107.StyleName = "ParameterValuesStyle";
            this.xrLabel107.StylePriority.UseTextAlignment = false;
            xrSummary13.FormatString = "{0:N}";
            this.xrLabel107.Summary = xrSummary13;
            this.xrLabel107.Text = "xrLabel46";
            this.xrLabel107.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel104.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.SoldCurrencyAmount", "{0:N}")});
            this.xrLabel104.Dpi = 254F;
            this.xrLabel104.LocationFloat = new DevExpress.Utils.PointFloat(833F, 225F);
            this.xrLabel104.Multiline = true;
            this.xrLabel104.Name = "xrLabel104";
            this.xrLabel104.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel104.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrLabel104.StyleName = "ParameterValuesStyle";
            this.xrLabel104.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:N}";
            this.xrLabel104.Summary = xrSummary14;
            this.xrLabel104.Text = "xrLabel46";
            this.xrLabel104.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel108.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.SoldVoucherAmount", "{0:N}")});
            this.xrLabel108.Dpi = 254F;
            this.xrLabel108.LocationFloat = new DevExpress.Utils.PointFloat(833F, 384F);
            this.xrLabel108.Multiline = true;
            this.xrLabel108.Name = "xrLabel108";
            this.xrLabel108.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel108.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrLabel108.StyleName = "ParameterValuesStyle";
            this.xrLabel108.StylePriority.UseTextAlignment = false;
            xrSummary15.FormatString = "{0:N}";
            this.xrLabel108.Summary = xrSummary15;
            this.xrLabel108.Text = "xrLabel46";
            this.xrLabel108.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel109.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.SoldChequeAmount", "{0:N}")});
            this.xrLabel109.Dpi = 254F;
            this.xrLabel109.LocationFloat = new DevExpress.Utils.PointFloat(833F, 489F);
            this.xrLabel109.Multiline = true;
            this.xrLabel109.Name = "xrLabel109";
            this.xrLabel109.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel109.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrLabel109.StyleName = "ParameterValuesStyle";
            this.xrLabel109.StylePriority.UseTextAlignment = false;
            xrSummary16.FormatString = "{0:N}";
            this.xrLabel109.Summary = xrSummary16;
            this.xrLabel109.Text = "xrLabel46";
            this.xrLabel109.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlTotalPayments.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.TotalPayments", "{0:N}")});
            this.xrlTotalPayments.Dpi = 254F;
            this.xrlTotalPayments.LocationFloat = new DevExpress.Utils.PointFloat(794F, 595F);
            this.xrlTotalPayments.Multiline = true;
            this.xrlTotalPayments.Name = "xrlTotalPayments";
            this.xrlTotalPayments.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTotalPayments.SizeF = new System.Drawing.SizeF(384F, 55F);
            this.xrlTotalPayments.StyleName = "DetailFooterStyle";
            this.xrlTotalPayments.StylePriority.UseTextAlignment = false;
            xrSummary17.FormatString = "{0:N}";
            this.xrlTotalPayments.Summary = xrSummary17;
            this.xrlTotalPayments.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel25.CanGrow = false;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(238F, 172F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel25.StyleName = "ParameterLabelsStyle";
            this.xrLabel25.Text = "Total cash prepay:";
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel25.WordWrap = false;
            this.xrLabel26.CanGrow = false;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(238F, 331F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel26.StyleName = "ParameterLabelsStyle";
            this.xrLabel26.Text = "Total credit cards prepay:";
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel26.WordWrap = false;
            this.xrLabel27.CanGrow = false;
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(238F, 437F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel27.StyleName = "ParameterLabelsStyle";
            this.xrLabel27.Text = "Total vouchers prepay:";
            this.xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel27.WordWrap = false;
            this.xrlPrepayVouchers.Dpi = 254F;
            this.xrlPrepayVouchers.LocationFloat = new DevExpress.Utils.PointFloat(833F, 437F);
            this.xrlPrepayVouchers.Multiline = true;
            this.xrlPrepayVouchers.Name = "xrlPrepayVouchers";
            this.xrlPrepayVouchers.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrepayVouchers.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlPrepayVouchers.StyleName = "ParameterValuesStyle";
            this.xrlPrepayVouchers.StylePriority.UseTextAlignment = false;
            xrSummary18.FormatString = "{0:N}";
            this.xrlPrepayVouchers.Summary = xrSummary18;
            this.xrlPrepayVouchers.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel44.CanGrow = false;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(238F, 542F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel44.StyleName = "ParameterLabelsStyle";
            this.xrLabel44.Text = "Total cheques prepay:";
            this.xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel44.WordWrap = false;
            this.srCash.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.dtlCashDetails,
            this.GroupHeader2,
            this.GroupFooter2,
            this.GroupFooter4});
            this.srCash.DataMember = "Cash";
            this.srCash.DataSource = drawerDataSet;
            this.srCash.Dpi = 254F;
            this.srCash.Level = 0;
            this.srCash.Name = "srCash";
            this.srCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.srCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.srCash.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailBand_BeforePrint);
            this.dtlCashDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrIsCoin,
            this.xrLabel22,
            this.xrLabel23,
            this.xrAmount,
            this.xrlCashMultiply,
            this.xrlCashEqual});
            this.dtlCashDetails.Dpi = 254F;
            this.dtlCashDetails.HeightF = 48.00002F;
            this.dtlCashDetails.KeepTogether = true;
            this.dtlCashDetails.Name = "dtlCashDetails";
            this.dtlCashDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.dtlCashDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.dtlCashDetails.AfterPrint += new System.EventHandler(this.dtlCashDetails_AfterPrint);
            this.xrIsCoin.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cash.IsCoin", "{0:#}")});
            this.xrIsCoin.Dpi = 254F;
            this.xrIsCoin.EvenStyleName = "DetailEvenStyle";
            this.xrIsCoin.LocationFloat = new DevExpress.Utils.PointFloat(1217.896F, 0F);
            this.xrIsCoin.Multiline = true;
            this.xrIsCoin.Name = "xrIsCoin";
            this.xrIsCoin.OddStyleName = "DetailOddStyle";
            this.xrIsCoin.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrIsCoin.SizeF = new System.Drawing.SizeF(230.4583F, 48F);
            this.xrIsCoin.StyleName = "DetailEvenStyle";
            this.xrIsCoin.StylePriority.UseTextAlignment = false;
            this.xrIsCoin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrIsCoin.Visible = false;
            this.xrIsCoin.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrIsCoin_BeforePrint);
            this.xrLabel22.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cash.MoneyQuantity", "{0:#}")});
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.EvenStyleName = "DetailEvenStyle";
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            this.xrLabel22.Multiline = true;
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.OddStyleName = "DetailOddStyle";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(331F, 48F);
            this.xrLabel22.StyleName = "DetailEvenStyle";
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "xrLabel22";
            this.xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel23.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cash.MoneyValue", "{0:N}")});
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.EvenStyleName = "DetailEvenStyle";
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(414F, 0F);
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.OddStyleName = "DetailOddStyle";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(350F, 48F);
            this.xrLabel23.StyleName = "DetailEvenStyle";
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "xrLabel23";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cash.Amount", "{0:N}")});
            this.xrAmount.Dpi = 254F;
            this.xrAmount.EvenStyleName = "DetailEvenStyle";
            this.xrAmount.LocationFloat = new DevExpress.Utils.PointFloat(833F, 0F);
            this.xrAmount.Multiline = true;
            this.xrAmount.Name = "xrAmount";
            this.xrAmount.OddStyleName = "DetailOddStyle";
            this.xrAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrAmount.SizeF = new System.Drawing.SizeF(350F, 48F);
            this.xrAmount.StyleName = "DetailEvenStyle";
            this.xrAmount.StylePriority.UseTextAlignment = false;
            this.xrAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlCashMultiply.CanGrow = false;
            this.xrlCashMultiply.Dpi = 254F;
            this.xrlCashMultiply.EvenStyleName = "DetailEvenStyle";
            this.xrlCashMultiply.LocationFloat = new DevExpress.Utils.PointFloat(350F, 0F);
            this.xrlCashMultiply.Name = "xrlCashMultiply";
            this.xrlCashMultiply.OddStyleName = "DetailOddStyle";
            this.xrlCashMultiply.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCashMultiply.SizeF = new System.Drawing.SizeF(64F, 47F);
            this.xrlCashMultiply.StyleName = "DetailEvenStyle";
            this.xrlCashMultiply.StylePriority.UseTextAlignment = false;
            this.xrlCashMultiply.Text = "x";
            this.xrlCashMultiply.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlCashMultiply.WordWrap = false;
            this.xrlCashEqual.CanGrow = false;
            this.xrlCashEqual.Dpi = 254F;
            this.xrlCashEqual.EvenStyleName = "DetailEvenStyle";
            this.xrlCashEqual.LocationFloat = new DevExpress.Utils.PointFloat(764F, 0F);
            this.xrlCashEqual.Name = "xrlCashEqual";
            this.xrlCashEqual.OddStyleName = "DetailOddStyle";
            this.xrlCashEqual.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCashEqual.SizeF = new System.Drawing.SizeF(64F, 47F);
            this.xrlCashEqual.StyleName = "DetailEvenStyle";
            this.xrlCashEqual.StylePriority.UseTextAlignment = false;
            this.xrlCashEqual.Text = "=";
            this.xrlCashEqual.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlCashEqual.WordWrap = false;
            this.GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrCashText});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader2.HeightF = 88F;
            this.GroupHeader2.KeepTogether = true;
            this.GroupHeader2.Level = 1;
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupHeader2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrCashText.CanGrow = false;
            this.xrCashText.Dpi = 254F;
            this.xrCashText.LocationFloat = new DevExpress.Utils.PointFloat(13F, 40F);
            this.xrCashText.Name = "xrCashText";
            this.xrCashText.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        }

        #endregion
    }
}
