/*
 * Maps a row of groups: a code, a description, three note texts, a minimum customer age, an
 * optional owning group and a visibility criteria link.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("groups")]
    [SerializationMap("DbGroup-873897a3-7e3e-4dad-8dc5-52e951c1c18f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbGroup")]
    public class DbGroup : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Marked IsUniqueKeyMember, the only field so marked in this class.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        [DbField("description")]
        public string Description;

        [DbField("minimum_customer_age")]
        public int MinimumCustomerAge;

        [DbField("notes1")]
        public string Notes1;

        [DbField("notes2")]
        public string Notes2;

        [DbField("notes3")]
        public string Notes3;

        /// <summary>
        /// Nullable with NullValue 0, so a null owner_group_id and a stored 0 come out alike.
        /// </summary>
        [DbField("owner_group_id", Nullable = true, NullValue = 0)]
        public int OwnerGroupID;

        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaId;
    }
}
