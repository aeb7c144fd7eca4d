/*
 * Lays out payment total footers and card, cheque and voucher subreports.
 */
using System.Data;
using System.Drawing;

namespace Report.DrawerCount
{
    public partial class FinalDrawerCountReport : DevExpress.XtraReports.UI.XtraReport
    {
        private void InitializeComponentPart3()
        {
            xrCashText.SizeF = new System.Drawing.SizeF(1865F, 48F);
            xrCashText.StyleName = "DetailHeaderStyle";
            xrCashText.Text = "Cash";
            xrCashText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrCashText.WordWrap = false;
            GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLineCash,
                this.xrlTotalCash,
                this.xrlTotalCashText
            });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.HeightF = 74F;
            GroupFooter2.KeepTogether = true;
            GroupFooter2.Level = 1;
            GroupFooter2.Name = "GroupFooter2";
            GroupFooter2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupFooter2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLineCash.Dpi = 254F;
            xrLineCash.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLineCash.Name = "xrLineCash";
            xrLineCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLineCash.SizeF = new System.Drawing.SizeF(1852F, 13F);
            xrLineCash.StyleName = "SeparatorLineStyle";
            xrlTotalCash.Dpi = 254F;
            xrlTotalCash.LocationFloat = new DevExpress.Utils.PointFloat(833F, 26F);
            xrlTotalCash.Multiline = true;
            xrlTotalCash.Name = "xrlTotalCash";
            xrlTotalCash.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTotalCash.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrlTotalCash.StyleName = "DetailFooterStyle";
            xrlTotalCash.StylePriority.UseTextAlignment = false;
            xrlTotalCash.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.None, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrlTotalCash.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrlTotalCashText.CanGrow = false;
            xrlTotalCashText.Dpi = 254F;
            xrlTotalCashText.LocationFloat = new DevExpress.Utils.PointFloat(225F, 26F);
            xrlTotalCashText.Name = "xrlTotalCashText";
            xrlTotalCashText.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrlTotalCashText.SizeF = new System.Drawing.SizeF(556F, 47F);
            xrlTotalCashText.StyleName = "DetailFooterStyle";
            xrlTotalCashText.Text = "Total cash:";
            xrlTotalCashText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrlTotalCashText.WordWrap = false;
            GroupFooter4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrTotalNotes,
                this.xrTotalCoins,
                this.xrLabel12,
                this.xrLine1,
                this.xrLabel2
            });
            GroupFooter4.Dpi = 254F;
            GroupFooter4.HeightF = 135.125F;
            GroupFooter4.Name = "GroupFooter4";
            GroupFooter4.Visible = false;
            GroupFooter4.BeforePrint += new System.Drawing.Printing.PrintEventHandler(GroupFooter4_BeforePrint);
            xrTotalNotes.Dpi = 254F;
            xrTotalNotes.LocationFloat = new DevExpress.Utils.PointFloat(833.8958F, 23.99999F);
            xrTotalNotes.Multiline = true;
            xrTotalNotes.Name = "xrTotalNotes";
            xrTotalNotes.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrTotalNotes.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrTotalNotes.StyleName = "DetailFooterStyle";
            xrTotalNotes.StylePriority.UseTextAlignment = false;
            xrTotalNotes.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.None, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrTotalNotes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrTotalCoins.Dpi = 254F;
            xrTotalCoins.LocationFloat = new DevExpress.Utils.PointFloat(832.9999F, 87.12502F);
            xrTotalCoins.Multiline = true;
            xrTotalCoins.Name = "xrTotalCoins";
            xrTotalCoins.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrTotalCoins.SizeF = new System.Drawing.SizeF(350F, 47F);
            xrTotalCoins.StyleName = "DetailFooterStyle";
            xrTotalCoins.StylePriority.UseTextAlignment = false;
            xrTotalCoins.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.None, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrTotalCoins.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel12.CanGrow = false;
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(328.1875F, 87.12502F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(452.8125F, 47F);
            xrLabel12.StyleName = "DetailFooterStyle";
            xrLabel12.Text = "Total coins:";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel12.WordWrap = false;
            xrLine1.Dpi = 254F;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(12.99999F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine1.SizeF = new System.Drawing.SizeF(1852F, 13F);
            xrLine1.StyleName = "SeparatorLineStyle";
            xrLabel2.CanGrow = false;
            xrLabel2.Dpi = 254F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(328.1875F, 25.00001F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(452.8125F, 47F);
            xrLabel2.StyleName = "DetailFooterStyle";
            xrLabel2.Text = "Total notes:";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel2.WordWrap = false;
            drawerDataSet.DataSetName = "DrawerCountDataSet";
            drawerDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            srCreditSummary.Bands.AddRange(new DevExpress.XtraReports.UI.Band[]
            {
                this.Detail2,
                this.GroupHeader3,
                this.GroupFooter3
            });
            srCreditSummary.DataMember = "CreditCard";
            srCreditSummary.DataSource = drawerDataSet;
            srCreditSummary.Dpi = 254F;
            srCreditSummary.Level = 2;
            srCreditSummary.Name = "srCreditSummary";
            srCreditSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            srCreditSummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            srCreditSummary.BeforePrint += new System.Drawing.Printing.PrintEventHandler(DetailBand_BeforePrint);
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel29 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 48F;
            Detail2.KeepTogether = true;
            Detail2.Name = "Detail2";
            Detail2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CreditCard.Amount", "{0:N}")
            });
            xrLabel29.Dpi = 254F;
            xrLabel29.EvenStyleName = "DetailEvenStyle";
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(833F, 0F);
            xrLabel29.Multiline = true;
            xrLabel29.Name = "xrLabel29";
            xrLabel29.OddStyleName = "DetailOddStyle";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel29.StyleName = "DetailEvenStyle";
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "xrLabel24";
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            GroupHeader3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel28 });
            GroupHeader3.Dpi = 254F;
            GroupHeader3.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            GroupHeader3.HeightF = 88F;
            GroupHeader3.KeepTogether = true;
            GroupHeader3.Name = "GroupHeader3";
            GroupHeader3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupHeader3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel28.CanGrow = false;
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(13F, 40F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(1865F, 48F);
            xrLabel28.StyleName = "DetailHeaderStyle";
            xrLabel28.Text = "Credit cards";
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel28.WordWrap = false;
            GroupFooter3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLine2,
                this.xrLabel39,
                this.xrLabel40
            });
            GroupFooter3.Dpi = 254F;
            GroupFooter3.HeightF = 101F;
            GroupFooter3.KeepTogether = true;
            GroupFooter3.Name = "GroupFooter3";
            GroupFooter3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupFooter3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLine2.Dpi = 254F;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLine2.Name = "xrLine2";
            xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine2.SizeF = new System.Drawing.SizeF(1865F, 13F);
            xrLine2.StyleName = "SeparatorLineStyle";
            xrLabel39.CanGrow = false;
            xrLabel39.Dpi = 254F;
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(225F, 26F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(556F, 48F);
            xrLabel39.StyleName = "DetailFooterStyle";
            xrLabel39.Text = "Total credit cards:";
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel39.WordWrap = false;
            xrLabel40.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CreditCard.Amount")
            });
            xrLabel40.Dpi = 254F;
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(833F, 26F);
            xrLabel40.Multiline = true;
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel40.StyleName = "DetailFooterStyle";
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrLabel40.Text = "xrLabel40";
            xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            srCreditDetails.Bands.AddRange(new DevExpress.XtraReports.UI.Band[]
            {
                this.Detail3,
                this.GroupHeader6,
                this.GroupFooter6
            });
            srCreditDetails.DataMember = "CreditCard";
            srCreditDetails.DataSource = drawerDataSet;
            srCreditDetails.Dpi = 254F;
            srCreditDetails.Level = 3;
            srCreditDetails.Name = "srCreditDetails";
            srCreditDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            srCreditDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            srCreditDetails.BeforePrint += new System.Drawing.Printing.PrintEventHandler(DetailBand_BeforePrint);
            Detail3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLabel13,
                this.xrLabel41
            });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 48F;
            Detail3.KeepTogether = true;
            Detail3.Name = "Detail3";
            Detail3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CreditCard.CreditCardDescription", "{0}")
            });
            xrLabel13.Dpi = 254F;
            xrLabel13.EvenStyleName = "DetailEvenStyle";
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLabel13.Multiline = true;
            xrLabel13.Name = "xrLabel13";
            xrLabel13.OddStyleName = "DetailOddStyle";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(807F, 48F);
            xrLabel13.StyleName = "DetailEvenStyle";
            xrLabel13.Text = "xrLabel13";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel41.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CreditCard.Amount", "{0:N}")
            });
            xrLabel41.Dpi = 254F;
            xrLabel41.EvenStyleName = "DetailEvenStyle";
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(833F, 0F);
            xrLabel41.Multiline = true;
            xrLabel41.Name = "xrLabel41";
            xrLabel41.OddStyleName = "DetailOddStyle";
            xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel41.StyleName = "DetailEvenStyle";
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "xrLabel41";
            xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            GroupHeader6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel15 });
            GroupHeader6.Dpi = 254F;
            GroupHeader6.HeightF = 88F;
            GroupHeader6.KeepTogether = true;
            GroupHeader6.Name = "GroupHeader6";
            GroupHeader6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupHeader6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel15.CanGrow = false;
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(13F, 40F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(1865F, 48F);
            xrLabel15.StyleName = "DetailHeaderStyle";
            xrLabel15.Text = "Credit cards";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel15.WordWrap = false;
            GroupFooter6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLine5,
                this.xrLabel46,
                this.xrLabel47
            });
            GroupFooter6.Dpi = 254F;
            GroupFooter6.HeightF = 101F;
            GroupFooter6.KeepTogether = true;
            GroupFooter6.Name = "GroupFooter6";
            GroupFooter6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupFooter6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLine5.Dpi = 254F;
            xrLine5.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLine5.Name = "xrLine5";
            xrLine5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine5.SizeF = new System.Drawing.SizeF(1865F, 13F);
            xrLine5.StyleName = "SeparatorLineStyle";
            xrLabel46.CanGrow = false;
            xrLabel46.Dpi = 254F;
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(225F, 26F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new System.Drawing.SizeF(556F, 48F);
            xrLabel46.StyleName = "DetailFooterStyle";
            xrLabel46.Text = "Total credit cards:";
            xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel46.WordWrap = false;
            xrLabel47.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "CreditCard.Amount")
            });
            xrLabel47.Dpi = 254F;
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(833F, 26F);
            xrLabel47.Multiline = true;
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel47.StyleName = "DetailFooterStyle";
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrLabel47.Text = "xrLabel47";
            xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            srChequeSummary.Bands.AddRange(new DevExpress.XtraReports.UI.Band[]
            {
                this.Detail4,
                this.GroupHeader7,
                this.GroupFooter7
            });
            srChequeSummary.DataMember = "Cheques";
            srChequeSummary.DataSource = drawerDataSet;
            srChequeSummary.Dpi = 254F;
            srChequeSummary.Level = 6;
            srChequeSummary.Name = "srChequeSummary";
            srChequeSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            srChequeSummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            srChequeSummary.BeforePrint += new System.Drawing.Printing.PrintEventHandler(DetailBand_BeforePrint);
            Detail4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel49 });
            Detail4.Dpi = 254F;
            Detail4.HeightF = 48F;
            Detail4.KeepTogether = true;
            Detail4.Name = "Detail4";
            Detail4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel49.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cheques.Amount", "{0:N}")
            });
            xrLabel49.Dpi = 254F;
            xrLabel49.EvenStyleName = "DetailEvenStyle";
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(833F, 0F);
            xrLabel49.Multiline = true;
            xrLabel49.Name = "xrLabel49";
            xrLabel49.OddStyleName = "DetailOddStyle";
            xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel49.StyleName = "DetailEvenStyle";
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "xrLabel42";
            xrLabel49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            GroupHeader7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel48 });
            GroupHeader7.Dpi = 254F;
            GroupHeader7.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            GroupHeader7.HeightF = 88F;
            GroupHeader7.KeepTogether = true;
            GroupHeader7.Name = "GroupHeader7";
            GroupHeader7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupHeader7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel48.CanGrow = false;
            xrLabel48.Dpi = 254F;
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(13F, 40F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new System.Drawing.SizeF(1865F, 48F);
            xrLabel48.StyleName = "DetailHeaderStyle";
            xrLabel48.Text = "Cheques";
            xrLabel48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel48.WordWrap = false;
            GroupFooter7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLine6,
                this.xrLabel55,
                this.xrLabel54
            });
            GroupFooter7.Dpi = 254F;
            GroupFooter7.HeightF = 103F;
            GroupFooter7.KeepTogether = true;
            GroupFooter7.Name = "GroupFooter7";
            GroupFooter7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupFooter7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLine6.Dpi = 254F;
            xrLine6.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLine6.Name = "xrLine6";
            xrLine6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine6.SizeF = new System.Drawing.SizeF(1865F, 13F);
            xrLine6.StyleName = "SeparatorLineStyle";
            xrLabel55.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cheques.Amount")
            });
            xrLabel55.Dpi = 254F;
            xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(833F, 26F);
            xrLabel55.Multiline = true;
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel55.StyleName = "DetailFooterStyle";
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrLabel55.Text = "xrLabel43";
            xrLabel55.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel54.CanGrow = false;
            xrLabel54.Dpi = 254F;
            xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(225F, 26F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new System.Drawing.SizeF(556F, 48F);
            xrLabel54.StyleName = "DetailFooterStyle";
            xrLabel54.Text = "Total cheques:";
            xrLabel54.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel54.WordWrap = false;
            srChequeDetails.Bands.AddRange(new DevExpress.XtraReports.UI.Band[]
            {
                this.Detail5,
                this.GroupFooter9,
                this.GroupHeader10
            });
            srChequeDetails.DataMember = "Cheques";
            srChequeDetails.DataSource = drawerDataSet;
            srChequeDetails.Dpi = 254F;
            srChequeDetails.Level = 7;
            srChequeDetails.Name = "srChequeDetails";
            srChequeDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            srChequeDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            srChequeDetails.BeforePrint += new System.Drawing.Printing.PrintEventHandler(DetailBand_BeforePrint);
            Detail5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLabel57,
                this.xrLabel58
            });
            Detail5.Dpi = 254F;
            Detail5.HeightF = 48F;
            Detail5.KeepTogether = true;
            Detail5.Name = "Detail5";
            Detail5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel57.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cheques.ChequeDescription", "{0}")
            });
            xrLabel57.Dpi = 254F;
            xrLabel57.EvenStyleName = "DetailEvenStyle";
            xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLabel57.Multiline = true;
            xrLabel57.Name = "xrLabel57";
            xrLabel57.OddStyleName = "DetailOddStyle";
            xrLabel57.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel57.SizeF = new System.Drawing.SizeF(635F, 48F);
            xrLabel57.StyleName = "DetailEvenStyle";
            xrLabel57.Text = "xrLabel57";
            xrLabel57.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel58.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cheques.Amount", "{0:N}")
            });
            xrLabel58.Dpi = 254F;
            xrLabel58.EvenStyleName = "DetailEvenStyle";
            xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(833F, 0F);
            xrLabel58.Multiline = true;
            xrLabel58.Name = "xrLabel58";
            xrLabel58.OddStyleName = "DetailOddStyle";
            xrLabel58.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel58.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel58.StyleName = "DetailEvenStyle";
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.Text = "xrLabel42";
            xrLabel58.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            GroupFooter9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLine7,
                this.xrLabel60,
                this.xrLabel59
            });
            GroupFooter9.Dpi = 254F;
            GroupFooter9.HeightF = 103F;
            GroupFooter9.KeepTogether = true;
            GroupFooter9.Name = "GroupFooter9";
            GroupFooter9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupFooter9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLine7.Dpi = 254F;
            xrLine7.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLine7.Name = "xrLine7";
            xrLine7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine7.SizeF = new System.Drawing.SizeF(1865F, 13F);
            xrLine7.StyleName = "SeparatorLineStyle";
            xrLabel60.CanGrow = false;
            xrLabel60.Dpi = 254F;
            xrLabel60.LocationFloat = new DevExpress.Utils.PointFloat(225F, 26F);
            xrLabel60.Name = "xrLabel60";
            xrLabel60.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel60.SizeF = new System.Drawing.SizeF(556F, 48F);
            xrLabel60.StyleName = "DetailFooterStyle";
            xrLabel60.Text = "Total cheques:";
            xrLabel60.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel60.WordWrap = false;
            xrLabel59.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Cheques.Amount")
            });
            xrLabel59.Dpi = 254F;
            xrLabel59.LocationFloat = new DevExpress.Utils.PointFloat(833F, 26F);
            xrLabel59.Multiline = true;
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel59.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel59.StyleName = "DetailFooterStyle";
            xrLabel59.StylePriority.UseTextAlignment = false;
            xrLabel59.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrLabel59.Text = "xrLabel43";
            xrLabel59.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            GroupHeader10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel56 });
            GroupHeader10.Dpi = 254F;
            GroupHeader10.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            GroupHeader10.HeightF = 88F;
            GroupHeader10.KeepTogether = true;
            GroupHeader10.Level = 1;
            GroupHeader10.Name = "GroupHeader10";
            GroupHeader10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupHeader10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel56.CanGrow = false;
            xrLabel56.Dpi = 254F;
            xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(13F, 40F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel56.SizeF = new System.Drawing.SizeF(1865F, 48F);
            xrLabel56.StyleName = "DetailHeaderStyle";
            xrLabel56.Text = "Cheques";
            xrLabel56.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel56.WordWrap = false;
            srVoucherSummary.Bands.AddRange(new DevExpress.XtraReports.UI.Band[]
            {
                this.Detail6,
                this.GroupHeader11,
                this.GroupFooter11
            });
            srVoucherSummary.DataMember = "Vouchers";
            srVoucherSummary.DataSource = drawerDataSet;
            srVoucherSummary.Dpi = 254F;
            srVoucherSummary.Level = 4;
            srVoucherSummary.Name = "srVoucherSummary";
            srVoucherSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            srVoucherSummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            srVoucherSummary.BeforePrint += new System.Drawing.Printing.PrintEventHandler(DetailBand_BeforePrint);
            Detail6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel66 });
            Detail6.Dpi = 254F;
            Detail6.HeightF = 48F;
            Detail6.KeepTogether = true;
            Detail6.Name = "Detail6";
            Detail6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel66.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Vouchers.Amount", "{0:N}")
            });
            xrLabel66.Dpi = 254F;
            xrLabel66.EvenStyleName = "DetailEvenStyle";
            xrLabel66.LocationFloat = new DevExpress.Utils.PointFloat(833F, 0F);
            xrLabel66.Multiline = true;
            xrLabel66.Name = "xrLabel66";
            xrLabel66.OddStyleName = "DetailOddStyle";
            xrLabel66.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel66.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel66.StyleName = "DetailEvenStyle";
            xrLabel66.StylePriority.UseTextAlignment = false;
            xrLabel66.Text = "xrLabel51";
            xrLabel66.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            GroupHeader11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel65 });
            GroupHeader11.Dpi = 254F;
            GroupHeader11.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            GroupHeader11.HeightF = 88F;
            GroupHeader11.KeepTogether = true;
            GroupHeader11.Name = "GroupHeader11";
            GroupHeader11.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupHeader11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel65.CanGrow = false;
            xrLabel65.Dpi = 254F;
            xrLabel65.LocationFloat = new DevExpress.Utils.PointFloat(13F, 40F);
            xrLabel65.Name = "xrLabel65";
            xrLabel65.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel65.SizeF = new System.Drawing.SizeF(1865F, 48F);
            xrLabel65.StyleName = "DetailHeaderStyle";
            xrLabel65.Text = "Vouchers";
            xrLabel65.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrLabel65.WordWrap = false;
            GroupFooter11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[]
            {
                this.xrLine8,
                this.xrLabel68,
                this.xrLabel67
            });
            GroupFooter11.Dpi = 254F;
            GroupFooter11.HeightF = 101F;
            GroupFooter11.KeepTogether = true;
            GroupFooter11.Name = "GroupFooter11";
            GroupFooter11.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            GroupFooter11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLine8.Dpi = 254F;
            xrLine8.LocationFloat = new DevExpress.Utils.PointFloat(13F, 0F);
            xrLine8.Name = "xrLine8";
            xrLine8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            xrLine8.SizeF = new System.Drawing.SizeF(1865F, 13F);
            xrLine8.StyleName = "SeparatorLineStyle";
            xrLabel68.CanGrow = false;
            xrLabel68.Dpi = 254F;
            xrLabel68.LocationFloat = new DevExpress.Utils.PointFloat(225F, 26F);
            xrLabel68.Name = "xrLabel68";
            xrLabel68.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel68.SizeF = new System.Drawing.SizeF(556F, 48F);
            xrLabel68.StyleName = "DetailFooterStyle";
            xrLabel68.Text = "Total vouchers:";
            xrLabel68.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrLabel68.WordWrap = false;
            xrLabel67.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
            {
                new DevExpress.XtraReports.UI.XRBinding("Text", null, "Vouchers.Amount")
            });
            xrLabel67.Dpi = 254F;
            xrLabel67.LocationFloat = new DevExpress.Utils.PointFloat(833F, 26F);
            xrLabel67.Multiline = true;
            xrLabel67.Name = "xrLabel67";
            xrLabel67.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel67.SizeF = new System.Drawing.SizeF(350F, 48F);
            xrLabel67.StyleName = "DetailFooterStyle";
            xrLabel67.StylePriority.UseTextAlignment = false;
            xrLabel67.Summary = new DevExpress.XtraReports.UI.XRSummary(DevExpress.XtraReports.UI.SummaryRunning.Group, DevExpress.XtraReports.UI.SummaryFunc.Sum, "{0:N}");
            xrLabel67.Text = "xrLabel57";
            xrLabel67.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            srVoucherDetails.Bands.AddRange(new DevExpress.XtraReports.UI.Band[]
            {
                this.Detail7,
                this.GroupFooter13,
                this.GroupHeader14
            });
        }
    }
}
