/*
 * The handler gets the shared print job list and may set ref abortDespooling.
 */
using System.Collections.Generic;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeDespoolingPrintJobsEvent(List<PrintJob> printJobsList, ref bool abortDespooling);
}
