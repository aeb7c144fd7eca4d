/*
 * Lists vouchers, looks one up by ID or code, and resolves a voucher code to its ID.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IVoucherRepository
    {
        IEnumerable<DbVoucher> GetAll();

        DbVoucher GetByID(int id);

        DbVoucher GetByCode(string code);

        int ResolveId(string code);
    }
}
