/*
 * Holds the Abc entries and their conversions, with a separate list of applied conversions, and
 * looks up an Abc entry by its ID.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IAbcRepository
    {
        IEnumerable<DbAbcConversion> AbcConversions { get; set; }

        IList<DbAbcConversion> AbcConversionsApplied { get; }

        IEnumerable<DbAbc> Abc { get; set; }

        DbAbc GetAbcByID(int abcID);
    }
}
