/*
 * Lays out a DevExpress report over the creditcard_data table of a CreditCardsDataset on landscape
 * A4. A header band repeated on every page carries the title label and the column captions. The
 * detail band prints one row per record in alternating even and odd styles. The group footer shows
 * group-running totals of counts, amounts, commissions and net amounts. The constructor builds the
 * layout, and ShowCommissionColumns(false) then trims the last three columns from all three
 * tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using QUAVORIX.Admin.Components;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1 {
 public class CreditCardsReport : DevExpress.XtraReports.UI.XtraReport {
  private DevExpress.XtraReports.UI.DetailBand Detail;
  private DevExpress.XtraReports.UI.GroupHeaderBand groupHeaderBand2;
  private DevExpress.XtraReports.UI.GroupFooterBand groupFooterBand1;
  private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
  private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
  private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
  private DevExpress.XtraReports.UI.XRLabel xrLabel1;
  private DevExpress.XtraReports.UI.XRTable xrtHeader;
  private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
  /// <summary>
  /// Has seven cells where the header and summary tables have six. Its first two cells weigh 0.225
  /// and 0.675, which together match the 0.9 of the single first header and total cells, so the
  /// column edges line up.
  /// </summary>
  private DevExpress.XtraReports.UI.XRTable xrtDetails;
  private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
  private DevExpress.XtraReports.UI.XRTableCell xrcAmount;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
  private DevExpress.XtraReports.UI.XRTable xrtSummary;
  private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
  private DevExpress.XtraReports.UI.XRTableCell xrcTotalPercent;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
  private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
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
  /// <summary>
  /// Set as the report's DataSource with DataMember creditcard_data, so every binding path starts
  /// with that table name.
  /// </summary>
  private CreditCardsDataset creditCardsDataset1;
  private System.ComponentModel.Container components = null;

  public CreditCardsReport() {
   InitializeComponent();
  }
  
  protected override void Dispose(bool disposing)
  {
   if (disposing && components != null) {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  /// <summary>
  /// Removes columns from the highest index down, so each removal leaves the lower indices pointing
  /// at the same cells. The indices assume the layout built in InitializeComponent: indices 3 to 5
  /// in the header and summary and indices 4 to 6 in the details are the last three columns.
  /// Passing true changes nothing.
  /// </summary>
  internal void ShowCommissionColumns(bool visible) {
   if (!visible) {
    ReportParameterForm.RemoveColumnFromTable(xrtHeader, 5);
    ReportParameterForm.RemoveColumnFromTable(xrtHeader, 4);
    ReportParameterForm.RemoveColumnFromTable(xrtHeader, 3);
   }

   if (!visible) {
    ReportParameterForm.RemoveColumnFromTable(xrtDetails, 6);
    ReportParameterForm.RemoveColumnFromTable(xrtDetails, 5);
    ReportParameterForm.RemoveColumnFromTable(xrtDetails, 4);
    // After the removals xrcAmount is the last detail cell, and the removed net amount cell
    // carried the right border. The border is set here, and UseBorders is turned off so it wins
    // over DetailEvenStyle, which has no borders.
    xrcAmount.Borders = DevExpress.XtraPrinting.BorderSide.Right;
    xrcAmount.StylePriority.UseBorders = false;
   }

   if (!visible) {
    ReportParameterForm.RemoveColumnFromTable(xrtSummary, 5);
    ReportParameterForm.RemoveColumnFromTable(xrtSummary, 4);
    ReportParameterForm.RemoveColumnFromTable(xrtSummary, 3);
   }
  }

  /// <summary>
  /// Sizes are in tenths of a millimetre at 254 dpi. Landscape A4 is 2970 wide, and margins of 100
  /// and 70 leave 2800, so each table is 2750 wide starting at x 20.
  /// </summary>
  private void InitializeComponent() {
   DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
   DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
   DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
   DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
   Detail = new DevExpress.XtraReports.UI.DetailBand();
   xrtDetails = new DevExpress.XtraReports.UI.XRTable();
   xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
   xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
   xrcAmount = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
   groupHeaderBand2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
   xrtHeader = new DevExpress.XtraReports.UI.XRTable();
   xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
   xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
   xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
   groupFooterBand1 = new DevExpress.XtraReports.UI.GroupFooterBand();
   xrtSummary = new DevExpress.XtraReports.UI.XRTable();
   xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
   xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
   xrcTotalPercent = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
   xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
   topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
   bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
   ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
   DetailHeaderStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   DetailEvenStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   TitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   DetailOddStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   PageFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   ParameterValuesStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   ParameterBoxStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   ParameterLabelsStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   SeparatorLineStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   DetailFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
   Header1Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Footer1Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Header2Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Header3Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Header4Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Footer4Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Footer3Style = new DevExpress.XtraReports.UI.XRControlStyle();
   Footer2Style = new DevExpress.XtraReports.UI.XRControlStyle();
   creditCardsDataset1 = new CreditCardsDataset();
   ((System.ComponentModel.ISupportInitialize)xrtDetails).BeginInit();
   ((System.ComponentModel.ISupportInitialize)xrtHeader).BeginInit();
   ((System.ComponentModel.ISupportInitialize)xrtSummary).BeginInit();
   ((System.ComponentModel.ISupportInitialize)creditCardsDataset1).BeginInit();
   ((System.ComponentModel.ISupportInitialize)this).BeginInit();
   // 
   // Detail
   // 
   Detail.Borders = DevExpress.XtraPrinting.BorderSide.None;
   Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrtDetails });
   Detail.Dpi = 254f;
   Detail.HeightF = 45f;
   Detail.Name = "Detail";
   Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254f);
   Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
   // 
   // xrtDetails
   // 
   xrtDetails.Dpi = 254f;
   xrtDetails.EvenStyleName = "DetailEvenStyle";
   xrtDetails.KeepTogether = true;
   xrtDetails.LocationFloat = new DevExpress.Utils.PointFloat(20f, 0f);
   xrtDetails.Name = "xrtDetails";
   xrtDetails.OddStyleName = "DetailOddStyle";
   xrtDetails.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow2 });
   xrtDetails.SizeF = new System.Drawing.SizeF(2750f, 45f);
   xrtDetails.StyleName = "DetailEvenStyle";
   // 
   // xrTableRow2
   // 
   xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell13, xrTableCell7, xrTableCell8, xrcAmount, xrTableCell10, xrTableCell11, xrTableCell12 });
   xrTableRow2.Dpi = 254f;
   xrTableRow2.Name = "xrTableRow2";
   xrTableRow2.Weight = 1d;
   // 
   // xrTableCell13
   // 
   xrTableCell13.Borders = DevExpress.XtraPrinting.BorderSide.Left;
   xrTableCell13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_code") });
   xrTableCell13.Dpi = 254f;
   xrTableCell13.Name = "xrTableCell13";
   xrTableCell13.StylePriority.UseBorders = false;
   xrTableCell13.Weight = 0.22500000381469723;
   // 
   // xrTableCell7
   // 
   xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_description") });
   xrTableCell7.Dpi = 254f;
   xrTableCell7.Name = "xrTableCell7";
   xrTableCell7.Weight = 0.6749999809265137;
   // 
   // xrTableCell8
   // 
   xrTableCell8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.num_transactions", "{0:#}") });
   xrTableCell8.Dpi = 254f;
   xrTableCell8.Name = "xrTableCell8";
   xrTableCell8.StylePriority.UseTextAlignment = false;
   xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell8.Weight = 0.4199999847412109;
   // 
   // xrcAmount
   // 
   xrcAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.sum_amounts", "{0:N}") });
   xrcAmount.Dpi = 254f;
   xrcAmount.Name = "xrcAmount";
   xrcAmount.StylePriority.UseTextAlignment = false;
   xrcAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrcAmount.Weight = 0.4199999847412109;
   // 
   // xrTableCell10
   // 
   xrTableCell10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_commission_percent", "{0:N}") });
   xrTableCell10.Dpi = 254f;
   xrTableCell10.Name = "xrTableCell10";
   xrTableCell10.StylePriority.UseTextAlignment = false;
   xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell10.Weight = 0.4199999923706054;
   // 
   // xrTableCell11
   // 
   xrTableCell11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_commission", "{0:N}") });
   xrTableCell11.Dpi = 254f;
   xrTableCell11.Name = "xrTableCell11";
   xrTableCell11.StylePriority.UseTextAlignment = false;
   xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell11.Weight = 0.4199999923706055;
   // 
   // xrTableCell12
   // 
   xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Right;
   xrTableCell12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_net_amount", "{0:N}") });
   xrTableCell12.Dpi = 254f;
   xrTableCell12.Name = "xrTableCell12";
   xrTableCell12.StylePriority.UseBorders = false;
   xrTableCell12.StylePriority.UseTextAlignment = false;
   xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell12.Weight = 0.4200000610351563;
   // 
   // groupHeaderBand2
   // 
   groupHeaderBand2.Borders = DevExpress.XtraPrinting.BorderSide.None;
   groupHeaderBand2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrtHeader, xrLabel1 });
   groupHeaderBand2.Dpi = 254f;
   groupHeaderBand2.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
   groupHeaderBand2.HeightF = 152.6042f;
   groupHeaderBand2.Name = "groupHeaderBand2";
   groupHeaderBand2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254f);
   groupHeaderBand2.RepeatEveryPage = true;
   groupHeaderBand2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
   // 
   // xrtHeader
   // 
   xrtHeader.Dpi = 254f;
   xrtHeader.LocationFloat = new DevExpress.Utils.PointFloat(19.99999f, 67.60424f);
   xrtHeader.Name = "xrtHeader";
   xrtHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
   xrtHeader.SizeF = new System.Drawing.SizeF(2750f, 85f);
   xrtHeader.StyleName = "DetailHeaderStyle";
   // 
   // xrTableRow1
   // 
   xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell4, xrTableCell1, xrTableCell5, xrTableCell6, xrTableCell2, xrTableCell3 });
   xrTableRow1.Dpi = 254f;
   xrTableRow1.Name = "xrTableRow1";
   xrTableRow1.Weight = 1d;
   // 
   // xrTableCell4
   // 
   xrTableCell4.Dpi = 254f;
   xrTableCell4.Name = "xrTableCell4";
   xrTableCell4.Text = "Credit card";
   xrTableCell4.Weight = 0.899999984741211;
   // 
   // xrTableCell1
   // 
   xrTableCell1.Dpi = 254f;
   xrTableCell1.Name = "xrTableCell1";
   xrTableCell1.StylePriority.UseTextAlignment = false;
   xrTableCell1.Text = "Operations";
   xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell1.Weight = 0.4199999847412109;
   // 
   // xrTableCell5
   // 
   xrTableCell5.Dpi = 254f;
   xrTableCell5.Name = "xrTableCell5";
   xrTableCell5.StylePriority.UseTextAlignment = false;
   xrTableCell5.Text = "Amount";
   xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell5.Weight = 0.4199999847412109;
   // 
   // xrTableCell6
   // 
   xrTableCell6.Dpi = 254f;
   xrTableCell6.Name = "xrTableCell6";
   xrTableCell6.StylePriority.UseTextAlignment = false;
   xrTableCell6.Text = "Percent";
   xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell6.Weight = 0.4199999923706054;
   // 
   // xrTableCell2
   // 
   xrTableCell2.Dpi = 254f;
   xrTableCell2.Name = "xrTableCell2";
   xrTableCell2.StylePriority.UseTextAlignment = false;
   xrTableCell2.Text = "Commission";
   xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell2.Weight = 0.4199999923706055;
   // 
   // xrTableCell3
   // 
   xrTableCell3.Dpi = 254f;
   xrTableCell3.Name = "xrTableCell3";
   xrTableCell3.StylePriority.UseTextAlignment = false;
   xrTableCell3.Text = "Net amount";
   xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell3.Weight = 0.4200000610351563;
   // 
   // xrLabel1
   // 
   xrLabel1.Dpi = 254f;
   xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(20f, 0f);
   xrLabel1.Name = "xrLabel1";
   xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254f);
   xrLabel1.SizeF = new System.Drawing.SizeF(2750f, 65f);
   xrLabel1.StyleName = "Header1Style";
   xrLabel1.Text = "Credit cards";
   // 
   // groupFooterBand1
   // 
   groupFooterBand1.Borders = DevExpress.XtraPrinting.BorderSide.None;
   groupFooterBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrtSummary });
   groupFooterBand1.Dpi = 254f;
   groupFooterBand1.HeightF = 63.54166f;
   groupFooterBand1.Name = "groupFooterBand1";
   groupFooterBand1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254f);
   groupFooterBand1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
   // 
   // xrtSummary
   // 
   xrtSummary.Dpi = 254f;
   xrtSummary.LocationFloat = new DevExpress.Utils.PointFloat(20f, 0f);
   xrtSummary.Name = "xrtSummary";
   xrtSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
   xrtSummary.SizeF = new System.Drawing.SizeF(2750f, 50f);
   xrtSummary.StyleName = "DetailFooterStyle";
   // 
   // xrTableRow3
   // 
   xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell15, xrTableCell16, xrTableCell17, xrcTotalPercent, xrTableCell19, xrTableCell20 });
   xrTableRow3.Dpi = 254f;
   xrTableRow3.Name = "xrTableRow3";
   xrTableRow3.Weight = 1d;
   // 
   // xrTableCell15
   // 
   xrTableCell15.Dpi = 254f;
   xrTableCell15.Name = "xrTableCell15";
   xrTableCell15.Text = "Total";
   xrTableCell15.Weight = 0.8999999847412109;
   // 
   // xrTableCell16
   // 
   xrTableCell16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.num_transactions") });
   xrTableCell16.Dpi = 254f;
   xrTableCell16.Name = "xrTableCell16";
   xrTableCell16.StylePriority.UseTextAlignment = false;
   xrSummary1.FormatString = "{0:#}";
   xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
   xrTableCell16.Summary = xrSummary1;
   xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell16.Weight = 0.4199999847412109;
   // 
   // xrTableCell17
   // 
   xrTableCell17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.sum_amounts", "{0:N}") });
   xrTableCell17.Dpi = 254f;
   xrTableCell17.Name = "xrTableCell17";
   xrTableCell17.StylePriority.UseTextAlignment = false;
   xrSummary2.FormatString = "{0:N}";
   xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
   xrTableCell17.Summary = xrSummary2;
   xrTableCell17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell17.Weight = 0.4199999847412109;
   // 
   // xrcTotalPercent
   // 
   xrcTotalPercent.Dpi = 254f;
   xrcTotalPercent.Name = "xrcTotalPercent";
   xrcTotalPercent.StylePriority.UseTextAlignment = false;
   xrcTotalPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrcTotalPercent.Weight = 0.4199999923706054;
   // 
   // xrTableCell19
   // 
   xrTableCell19.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_commission", "{0:N}") });
   xrTableCell19.Dpi = 254f;
   xrTableCell19.Name = "xrTableCell19";
   xrTableCell19.StylePriority.UseTextAlignment = false;
   xrSummary3.FormatString = "{0:N}";
   xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
   xrTableCell19.Summary = xrSummary3;
   xrTableCell19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell19.Weight = 0.4199999923706055;
   // 
   // xrTableCell20
   // 
   xrTableCell20.Borders = DevExpress.XtraPrinting.BorderSide.Right;
   xrTableCell20.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "creditcard_data.creditcard_net_amount", "{0:N}") });
   xrTableCell20.Dpi = 254f;
   xrTableCell20.Name = "xrTableCell20";
   xrTableCell20.StylePriority.UseBorders = false;
   xrTableCell20.StylePriority.UseTextAlignment = false;
   xrSummary4.FormatString = "{0:N}";
   xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
   xrTableCell20.Summary = xrSummary4;
   xrTableCell20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
   xrTableCell20.Weight = 0.4200000610351563;
   // 
   // topMarginBand1
   // 
   topMarginBand1.Dpi = 254f;
   topMarginBand1.HeightF = 99f;
   topMarginBand1.Name = "topMarginBand1";
   // 
   // bottomMarginBand1
   // 
   bottomMarginBand1.Dpi = 254f;
   bottomMarginBand1.HeightF = 99f;
   bottomMarginBand1.Name = "bottomMarginBand1";
   // 
   // ReportHeader
   // 
   ReportHeader.Dpi = 254f;
   ReportHeader.HeightF = 0f;
   ReportHeader.KeepTogether = true;
   ReportHeader.Name = "ReportHeader";
   // 
   // DetailHeaderStyle
   // 
   DetailHeaderStyle.BackColor = System.Drawing.Color.FromArgb(221, 217, 196);
   DetailHeaderStyle.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
   DetailHeaderStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
   DetailHeaderStyle.BorderWidth = 1f;
   DetailHeaderStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   DetailHeaderStyle.ForeColor = System.Drawing.Color.Black;
   DetailHeaderStyle.Name = "DetailHeaderStyle";
   DetailHeaderStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254f);
   DetailHeaderStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // DetailEvenStyle
   // 
   DetailEvenStyle.BackColor = System.Drawing.Color.White;
   DetailEvenStyle.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
   DetailEvenStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   DetailEvenStyle.BorderWidth = 1f;
   DetailEvenStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
   DetailEvenStyle.ForeColor = System.Drawing.Color.Black;
   DetailEvenStyle.Name = "DetailEvenStyle";
   DetailEvenStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254f);
   DetailEvenStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // TitleStyle
   // 
   TitleStyle.BackColor = System.Drawing.Color.Transparent;
   TitleStyle.BorderColor = System.Drawing.SystemColors.ControlText;
   TitleStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   TitleStyle.BorderWidth = 1f;
   TitleStyle.Font = new System.Drawing.Font("Calibri", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   TitleStyle.ForeColor = System.Drawing.Color.FromArgb(234, 0, 0);
   TitleStyle.Name = "TitleStyle";
   // 
   // DetailOddStyle
   // 
   DetailOddStyle.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
   DetailOddStyle.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
   DetailOddStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   DetailOddStyle.BorderWidth = 1f;
   DetailOddStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
   DetailOddStyle.ForeColor = System.Drawing.Color.Black;
   DetailOddStyle.Name = "DetailOddStyle";
   DetailOddStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254f);
   DetailOddStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // PageFooterStyle
   // 
   PageFooterStyle.BackColor = System.Drawing.Color.Transparent;
   PageFooterStyle.BorderColor = System.Drawing.SystemColors.ControlText;
   PageFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   PageFooterStyle.BorderWidth = 1f;
   PageFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   PageFooterStyle.ForeColor = System.Drawing.Color.FromArgb(15, 36, 92);
   PageFooterStyle.Name = "PageFooterStyle";
   // 
   // ParameterValuesStyle
   // 
   ParameterValuesStyle.BackColor = System.Drawing.Color.Transparent;
   ParameterValuesStyle.BorderColor = System.Drawing.SystemColors.ControlText;
   ParameterValuesStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   ParameterValuesStyle.BorderWidth = 1f;
   ParameterValuesStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
   ParameterValuesStyle.ForeColor = System.Drawing.Color.Black;
   ParameterValuesStyle.Name = "ParameterValuesStyle";
   ParameterValuesStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // ParameterBoxStyle
   // 
   ParameterBoxStyle.BackColor = System.Drawing.Color.FromArgb(238, 236, 226);
   ParameterBoxStyle.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
   ParameterBoxStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
   ParameterBoxStyle.BorderWidth = 2f;
   ParameterBoxStyle.Name = "ParameterBoxStyle";
   // 
   // ParameterLabelsStyle
   // 
   ParameterLabelsStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   ParameterLabelsStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   ParameterLabelsStyle.ForeColor = System.Drawing.Color.Black;
   ParameterLabelsStyle.Name = "ParameterLabelsStyle";
   ParameterLabelsStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254f);
   ParameterLabelsStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // SeparatorLineStyle
   // 
   SeparatorLineStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
   SeparatorLineStyle.BorderWidth = 2f;
   SeparatorLineStyle.ForeColor = System.Drawing.Color.FromArgb(36, 64, 98);
   SeparatorLineStyle.Name = "SeparatorLineStyle";
   // 
   // DetailFooterStyle
   // 
   DetailFooterStyle.BackColor = System.Drawing.Color.FromArgb(221, 217, 196);
   DetailFooterStyle.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
   DetailFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
   DetailFooterStyle.BorderWidth = 1f;
   DetailFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold);
   DetailFooterStyle.ForeColor = System.Drawing.Color.Black;
   DetailFooterStyle.Name = "DetailFooterStyle";
   DetailFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254f);
   DetailFooterStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Header1Style
   // 
   Header1Style.BackColor = System.Drawing.Color.FromArgb(36, 64, 98);
   Header1Style.Font = new System.Drawing.Font("Calibri", 17.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Header1Style.ForeColor = System.Drawing.Color.White;
   Header1Style.Name = "Header1Style";
   Header1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Footer1Style
   // 
   Footer1Style.BackColor = System.Drawing.Color.FromArgb(36, 64, 98);
   Footer1Style.Font = new System.Drawing.Font("Calibri", 17.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Footer1Style.ForeColor = System.Drawing.Color.White;
   Footer1Style.Name = "Footer1Style";
   Footer1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Header2Style
   // 
   Header2Style.BackColor = System.Drawing.Color.FromArgb(54, 96, 146);
   Header2Style.Font = new System.Drawing.Font("Calibri", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Header2Style.ForeColor = System.Drawing.Color.White;
   Header2Style.Name = "Header2Style";
   Header2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Header3Style
   // 
   Header3Style.BackColor = System.Drawing.Color.FromArgb(83, 141, 213);
   Header3Style.Font = new System.Drawing.Font("Calibri", 12.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Header3Style.ForeColor = System.Drawing.Color.White;
   Header3Style.Name = "Header3Style";
   Header3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Header4Style
   // 
   Header4Style.BackColor = System.Drawing.Color.FromArgb(147, 184, 229);
   Header4Style.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Header4Style.ForeColor = System.Drawing.Color.Black;
   Header4Style.Name = "Header4Style";
   Header4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Footer4Style
   // 
   Footer4Style.BackColor = System.Drawing.Color.FromArgb(147, 184, 229);
   Footer4Style.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Footer4Style.Name = "Footer4Style";
   Footer4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Footer3Style
   // 
   Footer3Style.BackColor = System.Drawing.Color.FromArgb(83, 141, 213);
   Footer3Style.Font = new System.Drawing.Font("Calibri", 12.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Footer3Style.ForeColor = System.Drawing.Color.White;
   Footer3Style.Name = "Footer3Style";
   Footer3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // Footer2Style
   // 
   Footer2Style.BackColor = System.Drawing.Color.FromArgb(54, 96, 146);
   Footer2Style.Font = new System.Drawing.Font("Calibri", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
   Footer2Style.ForeColor = System.Drawing.Color.White;
   Footer2Style.Name = "Footer2Style";
   Footer2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
   // 
   // creditCardsDataset1
   // 
   creditCardsDataset1.DataSetName = "CreditCardsDataset";
   creditCardsDataset1.Locale = new System.Globalization.CultureInfo("en-US");
   creditCardsDataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
   // 
   // CreditCardsReport
   // 
   Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, groupHeaderBand2, groupFooterBand1, topMarginBand1, bottomMarginBand1, ReportHeader });
   Borders = DevExpress.XtraPrinting.BorderSide.All;
   DataMember = "creditcard_data";
   DataSource = creditCardsDataset1;
   Dpi = 254f;
   DrawGrid = false;
   Landscape = true;
   Margins = new System.Drawing.Printing.Margins(100, 70, 99, 99);
   PageHeight = 2100;
   PageWidth = 2970;
   PaperKind = System.Drawing.Printing.PaperKind.A4;
   ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
   SnapGridSize = 2f;
   StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { DetailHeaderStyle, DetailEvenStyle, TitleStyle, DetailOddStyle, PageFooterStyle, ParameterValuesStyle, ParameterBoxStyle, ParameterLabelsStyle, SeparatorLineStyle, DetailFooterStyle, Header1Style, Footer1Style, Header2Style, Header3Style, Header4Style, Footer4Style, Footer3Style, Footer2Style });
   Version = "17.2";
   ((System.ComponentModel.ISupportInitialize)xrtDetails).EndInit();
   ((System.ComponentModel.ISupportInitialize)xrtHeader).EndInit();
   ((System.ComponentModel.ISupportInitialize)xrtSummary).EndInit();
   ((System.ComponentModel.ISupportInitialize)creditCardsDataset1).EndInit();
   ((System.ComponentModel.ISupportInitialize)this).EndInit();
  }
 }
}
