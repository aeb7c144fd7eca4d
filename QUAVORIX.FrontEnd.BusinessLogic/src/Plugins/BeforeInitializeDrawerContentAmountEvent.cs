/*
 * The handler receives the ReportInputParameters as its only argument.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeInitializeDrawerContentAmountEvent(ReportInputParameters reportParameters);
}
