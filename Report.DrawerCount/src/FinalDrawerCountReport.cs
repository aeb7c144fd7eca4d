/*
 * Lays out the printed drawer count report. It has a summary band, one difference band per payment
 * type (cash, currencies, credit cards, vouchers, cheques and other payments) and detail
 * subreports for each counted payment type. Figures come from two sources: the DrawerCountDataSet
 * bound as DataSource, and the DbDrawerCount record passed in through FinalCount. Each BeforePrint
 * handler fills its band's labels from those sources and sets e.Cancel to leave out bands whose
 * amounts are zero. The handlers read finalCount without checking it, so FinalCount must be
 * assigned before the report is printed or previewed.
 */
#region Using directives

using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;
using QUAVORIX.Core.DataClasses;

#endregion

namespace Report.DrawerCount {
    public partial class FinalDrawerCountReport : XtraReport {

        /// <summary>
        /// Standard "N" numeric format: group separators and the current culture's default number
        /// of decimals.
        /// </summary>
        private const string NumberFormatString = "N";
        /// <summary>
        /// Fixed at construction; PrintOnly retitles the report, hides the shift-related header
        /// labels and suppresses the count summary band.
        /// </summary>
        private DrawerCountType currentType;
        private decimal sumNotes = 0.0M;
        private decimal sumCoins = 0.0M;
        /// <summary>
        /// Stays null until FinalCount is assigned; every difference and detail handler
        /// dereferences it.
        /// </summary>
        private DbDrawerCount finalCount;

        /// <summary>
        /// Write-only; the report keeps this reference and reads it only while bands print.
        /// </summary>
        public DbDrawerCount FinalCount {
            set {
                this.finalCount = value;
            }
        }

        /// <summary>
        /// shows if on the report we should show notes separate from coins.
        /// </summary>
        protected internal bool SeparateCoinsAndNotes = false;
        /// <summary>
        /// Provides TranslateReport for the texts the constructor replaces in print-only mode.
        /// </summary>
        private ReportParameterForm owner;

