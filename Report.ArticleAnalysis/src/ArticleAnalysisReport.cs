/*
 * Declares the bands, labels, tables, cells, control styles, dataset instance and calculated field
 * that make up an article analysis report derived from DevExpress XtraReport. It also holds public
 * decimal totals, two settings properties and Windows GDI imports for querying which Unicode
 * ranges a font covers. The constructor only calls InitializeComponent, and Dispose releases the
 * components container before handing off to the base report. Fields marked internal can be
 * reached by any class in the same assembly; private ones only from within this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;

namespace Report.ArticleAnalysis
{
    public partial class ArticleAnalysisReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// groupHeaderBand1 and groupHeaderBand are two separate fields despite the near-identical
        /// names, as are GroupHeader1 and GroupHeader2 further down, so editing one never affects
        /// the other.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand groupHeaderBand1;
        private DevExpress.XtraReports.UI.GroupHeaderBand groupHeaderBand;
        private DevExpress.XtraReports.UI.PageFooterBand pageFooterBand1;
        private DevExpress.XtraReports.UI.ReportHeaderBand reportHeaderBand1;
        private DevExpress.XtraReports.UI.GroupFooterBand groupFooterBand;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        /// <summary>
        /// Internal rather than private, so other classes in this assembly can set these labels'
        /// text or visibility directly; making one private would stop any such assembly code from
        /// compiling.
        /// </summary>
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        internal DevExpress.XtraReports.UI.DetailBand detailBand;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRangeLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperatorsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTillsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlShopsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrameLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlGroupsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlPricelevelsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteriaLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintArticlesLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlIncludeNoTurnoverArticlesLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlUOMDetailsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlGroupByLbl;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomerLbl;
        /// <summary>
        /// Each XRControlStyle is a named style that report controls can refer to, so changing a
        /// style's settings changes every control that uses it rather than a single control.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeader;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEven;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOdd;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooter;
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
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrGroupCode;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private ArticleAnalysisDataset articleAnalysisDataset1;
        /// <summary>
        /// The four internal article tables (grand total, footer, header, detail) use parallel cell
        /// names such as xrcUOMGrandTotal, xrcUOMFooter, xrcUOMHeader and xrcUOMDetail, which lets
        /// code in the assembly find the matching column in each table by name.
        /// </summary>
        internal DevExpress.XtraReports.UI.XRTable xrtArticleGrandTotal;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrcGrossAmountGrandTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrcNetAmountGrandTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrcUOMGrandTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrcPiecesGrandTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrcAveragePriceGrand;
        private DevExpress.XtraReports.UI.XRTableCell xrcGrandTotalDiscont;
        private DevExpress.XtraReports.UI.XRTableCell xrcAverageDiscountGrand;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        internal DevExpress.XtraReports.UI.XRTable xrtArticleFooter;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrcGrossAmountTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrcNetAmountGroupTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrcUOMFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrcPiecesGroupTotal;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrcAveragePriceGroup;
        private DevExpress.XtraReports.UI.XRTableCell xrcGroupTotalDiscount;
        private DevExpress.XtraReports.UI.XRTableCell xrcAverageDiscountGroup;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrcAmountPercentGroup;
        internal DevExpress.XtraReports.UI.XRTable xrtArticleHeader;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        internal DevExpress.XtraReports.UI.XRTableCell xrcArticleHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrcUOMHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        internal DevExpress.XtraReports.UI.XRTable xrtArticleDetail;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrcUOMDetail;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRLine xrLine1;


        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrCausalType;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        internal DevExpress.XtraReports.UI.XRLabel xrlCompanyLbl;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrCausalDescription;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        /// <summary>
        /// A DevExpress CalculatedField takes its value from an expression evaluated per data row
        /// instead of reading a dataset column directly, so it can be used in bindings and grouping
        /// like a normal field.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField group_code_num;
        internal DevExpress.XtraReports.UI.XRLabel xrlReferenceDateLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlIsVatIncludedInAmountsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlShops;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteria;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomer;
        internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrame;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRange;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintArticles;
        internal DevExpress.XtraReports.UI.XRLabel xrlPricelevels;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperators;
        internal DevExpress.XtraReports.UI.XRLabel xrlTills;
        internal DevExpress.XtraReports.UI.XRLabel xrlGroupBy;
        internal DevExpress.XtraReports.UI.XRLabel xrlUOMDetails;
        internal DevExpress.XtraReports.UI.XRLabel xrlIncludeNoTurnoverArticles;
        internal DevExpress.XtraReports.UI.XRLabel xrlReferenceDate;
        internal DevExpress.XtraReports.UI.XRLabel xrlCompany;
        internal DevExpress.XtraReports.UI.XRLabel xrlGroups;
        internal DevExpress.XtraReports.UI.XRLabel xrlIsVatIncludedInAmounts;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency1;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency;
        /// <summary>
        /// Starts as null; Dispose checks for null before disposing it, so a report whose container
        /// was never created still disposes without an exception.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Public fields, so any caller can read or overwrite them directly; each is 0m until
        /// something assigns it.
        /// </summary>
        public decimal ReportNetTotal;
        public decimal NoCausalNetTotal;
        public decimal OfferedNetTotal;
        public decimal DiscardedNetTotal;
        /// <summary>
        /// GetFontUnicodeRanges describes the Unicode ranges supported by the font currently
        /// selected into device context hdc; passing IntPtr.Zero as lpgs returns only the buffer
        /// size in bytes, so the usual sequence is a size call, an allocation of that many bytes,
        /// then a second call with the buffer. A return of 0 means failure.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern uint GetFontUnicodeRanges(IntPtr hdc, IntPtr lpgs);
        /// <summary>
        /// SelectObject puts a GDI object such as a font handle into the device context and returns
        /// the handle it replaced; selecting that returned handle back afterwards leaves the
        /// context as it was before.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        /// <summary>
        /// DeleteObject frees a GDI object handle and returns false on failure; a handle must not
        /// be deleted while it is still selected into a device context, so the previous object is
        /// restored first.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr objectHandle);
        /// <summary>
        /// Starts as null, so any code that reads it has to assign a list first or it gets a
        /// NullReferenceException.
        /// </summary>
        private List<FontRanges> CachedFontRanges;

        public ArticleAnalysisReport()
        {
            // The constructor does nothing but call InitializeComponent, so any field that call
            // does not assign stays null or zero until later code sets it.
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Auto-property with no validation; null until a caller sets it.
        /// </summary>
        public string ReportLanguage { get; set; }
        /// <summary>
        /// Auto-property; false unless a caller sets it.
        /// </summary>
        public bool HideCustomerHeader { get; set; }
        #endregion Properties

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only for an explicit Dispose call, not from a finalizer; managed
            // components are released only in that case, because during finalization they may
            // already have been finalized themselves.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true or components is null, so the XtraReport base
            // always gets to release its own resources.
            base.Dispose(disposing);
        }
    }
}
