/*
 * Maps one groups row, identified by a unique string code, with notes, a minimum customer age, a
 * tax type and an optional owner group whose null is stored as 0.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("groups")]
    public class DbGroup : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public String Code;
        [DbField("description")]
        public String Description;
        [DbField("minimum_customer_age")]
        public Int32 MinimumCustomerAge;
        [DbField("notes1")]
        public String Notes1;
        [DbField("notes2")]
        public String Notes2;
        [DbField("notes3")]
        public String Notes3;
        [DbField("owner_group_id", Nullable = true, NullValue = 0)]
        public Int32 OwnerGroupID;
        [DbField("tax_type")]
        public TaxTypes TaxType;
    }
}
