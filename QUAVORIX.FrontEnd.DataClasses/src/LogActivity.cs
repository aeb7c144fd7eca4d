/*
 * Numeric codes for the kinds of logged activity, with All at 0; every code is set explicitly,
 * most are multiples of ten, and they are not declared in numeric order.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum LogActivity
    {
        All = 0,
        EditorFunction = 999,
        LogAccess = 10,
        PeriodFiscalStorage = 20,
        YearlyFiscalStorage = 30,
        TerminalShutDown = 40,
        PeriodClosing = 50,
        YearlyClosing = 60,
        Offline = 70,
        TerminalInit = 80,
        PluginSignatureCheck = 90,
        SpecialFunction = 100,
        DataExport = 110,
        Online = 120,
        UserEnabling = 130,
        DataImport = 140,
        PrinterUnavailable = 150,
        Accounting = 160,
        DrawerCountOperation = 170,
        /// <summary>
        /// 320 and 400 lie outside the run of tens that ends at 270, and no member uses 180 or 230.
        /// </summary>
        VoidAllTransactionItems = 320,
        DeleteTransation = 190,
        Cleanup = 200,
        OtherSoftwareData = 210,
        Reset = 220,
        CashflowChanged = 400,

        Maintenance = 240,
        SoftwareVersioning = 250,
        DataInitializationOrUpdate = 260,
        ConformityNF525 = 270
    }
}
