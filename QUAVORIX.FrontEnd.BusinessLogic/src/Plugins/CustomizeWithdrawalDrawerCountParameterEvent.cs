/*
 * The handler gets the isWithdrawal flag, the DbWithdrawal and the DrawerContentsParameters.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CustomizeWithdrawalDrawerCountParameterEvent(bool isWithdrawal, DbWithdrawal withdrawal, DrawerContentsParameters param);
}
