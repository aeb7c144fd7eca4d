using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of manual_taxes; Code is the unique key, ID is the database row ID.
    /// </summary>
    [DbTable("manual_taxes")]
    [SerializationMap("DbManualTax-28d3f5be-fcf3-4597-870d-ac48a909296e")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbManualTax")]
    public class DbManualTax : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Unique code for the tax
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;

        /// <summary>
        /// Free-text tax description/name
        /// </summary>
        [DbField("description")]
        public string Description;

        /// <summary>
        /// Manual tax amount value.
        /// </summary>
        [DbField("amount", Nullable = false, NullValue = -1)]
        public decimal Amount;
    }
}
