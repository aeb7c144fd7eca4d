/*
 * The handler gets the DbShift and the DrawerContentsParameters to customise.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CustomiseDrawerCountParametersEvent(DbShift shift, DrawerContentsParameters param);
}
