/*
 * Lists the audit activities. Each number goes into ActivityCode and into the signed string, so
 * renumbering a member changes what new entries sign. Two pairs share a value: SpecialFunction and
 * BeginSpecialFunction are both 100, and SoftwareVersioning and SoftwareMajorVersionChange are
 * both 250. The obsolete names still compile, with a warning, and yield the same code.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public enum LogActivity
    {
        /// <summary>
        /// Zero value, also what a default LogActivity holds.
        /// </summary>
        All = 0,
        /// <summary>Obsolete, use LogAccess2021</summary>
        [Obsolete("Use LogAccess2021")]
        LogAccess = 10,
        PeriodFiscalStorage = 20,
        YearlyFiscalStorage = 30,
        TerminalShutDown = 40,
        PeriodClosing = 50,
        YearlyClosing = 60,
        Offline = 70,
        TerminalInit = 80,

        /// <summary>Obsolete, renamed BeginSpecialFunction and EndSpecialFunction, as requested</summary>
        [Obsolete("Underlying value renamed on specific request; use BeginSpecialFunction/EndSpecialFunction")]
        SpecialFunction = 100,
        /// <summary>
        /// Shares 100 with SpecialFunction, so ActivityCode is equal for both, and ToString gives a
        /// single name for either of them.
        /// </summary>
        BeginSpecialFunction = 100,
        EndSpecialFunction = 105,

        DataExport = 110,
        Online = 120,
        ForcedDataSending = 123,
        NewShopOrTill = 126,
        DisabledShopOrTill = 127,
        UserEnabling = 130,
        DataImport = 140,
        PrinterUnavailable = 150,
        PrintDuplicate = 155,
        Accounting = 160,
        DrawerCountOperation = 170,
        DeleteTransation = 190,
        Cleanup = 200,
        CleanAuditLog = 205,
        OtherSoftwareData = 210,
        Reset = 220,
        Maintenance = 240,

        /// <summary>Obsolete, renamed SoftwareMinorVersionChange, SoftwareMajorVersionChange, as requested</summary>
        [Obsolete("Underlying value renamed on specific request; use SoftwareMinorVersionChange, SoftwareMajorVersionChange")]
        SoftwareVersioning = 250,
        /// <summary>
        /// Shares 250 with SoftwareVersioning, so entries logged under either name carry the same
        /// code.
        /// </summary>
        SoftwareMajorVersionChange = 250,
        SoftwareMinorVersionChange = 255,

        DataInitializationOrUpdate = 260,
        ConformityNF525 = 270,
        VoidAllTransactionItems = 320,
        VoidNeverPrintedArticle = 323,
        VoidPreprintedTransaction = 324,
        VoidPrintedArticle = 325,
        RefundedArticle = 326,
        OfferedTransaction = 327,
        OfferedArticle = 328,
        SaleDocumentNotPrinted = 329,
        CashflowChanged = 400,
        FiscalShopInformationUpdated = 410,
        /// <summary>
        /// A distinct code from the obsolete LogAccess at 10, so entries made with the two names
        /// differ in ActivityCode.
        /// </summary>
        LogAccess2021 = 910,
        EditorFunction = 999
    }
}
