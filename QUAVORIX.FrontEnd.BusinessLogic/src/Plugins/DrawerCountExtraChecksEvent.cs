/*
 * The handler gets the tolerances and parameters and may change ref currentDifference and
 * continueSaving.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void DrawerCountExtraChecksEvent(DbDrawerCountTolerance[] tolerances, DrawerContentsParameters parameters, ref decimal currentDifference, ref bool continueSaving);
}
