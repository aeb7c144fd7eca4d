/*
 * Defines a landscape A4 report that lists dispenser error rows from the DrinkDispenser table of
 * its typed data set, one table row per record. The page header holds a title, a logo box and a
 * framed box of label and value cells, and the page footer prints the print time and a "Page {0}
 * of {1}" counter. A group header repeats the column captions on every page and is kept with the
 * first detail row. All of this is built in InitializeComponent, and the report renders nothing
 * useful until the data set has rows.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Report.DrinkDispenser {
    /// <summary>
    /// All sizes use ReportUnit TenthsOfAMillimeter with Dpi 254, so 2970 by 2100 is A4 at 297 by
    /// 210 mm, and 100-unit margins leave a 2770-unit print width, which matches xrPanel1.
    /// </summary>
    public class DrinkDispenserReport : DevExpress.XtraReports.UI.XtraReport{
        private System.ComponentModel.IContainer components = null;

        public DrinkDispenserReport() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on an explicit Dispose with a non-null container;
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// BeginInit and EndInit bracket the setup of the tables, data sets and report, so their
        /// property changes apply together once EndInit runs. Cell Weight values are proportional
        /// shares of the table width, so the header and detail columns line up even though their
        /// weights differ. For example, the error date column gets 1.61/7.736 of the detail weights
        /// and 2.047/9.833 of the header weights. Both come to about 0.208 of 2741.5 units, which
        /// is roughly 571 units or 57 mm.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbMainDetailBand = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrDetailErrorDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDetailDispArt = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDetailArtCode = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDetailArtDesc = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDetailQty = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDetailErrType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrDetailErrDesc = new DevExpress.XtraReports.UI.XRTableCell();
            this.drinkDispenserDataSet2 = new Report.DrinkDispenser.DrinkDispenserDataSet();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.phbPageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrtReportHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtRepHdrDateFromLbl = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtRepHdrDateFromVal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtRepHdrDateToLbl = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtRepHdrDateToVal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtRepHdrOperatorLbl = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtRepHdrOperatorVal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtRepHdrDrinkDispenserLbl = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtRepHdrDrinkDispenserVal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrtRepHdrDrinkDispenserErrorsLbl = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtRepHdrDrinkDispenserErrorsVal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.pfbMainPageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo3 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.ghbMainGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrGrpErrorDate = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGrpDispArt = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGrpArtCode = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGrpArtDesc = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGrpQty = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGrpErrType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGrpErrDesc = new DevExpress.XtraReports.UI.XRTableCell();
            this.drinkDispenserDataSet1 = new Report.DrinkDispenser.DrinkDispenserDataSet();
            this.gfbMainFooterBand = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.DetailHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterValues = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterBox = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterLabels = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SeparatorLine = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer2 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drinkDispenserDataSet2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtReportHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drinkDispenserDataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // dbMainDetailBand
            // 
            this.dbMainDetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable3});
            this.dbMainDetailBand.Dpi = 254F;
            this.dbMainDetailBand.HeightF = 63.5F;
            this.dbMainDetailBand.Name = "dbMainDetailBand";
            this.dbMainDetailBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.dbMainDetailBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable3
            // 
            this.xrTable3.Dpi = 254F;
            this.xrTable3.EvenStyleName = "DetailEven";
            this.xrTable3.KeepTogether = true;
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(14.50041F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.OddStyleName = "DetailOdd";
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow7});
            this.xrTable3.SizeF = new System.Drawing.SizeF(2741.501F, 63.5F);
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrDetailErrorDate,
            this.xrDetailDispArt,
            this.xrDetailArtCode,
            this.xrDetailArtDesc,
            this.xrDetailQty,
            this.xrDetailErrType,
            this.xrDetailErrDesc});
            this.xrTableRow7.Dpi = 254F;
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.Weight = 1D;
            // 
            // xrDetailErrorDate
            // 
            this.xrDetailErrorDate.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.dispenser_error_date")});
            this.xrDetailErrorDate.Dpi = 254F;
            this.xrDetailErrorDate.Name = "xrDetailErrorDate";
            this.xrDetailErrorDate.StylePriority.UseTextAlignment = false;
            this.xrDetailErrorDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrDetailErrorDate.TextFormatString = "{0:yyyy/MM/dd HH:mm:ss}";
            this.xrDetailErrorDate.Weight = 1.6100614155506827D;
            // 
            // xrDetailDispArt
            // 
            this.xrDetailDispArt.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.dispenser_article_code")});
            this.xrDetailDispArt.Dpi = 254F;
            this.xrDetailDispArt.Name = "xrDetailDispArt";
            this.xrDetailDispArt.StylePriority.UseTextAlignment = false;
            this.xrDetailDispArt.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrDetailDispArt.Weight = 0.6902764095535094D;
            // 
            // xrDetailArtCode
            // 
            this.xrDetailArtCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.article_code")});
            this.xrDetailArtCode.Dpi = 254F;
            this.xrDetailArtCode.Name = "xrDetailArtCode";
            this.xrDetailArtCode.StylePriority.UseTextAlignment = false;
            this.xrDetailArtCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrDetailArtCode.Weight = 0.40153416979715006D;
            // 
            // xrDetailArtDesc
            // 
            this.xrDetailArtDesc.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.article_description")});
            this.xrDetailArtDesc.Dpi = 254F;
            this.xrDetailArtDesc.Name = "xrDetailArtDesc";
            this.xrDetailArtDesc.StylePriority.UseTextAlignment = false;
            this.xrDetailArtDesc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrDetailArtDesc.Weight = 0.6223937276420116D;
            // 
            // xrDetailQty
            // 
            this.xrDetailQty.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.dispenser_quantity")});
            this.xrDetailQty.Dpi = 254F;
            this.xrDetailQty.Name = "xrDetailQty";
            this.xrDetailQty.StylePriority.UseTextAlignment = false;
            this.xrDetailQty.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDetailQty.Weight = 0.42554042908034656D;
            // 
            // xrDetailErrType
            // 
            this.xrDetailErrType.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.dispenser_error_type")});
            this.xrDetailErrType.Dpi = 254F;
            this.xrDetailErrType.Name = "xrDetailErrType";
            this.xrDetailErrType.StylePriority.UseTextAlignment = false;
            this.xrDetailErrType.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrDetailErrType.Weight = 0.42324782662479143D;
            // 
            // xrDetailErrDesc
            // 
            this.xrDetailErrDesc.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DrinkDispenser.dispenser_error_decription")});
            this.xrDetailErrDesc.Dpi = 254F;
            this.xrDetailErrDesc.Name = "xrDetailErrDesc";
            this.xrDetailErrDesc.StylePriority.UseTextAlignment = false;
            this.xrDetailErrDesc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrDetailErrDesc.Weight = 3.5625082182386176D;
            // 
            // drinkDispenserDataSet2
            // 
            this.drinkDispenserDataSet2.DataSetName = "DrinkDispenserDataSet";
            this.drinkDispenserDataSet2.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // phbPageHeader
            // 
            this.phbPageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xpbLogo,
            this.xrPanel1,
            this.xrlTitle});
            this.phbPageHeader.Dpi = 254F;
            this.phbPageHeader.HeightF = 420.253F;
            this.phbPageHeader.Name = "phbPageHeader";
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2504.229F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(240.771F, 144F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrPanel1
            // 
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrpVariables});
            this.xrPanel1.Dpi = 254F;
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 158.9615F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(2770F, 261.2914F);
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtReportHeader});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(14.50041F, 24.99983F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(2741.501F, 210.7471F);
            this.xrpVariables.StyleName = "ParameterBox";
            // 
            // xrtReportHeader
            // 
            this.xrtReportHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.xrtReportHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.xrtReportHeader.Dpi = 254F;
            this.xrtReportHeader.LocationFloat = new DevExpress.Utils.PointFloat(10.50029F, 9.351416F);
            this.xrtReportHeader.Name = "xrtReportHeader";
            this.xrtReportHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1,
            this.xrTableRow5,
            this.xrTableRow6,
            this.xrTableRow2});
            this.xrtReportHeader.SizeF = new System.Drawing.SizeF(2720F, 183.4498F);
            this.xrtReportHeader.StyleName = "ParameterBox";
            this.xrtReportHeader.StylePriority.UseBackColor = false;
            this.xrtReportHeader.StylePriority.UseBorderColor = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtRepHdrDateFromLbl,
            this.xrtRepHdrDateFromVal,
            this.xrtRepHdrDateToLbl,
            this.xrtRepHdrDateToVal});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 0.6225104214914312D;
            // 
            // xrtRepHdrDateFromLbl
            // 
            this.xrtRepHdrDateFromLbl.Dpi = 254F;
            this.xrtRepHdrDateFromLbl.Name = "xrtRepHdrDateFromLbl";
            this.xrtRepHdrDateFromLbl.StyleName = "ParameterLabels";
            this.xrtRepHdrDateFromLbl.Text = "Date from :";
            this.xrtRepHdrDateFromLbl.Weight = 0.2323299379126417D;
            // 
            // xrtRepHdrDateFromVal
            // 
            this.xrtRepHdrDateFromVal.Dpi = 254F;
            this.xrtRepHdrDateFromVal.Name = "xrtRepHdrDateFromVal";
            this.xrtRepHdrDateFromVal.StyleName = "ParameterValues";
            this.xrtRepHdrDateFromVal.Weight = 0.6177687337023419D;
            // 
            // xrtRepHdrDateToLbl
            // 
            this.xrtRepHdrDateToLbl.Dpi = 254F;
            this.xrtRepHdrDateToLbl.Name = "xrtRepHdrDateToLbl";
            this.xrtRepHdrDateToLbl.StyleName = "ParameterLabels";
            this.xrtRepHdrDateToLbl.StylePriority.UseTextAlignment = false;
            this.xrtRepHdrDateToLbl.Text = "To :";
            this.xrtRepHdrDateToLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleJustify;
            this.xrtRepHdrDateToLbl.Weight = 0.11757286789102725D;
            // 
            // xrtRepHdrDateToVal
            // 
            this.xrtRepHdrDateToVal.Dpi = 254F;
            this.xrtRepHdrDateToVal.Name = "xrtRepHdrDateToVal";
            this.xrtRepHdrDateToVal.StyleName = "ParameterValues";
            this.xrtRepHdrDateToVal.Weight = 0.7177777260257656D;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtRepHdrOperatorLbl,
            this.xrtRepHdrOperatorVal});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 0.6225104214914312D;
            // 
            // xrtRepHdrOperatorLbl
            // 
            this.xrtRepHdrOperatorLbl.Dpi = 254F;
            this.xrtRepHdrOperatorLbl.Name = "xrtRepHdrOperatorLbl";
            this.xrtRepHdrOperatorLbl.StyleName = "ParameterLabels";
            this.xrtRepHdrOperatorLbl.Text = "Operators :";
            this.xrtRepHdrOperatorLbl.Weight = 0.23232993791264167D;
            // 
            // xrtRepHdrOperatorVal
            // 
            this.xrtRepHdrOperatorVal.Dpi = 254F;
            this.xrtRepHdrOperatorVal.Name = "xrtRepHdrOperatorVal";
            this.xrtRepHdrOperatorVal.StyleName = "ParameterValues";
            this.xrtRepHdrOperatorVal.Weight = 1.453119327619135D;
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtRepHdrDrinkDispenserLbl,
            this.xrtRepHdrDrinkDispenserVal});
            this.xrTableRow6.Dpi = 254F;
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Weight = 0.6225104214914312D;
            // 
            // xrtRepHdrDrinkDispenserLbl
            // 
            this.xrtRepHdrDrinkDispenserLbl.Dpi = 254F;
            this.xrtRepHdrDrinkDispenserLbl.Name = "xrtRepHdrDrinkDispenserLbl";
            this.xrtRepHdrDrinkDispenserLbl.StyleName = "ParameterLabels";
            this.xrtRepHdrDrinkDispenserLbl.Text = "Drink Dispenser :";
            this.xrtRepHdrDrinkDispenserLbl.Weight = 0.23232993791264167D;
            // 
            // xrtRepHdrDrinkDispenserVal
            // 
            this.xrtRepHdrDrinkDispenserVal.Dpi = 254F;
            this.xrtRepHdrDrinkDispenserVal.Name = "xrtRepHdrDrinkDispenserVal";
            this.xrtRepHdrDrinkDispenserVal.StyleName = "ParameterValues";
            this.xrtRepHdrDrinkDispenserVal.Weight = 1.453119327619135D;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtRepHdrDrinkDispenserErrorsLbl,
            this.xrtRepHdrDrinkDispenserErrorsVal});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 0.6225104214914312D;
            // 
            // xrtRepHdrDrinkDispenserErrorsLbl
            // 
            this.xrtRepHdrDrinkDispenserErrorsLbl.Dpi = 254F;
            this.xrtRepHdrDrinkDispenserErrorsLbl.Name = "xrtRepHdrDrinkDispenserErrorsLbl";
            this.xrtRepHdrDrinkDispenserErrorsLbl.StyleName = "ParameterLabels";
            this.xrtRepHdrDrinkDispenserErrorsLbl.StylePriority.UseTextAlignment = false;
            this.xrtRepHdrDrinkDispenserErrorsLbl.Text = "Drink Dispenser Erorrs :";
            this.xrtRepHdrDrinkDispenserErrorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtRepHdrDrinkDispenserErrorsLbl.Weight = 0.23232993791264167D;
            // 
            // xrtRepHdrDrinkDispenserErrorsVal
            // 
            this.xrtRepHdrDrinkDispenserErrorsVal.Dpi = 254F;
            this.xrtRepHdrDrinkDispenserErrorsVal.Multiline = true;
            this.xrtRepHdrDrinkDispenserErrorsVal.Name = "xrtRepHdrDrinkDispenserErrorsVal";
            this.xrtRepHdrDrinkDispenserErrorsVal.StyleName = "ParameterValues";
            this.xrtRepHdrDrinkDispenserErrorsVal.Weight = 1.453119327619135D;
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(14.50029F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(2473.666F, 158.9617F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Error Dispenser Items Report";
            // 
            // pfbMainPageFooter
            // 
            this.pfbMainPageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlPrintedBy,
            this.xrlVisibility,
            this.xrPageInfo3,
            this.xrLine2,
            this.xrPageInfo1});
            this.pfbMainPageFooter.Dpi = 254F;
            this.pfbMainPageFooter.HeightF = 101.0001F;
            this.pfbMainPageFooter.Name = "pfbMainPageFooter";
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(516.8751F, 43.00012F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(810.4997F, 58F);
            this.xrlPrintedBy.StyleName = "PageFooter2";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1945.226F, 43.00012F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(542.94F, 58F);
            this.xrlVisibility.StyleName = "PageFooter2";
            this.xrlVisibility.StylePriority.UseTextAlignment = false;
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrPageInfo3
            // 
            this.xrPageInfo3.Dpi = 254F;
            this.xrPageInfo3.LocationFloat = new DevExpress.Utils.PointFloat(2502.001F, 43.00012F);
            this.xrPageInfo3.Name = "xrPageInfo3";
            this.xrPageInfo3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo3.SizeF = new System.Drawing.SizeF(254F, 58.00002F);
            this.xrPageInfo3.StyleName = "PageFooter2";
            this.xrPageInfo3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo3.TextFormatString = "Page {0} of {1}";
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 2F;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(14.50029F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(2741.501F, 43F);
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(14.50029F, 43.00012F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(502.3749F, 58.00001F);
            this.xrPageInfo1.StyleName = "PageFooter2";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // ghbMainGroupHeader
            // 
            this.ghbMainGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2});
            this.ghbMainGroupHeader.Dpi = 254F;
            this.ghbMainGroupHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.ghbMainGroupHeader.HeightF = 121.497F;
            this.ghbMainGroupHeader.Name = "ghbMainGroupHeader";
            this.ghbMainGroupHeader.RepeatEveryPage = true;
            // 
            // xrTable2
            // 
            this.xrTable2.Dpi = 254F;
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(14.50041F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable2.SizeF = new System.Drawing.SizeF(2741.501F, 121.497F);
            this.xrTable2.StyleName = "DetailHeader";
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrGrpErrorDate,
            this.xrGrpDispArt,
            this.xrGrpArtCode,
            this.xrGrpArtDesc,
            this.xrGrpQty,
            this.xrGrpErrType,
            this.xrGrpErrDesc});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrGrpErrorDate
            // 
            this.xrGrpErrorDate.Dpi = 254F;
            this.xrGrpErrorDate.Name = "xrGrpErrorDate";
            this.xrGrpErrorDate.Text = "Error Date";
            this.xrGrpErrorDate.TextFormatString = "{0:}";
            this.xrGrpErrorDate.Weight = 2.0466876735948945D;
            // 
            // xrGrpDispArt
            // 
            this.xrGrpDispArt.Dpi = 254F;
            this.xrGrpDispArt.Multiline = true;
            this.xrGrpDispArt.Name = "xrGrpDispArt";
            this.xrGrpDispArt.Text = "Dispenser \r\nArticle Code";
            this.xrGrpDispArt.Weight = 0.8774696455149502D;
            // 
            // xrGrpArtCode
            // 
            this.xrGrpArtCode.Dpi = 254F;
            this.xrGrpArtCode.Multiline = true;
            this.xrGrpArtCode.Name = "xrGrpArtCode";
            this.xrGrpArtCode.Text = "Article \r\nCode\r\n";
            this.xrGrpArtCode.Weight = 0.5104245066748684D;
            // 
            // xrGrpArtDesc
            // 
            this.xrGrpArtDesc.Dpi = 254F;
            this.xrGrpArtDesc.Multiline = true;
            this.xrGrpArtDesc.Name = "xrGrpArtDesc";
            this.xrGrpArtDesc.Text = "Article \r\nDescritiption";
            this.xrGrpArtDesc.Weight = 0.7911779103142024D;
            // 
            // xrGrpQty
            // 
            this.xrGrpQty.Dpi = 254F;
            this.xrGrpQty.Name = "xrGrpQty";
            this.xrGrpQty.StylePriority.UseTextAlignment = false;
            this.xrGrpQty.Text = "Quantity";
            this.xrGrpQty.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrGrpQty.Weight = 0.5409409189218217D;
            // 
            // xrGrpErrType
            // 
            this.xrGrpErrType.Dpi = 254F;
            this.xrGrpErrType.Multiline = true;
            this.xrGrpErrType.Name = "xrGrpErrType";
            this.xrGrpErrType.StylePriority.UseTextAlignment = false;
            this.xrGrpErrType.Text = "Error\r\nType";
            this.xrGrpErrType.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrGrpErrType.Weight = 0.5380266261868298D;
            // 
            // xrGrpErrDesc
            // 
            this.xrGrpErrDesc.Dpi = 254F;
            this.xrGrpErrDesc.Name = "xrGrpErrDesc";
            this.xrGrpErrDesc.Text = "Error Description";
            this.xrGrpErrDesc.Weight = 4.528609553779098D;
            // 
            // drinkDispenserDataSet1
            // 
            this.drinkDispenserDataSet1.DataSetName = "DrinkDispenserDataSet";
            this.drinkDispenserDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gfbMainFooterBand
            // 
            this.gfbMainFooterBand.Dpi = 254F;
            this.gfbMainFooterBand.HeightF = 26.45833F;
            this.gfbMainFooterBand.Name = "gfbMainFooterBand";
            // 
            // DetailHeader
            // 
            this.DetailHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.DetailHeader.BorderWidth = 1F;
            this.DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailHeader.ForeColor = System.Drawing.Color.Black;
            this.DetailHeader.Name = "DetailHeader";
            this.DetailHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEven
            // 
            this.DetailEven.BackColor = System.Drawing.Color.White;
            this.DetailEven.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEven.BorderWidth = 1F;
            this.DetailEven.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.DetailEven.ForeColor = System.Drawing.Color.Black;
            this.DetailEven.Name = "DetailEven";
            this.DetailEven.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.SystemColors.ControlText;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold);
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Title.Name = "Title";
            // 
            // DetailOdd
            // 
            this.DetailOdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOdd.BorderWidth = 1F;
            this.DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.DetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DetailOdd.Name = "DetailOdd";
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooter2
            // 
            this.PageFooter2.BackColor = System.Drawing.Color.Transparent;
            this.PageFooter2.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooter2.BorderWidth = 1F;
            this.PageFooter2.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.PageFooter2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooter2.Name = "PageFooter2";
            // 
            // ParameterValues
            // 
            this.ParameterValues.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValues.BorderWidth = 1F;
            this.ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.ParameterValues.ForeColor = System.Drawing.Color.Black;
            this.ParameterValues.Name = "ParameterValues";
            this.ParameterValues.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBox
            // 
            this.ParameterBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBox.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.ParameterBox.BorderWidth = 2F;
            this.ParameterBox.Name = "ParameterBox";
            // 
            // ParameterLabels
            // 
            this.ParameterLabels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.ParameterLabels.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabels.Name = "ParameterLabels";
            this.ParameterLabels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLine
            // 
            this.SeparatorLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLine.BorderWidth = 2F;
            this.SeparatorLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLine.Name = "SeparatorLine";
            // 
            // DetailFooter
            // 
            this.DetailFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooter.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.DetailFooter.BorderWidth = 1F;
            this.DetailFooter.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooter.ForeColor = System.Drawing.Color.Black;
            this.DetailFooter.Name = "DetailFooter";
            this.DetailFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header1
            // 
            this.Header1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold);
            this.Header1.ForeColor = System.Drawing.Color.White;
            this.Header1.Name = "Header1";
            this.Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1
            // 
            this.Footer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold);
            this.Footer1.ForeColor = System.Drawing.Color.White;
            this.Footer1.Name = "Footer1";
            this.Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2
            // 
            this.Header2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.Header2.ForeColor = System.Drawing.Color.White;
            this.Header2.Name = "Header2";
            this.Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3
            // 
            this.Header3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold);
            this.Header3.ForeColor = System.Drawing.Color.White;
            this.Header3.Name = "Header3";
            this.Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4
            // 
            this.Header4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold);
            this.Header4.ForeColor = System.Drawing.Color.Black;
            this.Header4.Name = "Header4";
            this.Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4
            // 
            this.Footer4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold);
            this.Footer4.Name = "Footer4";
            this.Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3
            // 
            this.Footer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold);
            this.Footer3.ForeColor = System.Drawing.Color.White;
            this.Footer3.Name = "Footer3";
            this.Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2
            // 
            this.Footer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.Footer2.ForeColor = System.Drawing.Color.White;
            this.Footer2.Name = "Footer2";
            this.Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DrinkDispenserReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.dbMainDetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.phbPageHeader,
            this.pfbMainPageFooter,
            this.ghbMainGroupHeader,
            this.gfbMainFooterBand});
            this.DataMember = "DrinkDispenser";
            this.DataSource = this.drinkDispenserDataSet1;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(100, 100, 100, 100);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.PageFooter2,
            this.ParameterValues,
            this.ParameterBox,
            this.ParameterLabels,
            this.SeparatorLine,
            this.DetailFooter,
            this.Header1,
            this.Footer1,
            this.Header2,
            this.Header3,
            this.Header4,
            this.Footer4,
            this.Footer3,
            this.Footer2});
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drinkDispenserDataSet2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtReportHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drinkDispenserDataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		private DevExpress.XtraReports.UI.DetailBand dbMainDetailBand;
		private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
		private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
		private DevExpress.XtraReports.UI.PageHeaderBand phbPageHeader;
		private DevExpress.XtraReports.UI.PageFooterBand pfbMainPageFooter;
		private DevExpress.XtraReports.UI.XRLabel xrlTitle;
		private DevExpress.XtraReports.UI.XRPanel xrPanel1;
		private DevExpress.XtraReports.UI.XRTable xrtReportHeader;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
		private DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDateFromLbl;
		/// <summary>
		/// These value cells in the parameter box get no text or binding in this file. They print
		/// blank unless something assigns them through their internal access before rendering.
		/// </summary>
		internal DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDateFromVal;
		private DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDateToLbl;
		internal DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDateToVal;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
		private DevExpress.XtraReports.UI.XRTableCell xrtRepHdrOperatorLbl;
		internal DevExpress.XtraReports.UI.XRTableCell xrtRepHdrOperatorVal;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
		private DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDrinkDispenserLbl;
		internal DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDrinkDispenserVal;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
		private DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDrinkDispenserErrorsLbl;
		internal DevExpress.XtraReports.UI.XRTableCell xrtRepHdrDrinkDispenserErrorsVal;
		private DevExpress.XtraReports.UI.GroupHeaderBand ghbMainGroupHeader;
		private DevExpress.XtraReports.UI.XRTable xrTable3;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailErrorDate;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailDispArt;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailArtCode;
		private DevExpress.XtraReports.UI.XRTable xrTable2;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpErrorDate;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpDispArt;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpArtCode;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpArtDesc;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpQty;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpErrType;
		private DevExpress.XtraReports.UI.XRTableCell xrGrpErrDesc;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailArtDesc;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailQty;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailErrType;
		private DevExpress.XtraReports.UI.XRTableCell xrDetailErrDesc;
		/// <summary>
		/// This data set is the report's DataSource, and its "DrinkDispenser" DataMember supplies
		/// the rows to the detail band bindings.
		/// </summary>
		private DrinkDispenserDataSet drinkDispenserDataSet1;
		private DevExpress.XtraReports.UI.XRLine xrLine2;
		private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
		internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
		private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo3;
		private DrinkDispenserDataSet drinkDispenserDataSet2;
		private DevExpress.XtraReports.UI.GroupFooterBand gfbMainFooterBand;
		/// <summary>
		/// No image is assigned here. ZoomImage scales whatever image is set to fit 240.771 by 144
		/// units.
		/// </summary>
		internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
		private DevExpress.XtraReports.UI.XRControlStyle DetailHeader;
		private DevExpress.XtraReports.UI.XRControlStyle DetailEven;
		private DevExpress.XtraReports.UI.XRControlStyle Title;
		private DevExpress.XtraReports.UI.XRControlStyle DetailOdd;
		private DevExpress.XtraReports.UI.XRControlStyle PageFooter2;
		private DevExpress.XtraReports.UI.XRControlStyle ParameterValues;
		private DevExpress.XtraReports.UI.XRControlStyle ParameterBox;
		private DevExpress.XtraReports.UI.XRControlStyle ParameterLabels;
		private DevExpress.XtraReports.UI.XRControlStyle SeparatorLine;
		private DevExpress.XtraReports.UI.XRControlStyle DetailFooter;
		private DevExpress.XtraReports.UI.XRControlStyle Header1;
		private DevExpress.XtraReports.UI.XRControlStyle Footer1;
		private DevExpress.XtraReports.UI.XRControlStyle Header2;
		private DevExpress.XtraReports.UI.XRControlStyle Header3;
		private DevExpress.XtraReports.UI.XRControlStyle Header4;
		private DevExpress.XtraReports.UI.XRControlStyle Footer4;
		private DevExpress.XtraReports.UI.XRControlStyle Footer3;
		private DevExpress.XtraReports.UI.XRControlStyle Footer2;
		/// <summary>
		/// The panel uses the ParameterBox style and holds xrtReportHeader, whose four rows carry
		/// the label and value pairs.
		/// </summary>
		internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
		internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
		#endregion
	}
}
