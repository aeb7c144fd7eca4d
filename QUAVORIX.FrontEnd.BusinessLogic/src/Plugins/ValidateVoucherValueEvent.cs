using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void ValidateVoucherValueEvent(DbVoucher voucher, TransPayment payment, ref bool valid);
}
