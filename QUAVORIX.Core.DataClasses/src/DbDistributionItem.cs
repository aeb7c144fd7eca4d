/*
 * Represents one row of distribution_items, bound to columns by DbField attributes. It exposes the
 * file size both as the stored string and, through FileSizeNum, as a number parsed from that
 * string.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTable("distribution_items")]
    [SerializationMap("DbDistributionItem-7bb7d2f9-00f6-464e-a92a-4ba294bc24d6")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDistributionItem")]
    public class DbDistributionItem : LocalDBClassBase
	{
        [DbField("id")]
        public int ID;
        [DbField("distribution_set_id")]
        public int DistributionSetID;
        [DbField("order_num")]
        public int OrderNum;
        [DbField("original_filename")]
        public string OriginalFilename;
        [DbField("assigned_filename")]
        public string AssignedFilename;
        [DbField("file_crc")]
        public int FileCRC;
        /// <summary>
        /// The size is stored as text. Code that needs a number reads FileSizeNum instead of
        /// parsing this itself.
        /// </summary>
        [DbField("file_size")]
        public string FileSize;
        [DbField("show_interval")]
        public int ShowInterval;

        /// <summary>
        /// Parses FileSize again on every read, so nothing is cached. What it returns for text that
        /// is not a number is decided by SafeConvert.ToInt64.
        /// </summary>
        public long FileSizeNum { get { return SafeConvert.ToInt64(FileSize);} }
	}
}
