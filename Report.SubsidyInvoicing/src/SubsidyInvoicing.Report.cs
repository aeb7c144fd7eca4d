/*
 * Builds a DevExpress report of subsidy use: detail rows grouped by company and then by cost
 * center, with group footers and a report footer that total passages and amounts. When
 * PrintZeroAmount is false, the BeforePrint handlers cancel any detail row, group header, group
 * footer or report footer whose amount is zero. A header prints before its group's summary is
 * known, so the headers rescan the bound DataSet through GroupSpentAmount, while the footers read
 * their own summary results. The ShowNotConsumedDetails setter reshapes the tables for one of two
 * layouts. lastFooter, set by the row-changed handler, keeps CompanyFooter_BeforePrint from adding
 * a page break after the final company.
 */
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using System.Linq;
using QUAVORIX.Admin;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;

namespace Report.SubsidyInvoicing
{
    public partial class SubsidyInvoicingReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Becomes true once FatturaConvenzioniReport_DataSourceRowChanged sees the last data row;
        /// CompanyFooter_BeforePrint reads it to drop the page break after the final company.
        /// </summary>
        private bool lastFooter = false;
        /// <summary>
        /// Read by CompanyFooter_BeforePrint: when true, each company footer except the one printed
        /// after the last data row is followed by a page break.
        /// </summary>
        public bool NewPageAfterCompany = false;
        /// <summary>
        /// When false, detail rows, group headers and footers, and the report footer are cancelled
        /// wherever their amount comes to zero; when true, they all print.
        /// </summary>
        public bool PrintZeroAmount = false;

        /// <summary>
        /// Disposed in Dispose together with the report.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        private XRLabel xrlTitle;
        private ReportHeaderBand ReportHeader;
        internal XRLabel xrlShops;
        internal XRLabel xrlCompanies;
        internal XRLabel xrlVisibilityCriteria;
        internal XRPanel xrpVariables;
        internal XRLabel xrlDateRange;
        private XRLine xrLine4;
        internal XRPictureBox xpbLogo;
        internal XRLabel xrCompanyCostCenterLabel;
        internal XRLabel xrlCompanyCostCenterDesc;
        private ReportFooterBand ReportFooter;
        private XRLine xrLine1;
        internal XRLabel xrlPrintedBy;
        private XRPageInfo xrPageInfo1;
        private XRPageInfo xrPageInfo2;
        internal XRLabel xrtcHdrCostCenterLabel;
        internal XRLabel xrtcHdrCostCenterCode;
        internal GroupHeaderBand CostCenterHeader;
        internal GroupFooterBand CostCenterFooter;
        internal XRLabel xrlCustomer;
        internal XRLabel xrlGroupBy;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRTable xrtDetail;
        private XRTableRow xrtrDetail1;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell7;
        private XRTableCell xrtcDetailDonePassages;
        private XRTableCell xrtcDetailSpentAmount;
        private XRTable xrtCostCenterHdr;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTable xrtCostCenterFooter;
        private XRTableRow xrtrCostCenterFooter1;
        internal XRTableCell xrcTotalCostCenter;
        internal XRTableCell xrcTotalCostCenterDesc;
        private XRTableCell xrtcCostCenterFooterDonePassages;
        private XRTableCell xrtcCostCenterFooterSpentAmount;
        private SubsidyInvoicingDataSet fatturaConvenzioniDataSet1;
        private XRTable xrtCompanyFooter;
        private XRTableRow xrtrCompanyFooter1;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell16;
        private XRTableCell xrtcCompanyFooterDonePassages;
        private XRTableCell xrtcCompanyFooterSpentAmount;
        private XRTable xrtTotalFooter;
        private XRTableRow xrtrTotalFooter3;
        private XRTableCell xrTableCell19;
        private XRTableCell xrtcTotalFooterAvailablePassages;
        private XRTableCell xrtcTotalFooterAvailableAmount;
        internal XRTable xrtCompanyHdr;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        internal GroupHeaderBand CompanyHeader;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRTable xrtDetailHeader;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        internal DetailReportBand DetailReport;
        private XRTableCell xrTableCell29;
        private XRTableCell Date;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell36;
        private XRControlStyle DetailHeaderStyle;
        private XRControlStyle DetailEvenStyle;
        private XRControlStyle TitleStyle;
        private XRControlStyle DetailOddStyle;
        private XRControlStyle PageFooterStyle;
        private XRControlStyle ParameterValuesStyle;
        private XRControlStyle ParameterBoxStyle;
        private XRControlStyle ParameterLabelsStyle;
        private XRControlStyle SeparatorLineStyle;
        private XRControlStyle DetailFooterStyle;
        private XRControlStyle Header1Style;
        private XRControlStyle Footer1Style;
        private XRControlStyle Header2Style;
        private XRControlStyle Header3Style;
        private XRControlStyle Header4Style;
        private XRControlStyle Footer4Style;
        private XRControlStyle Footer3Style;
        private XRControlStyle Footer2Style;
        private XRTable xrTable7;
        private XRTableRow xrtrDetail11;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrtcDetail1DonePassages;
        private XRTableCell xrtcDetail1SpentAmount;
        internal XRLabel xrLabel1;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell49;
        internal GroupFooterBand CompanyFooter;
        internal XRTableCell xrcSubsidyDetail;
        internal XRTableCell xrcSubsidyHeader;
        private XRControlStyle DetailHeaderSmallStyle;
        private XRTableRow xrtrCompanyHdr1;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell51;
        private XRTableCell xrtcDetailAvailablePassages;
        private XRTableCell xrtcDetailAvailableAmount;
        private XRTableCell xrtcDetail1AvailablePassages;
        private XRTableCell xrtcDetail1AvailableAmount;
        private XRTableRow xrtrCostCenterHdr1;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell57;
        private XRTableCell xrtcCostCenterFooterAvailablePassages;
        private XRTableCell xrtcCostCenterFooterAvailableAmount;
        private XRTableCell xrtcCompanyFooterAvailablePassages;
        private XRTableCell xrtcCompanyFooterAvailableAmount;
        private XRTableRow xrtrTotalFooter2;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCell65;
        private XRTableCell xrtcTotalFooterDonePassages;
        private XRTableCell xrtcTotalFooterSpentAmount;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell67;
        private XRTableCell xrcSubsidyPeriod;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        private XRTableRow xrtrDetailHeader1;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell68;
        /// <summary>
        /// Row 0 is left as it is; the ShowNotConsumedDetails setter fills the following rows with
        /// one scaling period each and removes those left empty.
        /// </summary>
        private XRTable xrtPeriodLegend;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell70;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell82;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell73;
        private XRTableCell xrTableCell74;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell80;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell77;
        private XRTableCell xrTableCell78;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell84;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell85;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell87;
        private XRPanel xrPanel1;
        internal XRLabel xrlShopsText;
        internal XRLabel xrlVisibilityCriteriaText;
        internal XRLabel xrlDateRangeText;
        internal XRLabel xrlCustomerText;
        internal XRLabel xrlCompaniesText;


