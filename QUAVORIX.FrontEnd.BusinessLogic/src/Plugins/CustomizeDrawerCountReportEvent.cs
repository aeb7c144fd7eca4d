/*
 * The handler gets the parameters and may replace ref drawerCountXml and drawerCountTemplate.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CustomizeDrawerCountReportEvent(DrawerContentsParameters param, ref string drawerCountXml, ref string drawerCountTemplate);
}
