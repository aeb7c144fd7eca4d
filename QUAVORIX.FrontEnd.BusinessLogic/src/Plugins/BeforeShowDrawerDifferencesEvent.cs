/*
 * The handler gets the DrawerCountTolerance array, which is shared by reference with the caller.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeShowDrawerDifferencesEvent(DrawerCountTolerance[] toleranceCheck);
}