        public SubsidyInvoicingReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CurrentRow is zero-based, so the test holds on the last row: with RowCount 5 it is true
        /// at CurrentRow 4. With RowCount 0 it is true at once, since 0 &gt;= -1.
        /// </summary>
        private void FatturaConvenzioniReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            if (e.CurrentRow >= e.RowCount - 1)
            {
                lastFooter = true;
            }
        }
        /// <summary>
        /// Write-only. False hides the not-consumed rows and folds the extra columns into their
        /// left neighbours; true shows xrPanel1, shrinks the figure fonts and fills the period
        /// legend.
        /// </summary>
        public bool ShowNotConsumedDetails
        {
            set
            {
                if (value == false)
                {
                    // The chained assignment hides the second total footer row and the extra
                    // header rows in one statement.
                    this.xrtrTotalFooter2.Visible =
                    this.xrtrDetailHeader1.Visible =
                    this.xrtrCostCenterHdr1.Visible =
                    this.xrtrCompanyHdr1.Visible = false;
                    // Each call works on the row as left by the calls before it. In xrtrDetail1,
                    // removing 3, then 5, then 6 drops the cells first at 3, 6 and 8. For the
                    // two-call pairs, 6 then 7 drops cells 6 and 8, 4 then 5 drops 4 and 6, and 3
                    // then 4 drops 3 and 5.
                    this.RemoveRightCell(xrtrDetail1, 3);
                    this.RemoveRightCell(xrtrDetail1, 5);
                    this.RemoveRightCell(xrtrDetail1, 6);
                    this.RemoveRightCell(xrtrDetail11, 6);
                    this.RemoveRightCell(xrtrDetail11, 7);
                    this.RemoveRightCell(xrtrCostCenterFooter1, 4);
                    this.RemoveRightCell(xrtrCostCenterFooter1, 5);
                    this.RemoveRightCell(xrtrCompanyFooter1, 4);
                    this.RemoveRightCell(xrtrCompanyFooter1, 5);
                    this.RemoveRightCell(xrtrTotalFooter3, 3);
                    this.RemoveRightCell(xrtrTotalFooter3, 4);
                    this.xrPanel1.Visible = false;
                }
                else
                {
                    this.xrPanel1.Visible = true;
                    // The chained assignment gives every one of these passage and amount cells the
                    // same 7-point Calibri Font object, so the wider layout fits.
                    this.xrtcDetailAvailableAmount.Font =
                        this.xrtcDetailAvailablePassages.Font =
                        this.xrtcDetailSpentAmount.Font =
                        this.xrtcDetailDonePassages.Font =
                        this.xrtcDetail1SpentAmount.Font =
                        this.xrtcDetail1AvailableAmount.Font =
                        this.xrtcDetail1DonePassages.Font =
                        this.xrtcDetail1AvailablePassages.Font =
                        this.xrtcCostCenterFooterDonePassages.Font =
                        this.xrtcCostCenterFooterAvailablePassages.Font =
                        this.xrtcCostCenterFooterSpentAmount.Font =
                        this.xrtcCostCenterFooterAvailableAmount.Font =
                        this.xrtcCompanyFooterDonePassages.Font =
                        this.xrtcCompanyFooterAvailablePassages.Font =
                        this.xrtcCompanyFooterSpentAmount.Font =
                        this.xrtcCompanyFooterAvailableAmount.Font =
                        this.xrtcTotalFooterSpentAmount.Font =
                        this.xrtcTotalFooterAvailableAmount.Font =
                        this.xrtcTotalFooterDonePassages.Font =
                        this.xrtcTotalFooterAvailablePassages.Font = new System.Drawing.Font("Calibri", 7);

                    // Row 0 is not touched, so filling starts at row 1.
                    int row = 0;
                    // One line per period value (names standing for the same value give one line),
                    // as many as the legend has rows.
                    foreach (DbSubsidy.ScalingPeriod p in Enum.GetValues(typeof(DbSubsidy.ScalingPeriod)).Cast<DbSubsidy.ScalingPeriod>().Distinct())
                    {
                        // Stops filling once the legend has no free row; any further period values
                        // get no line.
                        if (row + 1 < this.xrtPeriodLegend.Rows.Count)
                        {
                            row++;
                            string label;
                            // T also returns a label through its out parameter, which is not used
                            // here.
                            this.xrtPeriodLegend.Rows[row].Cells[0].Text = SubsidyInvoicingForm.T(p, out label);
                            this.xrtPeriodLegend.Rows[row].Cells[1].Text = SubsidyInvoicingForm.PeriodName(p);
                        }
                    }
                    // Removes every row after the last filled one. Example: a 10-row legend and 4
                    // distinct periods fill rows 1 to 4 and remove rows 5 to 9.
                    while (row + 1 < this.xrtPeriodLegend.Rows.Count)
                    {
                        this.xrtPeriodLegend.Rows.RemoveAt(row + 1);
                    }

                }
            }
        }

        /// <summary>
        /// Removes cell idx and gives its width and weight to the cell on its left, so the row
        /// keeps its total width. A null row or an idx of 0 or less leaves the row unchanged,
        /// because the first cell has no left neighbour.
        /// </summary>
        private void RemoveRightCell(XRTableRow xrtr, int idx)
        {
            if (xrtr != null && idx > 0)
            {
                // Sizes are copied before the removal, because removing a cell shifts the indices
                // of the cells after it.
                int[] widths = new int[xrtr.Cells.Count];
                double[] weights = new double[xrtr.Cells.Count];
                for (int i = 0; i < xrtr.Cells.Count; i++)
                {
                    if (i != idx)
                    {
                        widths[i] = xrtr.Cells[i].Width;
                        weights[i] = xrtr.Cells[i].Weight;
                    }
                    else
                    {
                        // Example: widths [50, 30, 20] with idx 2 become [50, 50, 0]. Slot idx is
                        // skipped when the sizes are written back, so the two cells left get 50
                        // and 50.
                        widths[i - 1] += xrtr.Cells[idx].Width;
                        weights[i - 1] += xrtr.Cells[idx].Weight;
                    }
                }
                xrtr.Cells.RemoveAt(idx);
                // The layout engine sizes cells by Weight, so the weight moves with the width.
                for (int i = 0; i < xrtr.Cells.Count; i++)
                {
                    // Cells before idx keep their index; later cells read the slot one past
                    // theirs, which skips the removed cell's entry.
                    xrtr.Cells[i].Width = widths[i < idx ? i : i + 1];
                    xrtr.Cells[i].Weight = weights[i < idx ? i : i + 1];
                }
            }
        }


        /// <summary>
        /// Hides a detail row whose amount is zero unless PrintZeroAmount is set. A null column
        /// value converts to 0, so it is hidden too.
        /// </summary>
        private void Detail1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (System.Convert.ToDecimal(GetCurrentColumnValue("amount")) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the same zero-amount rule as Detail1_BeforePrint, here to the Detail band.
        /// </summary>
        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (System.Convert.ToDecimal(GetCurrentColumnValue("amount")) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The company's total is not known yet when its header prints, so it is computed from the
        /// data through GroupSpentAmount over the company group fields.
        /// </summary>
        private void CompanyHeader_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (GroupSpentAmount(this.CompanyHeader) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The page break is set before the footer prints, so it follows this company's footer.
        /// Once the last data row is reached, no break is set, so no page is started after the
        /// final company.
        /// </summary>
        private void CompanyFooter_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            this.CompanyFooter.PageBreak = (NewPageAfterCompany && lastFooter == false ? PageBreak.AfterBand : PageBreak.None);
            // By the time the footer prints, its summary holds the company's total, so the result
            // can be read directly.
            if (Convert.ToDecimal(this.xrtcCompanyFooterSpentAmount.Summary.GetResult()) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Passing both headers matches the rows on the company fields and the cost center fields.
        /// This sums only the current company's part of the cost center and not the same cost
        /// center under other companies.
        /// </summary>
        private void CostCenterHeader_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (GroupSpentAmount(this.CompanyHeader, this.CostCenterHeader) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancels the cost center footer when its summed amount is zero and zero amounts are not
        /// printed.
        /// </summary>
        private void CostCenterFooter_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (Convert.ToDecimal(this.xrtcCostCenterFooterSpentAmount.Summary.GetResult()) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Hides the grand total footer when the total spent amount is zero and PrintZeroAmount is
        /// false.
        /// </summary>
        private void ReportFooter_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (Convert.ToDecimal(this.xrtcTotalFooterSpentAmount.Summary.GetResult()) == 0 && PrintZeroAmount == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The spent amount of the group the current row belongs to: the sum of "amount" over the
        /// rows that share the current values of the group fields of the given headers. A header
        /// prints before its footer, so the footer summary does not hold this group's total yet.
        /// </summary>
        private decimal GroupSpentAmount(params GroupHeaderBand[] headers)
        {
            // If the source is not a DataSet, or it has no table named by DataMember, the result
            // is 0, and a header that calls this is then hidden unless PrintZeroAmount is set.
            System.Data.DataSet ds = DataSource as System.Data.DataSet;
            if (ds == null || !ds.Tables.Contains(DataMember))
            {
                return 0;
            }
            decimal sum = 0;
            // Every call scans the whole table, once for each header printed. Example: rows (A,
            // 10), (A, 0), (B, 5) give a total of 10 while the current row is in company A.
            foreach (System.Data.DataRow r in ds.Tables[DataMember].Rows)
            {
                bool same = true;
                foreach (GroupHeaderBand h in headers)
                {
                    foreach (GroupField f in h.GroupFields)
                    {
                        // A null current value is replaced by DBNull.Value, so it matches rows
                        // whose field is DB null. object.Equals compares the boxed values, so the
                        // two must have the same type to match.
                        same &= object.Equals(r[f.FieldName], GetCurrentColumnValue(f.FieldName) ?? DBNull.Value);
                    }
                }
                // A row whose amount is DB null is skipped instead of converted.
                if (same && r["amount"] != DBNull.Value)
                {
                    sum += Convert.ToDecimal(r["amount"]);
                }
            }
            return sum;
        }

        /// <summary>
        /// Disposes the components container before the base report releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
