using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Table 'locations'
    /// Locations allow various multi-tenant setup in the venue.
    /// </summary>
    [DbTable("locations")]
    [SerializationMap("DbLocation-a8876436-e2e8-4da5-a4dd-08b8c193d71f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLocation")]
    public class DbLocation : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Region
        /// </summary>
        [DbField("region_id")]
        public int RegionId;

        /// <summary>
        /// Location code – must be unique
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        /// <summary>
        /// Location name
        /// </summary>
        [DbField("description")]
        public string Description;
    }
}
