using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// A clause appended after the whole snapshot query (after ORDER BY) when the central database
    /// is of the given provider type, for example a query hint.
    /// </summary>
    [Serializable]
    public class AdditionalQueryClause
    {
        public string Clause;
        public ProviderType Provider;

        public AdditionalQueryClause(string clause, ProviderType provider)
        {
            Clause = clause;
            Provider = provider;
        }
    }
}
