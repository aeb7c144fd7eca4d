/*
 * The handler gets the drawer count parameters and may set ref mustReprint.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterPrintDrawerCountReportEvent(DrawerContentsParameters param, ref bool mustReprint);
}