        /// <summary>
        /// Bands, labels, lines and styles created by InitializeComponent; the ones marked internal
        /// can be adjusted by other classes in the assembly before printing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        private GroupFooterBand grpCountSummary;
        private XRLabel xrlTitle;
        internal XRPictureBox xpbLogo;
        private XRLabel xrLabel11;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private DetailReportBand srCash;
        private DetailBand dtlCashDetails;
        private GroupHeaderBand GroupHeader2;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrCashText;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrAmount;
        private XRLabel xrlCashMultiply;
        private XRLabel xrlCashEqual;
        private XRLabel xrlTotalCash;
        private XRLabel xrlTotalCashText;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader3;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel29;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader6;
        private GroupFooterBand GroupFooter6;
        private XRLabel xrLabel13;
        private XRLabel xrLabel15;
        private XRLabel xrLabel41;
        private XRLabel xrLabel47;
        private XRLabel xrLabel46;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader7;
        private GroupFooterBand GroupFooter7;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        private DetailBand Detail5;
        private GroupFooterBand GroupFooter9;
        private GroupHeaderBand GroupHeader10;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel58;
        private XRLabel xrLabel60;
        private XRLabel xrLabel59;
        private DetailBand Detail6;
        private GroupHeaderBand GroupHeader11;
        private GroupFooterBand GroupFooter11;
        private XRLabel xrLabel65;
        private XRLabel xrLabel66;
        private XRLabel xrLabel68;
        private XRLabel xrLabel67;
        private DetailBand Detail7;
        private XRLabel xrLabel75;
        private XRLabel xrLabel74;
        private GroupFooterBand GroupFooter13;
        private XRLabel xrLabel81;
        private XRLabel xrLabel80;
        private GroupHeaderBand GroupHeader14;
        private XRLabel xrLabel73;
        private DetailReportBand srCurrency;
        private DetailBand Detail8;
        private GroupFooterBand GroupFooter15;
        private XRLabel xrLabel82;
        private GroupHeaderBand GroupHeader16;
        private XRLabel xrlQuantity;
        private XRLabel xrlCurrencyAmount;
        private XRLabel xrLabel84;
        private XRLabel xrLabel95;
        private XRLabel xrlTotalCurrencies;
        private XRPageInfo xrPageInfo1;
        internal XRLabel xrlPrintedBy;
        private XRPageInfo xrPageInfo2;
        private XRLabel xrLabel28;
        internal DetailReportBand srCreditDetails;
        internal DetailReportBand srChequeDetails;
        internal DetailReportBand srVoucherDetails;
        internal DetailReportBand srCreditSummary;
        internal DetailReportBand srChequeSummary;
        internal DetailReportBand srVoucherSummary;
        private XRLabel xrLabel96;
        private XRLabel xrLabel102;
        private XRLabel xrlComputedDrawer;
        private XRLabel xrLabel100;
        private XRLabel xrLabel99;
        private XRLabel xrLabel98;
        private XRLabel xrlInDrawer;
        private XRLine xrLineCash;
        private XRLine xrLine2;
        private XRLine xrLine5;
        private XRLine xrLine6;
        private XRLine xrLine7;
        private XRLine xrLine8;
        private XRLine xrLine9;
        private XRLine xrLine10;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRPanel xrPanel1;
        private DrawerCountDataSet drawerDataSet;
        private XRLabel xrLabel3;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel6;
        private XRLabel xrLabel104;
        private XRLabel xrLabel103;
        private XRLabel xrLabel107;
        private XRLabel xrLabel106;
        private XRLabel xrLabel105;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrlTotalPayments;
        private XRLabel xrLabel109;
        private XRLabel xrLabel108;
        private XRLabel xrLabel111;
        private XRLabel xrLabel113;
        private XRLabel xrLabel112;
        private XRLabel xrlWithdrawals;
        private XRLabel xrlDeposits;
        private XRLabel xrlSubtotal;
        private XRLabel xrLabel116;
        private XRLabel xrlTotalFromSales;
        private XRLabel xrLabel97;
        private XRLabel xrlShiftDifference;
        private XRLabel xrLabel101;
        private XRLabel xrLabel110;
        private GroupFooterBand grpCashDifference;
        private XRLabel xrLabel119;
        private XRLabel xrLabel118;
        private XRLabel xrLabel117;
        private XRLabel xrLabel115;
        private XRLabel xrLabel114;
        private XRLabel xrlCashDifference;
        private XRLabel xrlSoldCash;
        private XRLabel xrlCashMovements;
        private XRLabel xrlInitialCash;
        private XRLabel xrlCountedCash;
        private GroupFooterBand grpCurrencyDifference;
        private XRLabel xrLabel35;
        private XRLabel xrLabel127;
        private XRLabel xrlCurrencyDifference;
        private XRLabel xrLabel126;
        private XRLabel xrlInitialCurrencies;
        private XRLabel xrlCountedCurrency;
        private XRLabel xrLabel121;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private XRLabel xrLabel32;
        private GroupFooterBand grpCreditDifference;
        private XRLabel xrLabel132;
        private XRLabel xrlCreditCardDifference;
        private XRLabel xrlSoldCreditCard;
        private XRLabel xrlCountedCreditCard;
        private XRLabel xrLabel93;
        private XRLabel xrLabel92;
        private XRLabel xrLabel90;
        private GroupFooterBand grpVoucherDifference;
        private XRLabel xrLabel137;
        private XRLabel xrlVoucherDifference;
        private XRLabel xrlSoldVouchers;
        private XRLabel xrlCountedVoucher;
        private XRLabel xrLabel133;
        private XRLabel xrLabel129;
        private XRLabel xrLabel91;
        private GroupFooterBand grpChequeDifference;
        private XRLabel xrLabel144;
        private XRLabel xrlChequeDifference;
        private XRLabel xrlSoldCheques;
        private XRLabel xrlCountedCheque;
        private XRLabel xrLabel140;
        private XRLabel xrLabel139;
        private XRLabel xrLabel138;
        private GroupFooterBand grpInDrawer;
        private XRLabel xrLabel36;
        private XRLabel xrLabel30;
        private XRLine xrLine11;
        private GroupFooterBand grpOtherPayments;
        private XRLabel xrLabel37;
        private XRLabel xrlCardsTotal;
        private XRLabel xrLabel45;
        private XRLabel xrlTakeIn;
        private XRLabel xrLabel43;
        private XRLabel xrlSubsidies;
        private XRLabel xrLabel38;
        private XRPanel xrpSaleAmounts;
        private XRPanel xrPanel2;
        private XRLabel xrlPrepayVouchers;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel44;
        private XRLabel xrlPrepayCash;
        private XRLabel xrlPrepayCreditCard;
        private XRLabel xrlPrepayCheques;
        private XRLabel xrlCurrenciesMovements;
        private XRLabel xrLabel42;
        private XRLabel xrlCreditCardsMovements;
        private XRLabel xrLabel50;
        private XRLabel xrlVouchersMovements;
        private XRLabel xrLabel51;
        private XRLabel xrlChequesMovements;
        private XRLabel xrLabel52;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRLabel xrLabel5;
        internal XRLabel xrlEnvelope;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel83;
        private XRLabel xrlMultiplier;
        private XRLabel xrlEqual;
        private XRLabel xrLabel87;
        private XRLabel xrlAmountDetail;
        private XRLabel xrLabel89;
        private XRLabel xrLabel61;
        private XRLabel xrLabel62;
        private XRLabel xrLabel53;
        private XRLabel xrLabel14;
        private XRLabel xrLabel16;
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
        private XRLabel xrIsCoin;
        private FormattingRule formattingRule1;
        private GroupFooterBand GroupFooter4;
        private XRLabel xrTotalCoins;
        private XRLabel xrLabel12;
        private XRLine xrLine1;
        private XRLabel xrLabel2;
        private XRLabel xrTotalNotes;
        private XRLabel tbEnvForCoins;
        internal XRLabel lbEnvForCoins;
        private XRLabel xrLabel10;
        private XRLabel xrLabel21;
        internal XRLabel xrlTicketsHours;
        private XRLabel xrlDuration;
        private XRLabel xrlNrTickets;
        internal XRLabel xrlLblTicketsHours;
        private XRLine xrLine3;
        private XRLine xrLine4;
        internal XRLabel xrlVisibility;
        internal XRLabel xrlTill;
        internal XRLabel xrlOperator;
        internal XRLabel xrlInitialCountDate;
        internal XRLabel xrlClosing;
        internal XRLabel xrlFinalDate;
        internal XRLabel xrlShopCode;

