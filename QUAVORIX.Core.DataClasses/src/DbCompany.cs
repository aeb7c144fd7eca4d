using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of the companies table: the company a customer belongs to, with its address and
    /// fiscal data.
    /// </summary>
    [Serializable]
    [SerializationMap("DbCompany-f00208f2-98c9-4967-ba02-158a5bb6882a")]
    [DbTable("companies")]
    public class DbCompany : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("address1", Nullable = true)]
        public string Address1;
        [DbField("address2", Nullable = true)]
        public string Address2;
        [DbField("address3", Nullable = true)]
        public string Address3;
        [DbField("fiscal_code", Nullable = true)]
        public string FiscalCode;
        [DbField("fiscal_vat_number", Nullable = true)]
        public string VatNumber;
        [DbField("visibility_criteria_id", Nullable = true, NullValue = 0)]
        public int VisibilityCriteriaID;
    }
}
