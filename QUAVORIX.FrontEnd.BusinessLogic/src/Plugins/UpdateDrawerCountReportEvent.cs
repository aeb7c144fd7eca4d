using System;
using System.Data;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may add its data to the drawer count report.
    /// </summary>
    public delegate void UpdateDrawerCountReportEvent(DataSet dataset, DateTime fromDate, DateTime toDate, int tillID, int operatorID, bool useLocalDB);
}
