using System.Data;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may write its own report tables.
    /// </summary>
    public delegate void SerializeReportTablesEvent(XmlStringWriter writer, DataSet dataset, ReportInputParameters reportParameters);
}
