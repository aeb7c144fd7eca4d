/*
 * The handler returns a bool, given the report data and the report template.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate bool BeforePrintClosingShiftEvent(string reportData, DbReportTemplate template);
}
