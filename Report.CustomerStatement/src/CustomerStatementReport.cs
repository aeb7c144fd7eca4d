/*
 * A DevExpress XtraReport that lays out a customer statement from designer-built bands, tables and
 * labels. Its bands include report, page, company, cost center, customer and card type headers and
 * footers, plus a details subreport and a signatures detail band. Callers set the two layout
 * properties after construction: UseSpecialPrepayment chooses between the standard and the special
 * detail tables and passes the choice on to the subreport, while ShowTransactionDetails can hide
 * the subreport. Both setters move controls and shrink the Detail band relative to its current
 * layout, so together they decide the final height of that band.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace Report.CustomerStatement
{
    public partial class CustomerStatementReport : DevExpress.XtraReports.UI.XtraReport
    {
        #region designer variables
        /// <summary>
        /// Designer-created controls. The property setters below move, hide and resize several of
        /// them by name, so any change made to these controls in the designer has to be matched in
        /// those setters.
        /// </summary>
        internal DevExpress.XtraReports.UI.DetailBand Detail;
        internal DevExpress.XtraReports.UI.XRLabel xrlCardLabel;
        internal DevExpress.XtraReports.UI.XRLabel xrlCodeLabel;
        internal DevExpress.XtraReports.UI.XRLabel xrlNameLabel;
        internal DevExpress.XtraReports.UI.XRLabel xrlCardNum;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomerCode;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomerDescription;
        internal DevExpress.XtraReports.UI.GroupHeaderBand standardGroupHeader;
        internal DevExpress.XtraReports.UI.PageFooterBand pageFooterBand;
        internal DevExpress.XtraReports.UI.ReportFooterBand mainFooter;
        internal DevExpress.XtraReports.UI.GroupFooterBand customerFooter;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomerLabel;
        internal DevExpress.XtraReports.UI.ReportHeaderBand reportHeader;
        internal DevExpress.XtraReports.UI.GroupHeaderBand customerHeader;
        internal DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        internal DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        internal DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        internal XRLine xrFooterLine;
        internal GroupHeaderBand companyGroupHeader;
        internal GroupFooterBand companyGroupFooter;
        internal XRLabel xrLabel81;
        internal CustomerStatementDataset customerStatementDataset1;
        internal XRTable xrtCompanySummary;
        internal XRTableRow xrtrCompanySummaryRow1;
        internal XRTableCell xrtcTotalCompanyLabel;
        internal XRTableCell xrtcCompanyAmountHeader;
        internal XRTableCell xrtcTotalCompanyDesc;
        internal XRTableCell xrtcCompanyLoadHeader;
        internal XRTableCell xrtcCompanyCollectedHeader;
        internal XRTable xrtCustomerSummary;
        internal XRTableRow xrtrCustomerSummaryRow1;
        internal XRTableCell xrtcCustomerDescription;
        internal XRTableCell xrtcCustomerLoadHeader;
        internal XRTableCell xrtcCustomerAmountHeader;
        internal XRTableCell xrtcCustomerBonusHeader;
        internal XRTable xrtCompanyGroupHeader;
        internal XRTableRow xrtrCompanyGroupHeaderRow;
        internal XRTableCell xrtcHdrCompanyLabel;
        internal XRTableCell xrtcHdrCompanyCode;
        internal XRTableCell xrtcHdrCompanyDescription;
        internal XRTable xrtGrandTotals;
        internal XRTableRow xrtrGrandTotalsRow2;
        internal XRTableCell xrtcTotalsLabel;
        internal XRTableCell xrtcGrandTotalLoad;
        internal XRTableCell xrtcGrandTotalAmount;
        internal XRTableCell xrtcGrandTotalBonus;
        internal TopMarginBand topMarginBand1;
        internal BottomMarginBand bottomMarginBand1;
        internal XRTableCell xrtcTotalCustomerLabel;
        internal XRTableRow xrtrCustomerSummaryRow2;
        internal XRTableCell xrtcCardLabel;
        internal XRTableCell xrtcCardNum;
        internal XRTableCell xrtcCustomerTotalLoad;
        internal XRTableCell xrtcCustomerTotalAmount;
        internal XRTableCell xrtcCustomerTotalBonus;
        internal XRTableRow xrtrCompanySummaryRow2;
        internal XRTableCell xrtcCompanyCodeLabel;
        internal XRTableCell xrtcTotalCompanyCode;
        internal XRTableCell xrtcCompanyTotalLoad;
        internal XRTableCell xrtcCompanyTotalAmount;
        internal XRTableCell xrtcCompanyTotalCollected;
        internal XRTableRow xrtrGrandTotalsRow1;
        internal XRTableCell xrtcEmpty3;
        internal XRTableCell xrtcGrandTotalLoadHeader;
        internal XRTableCell xrtcGrandTotalAmountHeader;
        internal XRTableCell xrtcGrandTotalBonusHeader;
        internal XRTable xrtStandardHeader;
        internal XRTableRow xrtrStandardHeaderRow;
        internal XRTableCell xrtcTransDate;
        internal XRTableCell xrtcShop;
        internal XRTableCell xrtcTill;
        internal XRTableCell xrtcOperator;
        internal XRTableCell xrtcLoad;
        internal XRTableCell xrtcAmount;
        internal XRTableCell xrtcBonus;
        internal XRTableCell xrtcBalance;
        internal XRTableCell xrtcOffline;
        internal XRTableCell xrtcCollected;
        internal XRTableCell xrtcCustomerCollectedHeader;
        internal XRTableCell xrtcCustomerTotalCollected;
        internal XRTableCell xrtcGrandTotalCollectedHeader;
        internal XRTableCell xrtcGrandTotalCollected;
        internal XRTableCell xrtcCompanyBonusHeader;
        internal XRTableCell xrtcCompanyTotalBonus;
        internal XRTable xrtCardType;
        internal XRTableRow xrtrCardTypeRow1;
        internal XRTableCell xrtcCardTypeHeader;
        internal XRTableRow xrtrCardTypeRow2;
        internal XRTableCell xrtcCardType;
        internal XRTableCell xrtcStartDate;
        internal XRTableCell xrtcStartBalance;
        internal XRTableCell xrtcEndDate;
        internal XRTableCell xrtcEndBalance;
        internal GroupHeaderBand cardTypeHeader;
        internal FormattingRule formattingRule1;
        internal XRPanel xrpVariables;
        internal XRLabel xrlGroupBy;
        internal XRLabel xrlShowCardTransactionDetails;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCardType;
        internal XRLabel xrlCustomer;
        internal XRLabel xrlCompanies;
        internal XRLabel xrlShops;
        internal XRLabel xrlTitle;
        internal XRPictureBox xrpbLogo;
        internal XRLine xrHeaderLine;
        internal XRLabel xrlGrandTotal;
        internal DetailReportBand rptSignaures;
        internal DetailBand dtlSignatures;
        internal XRPictureBox xrpbSignature;
        internal XRLabel xrlSignature;
        internal XRLabel xrlGroupByHeader;
        internal XRLabel xrlCustomerHeader;
        internal XRLabel xrlCardTypeHeader;
        internal XRLabel xrlDateRangeHeader;
        internal XRLabel xrlShowCardTransactionDetailsHeader;
        internal XRLabel xrlVisibilityCriteriaHeader;
        internal XRLabel xrlCompaniesHeader;
        internal XRLabel xrlShopsHeader;
        /// <summary>
        /// The UseSpecialPrepayment setter casts this subreport's ReportSource to
        /// CustomerStatementReportDetails, so the cast throws if the designer assigns any other
        /// report type.
        /// </summary>
        internal XRSubreport subReportDetails;
        /// <summary>
        /// Column headers for the special prepayment layout, which split load, amount, bonus and
        /// balance into pre- and post-collected columns. They are shown only while
        /// UseSpecialPrepayment is true.
        /// </summary>
        internal XRTable xrtHdrSpecial;
        internal XRTableRow xrtrSpecialHeaderRow;
        internal XRTableCell xrtcEmpty1;
        internal XRTableCell xrtcLoadPreCollected;
        internal XRTableCell xrtcLoadPostCollected;
        internal XRTableCell xrtcAmountPreCollected;
        internal XRTableCell xrtcAmountPostCollected;
        internal XRTableCell xrtcBonusPreCollected;
        internal XRTableCell xrtcBonusPostCollected;
        internal XRTableCell xrtcBalancePreCollected;
        internal XRTableCell xrtcBalancePostCollected;
        internal XRTableCell xrtcEmpty2;
        /// <summary>
        /// The special detail row. It is shown only while UseSpecialPrepayment is true, and it is
        /// then moved up into the space of the standard row.
        /// </summary>
        internal XRTable xrtDtlSpecial;
        internal XRTableRow xrtrSpecialDetailRow;
        internal XRTableCell xrtcSpecialDetailTransDate;
        internal XRTableCell xrtcSpecialDetailShopCode;
        internal XRTableCell xrtcSpecialDetailShopDescription;
        internal XRTableCell xrtcSpecialDetailTillCode;
        internal XRTableCell xrtcSpecialDetailTillDescription;
        internal XRTableCell xrtcSpecialDetailOperatorCode;
        internal XRTableCell xrtcSpecialDetailOperatorDescription;
        internal XRTableCell xrtcSpecialDetailTotalLoadPre;
        internal XRTableCell xrtcSpecialDetailTotalLoadPost;
        internal XRTableCell xrtcSpecialDetailTotalAmountPre;
        internal XRTableCell xrtcSpecialDetailTotalAmountPost;
        internal XRTableCell xrtcSpecialDetailTotalBonusPre;
        internal XRTableCell xrtcSpecialDetailTotalBonusPost;
        internal XRTableCell xrtcTotalBalancePre;
        internal XRTableCell xrtcTotalBalancePost;
        internal XRTableCell xrtcSpecialDetailTransAmount;
        internal XRTableCell xrtcSpecialDetailOffline;
        /// <summary>
        /// The standard detail row. It is shown only while UseSpecialPrepayment is false.
        /// </summary>
        internal XRTable xrtDtlStandard;
        internal XRTableRow xrtrStandardDetailRow;
        internal XRTableCell xrtcStdDetailTransDate;
        internal XRTableCell xrtcStdDetailShopCode;
        internal XRTableCell xrtcStdDetailShopDescription;
        internal XRTableCell xrtcStdDetailTillCode;
        internal XRTableCell xrtcStdDetailTillDescription;
        internal XRTableCell xrtcStdDetailOperatorCode;
        internal XRTableCell xrtcStdDetailOperatorDescription;
        internal XRTableCell xrtcStdDetailTotalLoad;
        internal XRTableCell xrtcStdDetailTotalAmount;
        internal XRTableCell xrtcStdDetailTotalBonus;
        internal XRTableCell xrtcStdDetailTotalBalance;
        internal XRTableCell xrtcStdDetailTransAmount;
        internal XRTableCell xrtcStdDetailOffline;
        internal XRTable xrtCostCenterGroupHeader;
        internal XRTableRow xrtrCostCenterGroupHeaderRow;
        internal XRTableCell xrtcHdrCostCenterLabel;
        internal XRTableCell xrtcHdrCostCenterCode;
        internal XRTableCell xrtcHdrCostCenterDescription;
        internal GroupHeaderBand costCenterGroupHeader;
        internal GroupFooterBand costCenterGroupFooter;
        internal XRTable xrtCostCenterSummary;
        internal XRTableRow xrtrCostCenterSummaryRow1;
        internal XRTableCell xrtcTotalCostCenterLabel;
        internal XRTableCell xrtcTotalCostCenterDesc;
        internal XRTableCell xrtcCostCenterLoadHeader;
        internal XRTableCell xrtcCostCenterAmountHeader;
        internal XRTableCell xrtcCostCenterBonusHeader;
        internal XRTableCell xrtcCostCenterCollectedHeader;
        internal XRTableRow xrtrCostCenterSummaryRow2;
        internal XRTableCell xrtcCostCenterCodeLabel;
        internal XRTableCell xrtcTotalCostCenterCode;
        internal XRTableCell xrtcCostCenterTotalLoad;
        internal XRTableCell xrtcCostCenterTotalAmount;
        internal XRTableCell xrtcCostCenterTotalBonus;
        internal XRTableCell xrtcCostCenterTotalCollected;
        /// <summary>
        /// Holds the designer components and is released in Dispose. It can be null, which is why
        /// Dispose checks it.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion

        #region local variables

        /// <summary>
        /// Set only by the constructor that takes a ReportParameterForm. With the parameterless
        /// constructor it stays null.
        /// </summary>
        private ReportParameterForm owner;
        /// <summary>
        /// Public fields with no checks. They stay at DateTime.MinValue until a caller assigns
        /// them, and nothing here ensures DateFrom is not after DateTo.
        /// </summary>
        public DateTime DateFrom;
        public DateTime DateTo;

        private bool valueOfUseSpecialPrepayment;
        /// <summary>
        /// Setting this rebuilds part of the Detail band layout, not just a flag. Each assignment
        /// shifts controls relative to where they are at that moment, so the arithmetic assumes the
        /// designer layout and a single assignment.
        /// </summary>
        public bool UseSpecialPrepayment
        {
            get
            {
                return this.valueOfUseSpecialPrepayment;
            }
            set
            {
                this.valueOfUseSpecialPrepayment = value;
                //Pass the prepayment setting to the detail groups
                ((CustomerStatementReportDetails)this.subReportDetails.ReportSource).UseSpecialPrepayment = value;
                // The chained assignment gives the special header and the special detail the same
                // visibility, and the standard detail gets the opposite. Exactly one detail row is
                // visible at a time.
                this.xrtHdrSpecial.Visible = this.xrtDtlSpecial.Visible = value;
                this.xrtDtlStandard.Visible = !value;

                // The offset is the height of whichever detail table is hidden. Removing that
                // height from the layout leaves no blank gap where it was.
                int heightOffset = 0;
                if (value)
                {
                    heightOffset = this.xrtDtlStandard.Height;
                    // The special table is moved up by the standard table's height, so it takes
                    // the standard table's slot. For example, with a standard height of 20 and a
                    // special Top of 40, the special Top becomes 20.
                    this.xrtDtlSpecial.Top -= heightOffset;
                }
                else
                {
                    // In standard mode the special table stays where it is but hidden, so only the
                    // controls below it and the band height need to move by its height.
                    heightOffset = this.xrtDtlSpecial.Height;
                }
                // The subreport sits below the detail tables, so it moves up by the same offset.
                // With a special height of 25 and a subreport Top of 60, standard mode puts it at
                // 35.
                this.subReportDetails.Top -= heightOffset;
                //adjust height of detail band to leave space for transactons or signatures.
                this.Detail.Height -= heightOffset;
            }
        }
        private bool valueOfShowTransactionDetails;
        /// <summary>
        /// Turning this off hides the subreport and gives its height back to the Detail band.
        /// Setting it to true stores the value but restores nothing that an earlier false removed.
        /// </summary>
        public bool ShowTransactionDetails
        {
            get
            {
                return this.valueOfShowTransactionDetails;
            }
            set
            {
                this.valueOfShowTransactionDetails = value;
                // Only false changes the layout, so true leaves the band as the designer or
                // earlier setters left it.
                if (!value)
                {
                    this.subReportDetails.Visible = false;
                    // Subtraction works whatever order these setters run in, so the final band
                    // height is the designer height minus the hidden detail table and, when this
                    // is false, the subreport. For example, 120 − 20 − 40 gives 80.
                    this.Detail.Height -= this.subReportDetails.Height;
                }
            }
        }
        private bool even = false;

        /// <summary>
        /// Public and null until a caller assigns a table. Nothing in this class fills it.
        /// </summary>
        public DataTable CustomerBalance;

        /// <summary>
        /// Translated once per report instance, when the object is created, because field
        /// initializers run before the constructor body. A change of language after that does not
        /// update it.
        /// </summary>
        private readonly string creditString = Trl.T("Credit");
        /// <summary>
        /// These public page-break options default to false until a caller sets them.
        /// </summary>
        public bool AtMostOneCustomerPerPage;
        public bool AtMostOneCompanyPerPage;
        public bool AtMostOneCostCenterPerPage;
        private bool customersSortedByName;
        private bool pageAbleCompany;
        private bool pageAbleCostCenter;
        private bool pageAbleCustomer;

        #endregion

        #region Constructors
        /// <summary>
        /// The parameterless form builds the designer layout but leaves owner null.
        /// </summary>
        public CustomerStatementReport()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// It builds the same designer layout as the parameterless constructor, then keeps a
        /// reference to the parameter form that created the report.
        /// </summary>
        public CustomerStatementReport(ReportParameterForm owner)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            // Stored after InitializeComponent, so no designer setup can see the owner.
            this.owner = owner;
        }
        #endregion
        #region component designer generated code
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not when disposal
			// comes from finalization.
			if( disposing )
			{
				// The container may not exist, so it is disposed only when it has been created.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Called whether or not disposing is true, so the XtraReport base can always release
			// its own resources.
			base.Dispose( disposing );
		}
        #endregion
    }
}
