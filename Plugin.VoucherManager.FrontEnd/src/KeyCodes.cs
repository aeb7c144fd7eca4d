/*
 * Gives each voucher operation an explicit integer code, so casting a name yields exactly the
 * number shown.
 */
namespace Plugin.VoucherManager
{
	public enum KeyCodes
	{
		SellVoucher = 603,
		DisableVoucher = 975,
        Searchvoucher = 2020, 
        RechargeVoucher = 2060
	}
}
