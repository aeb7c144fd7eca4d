/*
 * Lists payments, looks one up by ID or code, and resolves a payment code to its ID.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IPaymentRepository
    {
        IEnumerable<DbPayment> GetAll();

        DbPayment GetByID(int id);

        DbPayment GetByCode(string code);

        int ResolveId(string code);
    }
}
