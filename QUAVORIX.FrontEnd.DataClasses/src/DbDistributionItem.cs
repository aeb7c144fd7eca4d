/*
 * Record for one file in a distribution set, in distribution_items, with its order, original and
 * assigned names, CRC, size and show interval.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("distribution_items")]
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
        [DbField("file_size")]
        public string FileSize;
        [DbField("show_interval")]
        public int ShowInterval;

        /// <summary>
        /// FileSize is kept as text. This property converts it with SafeConvert.ToInt64 on every
        /// read, so callers get a long without parsing it themselves.
        /// </summary>
        public long FileSizeNum {
            get {
                return SafeConvert.ToInt64(FileSize);
            } 
        }
    }
}
