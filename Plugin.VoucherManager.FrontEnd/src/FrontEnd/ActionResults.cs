/*
 * Names three outcomes: take no action, force a voucher sale, or exit the procedure.
 */
namespace Plugin.VoucherManager.FrontEnd
{
    public enum ActionResults
    {
        NoAction,
        ForceSellVoucher,
        ExitProcedure
    }
}
