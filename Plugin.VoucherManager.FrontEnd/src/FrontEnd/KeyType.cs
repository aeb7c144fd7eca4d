using QUAVORIX.Core.DataClasses;

namespace Plugin.VoucherManager.FrontEnd
{
    /// <summary>
    /// Function codes of the keys the voucher plug-in reacts to: the till's own quantity, delete
    /// and total keys, and the plug-in's voucher keys.
    /// </summary>
    public enum KeyType
    {
        Modifier = KeyData.KeyQuantity,
        Up = KeyData.KeyIncrementQuantity,
        Down = KeyData.KeyDecrementQuantity,
        DelPos = KeyData.KeyDelete,
        Total1 = KeyData.KeyTotal,
        Total2 = KeyData.KeySubTotal,
        SellVoucher = Plugin.VoucherManager.KeyCodes.SellVoucher,
        DeactivateVoucher = Plugin.VoucherManager.KeyCodes.DisableVoucher,
        SearchVoucher = Plugin.VoucherManager.KeyCodes.Searchvoucher,
        ProcessRechargeVoucher = Plugin.VoucherManager.KeyCodes.RechargeVoucher
    }
}
