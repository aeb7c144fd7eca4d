/*
 * The handler may replace the ref printer or jobData, or set abortPrint.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforePrintOnPrinterEvent(ref DbSharedPrinter printer, ref string jobData, bool isSlip, ref bool abortPrint);
}