        /// <summary>
        /// Stores the owner and count type first, then builds the layout, then applies the
        /// print-only changes.
        /// </summary>
        public FinalDrawerCountReport(DrawerCountType countType, ReportParameterForm owner) {
            this.owner = owner;
            finalCount = null;
            currentType = countType;
            // Must come before any label access below, because InitializeComponent creates the xrl
            // controls that the print-only branch changes.
            InitializeComponent();
            // For a print-only count, the title and final-date caption get translated replacement
            // texts, and the till, closing and initial-count-date labels are hidden.
            if (currentType == DrawerCountType.PrintOnly) {
                xrlTitle.Text = owner.TranslateReport("Print-Only drawer count");
                xrlFinalDate.Text = owner.TranslateReport("Drawer count date");
                xrlTill.Visible = false;
                xrlClosing.Visible = false;
                xrlInitialCountDate.Visible = false;
            }
        }

        /// <summary>
        /// Fills the shift summary from the first GeneralData row and from finalCount. When
        /// DataSource is not a DrawerCountDataSet, it returns without cancelling, so the band
        /// prints with its designed contents. A print-only count cancels the band entirely.
        /// </summary>
        private void grpCountSummary_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            DrawerCountDataSet ds = this.DataSource as DrawerCountDataSet;
            if (ds == null)
                return;

            if (currentType == DrawerCountType.PrintOnly) {
                e.Cancel = true;
                return;
            }

            // Only the first row is read, so GeneralData is expected to hold at least one row by
            // the time this band prints.
            DrawerCountDataSet.GeneralDataRow row = ds.GeneralData[0];

            // Deposits are taken out and withdrawals added back to rebuild the drawer amount
            // before movements. Example: InDrawerAmount 500, DepositsTotal 100, WithdrawalsTotal
            // 40 gives 500 - 100 + 40 = 440.
            decimal inDrawer = row.InDrawerAmount - row.DepositsTotal + row.WithdrawalsTotal;

            xrlSubtotal.Text = inDrawer.ToString(NumberFormatString);
            // Continuing the example with InitialDrawerAmount 200: 440 - 200 = 240 is what the
            // shift added to the drawer.
            xrlComputedDrawer.Text = (inDrawer - row.InitialDrawerAmount).ToString(NumberFormatString);

            xrlTotalFromSales.Text = row.TotalPayments.ToString(NumberFormatString);
            // Compares what the shift added with what sales say it should have added. With
            // TotalPayments 230: 440 - 200 - 230 = 10, so a positive result means more in the
            // drawer than the sales explain.
            xrlShiftDifference.Text = (inDrawer - row.InitialDrawerAmount - row.TotalPayments).ToString(NumberFormatString);

