using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may add its data to a report dataset.
    /// </summary>
    public delegate void UpdateReportDatasetEvent(DataSet dataset, ReportInputParameters reportParameters, GenericDbCommand cmd);
}
