using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Event launched before saving drawer count
    /// </summary>
    /// <param name="countType">count type</param>
    public delegate void BeforeSaveDrawerCount(BLogic.DrawerCountType countType, DbShift shift, DbOperator userCredentials, bool save, ref bool managed);
}