            // Prepayment amounts come from finalCount, not from the data set row used above.
            xrlPrepayCash.Text = finalCount.PrepayCashAmount.ToString(NumberFormatString);
            xrlPrepayCreditCard.Text = finalCount.PrepayCreditcardsAmount.ToString(NumberFormatString);
            xrlPrepayVouchers.Text = finalCount.PrepayVouchersAmount.ToString(NumberFormatString);
            xrlPrepayCheques.Text = finalCount.PrepayChequesAmount.ToString(NumberFormatString);


            // ShiftDuration holds hours as a decimal, so 7.5 becomes 07:30:00. The hh specifier
            // shows only the hours component of the TimeSpan, so 25.5 hours prints as 01:30:00.
            TimeSpan duration = TimeSpan.FromHours((double)row.ShiftDuration);
            xrlDuration.Text = duration.ToString(@"hh\:mm\:ss");
            // A negative ticket count marks the figure as not available; both the ticket count and
            // the tickets-per-hour value are then shown as dashes.
            if (row.ShiftNrTickets < 0) {
                xrlNrTickets.Text = "-";
                xrlTicketsHours.Text = "-";
            }
            else {
                xrlNrTickets.Text = row.ShiftNrTickets.ToString();
                // "{0:N}" is the same format as NumberFormatString.
                xrlTicketsHours.Text = string.Format("{0:N}", row.TicketsHours);
            }
        }

        /// <summary>
        /// Hides the cash difference band when the difference is exactly zero. There is no return
        /// after the cancel, so the labels are filled in either case.
        /// </summary>
        private void grpCashDifference_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            if (finalCount.DifferenceCashAmount == 0.0M)
                e.Cancel = true;

