/*
 * Lists digital payment methods, looks one up by ID or code, and resolves a code to its numeric
 * ID.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IDigitalPaymentRepository
    {
        IEnumerable<DbDigitalPayment> GetAll();

        DbDigitalPayment GetByID(int id);

        DbDigitalPayment GetByCode(string code);

        int ResolveId(string code);
    }
}
