/*
 * The handler gets the DbVoucher and may set ref removeVoucher.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeAddVoucherEvent(DbVoucher voucher, ref bool removeVoucher);
}
