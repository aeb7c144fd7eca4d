/*
 * Holds one distribution group map record as plain fields bound to columns by DbField attributes.
 * Unlike the neighbouring data classes, it carries no DbTable attribute.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbDistributionGroupMap-adc6cbb9-97c4-4f1d-b54f-420c9b7accd0")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDistributionGroupMap")]
    public class DbDistributionGroupMap : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        /// <summary>
        /// DistributionGroupId holds a distribution group's id. No relation to a
        /// DbDistributionGroup instance is enforced here.
        /// </summary>
        [DbField("distribution_group_id")]
        public int DistributionGroupId;
        [DbField("is_default")]
        public bool IsDefault;
        [DbField("is_valid")]
        public bool IsValid;
        [DbField("original_filename")]
        public string OriginalFilename;
        [DbField("assigned_filename")]
        public string AssignedFilename;
        [DbField("file_crc")]
        public int FileCRC;
        /// <summary>
        /// FileSize is a long in this class, while DbDistributionItem keeps its file size as a
        /// string.
        /// </summary>
        [DbField("file_size")]
        public long FileSize;
    }
}
