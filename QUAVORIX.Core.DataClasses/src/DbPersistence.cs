/*
 * Record for the persistences table holding a code and description for a persistence entry tied to
 * a till id and a shop id, both 0 until set.
 */
namespace QUAVORIX.Core.DataClasses
{
    using QUAVORIX.Serialization.XMLs;

    [DbTable("persistences")]
    [SerializationMap("DbPersistence-9542d07e-ec97-409f-8065-4c960fd68928")]
    public class DbPersistence
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("till_id")]
        public int TillID = 0;
        [DbField("shop_id")]
        public int ShopID = 0;
    }
}