            xrlCountedCash.Text = finalCount.CountedCashAmount.ToString(NumberFormatString);
            xrlInitialCash.Text = finalCount.InitialCashAmount.ToString(NumberFormatString);
            // The sign here is withdrawals minus deposits. Example: withdrawals 40 and deposits
            // 100 show -60.
            xrlCashMovements.Text = (finalCount.WithdrawalsTotal - finalCount.DepositsTotal).ToString(NumberFormatString);
            // Sold cash includes cash prepayments. Example: sold 1,000 plus prepaid 50 shows
            // 1,050.
            xrlSoldCash.Text = (finalCount.SoldCashAmount + finalCount.PrepayCashAmount).ToString(NumberFormatString);
            xrlCashDifference.Text = finalCount.DifferenceCashAmount.ToString(NumberFormatString);
        }

        /// <summary>
        /// Same pattern as the cash band, for foreign currencies. The band is cancelled on a zero
        /// difference, but the labels are still filled because there is no return.
        /// </summary>
        private void grpCurrencyDifference_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            if (finalCount.DifferenceCurrenciesAmount == 0.0M)
                e.Cancel = true;

            xrlCountedCurrency.Text = finalCount.CountedCurrenciesAmount.ToString(NumberFormatString);
            xrlInitialCurrencies.Text = finalCount.InitialCurrenciesAmount.ToString(NumberFormatString);
            // The net movement is currency withdrawals minus currency deposits. No sold figure is
            // shown for currencies.
            xrlCurrenciesMovements.Text = (finalCount.WithdrawalsCurrencies - finalCount.DepositsCurrencies).ToString(NumberFormatString);
            xrlCurrencyDifference.Text = finalCount.DifferenceCurrenciesAmount.ToString(NumberFormatString);
            
        }

        /// <summary>
        /// One handler serves the credit card, voucher and cheque difference bands and tells them
        /// apart by comparing sender with each band. Each branch returns right after cancelling, so
        /// hidden bands never have their labels filled. A sender that matches none of the three
        /// bands is left untouched.
        /// </summary>
        private void grpGenericDifference_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            if (sender == this.grpCreditDifference) {
                if (finalCount.DifferenceCreditCardsAmount == 0.0M) {
                    e.Cancel = true;
                    return;
                }
                xrlCountedCreditCard.Text = finalCount.CountedCreditCardsAmount.ToString(NumberFormatString);
                // Unlike the cash band, the movements for these payment types show withdrawals
                // only, with no deposits netted against them.
                xrlCreditCardsMovements.Text = (finalCount.WithdrawalsCreditCards).ToString(NumberFormatString);
                // As with cash, the sold amount includes prepayments of the same payment type.
                xrlSoldCreditCard.Text = (finalCount.SoldCreditCardsAmount + finalCount.PrepayCreditcardsAmount).ToString(NumberFormatString);
                xrlCreditCardDifference.Text = finalCount.DifferenceCreditCardsAmount.ToString(NumberFormatString);
            }
            else
                if (sender == this.grpVoucherDifference) {
                    if (finalCount.DifferenceVouchersAmount == 0.0M) {
                        e.Cancel = true;
                        return;
                    }
                    xrlCountedVoucher.Text = finalCount.CountedVouchersAmount.ToString(NumberFormatString);
                    xrlVouchersMovements.Text = (finalCount.WithdrawalsVouchers).ToString(NumberFormatString);
                    xrlSoldVouchers.Text = (finalCount.SoldVouchersAmount + finalCount.PrepayVouchersAmount).ToString(NumberFormatString);
                    xrlVoucherDifference.Text = finalCount.DifferenceVouchersAmount.ToString(NumberFormatString);
                }
                else
                    if (sender == this.grpChequeDifference) {
                        if (finalCount.DifferenceChequesAmount == 0.0M) {
                            e.Cancel = true;
                            return;
                        }
                        xrlCountedCheque.Text = finalCount.CountedChequesAmount.ToString(NumberFormatString);
                        xrlChequesMovements.Text = (finalCount.WithdrawalsCheques).ToString(NumberFormatString);
                        xrlSoldCheques.Text = (finalCount.SoldChequesAmount + finalCount.PrepayChequesAmount).ToString(NumberFormatString);
                        xrlChequeDifference.Text = finalCount.DifferenceChequesAmount.ToString(NumberFormatString);
                    }
        }

        /// <summary>
        /// The band is dropped only when subsidies, customer cards and debitors sales are all zero;
        /// any one non-zero amount keeps it. The labels are filled either way.
        /// </summary>
        private void grpOtherPayments_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            if (finalCount.SoldSubsidiesAmount == 0 && finalCount.SoldCustomercardsAmount == 0 && finalCount.SoldDebitorsAmount == 0) {
                e.Cancel = true;
            }

            xrlSubsidies.Text = finalCount.SoldSubsidiesAmount.ToString(NumberFormatString);
            xrlCardsTotal.Text = finalCount.SoldCustomercardsAmount.ToString(NumberFormatString);
            // Take-in is debitor sales net of debitor withdrawals. Example: 300 - 50 = 250.
            xrlTakeIn.Text = (finalCount.SoldDebitorsAmount - finalCount.WithdrawalsDebitors).ToString(NumberFormatString);
        }

        /// <summary>
        /// Shared BeforePrint handler for the detail subreports, dispatched by comparing sender
        /// with each subreport band. Each payment type's subreports are cancelled when its counted
        /// amount in finalCount is zero. A sender matching none of the branches prints unchanged.
        /// </summary>
        private void DetailBand_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            if (sender == this.srCash) {
                // Hiding the cash subreport depends on the counted total in finalCount, not on
                // whether the data set holds cash rows.
                if (finalCount.CountedCashAmount == 0) {
                    e.Cancel = true;
                    return;
                }

                DrawerCountDataSet ds = this.DataSource as DrawerCountDataSet;
                // A non-zero cash count with no denomination rows keeps the subreport but hides
                // its detail band and separator line, so only the total prints. When DataSource is
                // not a DrawerCountDataSet, this check is skipped.
                if (ds != null && ds.Cash.Rows.Count == 0) {
                    dtlCashDetails.Visible = false;
                    xrLineCash.Visible = false;
                }
                // The total is filled only after the zero check, because a cancelled band returns
                // before this line.
                xrlTotalCash.Text = finalCount.CountedCashAmount.ToString(NumberFormatString);
            }
            else if (sender == this.srCurrency && finalCount.CountedCurrenciesAmount == 0) {
                e.Cancel = true;
            }
            else if (sender == this.srCreditSummary || sender == this.srCreditDetails) {
                if (finalCount.CountedCreditCardsAmount == 0) {
                    e.Cancel = true;
                    return;
                }
            }
            else if (sender == this.srVoucherSummary || sender == this.srVoucherDetails) {
                if (finalCount.CountedVouchersAmount == 0) {
                    e.Cancel = true;
                    return;
                }
            }
            else if (sender == this.srChequeSummary || sender == this.srChequeDetails) {
                if (finalCount.CountedChequesAmount == 0) {
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
