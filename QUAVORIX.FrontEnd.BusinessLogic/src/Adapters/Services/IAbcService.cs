/*
 * Returns the Abc entries as an enumerable sequence.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services
{
    public interface IAbcService
    {
        IEnumerable<DbAbc> GetAbcs();
    }
}
