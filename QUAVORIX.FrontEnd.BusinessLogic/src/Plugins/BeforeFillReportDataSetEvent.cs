/*
 * The handler gets the report parameters and the training flag and returns nothing.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeFillReportDataSetEvent(ReportInputParameters reportParameters, bool training);
}
