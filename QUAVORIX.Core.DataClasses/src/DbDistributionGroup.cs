/*
 * Represents one row of the distribution_groups table. Each public field is tied by its DbField
 * attribute to the column it names, and the class adds no logic of its own beyond its
 * LocalDBClassBase base.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("distribution_groups")]
    [SerializationMap("DbDistributionGroup-4c38984f-c356-4824-a30c-d073d0100820")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDistributionGroup")]
    public class DbDistributionGroup : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("width")]
        public int Width;
        [DbField("height")]
        public int Height;
        /// <summary>
        /// The class does not check that MinSize (size_min) is at most MaxSize (size_max); any such
        /// rule lives wherever these rows are read or written.
        /// </summary>
        [DbField("size_min")]
        public int MinSize;
        [DbField("size_max")]
        public int MaxSize;
    }
}
