using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of the cost_centers table.
    /// </summary>
    [Serializable]
    [SerializationMap("DbCostCenter-22af0455-9939-48c5-8b63-d3e7c0bd6714")]
    [DbTable("cost_centers")]
    public class DbCostCenter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("is_valid")]
        public bool IsValid = true;
        [DbField("visibility_criteria_id", Nullable = true, NullValue = 0)]
        public int VisibilityCriteriaID;
    }
}
