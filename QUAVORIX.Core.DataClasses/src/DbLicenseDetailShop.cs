using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("ad_license_det_shops")]
    [SerializationMap("DbLicenseDetailShop-dfbce8e5-0bc4-41f1-ad18-041bf1081d33")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseDetailShop")]
    public class DbLicenseDetailShop : LocalDBClassBase
    {
        /// <summary>
        /// Links a license detail to one shop, used when the detail is shop-based.
        /// </summary>
        [DbField("id")]
        public int ID;

        [DbField("license_detail_id")]
        public int LicenseDetailID;

        [DbField("shop_id")]
        public int ShopID;

        /// <summary>
        /// Not stored: a row stands for one shop, with no additional ones unless set.
        /// </summary>
        public int Quantity = 1;
        public int AdditionalQuantity;
    }

}
