/*
 * Holds internal enums for the supplements manager, here the discount operation kind.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.Data
{
    #region Usings
    #endregion

    internal static class Enums
    {        
        internal enum DiscountOperation { None, Add, Remove }
    }
}
