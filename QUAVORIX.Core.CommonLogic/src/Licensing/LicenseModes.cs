/*
 * Selects whether a non-global module links to tills or to shops.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing
{
    public enum LicenseModes
    {
        TillBased = 0,
        ShopBased = 1
    }
}
