/*
 * Adds an extension that passes a DrawerContentsParameters' drawer count, its init flag and its
 * count items to DbShift.SetDrawerCountData.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    using QUAVORIX.Core.DataClasses;

    public static class DbShiftDrawerContentsExtension
    {
        public static void SetDrawerCountData(this DbShift myShift, DrawerContentsParameters myDrawerContents)
        {
            myShift.SetDrawerCountData(myDrawerContents.DrawerCount.IsInitDrawerCount, myDrawerContents?.DrawerCount, myDrawerContents?.DrawerCountItems);
        }
    }
}
