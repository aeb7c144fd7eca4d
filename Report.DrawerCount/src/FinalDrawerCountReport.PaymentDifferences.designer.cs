using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using QUAVORIX.SharedData;
using DevExpress.XtraPrinting;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using DevExpress.XtraGrid.Columns;
using QUAVORIX.DbHelper;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QUAVORIX.Utilities;

namespace Report.DrawerCount
{
    public partial class FinalDrawerCountReport
    {
        #region Generated Code

        private void InitializeComponentPart5()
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
            this.xrlCurrencyDifference.Multiline = true;
            this.xrlCurrencyDifference.Name = "xrlCurrencyDifference";
            this.xrlCurrencyDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrencyDifference.SizeF = new System.Drawing.SizeF(389.0039F, 55F);
            this.xrlCurrencyDifference.StyleName = "DetailFooterStyle";
            this.xrlCurrencyDifference.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:N}";
            this.xrlCurrencyDifference.Summary = xrSummary1;
            this.xrlCurrencyDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel126
            // 
            this.xrLabel126.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.SoldCurrencyAmount", "{0:N}")});
            this.xrLabel126.Dpi = 254F;
            this.xrLabel126.LocationFloat = new DevExpress.Utils.PointFloat(833F, 251.2333F);
            this.xrLabel126.Multiline = true;
            this.xrLabel126.Name = "xrLabel126";
            this.xrLabel126.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel126.SizeF = new System.Drawing.SizeF(349.0104F, 40F);
            this.xrLabel126.StyleName = "ParameterValuesStyle";
            this.xrLabel126.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:N}";
            this.xrLabel126.Summary = xrSummary2;
            this.xrLabel126.Text = "xrLabel126";
            this.xrLabel126.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlInitialCurrencies
            // 
            this.xrlInitialCurrencies.Dpi = 254F;
            this.xrlInitialCurrencies.LocationFloat = new DevExpress.Utils.PointFloat(833F, 145.8333F);
            this.xrlInitialCurrencies.Multiline = true;
            this.xrlInitialCurrencies.Name = "xrlInitialCurrencies";
            this.xrlInitialCurrencies.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlInitialCurrencies.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlInitialCurrencies.StyleName = "ParameterValuesStyle";
            this.xrlInitialCurrencies.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:N}";
            this.xrlInitialCurrencies.Summary = xrSummary3;
            this.xrlInitialCurrencies.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlCountedCurrency
            // 
            this.xrlCountedCurrency.Dpi = 254F;
            this.xrlCountedCurrency.LocationFloat = new DevExpress.Utils.PointFloat(833F, 93F);
            this.xrlCountedCurrency.Multiline = true;
            this.xrlCountedCurrency.Name = "xrlCountedCurrency";
            this.xrlCountedCurrency.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCountedCurrency.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCountedCurrency.StyleName = "ParameterValuesStyle";
            this.xrlCountedCurrency.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:N}";
            this.xrlCountedCurrency.Summary = xrSummary4;
            this.xrlCountedCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel121
            // 
            this.xrLabel121.CanGrow = false;
            this.xrLabel121.Dpi = 254F;
            this.xrLabel121.LocationFloat = new DevExpress.Utils.PointFloat(238F, 304F);
            this.xrLabel121.Name = "xrLabel121";
            this.xrLabel121.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel121.SizeF = new System.Drawing.SizeF(556F, 55.5F);
            this.xrLabel121.StyleName = "DetailFooterStyle";
            this.xrLabel121.Text = "Difference:";
            this.xrLabel121.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel121.WordWrap = false;
            // 
            // xrLabel34
            // 
            this.xrLabel34.CanGrow = false;
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(238F, 251F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new System.Drawing.SizeF(556F, 40.37332F);
            this.xrLabel34.StyleName = "ParameterLabelsStyle";
            this.xrLabel34.Text = "Sold amount:";
            this.xrLabel34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel34.WordWrap = false;
            // 
            // xrLabel33
            // 
            this.xrLabel33.CanGrow = false;
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(238F, 145.6666F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(556.1666F, 40F);
            this.xrLabel33.StyleName = "ParameterLabelsStyle";
            this.xrLabel33.Text = "From initial count:";
            this.xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel33.WordWrap = false;
            // 
            // xrLabel32
            // 
            this.xrLabel32.CanGrow = false;
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(238F, 93F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel32.StyleName = "ParameterLabelsStyle";
            this.xrLabel32.Text = "Counted amount:";
            this.xrLabel32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel32.WordWrap = false;
            // 
            // grpCreditDifference
            // 
            this.grpCreditDifference.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCreditCardsMovements,
            this.xrLabel50,
            this.xrLabel132,
            this.xrlCreditCardDifference,
            this.xrlSoldCreditCard,
            this.xrlCountedCreditCard,
            this.xrLabel93,
            this.xrLabel92,
            this.xrLabel90});
            this.grpCreditDifference.Dpi = 254F;
            this.grpCreditDifference.HeightF = 328F;
            this.grpCreditDifference.KeepTogether = true;
            this.grpCreditDifference.Level = 4;
            this.grpCreditDifference.Name = "grpCreditDifference";
            this.grpCreditDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpCreditDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.grpCreditDifference.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpGenericDifference_BeforePrint);
            // 
            // xrlCreditCardsMovements
            // 
            this.xrlCreditCardsMovements.Dpi = 254F;
            this.xrlCreditCardsMovements.LocationFloat = new DevExpress.Utils.PointFloat(833F, 146F);
            this.xrlCreditCardsMovements.Multiline = true;
            this.xrlCreditCardsMovements.Name = "xrlCreditCardsMovements";
            this.xrlCreditCardsMovements.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCreditCardsMovements.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCreditCardsMovements.StyleName = "ParameterValuesStyle";
            this.xrlCreditCardsMovements.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:N}";
            this.xrlCreditCardsMovements.Summary = xrSummary5;
            this.xrlCreditCardsMovements.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel50
            // 
            this.xrLabel50.CanGrow = false;
            this.xrLabel50.Dpi = 254F;
            this.xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(238F, 145.6666F);
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel50.SizeF = new System.Drawing.SizeF(556.1666F, 40F);
            this.xrLabel50.StyleName = "ParameterLabelsStyle";
            this.xrLabel50.Text = "Drawer movements:";
            this.xrLabel50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel50.WordWrap = false;
            // 
            // xrLabel132
            // 
            this.xrLabel132.CanGrow = false;
            this.xrLabel132.Dpi = 254F;
            this.xrLabel132.LocationFloat = new DevExpress.Utils.PointFloat(13F, 26F);
            this.xrLabel132.Name = "xrLabel132";
            this.xrLabel132.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel132.SizeF = new System.Drawing.SizeF(1865.289F, 48F);
            this.xrLabel132.StyleName = "DetailHeaderStyle";
            this.xrLabel132.Text = "Credit cards";
            this.xrLabel132.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel132.WordWrap = false;
            // 
            // xrlCreditCardDifference
            // 
            this.xrlCreditCardDifference.Dpi = 254F;
            this.xrlCreditCardDifference.LocationFloat = new DevExpress.Utils.PointFloat(794F, 251F);
            this.xrlCreditCardDifference.Multiline = true;
            this.xrlCreditCardDifference.Name = "xrlCreditCardDifference";
            this.xrlCreditCardDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCreditCardDifference.SizeF = new System.Drawing.SizeF(389.0039F, 55F);
            this.xrlCreditCardDifference.StyleName = "DetailFooterStyle";
            this.xrlCreditCardDifference.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:N}";
            this.xrlCreditCardDifference.Summary = xrSummary6;
            this.xrlCreditCardDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlSoldCreditCard
            // 
            this.xrlSoldCreditCard.Dpi = 254F;
            this.xrlSoldCreditCard.LocationFloat = new DevExpress.Utils.PointFloat(833F, 197.6666F);
            this.xrlSoldCreditCard.Multiline = true;
            this.xrlSoldCreditCard.Name = "xrlSoldCreditCard";
            this.xrlSoldCreditCard.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSoldCreditCard.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlSoldCreditCard.StyleName = "ParameterValuesStyle";
            this.xrlSoldCreditCard.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:N}";
            this.xrlSoldCreditCard.Summary = xrSummary7;
            this.xrlSoldCreditCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlCountedCreditCard
            // 
            this.xrlCountedCreditCard.Dpi = 254F;
            this.xrlCountedCreditCard.LocationFloat = new DevExpress.Utils.PointFloat(833F, 93F);
            this.xrlCountedCreditCard.Multiline = true;
            this.xrlCountedCreditCard.Name = "xrlCountedCreditCard";
            this.xrlCountedCreditCard.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCountedCreditCard.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCountedCreditCard.StyleName = "ParameterValuesStyle";
            this.xrlCountedCreditCard.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:N}";
            this.xrlCountedCreditCard.Summary = xrSummary8;
            this.xrlCountedCreditCard.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel93
            // 
            this.xrLabel93.CanGrow = false;
            this.xrLabel93.Dpi = 254F;
            this.xrLabel93.LocationFloat = new DevExpress.Utils.PointFloat(238F, 251F);
            this.xrLabel93.Name = "xrLabel93";
            this.xrLabel93.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel93.SizeF = new System.Drawing.SizeF(556F, 55.5F);
            this.xrLabel93.StyleName = "DetailFooterStyle";
            this.xrLabel93.Text = "Difference:";
            this.xrLabel93.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel93.WordWrap = false;
            // 
            // xrLabel92
            // 
            this.xrLabel92.CanGrow = false;
            this.xrLabel92.Dpi = 254F;
            this.xrLabel92.LocationFloat = new DevExpress.Utils.PointFloat(238F, 197.6666F);
            this.xrLabel92.Name = "xrLabel92";
            this.xrLabel92.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel92.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel92.StyleName = "ParameterLabelsStyle";
            this.xrLabel92.Text = "Sold amount:";
            this.xrLabel92.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel92.WordWrap = false;
            // 
            // xrLabel90
            // 
            this.xrLabel90.CanGrow = false;
            this.xrLabel90.Dpi = 254F;
            this.xrLabel90.LocationFloat = new DevExpress.Utils.PointFloat(238F, 93F);
            this.xrLabel90.Name = "xrLabel90";
            this.xrLabel90.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel90.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel90.StyleName = "ParameterLabelsStyle";
            this.xrLabel90.Text = "Counted amount:";
            this.xrLabel90.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel90.WordWrap = false;
            // 
            // grpVoucherDifference
            // 
            this.grpVoucherDifference.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlVouchersMovements,
            this.xrLabel51,
            this.xrLabel137,
            this.xrlVoucherDifference,
            this.xrlSoldVouchers,
            this.xrlCountedVoucher,
            this.xrLabel133,
            this.xrLabel129,
            this.xrLabel91});
            this.grpVoucherDifference.Dpi = 254F;
            this.grpVoucherDifference.HeightF = 324.9667F;
            this.grpVoucherDifference.KeepTogether = true;
            this.grpVoucherDifference.Level = 5;
            this.grpVoucherDifference.Name = "grpVoucherDifference";
            this.grpVoucherDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpVoucherDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.grpVoucherDifference.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpGenericDifference_BeforePrint);
            // 
            // xrlVouchersMovements
            // 
            this.xrlVouchersMovements.Dpi = 254F;
            this.xrlVouchersMovements.LocationFloat = new DevExpress.Utils.PointFloat(833F, 145.8333F);
            this.xrlVouchersMovements.Multiline = true;
            this.xrlVouchersMovements.Name = "xrlVouchersMovements";
            this.xrlVouchersMovements.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVouchersMovements.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlVouchersMovements.StyleName = "ParameterValuesStyle";
            this.xrlVouchersMovements.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:N}";
            this.xrlVouchersMovements.Summary = xrSummary9;
            this.xrlVouchersMovements.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel51
            // 
            this.xrLabel51.CanGrow = false;
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(238F, 145.6666F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(556.1666F, 40F);
            this.xrLabel51.StyleName = "ParameterLabelsStyle";
            this.xrLabel51.Text = "Drawer movements:";
            this.xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel51.WordWrap = false;
            // 
            // xrLabel137
            // 
            this.xrLabel137.CanGrow = false;
            this.xrLabel137.Dpi = 254F;
            this.xrLabel137.LocationFloat = new DevExpress.Utils.PointFloat(13F, 26F);
            this.xrLabel137.Name = "xrLabel137";
            this.xrLabel137.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel137.SizeF = new System.Drawing.SizeF(1865.289F, 48F);
            this.xrLabel137.StyleName = "DetailHeaderStyle";
            this.xrLabel137.Text = "Vouchers";
            this.xrLabel137.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel137.WordWrap = false;
            // 
            // xrlVoucherDifference
            // 
            this.xrlVoucherDifference.Dpi = 254F;
            this.xrlVoucherDifference.LocationFloat = new DevExpress.Utils.PointFloat(794F, 251F);
            this.xrlVoucherDifference.Multiline = true;
            this.xrlVoucherDifference.Name = "xrlVoucherDifference";
            this.xrlVoucherDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVoucherDifference.SizeF = new System.Drawing.SizeF(389.0039F, 55F);
            this.xrlVoucherDifference.StyleName = "DetailFooterStyle";
            this.xrlVoucherDifference.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:N}";
            this.xrlVoucherDifference.Summary = xrSummary10;
            this.xrlVoucherDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlSoldVouchers
            // 
            this.xrlSoldVouchers.Dpi = 254F;
            this.xrlSoldVouchers.LocationFloat = new DevExpress.Utils.PointFloat(833F, 197.6667F);
            this.xrlSoldVouchers.Multiline = true;
            this.xrlSoldVouchers.Name = "xrlSoldVouchers";
            this.xrlSoldVouchers.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSoldVouchers.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlSoldVouchers.StyleName = "ParameterValuesStyle";
            this.xrlSoldVouchers.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:N}";
            this.xrlSoldVouchers.Summary = xrSummary11;
            this.xrlSoldVouchers.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlCountedVoucher
            // 
            this.xrlCountedVoucher.Dpi = 254F;
            this.xrlCountedVoucher.LocationFloat = new DevExpress.Utils.PointFloat(833F, 93F);
            this.xrlCountedVoucher.Multiline = true;
            this.xrlCountedVoucher.Name = "xrlCountedVoucher";
            this.xrlCountedVoucher.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCountedVoucher.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCountedVoucher.StyleName = "ParameterValuesStyle";
            this.xrlCountedVoucher.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0:N}";
            this.xrlCountedVoucher.Summary = xrSummary12;
            this.xrlCountedVoucher.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel133
            // 
            this.xrLabel133.CanGrow = false;
            this.xrLabel133.Dpi = 254F;
            this.xrLabel133.LocationFloat = new DevExpress.Utils.PointFloat(238F, 251F);
            this.xrLabel133.Name = "xrLabel133";
            this.xrLabel133.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel133.SizeF = new System.Drawing.SizeF(556F, 55.5F);
            this.xrLabel133.StyleName = "DetailFooterStyle";
            this.xrLabel133.Text = "Difference:";
            this.xrLabel133.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel133.WordWrap = false;
            // 
            // xrLabel129
            // 
            this.xrLabel129.CanGrow = false;
            this.xrLabel129.Dpi = 254F;
            this.xrLabel129.LocationFloat = new DevExpress.Utils.PointFloat(238F, 197.6666F);
            this.xrLabel129.Name = "xrLabel129";
            this.xrLabel129.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel129.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel129.StyleName = "ParameterLabelsStyle";
            this.xrLabel129.Text = "Sold amount:";
            this.xrLabel129.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel129.WordWrap = false;
            // 
            // xrLabel91
            // 
            this.xrLabel91.CanGrow = false;
            this.xrLabel91.Dpi = 254F;
            this.xrLabel91.LocationFloat = new DevExpress.Utils.PointFloat(238F, 93F);
            this.xrLabel91.Name = "xrLabel91";
            this.xrLabel91.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel91.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel91.StyleName = "ParameterLabelsStyle";
            this.xrLabel91.Text = "Counted amount:";
            this.xrLabel91.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel91.WordWrap = false;
            // 
            // grpChequeDifference
            // 
            this.grpChequeDifference.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlChequesMovements,
            this.xrLabel52,
            this.xrLabel144,
            this.xrlChequeDifference,
            this.xrlSoldCheques,
            this.xrlCountedCheque,
            this.xrLabel140,
            this.xrLabel139,
            this.xrLabel138});
            this.grpChequeDifference.Dpi = 254F;
            this.grpChequeDifference.HeightF = 325F;
            this.grpChequeDifference.KeepTogether = true;
            this.grpChequeDifference.Level = 6;
            this.grpChequeDifference.Name = "grpChequeDifference";
            this.grpChequeDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpChequeDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.grpChequeDifference.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpGenericDifference_BeforePrint);
            // 
            // xrlChequesMovements
            // 
            this.xrlChequesMovements.Dpi = 254F;
            this.xrlChequesMovements.LocationFloat = new DevExpress.Utils.PointFloat(833F, 145.8333F);
            this.xrlChequesMovements.Multiline = true;
            this.xrlChequesMovements.Name = "xrlChequesMovements";
            this.xrlChequesMovements.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlChequesMovements.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlChequesMovements.StyleName = "ParameterValuesStyle";
            this.xrlChequesMovements.StylePriority.UseTextAlignment = false;
            xrSummary13.FormatString = "{0:N}";
            this.xrlChequesMovements.Summary = xrSummary13;
            this.xrlChequesMovements.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel52
            // 
            this.xrLabel52.CanGrow = false;
            this.xrLabel52.Dpi = 254F;
            this.xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(238F, 145.6666F);
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel52.SizeF = new System.Drawing.SizeF(556.1666F, 40F);
            this.xrLabel52.StyleName = "ParameterLabelsStyle";
            this.xrLabel52.Text = "Drawer movements:";
            this.xrLabel52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel52.WordWrap = false;
            // 
            // xrLabel144
            // 
            this.xrLabel144.CanGrow = false;
            this.xrLabel144.Dpi = 254F;
            this.xrLabel144.LocationFloat = new DevExpress.Utils.PointFloat(13F, 26F);
            this.xrLabel144.Name = "xrLabel144";
            this.xrLabel144.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel144.SizeF = new System.Drawing.SizeF(1865.289F, 48F);
            this.xrLabel144.StyleName = "DetailHeaderStyle";
            this.xrLabel144.Text = "Cheques";
            this.xrLabel144.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel144.WordWrap = false;
            // 
            // xrlChequeDifference
            // 
            this.xrlChequeDifference.Dpi = 254F;
            this.xrlChequeDifference.LocationFloat = new DevExpress.Utils.PointFloat(794F, 251F);
            this.xrlChequeDifference.Multiline = true;
            this.xrlChequeDifference.Name = "xrlChequeDifference";
            this.xrlChequeDifference.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlChequeDifference.SizeF = new System.Drawing.SizeF(389.0039F, 55F);
            this.xrlChequeDifference.StyleName = "DetailFooterStyle";
            this.xrlChequeDifference.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:N}";
            this.xrlChequeDifference.Summary = xrSummary14;
            this.xrlChequeDifference.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlSoldCheques
            // 
            this.xrlSoldCheques.Dpi = 254F;
            this.xrlSoldCheques.LocationFloat = new DevExpress.Utils.PointFloat(833F, 197.6668F);
            this.xrlSoldCheques.Multiline = true;
            this.xrlSoldCheques.Name = "xrlSoldCheques";
            this.xrlSoldCheques.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSoldCheques.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlSoldCheques.StyleName = "ParameterValuesStyle";
            this.xrlSoldCheques.StylePriority.UseTextAlignment = false;
            xrSummary15.FormatString = "{0:N}";
            this.xrlSoldCheques.Summary = xrSummary15;
            this.xrlSoldCheques.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlCountedCheque
            // 
            this.xrlCountedCheque.Dpi = 254F;
            this.xrlCountedCheque.LocationFloat = new DevExpress.Utils.PointFloat(833F, 93F);
            this.xrlCountedCheque.Multiline = true;
            this.xrlCountedCheque.Name = "xrlCountedCheque";
            this.xrlCountedCheque.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCountedCheque.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCountedCheque.StyleName = "ParameterValuesStyle";
            this.xrlCountedCheque.StylePriority.UseTextAlignment = false;
            xrSummary16.FormatString = "{0:N}";
            this.xrlCountedCheque.Summary = xrSummary16;
            this.xrlCountedCheque.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel140
            // 
            this.xrLabel140.CanGrow = false;
            this.xrLabel140.Dpi = 254F;
            this.xrLabel140.LocationFloat = new DevExpress.Utils.PointFloat(238F, 251F);
            this.xrLabel140.Name = "xrLabel140";
            this.xrLabel140.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel140.SizeF = new System.Drawing.SizeF(556F, 55F);
            this.xrLabel140.StyleName = "DetailFooterStyle";
            this.xrLabel140.Text = "Difference:";
            this.xrLabel140.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel140.WordWrap = false;
            // 
            // xrLabel139
            // 
            this.xrLabel139.CanGrow = false;
            this.xrLabel139.Dpi = 254F;
            this.xrLabel139.LocationFloat = new DevExpress.Utils.PointFloat(238F, 197.6667F);
            this.xrLabel139.Name = "xrLabel139";
            this.xrLabel139.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel139.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel139.StyleName = "ParameterLabelsStyle";
            this.xrLabel139.Text = "Sold amount:";
            this.xrLabel139.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel139.WordWrap = false;
            // 
            // xrLabel138
            // 
            this.xrLabel138.CanGrow = false;
            this.xrLabel138.Dpi = 254F;
            this.xrLabel138.LocationFloat = new DevExpress.Utils.PointFloat(238F, 93F);
            this.xrLabel138.Name = "xrLabel138";
            this.xrLabel138.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel138.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel138.StyleName = "ParameterLabelsStyle";
            this.xrLabel138.Text = "Counted amount:";
            this.xrLabel138.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel138.WordWrap = false;
            // 
            // grpInDrawer
            // 
            this.grpInDrawer.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine11,
            this.xrLabel36,
            this.xrLabel30});
            this.grpInDrawer.Dpi = 254F;
            this.grpInDrawer.HeightF = 148F;
            this.grpInDrawer.Name = "grpInDrawer";
            this.grpInDrawer.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpInDrawer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLine11
            // 
            this.xrLine11.Dpi = 254F;
            this.xrLine11.LineWidth = 4;
            this.xrLine11.LocationFloat = new DevExpress.Utils.PointFloat(13F, 26F);
            this.xrLine11.Name = "xrLine11";
            this.xrLine11.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine11.SizeF = new System.Drawing.SizeF(1865.29F, 26.00001F);
            this.xrLine11.StyleName = "SeparatorLineStyle";
            // 
            // xrLabel36
            // 
            this.xrLabel36.CanGrow = false;
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(225F, 66F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel36.SizeF = new System.Drawing.SizeF(556F, 48F);
            this.xrLabel36.StyleName = "DetailFooterStyle";
            this.xrLabel36.Text = "In drawer:";
            this.xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel36.WordWrap = false;
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.InDrawerAmount", "{0:N}")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(833F, 66F);
            this.xrLabel30.Multiline = true;
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(349.0104F, 48F);
            this.xrLabel30.StyleName = "DetailFooterStyle";
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary17.FormatString = "{0:N}";
            this.xrLabel30.Summary = xrSummary17;
            this.xrLabel30.Text = "xrLabel30";
            this.xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // grpOtherPayments
            // 
            this.grpOtherPayments.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCardsTotal,
            this.xrLabel45,
            this.xrlTakeIn,
            this.xrLabel43,
            this.xrlSubsidies,
            this.xrLabel38,
            this.xrLabel37});
            this.grpOtherPayments.Dpi = 254F;
            this.grpOtherPayments.HeightF = 295.9998F;
            this.grpOtherPayments.Level = 7;
            this.grpOtherPayments.Name = "grpOtherPayments";
            this.grpOtherPayments.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpOtherPayments.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.grpOtherPayments.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpOtherPayments_BeforePrint);
            // 
            // xrlCardsTotal
            // 
            this.xrlCardsTotal.Dpi = 254F;
            this.xrlCardsTotal.LocationFloat = new DevExpress.Utils.PointFloat(847F, 225F);
            this.xrlCardsTotal.Multiline = true;
            this.xrlCardsTotal.Name = "xrlCardsTotal";
            this.xrlCardsTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCardsTotal.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlCardsTotal.StyleName = "ParameterValuesStyle";
            this.xrlCardsTotal.StylePriority.UseTextAlignment = false;
            xrSummary18.FormatString = "{0:N}";
            this.xrlCardsTotal.Summary = xrSummary18;
            this.xrlCardsTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel45
            // 
            this.xrLabel45.CanGrow = false;
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(251F, 225F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel45.StyleName = "ParameterLabelsStyle";
            this.xrLabel45.Text = "Total customer cards:";
            this.xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel45.WordWrap = false;
            // 
            // xrlTakeIn
            // 
            this.xrlTakeIn.Dpi = 254F;
            this.xrlTakeIn.LocationFloat = new DevExpress.Utils.PointFloat(847F, 172F);
            this.xrlTakeIn.Multiline = true;
            this.xrlTakeIn.Name = "xrlTakeIn";
            this.xrlTakeIn.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTakeIn.SizeF = new System.Drawing.SizeF(349F, 40F);
            this.xrlTakeIn.StyleName = "ParameterValuesStyle";
            this.xrlTakeIn.StylePriority.UseTextAlignment = false;
            xrSummary19.FormatString = "{0:N}";
            this.xrlTakeIn.Summary = xrSummary19;
            this.xrlTakeIn.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel43
            // 
            this.xrLabel43.CanGrow = false;
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(251F, 172F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel43.StyleName = "ParameterLabelsStyle";
            this.xrLabel43.Text = "Total to take in:";
            this.xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel43.WordWrap = false;
            // 
            // xrlSubsidies
            // 
            this.xrlSubsidies.Dpi = 254F;
            this.xrlSubsidies.LocationFloat = new DevExpress.Utils.PointFloat(847F, 119F);
            this.xrlSubsidies.Multiline = true;
            this.xrlSubsidies.Name = "xrlSubsidies";
            this.xrlSubsidies.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSubsidies.SizeF = new System.Drawing.SizeF(349.0003F, 40F);
            this.xrlSubsidies.StyleName = "ParameterValuesStyle";
            this.xrlSubsidies.StylePriority.UseTextAlignment = false;
            xrSummary20.FormatString = "{0:N}";
            this.xrlSubsidies.Summary = xrSummary20;
            this.xrlSubsidies.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel38
            // 
            this.xrLabel38.CanGrow = false;
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(251F, 119F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel38.StyleName = "ParameterLabelsStyle";
            this.xrLabel38.Text = "Total subsidies:";
            this.xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel38.WordWrap = false;
            // 
            // xrLabel37
            // 
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(13F, 26F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel37.SizeF = new System.Drawing.SizeF(1865.289F, 78.99999F);
            this.xrLabel37.StyleName = "Header1Style";
            this.xrLabel37.Text = "Other payment types not in drawer";
            this.xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Dpi = 254F;
            this.topMarginBand1.HeightF = 99.00001F;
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
            this.DetailHeaderStyle.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.DetailHeaderStyle.BorderWidth = 1F;
        }
        #endregion Generated Code
    }
}
