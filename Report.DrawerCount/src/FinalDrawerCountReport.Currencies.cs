/*
 * Lays out the voucher, currency and cash/currency difference bands, binding labels to
 * drawerDataSet tables, with the voucher and currency footers summing per group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace Report.DrawerCount
{
    public partial class FinalDrawerCountReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Every control configured here must already be instantiated, because each statement sets
        /// properties on those fields.
        /// </summary>
        private void InitializeComponentPart4()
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
            this.srVoucherDetails.DataMember = "Vouchers";
            this.srVoucherDetails.DataSource = this.drawerDataSet;
            this.srVoucherDetails.Dpi = 254F;
            this.srVoucherDetails.Level = 5;
            this.srVoucherDetails.Name = "srVoucherDetails";
            this.srVoucherDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.srVoucherDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.srVoucherDetails.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailBand_BeforePrint);
            // 
            // Detail7
            // 
            this.Detail7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel74,
            this.xrLabel75});
            this.Detail7.Dpi = 254F;
            this.Detail7.HeightF = 48F;
            this.Detail7.KeepTogether = true;
            this.Detail7.Name = "Detail7";
            this.Detail7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel74
            // 
            this.xrLabel74.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Vouchers.VoucherDescription", "{0}")});
            this.xrLabel74.Dpi = 254F;
            this.xrLabel74.EvenStyleName = "DetailEvenStyle";
            this.xrLabel74.LocationFloat = new DevExpress.Utils.PointFloat(12.99998F, 0F);
            this.xrLabel74.Multiline = true;
            this.xrLabel74.Name = "xrLabel74";
            this.xrLabel74.OddStyleName = "DetailOddStyle";
            this.xrLabel74.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel74.SizeF = new System.Drawing.SizeF(634.9999F, 47F);
            this.xrLabel74.StyleName = "DetailEvenStyle";
            this.xrLabel74.Text = "xrLabel74";
            this.xrLabel74.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel75
            // 
            this.xrLabel75.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Vouchers.Amount", "{0:N}")});
            this.xrLabel75.Dpi = 254F;
            this.xrLabel75.EvenStyleName = "DetailEvenStyle";
            this.xrLabel75.LocationFloat = new DevExpress.Utils.PointFloat(832.7211F, 0F);
            this.xrLabel75.Multiline = true;
            this.xrLabel75.Name = "xrLabel75";
            this.xrLabel75.OddStyleName = "DetailOddStyle";
            this.xrLabel75.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel75.SizeF = new System.Drawing.SizeF(350F, 48F);
            this.xrLabel75.StyleName = "DetailEvenStyle";
            this.xrLabel75.StylePriority.UseTextAlignment = false;
            this.xrLabel75.Text = "xrLabel51";
            this.xrLabel75.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // GroupFooter13
            // 
            this.GroupFooter13.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine9,
            this.xrLabel81,
            this.xrLabel80});
            this.GroupFooter13.Dpi = 254F;
            this.GroupFooter13.HeightF = 101F;
            this.GroupFooter13.Name = "GroupFooter13";
            this.GroupFooter13.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupFooter13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine9
            // 
            this.xrLine9.Dpi = 254F;
            this.xrLine9.LocationFloat = new DevExpress.Utils.PointFloat(12.99995F, 0F);
            this.xrLine9.Name = "xrLine9";
            this.xrLine9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine9.SizeF = new System.Drawing.SizeF(1865F, 13F);
            this.xrLine9.StyleName = "SeparatorLineStyle";
            // 
            // xrLabel81
            // 
            this.xrLabel81.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Vouchers.Amount")});
            this.xrLabel81.Dpi = 254F;
            this.xrLabel81.LocationFloat = new DevExpress.Utils.PointFloat(832.7211F, 25.99998F);
            this.xrLabel81.Multiline = true;
            this.xrLabel81.Name = "xrLabel81";
            this.xrLabel81.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel81.SizeF = new System.Drawing.SizeF(350F, 48F);
            this.xrLabel81.StyleName = "DetailFooterStyle";
            this.xrLabel81.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:N}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrLabel81.Summary = xrSummary1;
            this.xrLabel81.Text = "xrLabel57";
            this.xrLabel81.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel80
            // 
            this.xrLabel80.CanGrow = false;
            this.xrLabel80.Dpi = 254F;
            this.xrLabel80.LocationFloat = new DevExpress.Utils.PointFloat(224.8959F, 25.99998F);
            this.xrLabel80.Name = "xrLabel80";
            this.xrLabel80.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel80.SizeF = new System.Drawing.SizeF(556.0001F, 48F);
            this.xrLabel80.StyleName = "DetailFooterStyle";
            this.xrLabel80.Text = "Total vouchers:";
            this.xrLabel80.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel80.WordWrap = false;
            // 
            // GroupHeader14
            // 
            this.GroupHeader14.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel73});
            this.GroupHeader14.Dpi = 254F;
            this.GroupHeader14.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader14.HeightF = 88F;
            this.GroupHeader14.KeepTogether = true;
            this.GroupHeader14.Level = 1;
            this.GroupHeader14.Name = "GroupHeader14";
            this.GroupHeader14.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupHeader14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel73
            // 
            this.xrLabel73.CanGrow = false;
            this.xrLabel73.Dpi = 254F;
            this.xrLabel73.LocationFloat = new DevExpress.Utils.PointFloat(12.99998F, 40.00002F);
            this.xrLabel73.Name = "xrLabel73";
            this.xrLabel73.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel73.SizeF = new System.Drawing.SizeF(1865.001F, 48F);
            this.xrLabel73.StyleName = "DetailHeaderStyle";
            this.xrLabel73.Text = "Vouchers";
            this.xrLabel73.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel73.WordWrap = false;
            // 
            // srCurrency
            // 
            this.srCurrency.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail8,
            this.GroupFooter15,
            this.GroupHeader16,
            this.DetailReport});
            this.srCurrency.DataMember = "Currencies";
            this.srCurrency.DataSource = this.drawerDataSet;
            this.srCurrency.Dpi = 254F;
            this.srCurrency.Level = 1;
            this.srCurrency.Name = "srCurrency";
            this.srCurrency.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.srCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.srCurrency.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailBand_BeforePrint);
            // 
            // Detail8
            // 
            this.Detail8.Dpi = 254F;
            this.Detail8.HeightF = 0F;
            this.Detail8.KeepTogether = true;
            this.Detail8.Name = "Detail8";
            this.Detail8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupFooter15
            // 
            this.GroupFooter15.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine10,
            this.xrLabel95,
            this.xrlTotalCurrencies});
            this.GroupFooter15.Dpi = 254F;
            this.GroupFooter15.GroupUnion = DevExpress.XtraReports.UI.GroupFooterUnion.WithLastDetail;
            this.GroupFooter15.HeightF = 98F;
            this.GroupFooter15.KeepTogether = true;
            this.GroupFooter15.Name = "GroupFooter15";
            this.GroupFooter15.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupFooter15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine10
            // 
            this.xrLine10.Dpi = 254F;
            this.xrLine10.LocationFloat = new DevExpress.Utils.PointFloat(12.99998F, 0F);
            this.xrLine10.Name = "xrLine10";
            this.xrLine10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine10.SizeF = new System.Drawing.SizeF(1865F, 13F);
            this.xrLine10.StyleName = "SeparatorLineStyle";
            // 
            // xrLabel95
            // 
            this.xrLabel95.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.LocalCurrencyAmount")});
            this.xrLabel95.Dpi = 254F;
            this.xrLabel95.LocationFloat = new DevExpress.Utils.PointFloat(832.9999F, 25.99998F);
            this.xrLabel95.Multiline = true;
            this.xrLabel95.Name = "xrLabel95";
            this.xrLabel95.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel95.SizeF = new System.Drawing.SizeF(350F, 48F);
            this.xrLabel95.StyleName = "DetailFooterStyle";
            this.xrLabel95.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:N}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrLabel95.Summary = xrSummary2;
            this.xrLabel95.Text = "xrLabel95";
            this.xrLabel95.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlTotalCurrencies
            // 
            this.xrlTotalCurrencies.CanGrow = false;
            this.xrlTotalCurrencies.Dpi = 254F;
            this.xrlTotalCurrencies.LocationFloat = new DevExpress.Utils.PointFloat(237.8959F, 25.99998F);
            this.xrlTotalCurrencies.Name = "xrlTotalCurrencies";
            this.xrlTotalCurrencies.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTotalCurrencies.SizeF = new System.Drawing.SizeF(556.0001F, 48F);
            this.xrlTotalCurrencies.StyleName = "DetailFooterStyle";
            this.xrlTotalCurrencies.Text = "Total currencies:";
            this.xrlTotalCurrencies.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlTotalCurrencies.WordWrap = false;
            // 
            // GroupHeader16
            // 
            this.GroupHeader16.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel82,
            this.xrLabel96,
            this.xrlCurrencyAmount,
            this.xrLabel84,
            this.xrlQuantity});
            this.GroupHeader16.Dpi = 254F;
            this.GroupHeader16.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.GroupHeader16.HeightF = 175F;
            this.GroupHeader16.KeepTogether = true;
            this.GroupHeader16.Level = 1;
            this.GroupHeader16.Name = "GroupHeader16";
            this.GroupHeader16.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.GroupHeader16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel82
            // 
            this.xrLabel82.CanGrow = false;
            this.xrLabel82.Dpi = 254F;
            this.xrLabel82.LocationFloat = new DevExpress.Utils.PointFloat(12.99998F, 40.00002F);
            this.xrLabel82.Name = "xrLabel82";
            this.xrLabel82.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel82.SizeF = new System.Drawing.SizeF(1865.001F, 48F);
            this.xrLabel82.StyleName = "DetailHeaderStyle";
            this.xrLabel82.Text = "Currencies";
            this.xrLabel82.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel82.WordWrap = false;
            // 
            // xrLabel96
            // 
            this.xrLabel96.CanGrow = false;
            this.xrLabel96.Dpi = 254F;
            this.xrLabel96.LocationFloat = new DevExpress.Utils.PointFloat(1197.999F, 96.00004F);
            this.xrLabel96.Name = "xrLabel96";
            this.xrLabel96.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel96.SizeF = new System.Drawing.SizeF(677F, 79F);
            this.xrLabel96.StyleName = "ParameterValuesStyle";
            this.xrLabel96.StylePriority.UseTextAlignment = false;
            this.xrLabel96.Text = "Description";
            this.xrLabel96.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlCurrencyAmount
            // 
            this.xrlCurrencyAmount.CanGrow = false;
            this.xrlCurrencyAmount.Dpi = 254F;
            this.xrlCurrencyAmount.LocationFloat = new DevExpress.Utils.PointFloat(495.7917F, 95.99995F);
            this.xrlCurrencyAmount.Name = "xrlCurrencyAmount";
            this.xrlCurrencyAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrencyAmount.SizeF = new System.Drawing.SizeF(278.2085F, 79F);
            this.xrlCurrencyAmount.StyleName = "ParameterValuesStyle";
            this.xrlCurrencyAmount.StylePriority.UseTextAlignment = false;
            this.xrlCurrencyAmount.Text = "Change";
            this.xrlCurrencyAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel84
            // 
            this.xrLabel84.CanGrow = false;
            this.xrLabel84.Dpi = 254F;
            this.xrLabel84.LocationFloat = new DevExpress.Utils.PointFloat(827.0001F, 96.00004F);
            this.xrLabel84.Name = "xrLabel84";
            this.xrLabel84.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel84.SizeF = new System.Drawing.SizeF(350F, 79F);
            this.xrLabel84.StyleName = "ParameterValuesStyle";
            this.xrLabel84.StylePriority.UseTextAlignment = false;
            this.xrLabel84.Text = "Total";
            this.xrLabel84.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlQuantity
            // 
            this.xrlQuantity.CanGrow = false;
            this.xrlQuantity.Dpi = 254F;
            this.xrlQuantity.LocationFloat = new DevExpress.Utils.PointFloat(0F, 95.99995F);
            this.xrlQuantity.Name = "xrlQuantity";
            this.xrlQuantity.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlQuantity.SizeF = new System.Drawing.SizeF(431.625F, 78.99998F);
            this.xrlQuantity.StyleName = "ParameterValuesStyle";
            this.xrlQuantity.StylePriority.UseTextAlignment = false;
            this.xrlQuantity.Text = "Amount";
            this.xrlQuantity.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.GroupFooter1});
            this.DetailReport.DataMember = "Currencies.Currencies_CurrenciesDetails";
            this.DetailReport.DataSource = this.drawerDataSet;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel61,
            this.xrLabel62,
            this.xrLabel53,
            this.xrLabel14,
            this.xrLabel16});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 57F;
            this.Detail1.Name = "Detail1";
            this.Detail1.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("CurrencyValue", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            // 
            // xrLabel61
            // 
            this.xrLabel61.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel61.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.Currencies_CurrenciesDetails.CurrencyAmount", "{0:N}")});
            this.xrLabel61.Dpi = 254F;
            this.xrLabel61.EvenStyleName = "DetailEvenStyle";
            this.xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(298.9374F, 7.999996F);
            this.xrLabel61.Multiline = true;
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.OddStyleName = "DetailOddStyle";
            this.xrLabel61.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel61.SizeF = new System.Drawing.SizeF(132.6875F, 48F);
            this.xrLabel61.StyleName = "DetailEvenStyle";
            this.xrLabel61.StylePriority.UseBorders = false;
            this.xrLabel61.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:0.00}";
            this.xrLabel61.Summary = xrSummary3;
            this.xrLabel61.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel62
            // 
            this.xrLabel62.CanGrow = false;
            this.xrLabel62.Dpi = 254F;
            this.xrLabel62.EvenStyleName = "DetailEvenStyle";
            this.xrLabel62.LocationFloat = new DevExpress.Utils.PointFloat(261.9374F, 7.999996F);
            this.xrLabel62.Name = "xrLabel62";
            this.xrLabel62.OddStyleName = "DetailOddStyle";
            this.xrLabel62.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel62.SizeF = new System.Drawing.SizeF(37F, 48F);
            this.xrLabel62.StyleName = "DetailEvenStyle";
            this.xrLabel62.StylePriority.UseTextAlignment = false;
            this.xrLabel62.Text = "=";
            this.xrLabel62.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel62.WordWrap = false;
            // 
            // xrLabel53
            // 
            this.xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel53.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.Currencies_CurrenciesDetails.CurrencyValue", "{0:N}")});
            this.xrLabel53.Dpi = 254F;
            this.xrLabel53.EvenStyleName = "DetailEvenStyle";
            this.xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(114.4376F, 7.999996F);
            this.xrLabel53.Multiline = true;
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.OddStyleName = "DetailOddStyle";
            this.xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel53.SizeF = new System.Drawing.SizeF(147.4999F, 48F);
            this.xrLabel53.StyleName = "DetailEvenStyle";
            this.xrLabel53.StylePriority.UseBorders = false;
            this.xrLabel53.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:0.00}";
            this.xrLabel53.Summary = xrSummary4;
            this.xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel14.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.Currencies_CurrenciesDetails.CurrencyQuantity", "{0:#,#}")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.EvenStyleName = "DetailEvenStyle";
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7.999996F);
            this.xrLabel14.Multiline = true;
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.OddStyleName = "DetailOddStyle";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(73.9584F, 48F);
            this.xrLabel14.StyleName = "DetailEvenStyle";
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:0.00}";
            this.xrLabel14.Summary = xrSummary5;
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.CanGrow = false;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.EvenStyleName = "DetailEvenStyle";
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(73.95842F, 7.999996F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.OddStyleName = "DetailOddStyle";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(39.83334F, 47F);
            this.xrLabel16.StyleName = "DetailEvenStyle";
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.Text = "x";
            this.xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel16.WordWrap = false;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel83,
            this.xrlMultiplier,
            this.xrlEqual,
            this.xrLabel87,
            this.xrlAmountDetail,
            this.xrLabel89});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 106F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel83
            // 
            this.xrLabel83.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.CurrencyDescription")});
            this.xrLabel83.Dpi = 254F;
            this.xrLabel83.LocationFloat = new DevExpress.Utils.PointFloat(1217.896F, 11.77076F);
            this.xrLabel83.Multiline = true;
            this.xrLabel83.Name = "xrLabel83";
            this.xrLabel83.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel83.SizeF = new System.Drawing.SizeF(677F, 48F);
            this.xrLabel83.StyleName = "ParameterValuesStyle";
            this.xrLabel83.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:N}";
            this.xrLabel83.Summary = xrSummary6;
            this.xrLabel83.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlMultiplier
            // 
            this.xrlMultiplier.CanGrow = false;
            this.xrlMultiplier.Dpi = 254F;
            this.xrlMultiplier.LocationFloat = new DevExpress.Utils.PointFloat(432.6876F, 12.27073F);
            this.xrlMultiplier.Name = "xrlMultiplier";
            this.xrlMultiplier.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlMultiplier.SizeF = new System.Drawing.SizeF(64F, 47F);
            this.xrlMultiplier.StyleName = "ParameterValuesStyle";
            this.xrlMultiplier.StylePriority.UseTextAlignment = false;
            this.xrlMultiplier.Text = "x";
            this.xrlMultiplier.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlMultiplier.WordWrap = false;
            // 
            // xrlEqual
            // 
            this.xrlEqual.CanGrow = false;
            this.xrlEqual.Dpi = 254F;
            this.xrlEqual.LocationFloat = new DevExpress.Utils.PointFloat(793.896F, 12.27073F);
            this.xrlEqual.Name = "xrlEqual";
            this.xrlEqual.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlEqual.SizeF = new System.Drawing.SizeF(34F, 47F);
            this.xrlEqual.StyleName = "ParameterValuesStyle";
            this.xrlEqual.StylePriority.UseTextAlignment = false;
            this.xrlEqual.Text = "=";
            this.xrlEqual.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlEqual.WordWrap = false;
            // 
            // xrLabel87
            // 
            this.xrLabel87.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.LocalCurrencyAmount", "{0:N}")});
            this.xrLabel87.Dpi = 254F;
            this.xrLabel87.LocationFloat = new DevExpress.Utils.PointFloat(833.8958F, 11.77076F);
            this.xrLabel87.Multiline = true;
            this.xrLabel87.Name = "xrLabel87";
            this.xrLabel87.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel87.SizeF = new System.Drawing.SizeF(350F, 48F);
            this.xrLabel87.StyleName = "ParameterValuesStyle";
            this.xrLabel87.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:N}";
            this.xrLabel87.Summary = xrSummary7;
            this.xrLabel87.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlAmountDetail
            // 
            this.xrlAmountDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.Amount")});
            this.xrlAmountDetail.Dpi = 254F;
            this.xrlAmountDetail.LocationFloat = new DevExpress.Utils.PointFloat(496.6875F, 11.77076F);
            this.xrlAmountDetail.Multiline = true;
            this.xrlAmountDetail.Name = "xrlAmountDetail";
            this.xrlAmountDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlAmountDetail.SizeF = new System.Drawing.SizeF(297.2084F, 48F);
            this.xrlAmountDetail.StyleName = "ParameterValuesStyle";
            this.xrlAmountDetail.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:0.00}";
            this.xrlAmountDetail.Summary = xrSummary8;
            this.xrlAmountDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel89
            // 
            this.xrLabel89.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Currencies.CurrencyQuantity", "{0:N}")});
            this.xrLabel89.Dpi = 254F;
            this.xrLabel89.LocationFloat = new DevExpress.Utils.PointFloat(0.8957672F, 11.77076F);
            this.xrLabel89.Multiline = true;
            this.xrLabel89.Name = "xrLabel89";
            this.xrLabel89.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel89.SizeF = new System.Drawing.SizeF(430.729F, 48F);
            this.xrLabel89.StyleName = "ParameterValuesStyle";
            this.xrLabel89.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:0.00}";
            this.xrLabel89.Summary = xrSummary9;
            this.xrLabel89.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // grpCashDifference
            // 
            this.grpCashDifference.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel35,
            this.xrlCashDifference,
            this.xrlSoldCash,
            this.xrlCashMovements,
            this.xrlInitialCash,
            this.xrlCountedCash,
            this.xrLabel119,
            this.xrLabel118,
            this.xrLabel117,
            this.xrLabel115,
            this.xrLabel114});
            this.grpCashDifference.Dpi = 254F;
            this.grpCashDifference.HeightF = 381F;
            this.grpCashDifference.KeepTogether = true;
            this.grpCashDifference.Level = 2;
            this.grpCashDifference.Name = "grpCashDifference";
            this.grpCashDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpCashDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.grpCashDifference.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpCashDifference_BeforePrint);
            // 
            // xrLabel35
            // 
            this.xrLabel35.CanGrow = false;
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(12.99995F, 26.00003F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(1865.001F, 48F);
            this.xrLabel35.StyleName = "DetailHeaderStyle";
            this.xrLabel35.Text = "Cash";
            this.xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel35.WordWrap = false;
            // 
            // xrlCashDifference
            // 
            this.xrlCashDifference.Dpi = 254F;
            this.xrlCashDifference.LocationFloat = new DevExpress.Utils.PointFloat(793.9999F, 304.0092F);
            this.xrlCashDifference.Multiline = true;
            this.xrlCashDifference.Name = "xrlCashDifference";
            this.xrlCashDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCashDifference.SizeF = new System.Drawing.SizeF(389F, 55F);
            this.xrlCashDifference.StyleName = "DetailFooterStyle";
            this.xrlCashDifference.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:N}";
            this.xrlCashDifference.Summary = xrSummary10;
            this.xrlCashDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlSoldCash
            // 
            this.xrlSoldCash.Dpi = 254F;
            this.xrlSoldCash.LocationFloat = new DevExpress.Utils.PointFloat(833.0001F, 251.0008F);
            this.xrlSoldCash.Multiline = true;
            this.xrlSoldCash.Name = "xrlSoldCash";
            this.xrlSoldCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSoldCash.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlSoldCash.StyleName = "ParameterValuesStyle";
            this.xrlSoldCash.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:N}";
            this.xrlSoldCash.Summary = xrSummary11;
            this.xrlSoldCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlCashMovements
            // 
            this.xrlCashMovements.Dpi = 254F;
            this.xrlCashMovements.LocationFloat = new DevExpress.Utils.PointFloat(833.0001F, 198F);
            this.xrlCashMovements.Multiline = true;
            this.xrlCashMovements.Name = "xrlCashMovements";
            this.xrlCashMovements.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCashMovements.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCashMovements.StyleName = "ParameterValuesStyle";
            this.xrlCashMovements.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0:N}";
            this.xrlCashMovements.Summary = xrSummary12;
            this.xrlCashMovements.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlInitialCash
            // 
            this.xrlInitialCash.Dpi = 254F;
            this.xrlInitialCash.LocationFloat = new DevExpress.Utils.PointFloat(833.0001F, 146.0006F);
            this.xrlInitialCash.Multiline = true;
            this.xrlInitialCash.Name = "xrlInitialCash";
            this.xrlInitialCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlInitialCash.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlInitialCash.StyleName = "ParameterValuesStyle";
            this.xrlInitialCash.StylePriority.UseTextAlignment = false;
            xrSummary13.FormatString = "{0:N}";
            this.xrlInitialCash.Summary = xrSummary13;
            this.xrlInitialCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlCountedCash
            // 
            this.xrlCountedCash.Dpi = 254F;
            this.xrlCountedCash.LocationFloat = new DevExpress.Utils.PointFloat(833F, 92.99998F);
            this.xrlCountedCash.Multiline = true;
            this.xrlCountedCash.Name = "xrlCountedCash";
            this.xrlCountedCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCountedCash.SizeF = new System.Drawing.SizeF(349.0001F, 40F);
            this.xrlCountedCash.StyleName = "ParameterValuesStyle";
            this.xrlCountedCash.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:N}";
            this.xrlCountedCash.Summary = xrSummary14;
            this.xrlCountedCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel119
            // 
            this.xrLabel119.CanGrow = false;
            this.xrLabel119.Dpi = 254F;
            this.xrLabel119.LocationFloat = new DevExpress.Utils.PointFloat(237.9999F, 304.0005F);
            this.xrLabel119.Name = "xrLabel119";
            this.xrLabel119.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel119.SizeF = new System.Drawing.SizeF(556.0001F, 55F);
            this.xrLabel119.StyleName = "DetailFooterStyle";
            this.xrLabel119.Text = "Difference:";
            this.xrLabel119.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel119.WordWrap = false;
            // 
            // xrLabel118
            // 
            this.xrLabel118.CanGrow = false;
            this.xrLabel118.Dpi = 254F;
            this.xrLabel118.LocationFloat = new DevExpress.Utils.PointFloat(238F, 251.0008F);
            this.xrLabel118.Name = "xrLabel118";
            this.xrLabel118.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel118.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel118.StyleName = "ParameterLabelsStyle";
            this.xrLabel118.Text = "Sold amount:";
            this.xrLabel118.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel118.WordWrap = false;
            // 
            // xrLabel117
            // 
            this.xrLabel117.CanGrow = false;
            this.xrLabel117.Dpi = 254F;
            this.xrLabel117.LocationFloat = new DevExpress.Utils.PointFloat(238F, 198F);
            this.xrLabel117.Name = "xrLabel117";
            this.xrLabel117.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel117.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel117.StyleName = "ParameterLabelsStyle";
            this.xrLabel117.Text = "Drawer movements:";
            this.xrLabel117.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel117.WordWrap = false;
            // 
            // xrLabel115
            // 
            this.xrLabel115.CanGrow = false;
            this.xrLabel115.Dpi = 254F;
            this.xrLabel115.LocationFloat = new DevExpress.Utils.PointFloat(238F, 146.0006F);
            this.xrLabel115.Name = "xrLabel115";
            this.xrLabel115.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel115.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel115.StyleName = "ParameterLabelsStyle";
            this.xrLabel115.Text = "From initial count:";
            this.xrLabel115.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel115.WordWrap = false;
            // 
            // xrLabel114
            // 
            this.xrLabel114.CanGrow = false;
            this.xrLabel114.Dpi = 254F;
            this.xrLabel114.LocationFloat = new DevExpress.Utils.PointFloat(238F, 92.99998F);
            this.xrLabel114.Name = "xrLabel114";
            this.xrLabel114.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel114.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel114.StyleName = "ParameterLabelsStyle";
            this.xrLabel114.Text = "Counted amount:";
            this.xrLabel114.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel114.WordWrap = false;
            // 
            // grpCurrencyDifference
            // 
            this.grpCurrencyDifference.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCurrenciesMovements,
            this.xrLabel42,
            this.xrLabel127,
            this.xrlCurrencyDifference,
            this.xrLabel126,
            this.xrlInitialCurrencies,
            this.xrlCountedCurrency,
            this.xrLabel121,
            this.xrLabel34,
            this.xrLabel33,
            this.xrLabel32});
            this.grpCurrencyDifference.Dpi = 254F;
            this.grpCurrencyDifference.HeightF = 384F;
            this.grpCurrencyDifference.KeepTogether = true;
            this.grpCurrencyDifference.Level = 3;
            this.grpCurrencyDifference.Name = "grpCurrencyDifference";
            this.grpCurrencyDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpCurrencyDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.grpCurrencyDifference.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpCurrencyDifference_BeforePrint);
            // 
            // xrlCurrenciesMovements
            // 
            this.xrlCurrenciesMovements.Dpi = 254F;
            this.xrlCurrenciesMovements.LocationFloat = new DevExpress.Utils.PointFloat(833.0001F, 198.0001F);
            this.xrlCurrenciesMovements.Multiline = true;
            this.xrlCurrenciesMovements.Name = "xrlCurrenciesMovements";
            this.xrlCurrenciesMovements.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrenciesMovements.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCurrenciesMovements.StyleName = "ParameterValuesStyle";
            this.xrlCurrenciesMovements.StylePriority.UseTextAlignment = false;
            xrSummary15.FormatString = "{0:N}";
            this.xrlCurrenciesMovements.Summary = xrSummary15;
            this.xrlCurrenciesMovements.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel42
            // 
            this.xrLabel42.CanGrow = false;
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(238F, 198.0001F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel42.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel42.StyleName = "ParameterLabelsStyle";
            this.xrLabel42.Text = "Drawer movements:";
            this.xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel42.WordWrap = false;
            // 
            // xrLabel127
            // 
            this.xrLabel127.CanGrow = false;
            this.xrLabel127.Dpi = 254F;
            this.xrLabel127.LocationFloat = new DevExpress.Utils.PointFloat(12.99995F, 26.00003F);
            this.xrLabel127.Name = "xrLabel127";
            this.xrLabel127.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel127.SizeF = new System.Drawing.SizeF(1865.001F, 48F);
            this.xrLabel127.StyleName = "DetailHeaderStyle";
            this.xrLabel127.Text = "Currencies";
            this.xrLabel127.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel127.WordWrap = false;
            // 
            // xrlCurrencyDifference
            // 
            this.xrlCurrencyDifference.Dpi = 254F;
            this.xrlCurrencyDifference.LocationFloat = new DevExpress.Utils.PointFloat(794F, 304.0009F);
        }
    }
}
