/*
 * Prints a narrow, zero-margin DevExpress report with a header label and one detail row per record
 * of CurrenciesDetailsTable in a TurnoverDataSet. The constructor calls InitializeComponent, which
 * builds the styles, bands and labels and binds four detail labels to table columns.
 */
namespace Report.Turnover 
{
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;

    public class CurrenciesDetailsReport : XtraReport
    {
        private XRControlStyle ReportVariables;
        private XRControlStyle DataFieldOddRightSide;
        private XRControlStyle DataFieldEvenRightSide;
        private XRControlStyle GroupSum;
        private XRControlStyle DataFieldEven;
        private XRControlStyle ReportTitle;
        private XRControlStyle FieldCaptionRightSide;
        private XRControlStyle SummaryRightSide;
        private XRControlStyle GroupHeader;
        private XRControlStyle DataFieldOdd;
        private XRControlStyle GrandTotal;
        private XRControlStyle FieldCaption;
        private XRControlStyle Summary;
        private XRControlStyle PageFooter;
        private XRControlStyle GroupSumRightSide;
        private XRControlStyle SubReportHeader;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private TurnoverDataSet turnoverDataSet1;
        private Container components = null;

        public CurrenciesDetailsReport()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre at 254 dpi. The detail labels span 0–340, 340–440,
        /// 440–570 and 570–700, exactly filling the 700-wide page. The amount formats round to two
        /// decimals, so 12.345 shows as "12.35". Each label sets StylePriority.UseFont to false so
        /// that its own Calibri font overrides the Verdana font from its style.
        /// </summary>
        private void InitializeComponent()
        {
            this.ReportVariables = new XRControlStyle();
            this.DataFieldOddRightSide = new XRControlStyle();
            this.DataFieldEvenRightSide = new XRControlStyle();
            this.GroupSum = new XRControlStyle();
            this.DataFieldEven = new XRControlStyle();
            this.ReportTitle = new XRControlStyle();
            this.FieldCaptionRightSide = new XRControlStyle();
            this.SummaryRightSide = new XRControlStyle();
            this.GroupHeader = new XRControlStyle();
            this.DataFieldOdd = new XRControlStyle();
            this.GrandTotal = new XRControlStyle();
            this.FieldCaption = new XRControlStyle();
            this.Summary = new XRControlStyle();
            this.PageFooter = new XRControlStyle();
            this.GroupSumRightSide = new XRControlStyle();
            this.detailBand = new DetailBand();
            this.xrLabel41 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.pageFooterBand1 = new PageFooterBand();
            this.reportHeaderBand1 = new ReportHeaderBand();
            this.xrListType = new XRLabel();
            this.SubReportHeader = new XRControlStyle();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            this.turnoverDataSet1 = new TurnoverDataSet();
            ((ISupportInitialize)this.turnoverDataSet1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            this.ReportVariables.BackColor = Color.Transparent;
            this.ReportVariables.BorderColor = SystemColors.ControlText;
            this.ReportVariables.Borders = BorderSide.None;
            this.ReportVariables.BorderWidth = 1f;
            this.ReportVariables.Font = new Font("Verdana", 9.75f);
            this.ReportVariables.ForeColor = Color.Navy;
            this.ReportVariables.Name = "ReportVariables";
            this.DataFieldOddRightSide.BackColor = Color.PapayaWhip;
            this.DataFieldOddRightSide.BorderColor = SystemColors.ControlText;
            this.DataFieldOddRightSide.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            this.DataFieldOddRightSide.BorderWidth = 1f;
            this.DataFieldOddRightSide.Font = new Font("Verdana", 8.25f);
            this.DataFieldOddRightSide.ForeColor = SystemColors.ControlText;
            this.DataFieldOddRightSide.Name = "DataFieldOddRightSide";
            this.DataFieldEvenRightSide.BackColor = Color.Transparent;
            this.DataFieldEvenRightSide.BorderColor = SystemColors.ControlText;
            this.DataFieldEvenRightSide.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            this.DataFieldEvenRightSide.BorderWidth = 1f;
            this.DataFieldEvenRightSide.Font = new Font("Verdana", 8.25f);
            this.DataFieldEvenRightSide.ForeColor = SystemColors.ControlText;
            this.DataFieldEvenRightSide.Name = "DataFieldEvenRightSide";
            this.GroupSum.BackColor = Color.LavenderBlush;
            this.GroupSum.BorderColor = SystemColors.ControlText;
            this.GroupSum.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.GroupSum.BorderWidth = 1f;
            this.GroupSum.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.GroupSum.ForeColor = Color.Black;
            this.GroupSum.Name = "GroupSum";
            this.DataFieldEven.BackColor = Color.Transparent;
            this.DataFieldEven.BorderColor = SystemColors.ControlText;
            this.DataFieldEven.Borders = BorderSide.None;
            this.DataFieldEven.BorderWidth = 1f;
            this.DataFieldEven.Font = new Font("Verdana", 8.25f);
            this.DataFieldEven.ForeColor = SystemColors.ControlText;
            this.DataFieldEven.Name = "DataFieldEven";
            this.ReportTitle.BackColor = Color.Transparent;
            this.ReportTitle.BorderColor = SystemColors.ControlText;
            this.ReportTitle.Borders = BorderSide.None;
            this.ReportTitle.BorderWidth = 1f;
            this.ReportTitle.Font = new Font("Verdana", 26.25f, FontStyle.Bold);
            this.ReportTitle.ForeColor = Color.Navy;
            this.ReportTitle.Name = "ReportTitle";
            this.FieldCaptionRightSide.BackColor = Color.LightCyan;
            this.FieldCaptionRightSide.BorderColor = SystemColors.ControlText;
            this.FieldCaptionRightSide.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            this.FieldCaptionRightSide.BorderWidth = 1f;
            this.FieldCaptionRightSide.Font = new Font("Verdana", 9f, FontStyle.Bold);
            this.FieldCaptionRightSide.ForeColor = Color.Black;
            this.FieldCaptionRightSide.Name = "FieldCaptionRightSide";
            this.SummaryRightSide.BackColor = Color.LemonChiffon;
            this.SummaryRightSide.BorderColor = SystemColors.ControlText;
            this.SummaryRightSide.Borders = BorderSide.All;
            this.SummaryRightSide.BorderWidth = 1f;
            this.SummaryRightSide.Font = new Font("Verdana", 8.25f, FontStyle.Bold);
            this.SummaryRightSide.ForeColor = SystemColors.ControlText;
            this.SummaryRightSide.Name = "SummaryRightSide";
            this.GroupHeader.BackColor = Color.Khaki;
            this.GroupHeader.BorderColor = Color.Black;
            this.GroupHeader.Borders = BorderSide.Top | BorderSide.Bottom;
            this.GroupHeader.BorderWidth = 1f;
            this.GroupHeader.Font = new Font("Verdana", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.GroupHeader.ForeColor = Color.Black;
            this.GroupHeader.Name = "GroupHeader";
            this.DataFieldOdd.BackColor = Color.PapayaWhip;
            this.DataFieldOdd.BorderColor = SystemColors.ControlText;
            this.DataFieldOdd.Borders = BorderSide.Left | BorderSide.Top;
            this.DataFieldOdd.BorderWidth = 1f;
            this.DataFieldOdd.Font = new Font("Verdana", 8.25f);
            this.DataFieldOdd.ForeColor = SystemColors.ControlText;
            this.DataFieldOdd.Name = "DataFieldOdd";
            this.GrandTotal.BackColor = Color.Transparent;
            this.GrandTotal.BorderColor = SystemColors.ControlText;
            this.GrandTotal.Borders = BorderSide.All;
            this.GrandTotal.BorderWidth = 1f;
            this.GrandTotal.Font = new Font("Verdana", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.GrandTotal.ForeColor = Color.Black;
            this.GrandTotal.Name = "GrandTotal";
            this.FieldCaption.BackColor = Color.LightCyan;
            this.FieldCaption.BorderColor = SystemColors.ControlText;
            this.FieldCaption.Borders = BorderSide.Left | BorderSide.Top;
            this.FieldCaption.BorderWidth = 1f;
            this.FieldCaption.Font = new Font("Verdana", 9f, FontStyle.Bold);
            this.FieldCaption.ForeColor = Color.Black;
            this.FieldCaption.Name = "FieldCaption";
            this.Summary.BackColor = Color.LemonChiffon;
            this.Summary.BorderColor = SystemColors.ControlText;
            this.Summary.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.Summary.BorderWidth = 1f;
            this.Summary.Font = new Font("Verdana", 8.25f, FontStyle.Bold);
            this.Summary.ForeColor = SystemColors.ControlText;
            this.Summary.Name = "Summary";
            this.PageFooter.BackColor = Color.Transparent;
            this.PageFooter.BorderColor = SystemColors.ControlText;
            this.PageFooter.Borders = BorderSide.None;
            this.PageFooter.BorderWidth = 1f;
            this.PageFooter.Font = new Font("Verdana", 9.75f, FontStyle.Italic);
            this.PageFooter.ForeColor = Color.Navy;
            this.PageFooter.Name = "PageFooter";
            this.GroupSumRightSide.BackColor = Color.LavenderBlush;
            this.GroupSumRightSide.BorderColor = SystemColors.ControlText;
            this.GroupSumRightSide.Borders = BorderSide.All;
            this.GroupSumRightSide.BorderWidth = 1f;
            this.GroupSumRightSide.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.GroupSumRightSide.ForeColor = SystemColors.ControlText;
            this.GroupSumRightSide.Name = "GroupSumRightSide";
            this.detailBand.Controls.AddRange(new XRControl[] { this.xrLabel41, this.xrLabel18, this.xrLabel17, this.xrLabel16 });
            this.detailBand.Dpi = 254f;
            this.detailBand.HeightF = 39.00002f;
            this.detailBand.Name = "detailBand";
            this.detailBand.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            this.detailBand.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel41.CanGrow = false;
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CurrenciesDetailsTable.ConvertedAmount", "{0:0.00}") });
            this.xrLabel41.Dpi = 254f;
            this.xrLabel41.Font = new Font("Calibri", 9.75f);
            this.xrLabel41.ForeColor = Color.Black;
            this.xrLabel41.KeepTogether = true;
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(570f, 0f);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel41.SizeF = new SizeF(130f, 39.00002f);
            this.xrLabel41.StyleName = "DataFieldEven";
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseForeColor = false;
            this.xrLabel41.Text = "xrLabel41";
            this.xrLabel41.TextAlignment = TextAlignment.TopRight;
            this.xrLabel18.CanGrow = false;
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CurrenciesDetailsTable.CurrencyAmount", "{0:0.00}") });
            this.xrLabel18.Dpi = 254f;
            this.xrLabel18.Font = new Font("Calibri", 9.75f);
            this.xrLabel18.ForeColor = Color.Black;
            this.xrLabel18.KeepTogether = true;
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(440f, 0f);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel18.SizeF = new SizeF(130f, 39f);
            this.xrLabel18.StyleName = "DataFieldEven";
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseForeColor = false;
            this.xrLabel18.Text = "xrLabel18";
            this.xrLabel18.TextAlignment = TextAlignment.TopRight;
            this.xrLabel17.CanGrow = false;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CurrenciesDetailsTable.CurrencyCount", "{0:0}") });
            this.xrLabel17.Dpi = 254f;
            this.xrLabel17.Font = new Font("Calibri", 9.75f);
            this.xrLabel17.ForeColor = Color.Black;
            this.xrLabel17.KeepTogether = true;
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(340f, 0f);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel17.SizeF = new SizeF(100f, 39f);
            this.xrLabel17.StyleName = "DataFieldEven";
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseForeColor = false;
            this.xrLabel17.Text = "xrLabel17";
            this.xrLabel17.TextAlignment = TextAlignment.TopRight;
            this.xrLabel16.CanGrow = false;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CurrenciesDetailsTable.CurrencyDescription") });
            this.xrLabel16.Dpi = 254f;
            this.xrLabel16.Font = new Font("Calibri", 9.75f);
            this.xrLabel16.ForeColor = Color.Black;
            this.xrLabel16.KeepTogether = true;
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrLabel16.SizeF = new SizeF(340f, 39f);
            this.xrLabel16.StyleName = "DataFieldEven";
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseForeColor = false;
            this.xrLabel16.Text = "xrLabel16";
            this.xrLabel16.TextAlignment = TextAlignment.TopLeft;
            this.xrLabel16.WordWrap = false;
            this.pageFooterBand1.Dpi = 254f;
            this.pageFooterBand1.HeightF = 0f;
            this.pageFooterBand1.Name = "pageFooterBand1";
            this.pageFooterBand1.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            this.pageFooterBand1.TextAlignment = TextAlignment.TopLeft;
            this.reportHeaderBand1.Controls.AddRange(new XRControl[] { this.xrListType });
            this.reportHeaderBand1.Dpi = 254f;
            this.reportHeaderBand1.HeightF = 50f;
            this.reportHeaderBand1.Name = "reportHeaderBand1";
            this.reportHeaderBand1.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            this.reportHeaderBand1.TextAlignment = TextAlignment.TopLeft;
            this.xrListType.BackColor = Color.FromArgb(0x24, 0x40, 0x62);
            this.xrListType.Dpi = 254f;
            this.xrListType.ForeColor = Color.White;
            this.xrListType.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            this.xrListType.Name = "xrListType";
            this.xrListType.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            this.xrListType.SizeF = new SizeF(700f, 50f);
            this.xrListType.StyleName = "SubReportHeader";
            this.xrListType.StylePriority.UseBackColor = false;
            this.xrListType.StylePriority.UseForeColor = false;
            this.xrListType.Text = "Currencies report";
            this.xrListType.TextAlignment = TextAlignment.TopLeft;
            this.SubReportHeader.BackColor = Color.PowderBlue;
            this.SubReportHeader.BorderColor = Color.Black;
            this.SubReportHeader.Borders = BorderSide.Top | BorderSide.Bottom;
            this.SubReportHeader.BorderWidth = 1f;
            this.SubReportHeader.Font = new Font("Verdana", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.SubReportHeader.ForeColor = Color.Black;
            this.SubReportHeader.Name = "SubReportHeader";
            this.topMarginBand1.Dpi = 254f;
            this.topMarginBand1.HeightF = 0f;
            this.topMarginBand1.Name = "topMarginBand1";
            this.bottomMarginBand1.Dpi = 254f;
            this.bottomMarginBand1.HeightF = 0f;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            this.turnoverDataSet1.DataSetName = "TurnoverDataSet";
            this.turnoverDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.Bands.AddRange(new Band[] { this.detailBand, this.pageFooterBand1, this.reportHeaderBand1, this.topMarginBand1, this.bottomMarginBand1 });
            this.DataMember = "CurrenciesDetailsTable";
            this.DataSource = this.turnoverDataSet1;
            base.Dpi = 254f;
            base.Margins = new Margins(0, 0, 0, 0);
            base.PageHeight = 0xb99;
            base.PageWidth = 700;
            base.PaperKind = PaperKind.Custom;
            base.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            base.SnapGridSize = 25f;
            base.StyleSheet.AddRange(new XRControlStyle[] { this.ReportVariables, this.DataFieldOddRightSide, this.DataFieldEvenRightSide, this.GroupSum, this.DataFieldEven, this.ReportTitle, this.FieldCaptionRightSide, this.SummaryRightSide, this.GroupHeader, this.DataFieldOdd, this.GrandTotal, this.FieldCaption, this.Summary, this.PageFooter, this.GroupSumRightSide, this.SubReportHeader });
            base.Version = "20.1";
            ((ISupportInitialize)this.turnoverDataSet1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        internal DetailBand detailBand;
        private XRLabel xrLabel41;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private PageFooterBand pageFooterBand1;
        private ReportHeaderBand reportHeaderBand1;
        internal XRLabel xrListType;
    }
}
