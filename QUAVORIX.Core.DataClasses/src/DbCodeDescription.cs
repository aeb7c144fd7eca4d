using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// A code and a description read from any query that selects columns of those names, for
    /// search lists (customers by description, cost centers).
    /// </summary>
    [Serializable]
    [SerializationMap("DbCodeDescription-e981c642-d8ba-4f34-930e-38e77c7dee0c")]
    public class DbCodeDescription : LocalDBClassBase
    {
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
    }
}
